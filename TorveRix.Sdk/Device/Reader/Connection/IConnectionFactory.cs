using TorveRix.Sdk.Shared;

namespace TorveRix.Sdk.Device.Reader.Connection
{
    /// <summary>
    /// Defines the behavior of the connection factory.
    /// </summary>
    internal interface IConnectionFactory
    {
        /// <summary>
        /// Gets a card reader connection of the specified type.
        /// </summary>
        /// <param name="device"></param>
        /// <param name="connectionType">Type of the connection to create.</param>
        /// <param name="cardReaderType"></param>
        /// <returns>Card reader connection.</returns>
        IBaseConnection GetConnection(IDeviceInformationDto device, ConnectionType connectionType, CardReaderType cardReaderType = CardReaderType.Air);
    }
}
