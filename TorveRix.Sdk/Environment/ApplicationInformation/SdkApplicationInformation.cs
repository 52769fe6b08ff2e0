using System;

namespace TorveRix.Sdk.Environment.ApplicationInformation
{
    /// <summary>
    /// A unit of data that holds the SDK's identifier, version and target SDK version.
    /// </summary>
    internal class SdkApplicationInformation
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the target SDK version.
        /// </summary>
        public string TargetSdkVersion { get; set; }
    }
}
