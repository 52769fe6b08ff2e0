/*
 * Contract for reading the machine name, the operating system platform name and the OS version
 * string.
 */
namespace TorveRix.Sdk.Shared
{
    internal interface ISystemEnvironmentFacade
    {
        string GetMachineName();
        string GetSystemName();
        string GetOSVersion();
    }
}
