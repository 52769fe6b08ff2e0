// Stand-in iikoFront host: the operation service handed to a plug-in. Its licence check is the licence server's answer
// for a terminal on which no module is licensed: registering a payment system always fails with LicenseRestrictionException.
using System;
using System.Reflection;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Resto.Front.Api.Exceptions;

namespace Resto.Front.Host
{
    public class OperationService : IOperationService
    {
        private readonly Type pluginType;

        /// <param name="pluginType">The plug-in this service is handed to; its PluginLicenseModuleId is the module the licence is asked for.</param>
        public OperationService(Type pluginType)
        {
            this.pluginType = pluginType;
        }

        public IDisposable RegisterPaymentSystem(IExternalPaymentProcessor paymentSystem, bool canProcessPaymentReturnWithoutOrder = false)
        {
            var moduleId = pluginType.GetCustomAttribute<PluginLicenseModuleIdAttribute>()?.ModuleId;
            throw new LicenseRestrictionException($"Payment system '{paymentSystem.PaymentSystemKey}' can't be registered: licence module {moduleId} of plug-in {pluginType.Name} is not licensed.");
        }

        public void AddErrorMessage(string message, string source)
        {
            Console.WriteLine($"[{source}] error message: {message}");
        }

        public void AddNotificationMessage(string message, string source)
        {
            Console.WriteLine($"[{source}] notification: {message}");
        }
    }
}
