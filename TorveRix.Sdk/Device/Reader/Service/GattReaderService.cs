/*
 * Finds a reader's GATT service on a Bluetooth LE device and looks up the characteristics used to
 * talk to it. InitializeAsync picks the service UUID for the reader type, scans the device's
 * services for it, and then queries the read, write, power-state and wake characteristics in that
 * order. Read and write are required and throw when absent. Power state and wake are optional and
 * stay null when absent, and BluetoothGattConnection skips power-on or wake in that case. The
 * properties filled here are the state that the connection uses afterwards.
 */
using TorveRix.Sdk.Shared;
using System;
using System.Threading.Tasks;
using Unity;

namespace TorveRix.Sdk.Device.Reader.Service
{
    internal class GattReaderService : IGattReaderService
    {
        internal const string AirGattDeviceServiceUuid = "D839FC3C-84DD-4C36-9126-187B07255127";
        internal const string AirLiteGattDeviceServiceUuid = "D839FC3C-84DD-4C36-9126-187B07255126";
        internal const string AirReadCharacteristic = "1f6b14c9-97fa-4f1e-aaa6-7e152fdd04f4";
        internal const string AirPowerStateCharacteristic = "22ffc547-1bef-48e2-aa87-b87e23ac0bbd";
        internal const string AirWakeCharacteristic = "f953144b-e33a-4079-b202-e3d7c1f3dbb0";
        internal const string AirWriteCharacteristic = "b378db85-4ec3-4daa-828e-1b99607bd6a0";

        private bool _isDisposed;

        /// <summary>
        /// Stays Air until InitializeAsync stores the type the caller passed in.
        /// </summary>
        public CardReaderType ReaderType { get; set; } = CardReaderType.Air;

        public IDeviceInformationDto Device { get; set; }
        public GattDeviceServiceDto DeviceService { get; set; }

        public IGattCharacteristicFacade ReadCharacteristic { get; set; }
        public IGattCharacteristicFacade WriteCharacteristic { get; set; }
        public IGattCharacteristicFacade PowerStateCharacteristic { get; set; }
        public IGattCharacteristicFacade WakeCharacteristic { get; set; }

        [Dependency]
        public IBluetoothLeDeviceFacade BluetoothLeDeviceFacade { get; set; }

        [Dependency]
        public IGattDeviceServiceFacade GattDeviceServiceFacade { get; set; }

        public async Task InitializeAsync(IDeviceInformationDto device, CardReaderType cardReaderType)
        {
            // A null device throws before any Bluetooth work starts. Device and ReaderType are set
            // even when a later step fails.
            Device = device ?? throw new ArgumentNullException(nameof(device));
            ReaderType = cardReaderType;

            // Initialize Reader BluetoothLE device
            var bleDevice = await BluetoothLeDeviceFacade.FromIdAsync(device.Id).ConfigureAwait(false);

            // If the device cannot be resolved or has no services, DeviceService stays unset and
            // the check below throws "Reader not accessible."
            if (bleDevice?.Services != null)
            {
                string expectedServiceUuid;
                // AirLite has its own service UUID, and every other reader type uses the Air UUID.
                switch (cardReaderType)
                {
                    case CardReaderType.AirLite:
                        expectedServiceUuid = AirLiteGattDeviceServiceUuid;
                        break;
                    default:
                        expectedServiceUuid = AirGattDeviceServiceUuid;
                        break;
                }

                // The loop does not stop at the first match, so if several services match, the
                // last one is kept.
                foreach (var service in bleDevice.Services)
                {
                    // The service UUID is uppercased because both service constants are written in
                    // uppercase, so the match does not depend on how the device formats it.
                    if (service.Uuid.ToString().ToUpper() == expectedServiceUuid)
                    {
                        DeviceService = new GattDeviceServiceDto
                        {
                            Service = service.Service
                        };
                    }
                }
            }

            if (DeviceService == null)
            {
                throw new InvalidOperationException("Reader not accessible.");
            }

            // The disposed check runs only after a service was found, so a disposed instance still
            // does the device lookup first.
            if (_isDisposed)
            {
                throw new ObjectDisposedException(nameof(GattReaderService));
            }

            var readCharacteristics = await GattDeviceServiceFacade
                .GetCharacteristics(AirReadCharacteristic, DeviceService)
                .ConfigureAwait(false);

            // Without a read characteristic the connection cannot subscribe to reader
            // notifications, so initialization stops here.
            if (readCharacteristics.Count == 0)
            {
                throw new ReaderCommunicationException("Connected GATT device does not expose READ functionality");
            }

            var writeCharacteristics = await GattDeviceServiceFacade
                .GetCharacteristics(AirWriteCharacteristic, DeviceService)
                .ConfigureAwait(false);
            if (writeCharacteristics.Count == 0)
            {
                throw new ReaderCommunicationException("Connected GATT device does not expose WRITE functionality");
            }

            // Only the first match is used. Read and write are wrapped in new facades, while power
            // state and wake keep the facade the query returned.
            ReadCharacteristic = new GattCharacteristicFacade { Characteristic = readCharacteristics[0].Characteristic };
            WriteCharacteristic = new GattCharacteristicFacade { Characteristic = writeCharacteristics[0].Characteristic };

            var powerStateCharacteristics = await GattDeviceServiceFacade.GetCharacteristics(AirPowerStateCharacteristic, DeviceService)
                .ConfigureAwait(false);
            // When no power-state characteristic is found, this property stays null and power-on
            // is skipped as an optional step.
            if (powerStateCharacteristics.Count > 0)
            {
                PowerStateCharacteristic = powerStateCharacteristics[0];
            }

            var wakeCharacteristics =
                await GattDeviceServiceFacade.GetCharacteristics(AirWakeCharacteristic, DeviceService).ConfigureAwait(false);
            if (wakeCharacteristics.Count > 0)
            {
                WakeCharacteristic = wakeCharacteristics[0];
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// With disposing false nothing happens and the flag stays unset. If DeviceService was
        /// never set, the resulting exception is swallowed after the flag has been set.
        /// </summary>
        public void Dispose(bool disposing)
        {
            if (_isDisposed)
                return;

            if (disposing)
            {
                try
                {
                    _isDisposed = true;
                    DeviceService.Service?.Dispose();
                }
                catch
                {
                    // pass
                }
            }
        }
    }
}
