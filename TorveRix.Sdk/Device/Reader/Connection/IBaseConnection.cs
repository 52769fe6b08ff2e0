/*
 * Declares the contract for a card reader link, where outgoing bytes go through SendDataAsync and
 * incoming bytes arrive as chunks in a shared queue.
 */
using System.Collections.Concurrent;
using System.Threading.Tasks;
using TorveRix.Sdk.Device.Reader.Event;
using TorveRix.Sdk.Shared;

namespace TorveRix.Sdk.Device.Reader.Connection
{
    /// <summary>
    /// Defines the behavior of a valid card reader connection.
    /// </summary>
    internal interface IBaseConnection
    {
        /// <summary>
        /// As a BlockingCollection, this queue lets a consumer wait in Take until the link adds a
        /// received chunk.
        /// </summary>
        BlockingCollection<byte[]> ReceivedData { get; }

        void Dispose();

        CardReaderType GetCardReaderType();
        
        ConnectionType GetConnectionType();
        
        string GetDevicePortName();

        Task SendDataAsync(byte[] data);
        
        void SetDevice(IDeviceInformationDto device);

        Task StartAsync();

        Task StopAsync();
    }
}
