// Stand-in for the iikoFront host API (Resto.Front.Api): the attribute and exceptions the TorveRix plug-in names.
using System;

namespace Resto.Front.Api.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId)
        {
            ModuleId = moduleId;
        }

        public int ModuleId { get; }
    }
}

namespace Resto.Front.Api.Exceptions
{
    public class LicenseRestrictionException : Exception
    {
        public LicenseRestrictionException(string message) : base(message)
        {
        }
    }

    public class PaymentSystemRegistrationException : Exception
    {
        public PaymentSystemRegistrationException(string message) : base(message)
        {
        }
    }

    public class PaymentActionFailedException : Exception
    {
        public PaymentActionFailedException(string message) : base(message)
        {
        }
    }
}
