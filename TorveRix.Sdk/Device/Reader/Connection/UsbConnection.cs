/*
 * Opens the reader's serial device at 115200 baud, 8 data bits, no parity, one stop bit and no
 * handshake, sends frames through a writer and reads in a background task. Calls go SetDevice
 * once, then StartAsync, then SendDataAsync. StopAsync or Dispose closes the writer and the
 * device, and after StopAsync a new StartAsync opens the same device again. The volatile _started
 * flag is shared with the read loop: clearing it makes the loop drop further data and leave on its
 * next check or when the read fails.
 */
using TorveRix.Sdk.Shared;
using System;
using System.Threading.Tasks;
using Unity;
using Windows.Devices.SerialCommunication;
using Windows.Storage.Streams;

namespace TorveRix.Sdk.Device.Reader.Connection
{
    /// <summary>
    /// Talks to the reader over its USB serial port: written frames go out through a <see cref="DataWriter"/>,
    /// a background loop pushes every block read into <see cref="BaseConnection.ReceivedData"/>.
    /// </summary>
    internal class UsbConnection : BaseConnection, IUsbConnection
    {
        private const uint BaudRate = 115200;
        private const ushort DataBits = 8;
        private const uint ReadBufferLength = 1024;

        private IDeviceInformationDto _device;
        private ISerialDeviceDto _serialDevice;
        private DataWriter _dataWriter;
        /// <summary>
        /// volatile so the read loop's thread sees the write made by StopAsync rather than a cached
        /// value.
        /// </summary>
        private volatile bool _started;

        [Dependency]
        public ISerialDeviceFacade SerialDeviceFacade { get; set; }

        /// <summary>
        /// A second call throws even with the same device, and a null device throws and leaves the
        /// connection without one.
        /// </summary>
        public override void SetDevice(IDeviceInformationDto device)
        {
            if (IsDisposed)
                throw new ObjectDisposedException(nameof(UsbConnection));

            if (_device != null)
                throw new InvalidOperationException("Device already set.");

            _device = device ?? throw new ArgumentNullException(nameof(device));
        }

        public override string GetDevicePortName()
        {
            return _serialDevice?.PortName;
        }

        public override ConnectionType GetConnectionType()
        {
            return ConnectionType.Usb;
        }

        public override CardReaderType GetCardReaderType()
        {
            return CardReaderType.Air;
        }

        public override async Task StartAsync()
        {
            if (IsDisposed)
                throw new ObjectDisposedException(nameof(UsbConnection));

            if (_device == null)
                throw new InvalidOperationException("Device not set.");

            if (_started)
                return;

            _serialDevice = await SerialDeviceFacade.FromIdAsync(_device.Id).ConfigureAwait(false);
            _serialDevice.BaudRate = BaudRate;
            _serialDevice.DataBits = DataBits;
            _serialDevice.Parity = SerialParity.None;
            _serialDevice.StopBits = SerialStopBitCount.One;
            _serialDevice.Handshake = SerialHandshake.None;
            // The writer and flag are set before the read loop starts, so the loop's first check
            // of _started passes and a started connection never has a null writer.
            _dataWriter = _serialDevice.GetDataWriter();
            _started = true;

            var dataReader = _serialDevice.GetDataReader();
            // With Partial, LoadAsync completes as soon as any bytes arrive; otherwise it would
            // wait for all 1024, holding back short frames.
            dataReader.InputStreamOptions = InputStreamOptions.Partial;
            _ = Task.Run(() => ReadLoopAsync(dataReader));
        }

        public override Task StopAsync()
        {
            if (!_started)
                return Task.CompletedTask;

            // Cleared before the device is closed, so the read loop forwards nothing more and its
            // own StopAsync call in the catch returns at once.
            _started = false;
            _dataWriter.Dispose();
            _serialDevice.Dispose();
            return Task.CompletedTask;
        }

        public override async Task SendDataAsync(byte[] data)
        {
            if (IsDisposed)
                throw new ObjectDisposedException(nameof(UsbConnection));

            if (!_started)
                throw new InvalidOperationException("Connection is not started.");

            _dataWriter.WriteBytes(data ?? throw new ArgumentNullException(nameof(data)));
            await _dataWriter.StoreAsync();
        }

        private async Task ReadLoopAsync(DataReader dataReader)
        {
            using (dataReader)
            {
                try
                {
                    while (_started)
                    {
                        await dataReader.LoadAsync(ReadBufferLength);
                        var data = new byte[dataReader.UnconsumedBufferLength];
                        dataReader.ReadBytes(data);
                        // Re-checked after the read, so a block that arrives while the connection
                        // stops is dropped.
                        if (_started && data.Length > 0)
                            ReceiveData(data);
                    }
                }
                catch (Exception)
                {
                    // the serial device was closed or unplugged: stop reading, and stop the connection if it was unplugged
                    StopAsync();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (IsDisposed)
                return;

            if (disposing)
                StopAsync();

            base.Dispose(disposing);
        }
    }
}
