/*
 * Finds devices in two ways. One is a one-shot query by selector. The other is a timed Bluetooth
 * scan that runs a device watcher on a worker thread and collects matching devices into a bag as
 * the watcher reports them. The polling loop and the Added handler share only the _airList field,
 * and each scan call replaces it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Windows.Devices.Enumeration;

namespace TorveRix.Sdk.Shared
{
    [ExcludeFromCodeCoverage]
    internal class DeviceInformationFacade : IDeviceInformationFacade
    {
        public async Task<List<IDeviceInformationDto>> FindAllAsync(string deviceSelector)
        {
            var devices = await DeviceInformation.FindAllAsync(deviceSelector);
            // Each enumeration entry becomes one DTO, in the order the query returned them.
            return new List<IDeviceInformationDto>(devices.ToList()
                .Select(device => new DeviceInformationDto { Device = device }));
        }

        /// <summary>
        /// Written from watcher callbacks while the polling loop reads it, which is why it is a
        /// concurrent collection. It is recreated at the start of every scan.
        /// </summary>
        private ConcurrentBag<IDeviceInformationDto> _airList;

        public async Task<ConcurrentBag<IDeviceInformationDto>> FindAllBluetoothAirAsync(int foundDevicesTimeoutSeconds,
            int noDevicesTimeoutSeconds)
        {
            // Extra properties the watcher fetches for each endpoint, which then appear in each
            // DTO's Properties.
            var requestedProperties = new[] {
                "System.Devices.Aep.DeviceAddress",
                "System.Devices.Aep.IsConnected",
                "System.Devices.Aep.Bluetooth.Le.IsConnectable"
            };

            _airList = new ConcurrentBag<IDeviceInformationDto>();

            await Task.Run(() =>
            {
                try
                {
                    // The filter selects association endpoints by a fixed protocol id.
                    var deviceWatcher = DeviceInformation.CreateWatcher(
                        "(System.Devices.Aep.ProtocolId:=\"{bb7bb05e-5972-42b5-94fc-76eaa7084d49}\")",
                        requestedProperties,
                        DeviceInformationKind.AssociationEndpoint);

                    // Only Added affects the result. The other handlers are subscribed but empty.
                    deviceWatcher.Added += DeviceWatcher_AirAdded;
                    deviceWatcher.Updated += DeviceWatcher_AirUpdated;
                    deviceWatcher.Removed += DeviceWatcher_AirRemoved;
                    deviceWatcher.EnumerationCompleted += DeviceWatcher_AirEnumerationCompleted;
                    deviceWatcher.Stopped += DeviceWatcher_AirStopped;
                    deviceWatcher.Start();

                    // Polls every 500 ms. The scan ends when noDevicesTimeoutSeconds has passed,
                    // or earlier once the bag holds a device and foundDevicesTimeoutSeconds has
                    // passed. Example: with 5 and 20, a device found at 2 s ends the scan near 5
                    // s, and with no device it runs about 20 s. Duration() keeps the elapsed time
                    // positive if the clock moves back.
                    var startingTime = DateTime.Now;
                    while ((DateTime.Now - startingTime).Duration() < TimeSpan.FromSeconds(noDevicesTimeoutSeconds))
                    {
                        if (_airList.Any() && (DateTime.Now - startingTime).Duration() >= TimeSpan.FromSeconds(foundDevicesTimeoutSeconds))
                            break;

                        Thread.Sleep(500);
                    }
                    // Any exception in the task body is swallowed, and the bag gathered so far is
                    // still returned.
                    deviceWatcher.Stop();
                }
                catch { }
            });

            return _airList;
        }

        private void DeviceWatcher_AirStopped(DeviceWatcher sender, object args) { }

        private void DeviceWatcher_AirEnumerationCompleted(DeviceWatcher sender, object args) { }

        private void DeviceWatcher_AirRemoved(DeviceWatcher sender, DeviceInformationUpdate args) { }

        private void DeviceWatcher_AirUpdated(DeviceWatcher sender, DeviceInformationUpdate args) { }

        private void DeviceWatcher_AirAdded(DeviceWatcher sender, DeviceInformation args)
        {
            // Keeps only devices whose name starts with "TorveRix " including the trailing space.
            // Unnamed devices are skipped.
            if (!string.IsNullOrEmpty(args.Name) && args.Name.StartsWith("TorveRix "))
            {
                _airList.Add(new DeviceInformationDto { Device = args });
            }
        }
    }
}
