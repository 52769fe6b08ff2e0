using System;

namespace TorveRix.Sdk.Shared
{
    [AttributeUsage(AttributeTargets.Class |
                    AttributeTargets.Struct |
                    AttributeTargets.Constructor |
                    AttributeTargets.Method |
                    AttributeTargets.Property |
                    AttributeTargets.Event, Inherited = false)]
    internal class ExcludeCodeCoverageAttribute : Attribute
    {
        public ExcludeCodeCoverageAttribute() { }
    }
}
