/*
 * Contract for reading the entry assembly's name and runtime version and the service assembly's
 * name and title.
 */
using System.Reflection;

namespace TorveRix.Sdk.Shared
{
    internal interface IAssemblyFacade
    {
        AssemblyName GetEntryAssemblyName();
        string GetEntryAssemblyImageRuntimeVersion();
        AssemblyName GetServiceAssemblyName();
        AssemblyTitleAttribute GetServiceAssemblyTitle();
    }
}
