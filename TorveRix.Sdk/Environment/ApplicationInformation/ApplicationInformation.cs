namespace TorveRix.Sdk.Environment.ApplicationInformation
{
    /// <summary>
    /// A unit of data that provides basic app informtaion.
    /// </summary>
    internal class ApplicationInformation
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
        /// Gets or sets the version name.
        /// </summary>
        public string VersionName { get; set; }
    }
}
