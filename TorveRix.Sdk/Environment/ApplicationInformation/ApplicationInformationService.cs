using System.Reflection;
using Unity;

namespace TorveRix.Sdk.Environment.ApplicationInformation
{
    /// <summary>
    /// A service that provides access to underlying application information.
    /// </summary>
    internal class ApplicationInformationService : IApplicationInformationService
    {
        [Dependency]
        public Shared.IAssemblyFacade AssemblyFacade { get; set; }

        [Dependency]
        public Shared.IProcessFacade ProcessFacade { get; set; }

        /// <summary>
        /// Gets application information of the service.
        /// </summary>
        /// <returns>
        /// A new ApplicationInformation object.
        /// </returns>
        public ApplicationInformation GetApplicationInformation()
        {
            // Id is the assembly title when one is declared, otherwise the assembly name.
            AssemblyName appName = AssemblyFacade.GetServiceAssemblyName();
            AssemblyTitleAttribute assemblyTitle = AssemblyFacade.GetServiceAssemblyTitle();

            return new ApplicationInformation
            {
                Id = assemblyTitle != null ? assemblyTitle.Title : appName.Name,
                Version = appName.Version.Build.ToString(),
                VersionName = appName.Version.ToString()
            };
        }

        /// <summary>
        /// Gets SDK application information.
        /// </summary>
        /// <returns>
        /// A new SdkApplicationInformation object.
        /// </returns>
        public SdkApplicationInformation GetSdkApplicationInformation()
        {
            // Under unit tests there is no entry assembly, so the values come from the current
            // process's file version info instead.
            AssemblyName entryAssemblyName = AssemblyFacade.GetEntryAssemblyName();

            // In the context of unit tests, the entry assembly is "null".
            if (entryAssemblyName != null)
            {
                return new SdkApplicationInformation
                {
                    Id = entryAssemblyName.Name,
                    Version = entryAssemblyName.Version.ToString(),
                    TargetSdkVersion = AssemblyFacade.GetEntryAssemblyImageRuntimeVersion()
                };
            }
            else
            {
                // In the fallback, product name, product version and file version fill Id, Version
                // and TargetSdkVersion.
                Shared.IFileVersionInfoFacade processFileVersionInfo =  ProcessFacade.GetCurrentProcessFileVersionInfo();
                return new SdkApplicationInformation()
                {
                    Id = processFileVersionInfo.ProductName,
                    Version = processFileVersionInfo.ProductVersion,
                    TargetSdkVersion = processFileVersionInfo.FileVersion
                };
            }
        }
    }
}
