using System;
using System.Threading;
using System.Threading.Tasks;
using TorveRix.Sdk.Device.Protocol.Emv.Command;
using TorveRix.Sdk.Device.Protocol.Emv.Response;
using TorveRix.Sdk.Device.Protocol.Tlv.Dto;
using TorveRix.Sdk.Device.Reader.Connection;
using TorveRix.Sdk.Device.Reader.Event;

namespace TorveRix.Sdk.Device.Reader
{
    /// <summary>
    /// Defines the behavior of TorveRix card readers.
    /// </summary>
    internal interface ICardReader
    {
        /// <summary>
        /// The firmware build identifier of the card reader.
        /// </summary>
        string FirmwareIdentifier { get; }

        /// <summary>
        /// The connection currently associated with the reader.
        /// </summary>
        IBaseConnection Connection { get; }

        /// <summary>
        /// The type of media used for communication with the reader.
        /// </summary>
        ConnectionType Media { get; }

        /// <summary>
        /// Event that is raised when an unsolicited message is received from the reader.
        /// </summary>
        event EventHandler<UnsolicitedMessageReceivedEventArgs> UnsolicitedMessageReceived;

        /// <summary>
        /// Sets the communication connection to use for communication with the reader.
        /// </summary>
        /// <param name="connection">Connection to use.</param>
        void SetConnection(IBaseConnection connection);

        /// <summary>
        /// Gets information about the connected device.
        /// </summary>
        /// <param name="useCache">Whether a cached value should be returned. Set to true if possible.</param>
        /// <param name="cancellationToken"></param>
        Task<DeviceInfoResponse> GetDeviceInfoAsync(bool useCache = false, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Sends a command to the card reader.
        /// </summary>
        /// <param name="cmd">Command to send.</param>
        /// <param name="timeoutMillis"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>A response object.</returns>
        Task<GenericResponse> SendCommandAsync(BaseCommand cmd, int timeoutMillis, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Sends a command to the card reader.
        /// </summary>
        /// <param name="cmd">Command to send.</param>
        /// <param name="cancellationToken"></param>
        /// <returns>A response object.</returns>
        Task<GenericResponse> SendCommandAsync(CardReaderCommand cmd, CancellationToken cancellationToken = default(CancellationToken));
    }
}
