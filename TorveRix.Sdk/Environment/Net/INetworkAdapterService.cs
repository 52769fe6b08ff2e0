namespace TorveRix.Sdk.Environment.Net
{
    /// <summary>
    /// A service that provides access to underlying network information.
    /// </summary>
    internal interface INetworkAdapterService
    {
        /// <summary>
        /// Gets the default MAC address.
        /// </summary>
        /// <returns>A string containing the default MAC address.</returns>
        string GetDefaultMac();
    }
}
