namespace TorveRix.Sdk.Environment.DeviceInformation
{
    /// <summary>
    /// A service that provides device informatoin.
    /// </summary>
    internal interface IDeviceInformationService
    {
        /// <summary>
        /// Gets the device information.
        /// </summary>
        /// <returns>A device information object.</returns>
        DeviceInformation GetDeviceInformation();
    }
}
