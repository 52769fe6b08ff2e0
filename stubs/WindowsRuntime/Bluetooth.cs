// Stand-in for Windows.Devices.Bluetooth and its GenericAttributeProfile: the Air GATT service of a simulated
// TorveRix Air reader attached over Bluetooth LE (read, write, power-state and wake characteristics).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.WindowsRuntime;
using TorveRix.Stubs.WindowsRuntime;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Devices.Bluetooth
{
    public enum BluetoothCacheMode
    {
        Uncached = 1
    }

    public sealed class BluetoothLEDevice
    {
        private readonly GattDeviceService _service;

        private BluetoothLEDevice(SimulatedAirReader reader)
        {
            _service = new GattDeviceService(reader);
        }

        /// <summary>Connects to an attached Bluetooth LE reader; null when no such device is attached.</summary>
        public static IAsyncOperation<BluetoothLEDevice> FromIdAsync(string deviceId)
        {
            var reader = SimulatedAirReader.ById(deviceId);
            return AsyncOperation.Done(reader != null && reader.PortName == null ? new BluetoothLEDevice(reader) : null);
        }

        /// <summary>The services are discovered over the air: the operation completes a little later.</summary>
        public IAsyncOperation<GattDeviceServicesResult> GetGattServicesAsync()
        {
            return AsyncOperation.Run(() =>
            {
                System.Threading.Thread.Sleep(20);
                return new GattDeviceServicesResult(new[] { _service });
            });
        }
    }
}

namespace Windows.Devices.Bluetooth.GenericAttributeProfile
{
    public enum GattCommunicationStatus
    {
        Success = 0,
        Unreachable = 1
    }

    public enum GattWriteOption
    {
        WriteWithResponse = 0
    }

    public enum GattClientCharacteristicConfigurationDescriptorValue
    {
        Notify = 1
    }

    public sealed class GattDeviceServicesResult
    {
        internal GattDeviceServicesResult(IReadOnlyList<GattDeviceService> services)
        {
            Services = services;
        }

        public IReadOnlyList<GattDeviceService> Services { get; }
    }

    public sealed class GattDeviceService : IDisposable
    {
        /// <summary>Most a notification carries (the default ATT MTU of 23 less 3).</summary>
        private const int MaxNotificationBytes = 20;

        private readonly SimulatedAirReader _reader;
        private readonly Dictionary<Guid, GattCharacteristic> _characteristics;
        private readonly Action<byte[]> _link;

        internal GattDeviceService(SimulatedAirReader reader)
        {
            _reader = reader;
            var read = new GattCharacteristic(reader, null, null);
            var powerState = new GattCharacteristic(reader, null,
                () => reader.IsAwake ? SimulatedAirReader.PoweredOn : SimulatedAirReader.PoweredOff);
            _characteristics = new Dictionary<Guid, GattCharacteristic>
            {
                [SimulatedAirReader.AirRead] = read,
                [SimulatedAirReader.AirWrite] = new GattCharacteristic(reader, reader.Receive, null),
                [SimulatedAirReader.AirPowerState] = powerState,
                [SimulatedAirReader.AirWake] = new GattCharacteristic(reader, bytes =>
                {
                    reader.IsAwake = true;
                    powerState.Notify(new[] { SimulatedAirReader.PoweredOn });
                }, null)
            };
            _link = frame =>
            {
                for (var i = 0; i < frame.Length; i += MaxNotificationBytes)
                {
                    var chunk = new byte[Math.Min(MaxNotificationBytes, frame.Length - i)];
                    Array.Copy(frame, i, chunk, 0, chunk.Length);
                    read.Notify(chunk);
                }
            };
            read.NotificationsEnabled = () => reader.Link = _link;
        }

        public Guid Uuid => SimulatedAirReader.AirService;

        public IAsyncOperation<GattCharacteristicsResult> GetCharacteristicsForUuidAsync(Guid characteristicUuid)
        {
            var found = _characteristics.TryGetValue(characteristicUuid, out var characteristic)
                ? new[] { characteristic }
                : new GattCharacteristic[0];
            return AsyncOperation.Done(new GattCharacteristicsResult(
                _reader.IsAttached ? GattCommunicationStatus.Success : GattCommunicationStatus.Unreachable, found));
        }

        public void Dispose()
        {
            if (_reader.Link == _link)
                _reader.Link = null;
        }
    }

    public sealed class GattCharacteristicsResult
    {
        internal GattCharacteristicsResult(GattCommunicationStatus status, IReadOnlyList<GattCharacteristic> characteristics)
        {
            Status = status;
            Characteristics = characteristics;
        }

        public GattCommunicationStatus Status { get; }
        public IReadOnlyList<GattCharacteristic> Characteristics { get; }
    }

    public sealed class GattCharacteristic
    {
        private readonly SimulatedAirReader _reader;
        private readonly Action<byte[]> _write;
        private readonly Func<byte> _read;
        private bool _notifying;

        internal GattCharacteristic(SimulatedAirReader reader, Action<byte[]> write, Func<byte> read)
        {
            _reader = reader;
            _write = write;
            _read = read;
        }

        public event TypedEventHandler<GattCharacteristic, GattValueChangedEventArgs> ValueChanged;

        internal Action NotificationsEnabled { get; set; }

        /// <summary>
        /// The write option is ignored in this stub, so the write completes at once with Success,
        /// or Unreachable once the reader is detached; Windows honors the option and, for
        /// WriteWithResponse, completes only after the device acknowledges the write.
        /// </summary>
        public IAsyncOperation<GattCommunicationStatus> WriteValueAsync(IBuffer value, GattWriteOption writeOption)
        {
            return WriteValueAsync(value);
        }

        public IAsyncOperation<GattCommunicationStatus> WriteValueAsync(IBuffer value)
        {
            if (!_reader.IsAttached)
                return AsyncOperation.Done(GattCommunicationStatus.Unreachable);
            _write?.Invoke(value.ToArray());
            return AsyncOperation.Done(GattCommunicationStatus.Success);
        }

        /// <summary>
        /// The cache mode is ignored in this stub, and each read calls the value function afresh,
        /// so every read sees the live power state; Windows may instead return a cached value when
        /// asked for a cached read.
        /// </summary>
        public IAsyncOperation<GattReadResult> ReadValueAsync(BluetoothCacheMode cacheMode)
        {
            return AsyncOperation.Done(_reader.IsAttached && _read != null
                ? new GattReadResult(GattCommunicationStatus.Success, new[] { _read() }.AsBuffer())
                : new GattReadResult(GattCommunicationStatus.Unreachable, new byte[0].AsBuffer()));
        }

        public IAsyncOperation<GattCommunicationStatus> WriteClientCharacteristicConfigurationDescriptorAsync(
            GattClientCharacteristicConfigurationDescriptorValue clientCharacteristicConfigurationDescriptorValue)
        {
            if (!_reader.IsAttached)
                return AsyncOperation.Done(GattCommunicationStatus.Unreachable);
            _notifying = clientCharacteristicConfigurationDescriptorValue == GattClientCharacteristicConfigurationDescriptorValue.Notify;
            if (_notifying)
                NotificationsEnabled?.Invoke();
            return AsyncOperation.Done(GattCommunicationStatus.Success);
        }

        internal void Notify(byte[] value)
        {
            if (_notifying)
                ValueChanged?.Invoke(this, new GattValueChangedEventArgs(value.AsBuffer()));
        }
    }

    public sealed class GattReadResult
    {
        internal GattReadResult(GattCommunicationStatus status, IBuffer value)
        {
            Status = status;
            Value = value;
        }

        public GattCommunicationStatus Status { get; }
        public IBuffer Value { get; }
    }

    public sealed class GattValueChangedEventArgs
    {
        internal GattValueChangedEventArgs(IBuffer characteristicValue)
        {
            CharacteristicValue = characteristicValue;
        }

        public IBuffer CharacteristicValue { get; }
    }
}
