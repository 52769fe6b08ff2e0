/*
 * Base class for reader connections, which share one inbound path. Subclasses push each received
 * chunk through ReceiveData into the ReceivedData BlockingCollection. CardReader takes chunks from
 * that collection with a timed TryTake and joins them into frames. Subclasses supply device
 * selection, start and stop, and sending.
 */
using TorveRix.Sdk.Shared;
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace TorveRix.Sdk.Device.Reader.Connection
{
    internal abstract class BaseConnection : IDisposable, IBaseConnection
    {
        protected bool IsDisposed;

        protected BaseConnection()
        {
            ReceivedData = new BlockingCollection<byte[]>();
        }

        /// <summary>
        /// The collection is created once in the constructor and is disposed with the connection,
        /// so calls to ReceiveData after Dispose fail.
        /// </summary>
        public BlockingCollection<byte[]> ReceivedData { get; }
        protected void ReceiveData(byte[] data)
        {
            ReceivedData.Add(data);
        }

        public abstract void SetDevice(IDeviceInformationDto device);

        public abstract string GetDevicePortName();
        public abstract ConnectionType GetConnectionType();
        public abstract CardReaderType GetCardReaderType();

        public abstract Task StartAsync();

        public abstract Task StopAsync();

        public abstract Task SendDataAsync(byte[] data);


        /// <summary>
        /// The IsDisposed guard makes repeated Dispose calls harmless. Subclasses release their own
        /// resources and then call this base method.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (IsDisposed)
                return;

            if (disposing)
            {
                ReceivedData?.Dispose();
            }

            IsDisposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
