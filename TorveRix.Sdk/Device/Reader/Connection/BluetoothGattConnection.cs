using TorveRix.Sdk.Device.Net;
using TorveRix.Sdk.Device.Reader.Service;
using TorveRix.Sdk.Shared;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Text;
using System.Threading;
using Unity;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Storage.Streams;
using System.Threading.Tasks; 

namespace TorveRix.Sdk.Device.Reader.Connection
{
    /// <summary>
    /// Carries reader frames over GATT: writes go out in 20-byte chunks, notifications are buffered
    /// and handed to ReceiveData by a background poller.
    /// </summary>
    internal class BluetoothGattConnection : BaseConnection, IBluetoothGattConnection
    {
        // Writing 20b at the same time grants the fastest writing operation to the reader
        // the communication will not work if you don't
        //       split your message in chunks of 20 bytes (so that the buffer is not overflowing)
        //       --AND--
        //       wait a few ms in between chunks (so that the reader has enough time to empty its own read buffer)
        private const int MaxSendBytes = 20;

        /// <summary>
        /// Compared with the first byte of the power state characteristic.
        /// </summary>
        internal const byte ReaderStatePoweredOn = 49;
        
        private const int PowerOnWaitTimeout = 3000;

        /// <summary>
        /// The poller waits this long each cycle, so notifications arriving close together are
        /// delivered as one batch.
        /// </summary>
        private const int DirectPollerQuietPeriodTimeout = 150;
        private const int PollDataTimeout = 1000;

        private readonly List<byte> _incomingDataBuffer;

        private IDeviceInformationDto _device;

        private volatile bool _pollingStarted;

        private AutoResetEvent _quietPollingPeriodTimer;

        private AutoResetEvent _incomingDataAvailable;

        private CardReaderType _cardReaderType;

        [Dependency]
        public Crc16 Crc16 { get; set; }
        
        [Dependency]
        public IGattReaderService ReaderGatt { get; set; }

        public BluetoothGattConnection()
        {
            // Initial capacity only; the list grows with incoming notifications.
            _incomingDataBuffer = new List<byte>(MaxSendBytes);
            // Both events start signaled, so the poller's first cycle does not wait.
            _incomingDataAvailable = new AutoResetEvent(true);

            _quietPollingPeriodTimer = new AutoResetEvent(true);
        }
        
        public override async Task SendDataAsync(byte[] data)
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(nameof(BluetoothGattConnection));
            }

            if (_device == null)
            {
                throw new InvalidOperationException("Device not set.");
            }

            // wait for the direct connection to initialize before sensing it
            if (_pollingStarted == false)
            {
                // Blocks the thread for up to about one second while StartAsync finishes.
                for (var i = 0; i < 10; ++i)
                {
                    if (_pollingStarted == false)
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                }

                if (_pollingStarted == false)
                {
                    throw new InvalidOperationException("Connection is not started.");
                }
            }

            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            lock (_incomingDataBuffer)
            {
                // Bytes left from before this command are dropped so they are not taken for its
                // answer.
                _incomingDataBuffer?.Clear();
            }

            for (var i = 0; i < data.Length;)
            {
                var bytesToWrite = Math.Min(data.Length - i, MaxSendBytes);
                var dataToWrite = new byte[bytesToWrite];
                Array.Copy(data, i, dataToWrite, 0, dataToWrite.Length);
                i += dataToWrite.Length;

                // Each chunk is awaited with a write response before the next is sent; a failed
                // chunk throws and the rest stay unsent.
                var writeStatus = await ReaderGatt.WriteCharacteristic
                    .WriteValueAsync(dataToWrite.AsBuffer(), GattWriteOption.WriteWithResponse)
                    .ConfigureAwait(false);
                if (writeStatus != GattCommunicationStatus.Success)
                {
                    throw new ReaderCommunicationException("Error writing to reader. Device is not reachable.");
                }
            }
        }

        public override void SetDevice(IDeviceInformationDto device)
        {
            // Defaults to CardReaderType.Air.
            SetDevice(device, CardReaderType.Air);
        }

        public void SetDevice(IDeviceInformationDto device, CardReaderType cardReaderType)
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(nameof(BluetoothGattConnection));
            }

            // A device can be set only once per instance.
            if (_device != null)
            {
                throw new InvalidOperationException("Device already set.");
            }

            _device = device;
            _cardReaderType = cardReaderType;
        }

        public override async Task StartAsync()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(nameof(BluetoothGattConnection));
            }

            if (_device == null)
            {
                throw new InvalidOperationException("Device not set.");
            }

            // Repeated starts return early; a start that threw before the flag was set can be
            // retried.
            if (_pollingStarted)
            {
                return;
            }

            // Order matters: the reader is powered on before the read handler is attached, and the
            // handler is attached before notifications are enabled so no early value is lost.
            await ReaderGatt.InitializeAsync(_device, _cardReaderType).ConfigureAwait(false);

            // Try to boot up the reader before moving on with the communication setup
            await AttemptReaderPowerOn().ConfigureAwait(false);


            // Subscribe to GATT value change events
            ReaderGatt.ReadCharacteristic.ValueChanged += DeviceReadGatt_ValueChanged;
            var status = await ReaderGatt.ReadCharacteristic
                .WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue.Notify)
                .ConfigureAwait(false);
            if (status != GattCommunicationStatus.Success)
            {
                throw new ReaderCommunicationException("Could not set up reader GATT read channel.");
            }

            //using another thread to provide the illusion of using the same flow

            //don't wait for ack -> move on
            _pollingStarted = true;
            // Not awaited: the poller runs until StopAsync clears the flag, and
            // StartByteStreamHandler swallows its exceptions.
            System.Threading.Tasks.Task.Run(() => StartByteStreamHandler());
        }

        public override Task StopAsync()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(nameof(BluetoothGattConnection));
            }

            if (_device == null)
            {
                throw new InvalidOperationException("Device not set.");
            }

            if (!_pollingStarted)
            {
                return Task.CompletedTask;
            }

            _pollingStarted = false;
            // Wakes the poller from both waits so it sees the cleared flag at once.
            _quietPollingPeriodTimer.Set();
            _incomingDataAvailable.Set();

            // Unsubscribe to GATT value change events
            ReaderGatt.ReadCharacteristic.ValueChanged -= DeviceReadGatt_ValueChanged;
            return Task.CompletedTask;
        }

        public override string GetDevicePortName()
        {
            throw new NotSupportedException();
        }

        public override ConnectionType GetConnectionType()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(nameof(BluetoothGattConnection));
            }

            return ConnectionType.BluetoothGatt;
        }

        public override CardReaderType GetCardReaderType()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(nameof(BluetoothGattConnection));
            }

            return ReaderGatt.ReaderType;
        }

        private async Task SendPowerOnCommandAsync()
        {
            if (ReaderGatt.WakeCharacteristic == null)
            {
                // Airlite <1.2.112319 does not have a power on command, everything is always on
                return;
            }

            // The wake characteristic is written with the device name as UTF-8 bytes.
            var wakeBytes = Encoding.UTF8.GetBytes(ReaderGatt.Device.Name);

            var wakeResponse = await ReaderGatt.WakeCharacteristic.WriteValueAsync(wakeBytes.AsBuffer()).ConfigureAwait(false);
            if (wakeResponse != GattCommunicationStatus.Success)
            {
                throw new ReaderCommunicationException("Could not power on the reader: device is unreachable.");
            }
        }

        private async Task AttemptReaderPowerOn()
        {
            // A reader without this characteristic gets no power-on step.
            if (ReaderGatt.PowerStateCharacteristic == null)
            {
                // optional operation: don't throw error if power state characteristic is not found
                return;
            }

            // Boot reader
            var powerState = await ReaderGatt.PowerStateCharacteristic.ReadValueAsync(BluetoothCacheMode.Uncached).ConfigureAwait(false);
            if (powerState.Status != GattCommunicationStatus.Success)
            {
                throw new ReaderCommunicationException("Could not read reader power state: device is unreachable.");
            }

            // check if reader is already awake by itself
            var powerStateResponse = powerState.Value.ToArray();
            // An empty value counts as not powered on.
            if (powerStateResponse.Length > 0 && powerStateResponse[0] == ReaderStatePoweredOn)
            {
                return; // reader is already awake
            }
            
            // The reader is asleep: boot it up (takes about 3s)
            using (var wakeMonitor = new ManualResetEvent(false))
            {
                // subscribe to reader wake up signal
                void ReaderPowerOnSignalHandlerAction(IGattCharacteristicFacade sender, IGattValueChangedEventArgsDto args)
                {
                    var response = args.CharacteristicValue.ToArray();
                    if (response.Length < 1)
                        return; // schedule another notification: the wake signal has not come yet

                    // Only the powered-on value releases the wait; other states keep waiting.
                    if (response[0] != ReaderStatePoweredOn) 
                        return;

                    try
                    {
                        wakeMonitor.Set();
                    }
                    catch
                    {
                        // pass
                    }
                }
                // Attached before notifications are enabled and the wake is sent, so a fast
                // power-on signal is not missed.
                ReaderGatt.PowerStateCharacteristic.ValueChanged += ReaderPowerOnSignalHandlerAction;

                try
                {
                    // subscribe and request wake up (await callback)
                    await ReaderGatt.PowerStateCharacteristic
                            .WriteClientCharacteristicConfigurationDescriptorAsync(
                                GattClientCharacteristicConfigurationDescriptorValue.Notify)
                            .ConfigureAwait(false);

                    // After the wake write the thread blocks for up to PowerOnWaitTimeout; setup
                    // goes on whether or not the signal came.
                    await SendPowerOnCommandAsync().ConfigureAwait(false);

                    // wait for notification (with timeout)
                    wakeMonitor.WaitOne(PowerOnWaitTimeout);
                }
                finally
                {
                    // in all cases, unsubscribe from reader callback
                    try
                    {
                        // Removed on every path before the wait handle is disposed.
                        ReaderGatt.PowerStateCharacteristic.ValueChanged -= ReaderPowerOnSignalHandlerAction;
                    }
                    catch (Exception)
                    {
                        // pass
                    }
                }
            }
        }

        private void StartByteStreamHandler()
        {
            try
            {
                HandleDirectGattByteStream();
            }
            catch (Exception)
            {
                //Don´t let this exception crash the application...
            }
        }
        
        // Normally reader data arrives respecting the way we communicated with it (per-command response),
        // however under Bluetooth 2.6.11<3.0.9 the manager does not always respect this rule.
        private void HandleDirectGattByteStream()
        {
            while (_pollingStarted)
            {
                // Only StopAsync sets this event after the first cycle, so each cycle normally
                // waits the full 150 ms.
                _quietPollingPeriodTimer.WaitOne(DirectPollerQuietPeriodTimeout); // give reader time to receive data
                if (!_pollingStarted)
                    return;

                // Returns on the next notification or after PollDataTimeout; the buffer is checked
                // either way.
                _incomingDataAvailable.WaitOne(PollDataTimeout); // wait until end of incoming data
                if (!_pollingStarted)
                    return;

                lock (_incomingDataBuffer)
                {
                    if (_incomingDataBuffer.Count == 0)
                        continue; // we are waiting until there is data

                    var newData = _incomingDataBuffer.ToArray();
                    // Runs under the lock, so incoming notifications wait until ReceiveData
                    // returns.
                    ReceiveData(newData);
                    _incomingDataBuffer.Clear();
                }
            }
        }


        #region GATT event handlers

        private void DeviceReadGatt_ValueChanged(IGattCharacteristicFacade sender, IGattValueChangedEventArgsDto args)
        {
            // Dispose nulls this event, so null means the connection is disposed; the handler then
            // detaches itself.
            if (_incomingDataAvailable == null)
            {
                //Dispose is called while GATT notifications are being handled
                try
                {
                    sender.ValueChanged -= DeviceReadGatt_ValueChanged;
                }
                catch (Exception)
                {
                    // pass
                }
                return;
            }

            try
            {
                var incomingData = args.CharacteristicValue.ToArray();
                lock (_incomingDataBuffer)
                {
                    _incomingDataBuffer.AddRange(incomingData);
                }
                // Auto-reset: several notifications before the poller waits collapse into one
                // wake-up.
                _incomingDataAvailable.Set(); // notify reception of incoming data
            }
            catch (Exception)
            {
                // pass
            }
        }

        #endregion

        #region dispose pattern

        protected override void Dispose(bool disposing)
        {
            if (IsDisposed)
                return;

            if (disposing)
            {
                if (_pollingStarted)
                {
                    // StopAsync completes synchronously, so it is not awaited; it detaches the
                    // read handler before the GATT service is disposed.
                    StopAsync();
                }

                ReaderGatt?.Dispose();
                _incomingDataAvailable?.Dispose();
                // Nulled so a late GATT notification can see the disposal.
                _incomingDataAvailable = null;

                _quietPollingPeriodTimer?.Dispose();
                _quietPollingPeriodTimer = null;

                ReaderGatt = null;
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
