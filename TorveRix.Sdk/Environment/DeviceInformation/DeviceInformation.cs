namespace TorveRix.Sdk.Environment.DeviceInformation
{
    /// <summary>
    /// A unit of data that provides basic device informtaion.
    /// </summary>
    internal class DeviceInformation
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the system's name.
        /// </summary>
        public string SystemName { get; set; }

        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        public string Model { get; set; }

        /// <summary>
        /// Gets or sets the system version.
        /// </summary>
        public string SystemVersion { get; set; }

        /// <summary>
        /// Gets or sets the UUID.
        /// </summary>
        public string Uuid { get; set; }
    }
}
