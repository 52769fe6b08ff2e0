/*
 * Contract exposing the version strings of a wrapped FileVersionInfo. ProcessFacade returns one
 * for the current process.
 */
using System.Diagnostics;

namespace TorveRix.Sdk.Shared
{
    internal interface IFileVersionInfoFacade
    {
        FileVersionInfo UnderlyingObject { get; set; }
        string ProductName { get; }
        string ProductVersion { get; }
        string FileVersion { get; }
    }
}
