/*
 * Records the assembly's identity attributes and exposes the same build metadata as compile-time
 * constants through ThisAssembly. Code in the plugin can then read the version, configuration and
 * source commit without reflection.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: System.Reflection.AssemblyTitleAttribute("ObviRel.Resto.Front.Api")]
[assembly: System.Reflection.AssemblyDescriptionAttribute("Resto Front.Api TorveRix Card Payment Plugin to use with TorveRix Bluetooth mobile POS " +
    "reader")]
[assembly: System.Reflection.AssemblyCompanyAttribute("ObviRel Systems Limited")]
[assembly: System.Reflection.AssemblyProductAttribute("ObviRel.Resto.Front.Api")]
[assembly: System.Reflection.AssemblyVersionAttribute("1.0.0.0")]
[assembly: System.Reflection.AssemblyFileVersionAttribute("1.0.15.63133")]
[assembly: System.Reflection.AssemblyInformationalVersionAttribute("1.0.15+f69dde584c")]

/// <summary>
/// Every member is a const except GitCommitDate, because a DateTime cannot be a constant. It is
/// built once, from a UTC tick count.
/// </summary>
internal static class ThisAssembly {
    internal const string AssemblyConfiguration = "Release";
    internal const string AssemblyFileVersion = "1.0.15.63133";
    internal const string AssemblyInformationalVersion = "1.0.15+f69dde584c";
    internal const string AssemblyName = "Resto.Front.Api.TorveRixPlugin";
    internal const string AssemblyVersion = "1.0.0.0";
    /// <summary>
    /// Full commit hash. The informational version carries a shortened prefix of it after the plus
    /// sign.
    /// </summary>
    internal const string GitCommitId = "f69dde584c2c671aecb6f14a5ea812569242ac3a";
    internal static readonly System.DateTime GitCommitDate = new System.DateTime(638384863650000000, System.DateTimeKind.Utc);
    internal const bool IsPrerelease = false;
    internal const bool IsPublicRelease = true;
    internal const string RootNamespace = "Resto.Front.Api.TorveRixPlugin";
}
