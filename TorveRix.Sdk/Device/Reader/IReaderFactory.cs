using TorveRix.Sdk.Device.Reader.Connection;

namespace TorveRix.Sdk.Device.Reader
{
    /// <summary>
    /// Defines the behavior of the card reader factory.
    /// </summary>
    internal interface IReaderFactory
    {
        /// <summary>
        /// Gets a card reader linked to the specified connection.
        /// </summary>
        /// <param name="connection">Connection to use for communication with the reader.</param>
        /// <returns>Card reader object.</returns>
        ICardReader GetReader(IBaseConnection connection);
    }
}
