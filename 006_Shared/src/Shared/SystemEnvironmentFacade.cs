using System;

namespace TorveRix.Sdk.Shared {
    internal class SystemEnvironmentFacade : ISystemEnvironmentFacade
    {
        public string GetMachineName()
        {
            return Environment.MachineName;
        }

        public string GetSystemName()
        {
            return Environment.OSVersion.Platform.ToString();
        }

        public string GetOSVersion()
        {
            return Environment.OSVersion.VersionString;
        }
    }
}
