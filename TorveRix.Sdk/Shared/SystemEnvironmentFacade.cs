/*
 * Reads machine and operating system details from System.Environment.
 */
using System;

namespace TorveRix.Sdk.Shared {
    internal class SystemEnvironmentFacade : ISystemEnvironmentFacade
    {
        public string GetMachineName()
        {
            return System.Environment.MachineName;
        }

        public string GetSystemName()
        {
            // Returns the PlatformID enum name, such as Win32NT, rather than a product name.
            return System.Environment.OSVersion.Platform.ToString();
        }

        public string GetOSVersion()
        {
            // VersionString combines the platform, the version numbers and any service pack into
            // one text.
            return System.Environment.OSVersion.VersionString;
        }
    }
}
