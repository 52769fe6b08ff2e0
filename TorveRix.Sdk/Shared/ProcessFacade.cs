using System.Diagnostics;

namespace TorveRix.Sdk.Shared
{
    internal class ProcessFacade : IProcessFacade
    {

        public IFileVersionInfoFacade GetCurrentProcessFileVersionInfo()
        {
            return new FileVersionInfoFacade() { UnderlyingObject = Process.GetCurrentProcess().MainModule.FileVersionInfo };
        }
    }
}
