/*
 * Exposes the product name, product version and file version of a wrapped FileVersionInfo.
 * UnderlyingObject must be set before any of these properties is read.
 */
using System.Diagnostics;

namespace TorveRix.Sdk.Shared
{
    internal class FileVersionInfoFacade : IFileVersionInfoFacade
    {
        public FileVersionInfo UnderlyingObject { get; set; }

        public string ProductName => UnderlyingObject.ProductName;

        public string ProductVersion => UnderlyingObject.ProductVersion;

        public string FileVersion => UnderlyingObject.FileVersion;
    }
}
