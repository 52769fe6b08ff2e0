/*
 * Reads the version resource of the current process's main executable module.
 */
using System.Diagnostics;

namespace TorveRix.Sdk.Shared
{
    internal class ProcessFacade : IProcessFacade
    {

        public IFileVersionInfoFacade GetCurrentProcessFileVersionInfo()
        {
            // The Process object is disposed as soon as the version information has been read.
            using (var process = Process.GetCurrentProcess())
                return new FileVersionInfoFacade() { UnderlyingObject = process.MainModule.FileVersionInfo };
        }
    }
}
