namespace TorveRix.Sdk.Environment.DeviceInformation
{
    /// <summary>
    /// A service that generates unique ID for devices.
    /// </summary>
    internal interface IDeviceInformationUuidGenerator
    {
        /// <summary>
        /// Generates an unique id for a device.
        /// </summary>
        /// <param name="deviceInformation">The device information for which to generate a uuid.</param>
        /// <returns>A string containing the generated uuid for the provided device information.</returns>
        string GenerateUniqueId(DeviceInformation deviceInformation);
    }
}
