/*
 * Contract for obtaining version information about the current process's executable.
 */
namespace TorveRix.Sdk.Shared
{
    internal interface IProcessFacade
    {
        IFileVersionInfoFacade GetCurrentProcessFileVersionInfo();
    }
}
