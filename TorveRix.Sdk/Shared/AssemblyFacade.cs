/*
 * Reads identity details through reflection for two assemblies: the process's entry assembly,
 * which can be absent (those two methods then return null), and the assembly that contains this
 * class, whose name and title attribute are read directly.
 */
using System.Linq;
using System.Reflection;

namespace TorveRix.Sdk.Shared
{
    internal class AssemblyFacade : IAssemblyFacade
    {
        public AssemblyName GetEntryAssemblyName()
        {
            return Assembly.GetEntryAssembly()?.GetName();
        }

        public string GetEntryAssemblyImageRuntimeVersion()
        {
            return Assembly.GetEntryAssembly()?.ImageRuntimeVersion;
        }

        public AssemblyName GetServiceAssemblyName()
        {
            return typeof(AssemblyFacade).Assembly.GetName();
        }

        public AssemblyTitleAttribute GetServiceAssemblyTitle()
        {
            var assembly = typeof(AssemblyFacade).Assembly;
            // Takes the first title attribute declared on the assembly itself, ignoring inherited
            // ones, and returns null when none is declared.
            return assembly
                .GetCustomAttributes(typeof(AssemblyTitleAttribute), false)
                .FirstOrDefault() as AssemblyTitleAttribute;
        }
    }
}
