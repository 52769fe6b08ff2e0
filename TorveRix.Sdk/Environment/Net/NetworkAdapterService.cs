using TorveRix.Sdk.Environment.Wmi;
using System;
using Unity;

namespace TorveRix.Sdk.Environment.Net
{
    /// <summary>
    /// A service that provides access to underlying network information.
    /// </summary>
    internal class NetworkAdapterService : INetworkAdapterService
    {
        [Dependency]
        public IWmiService WmiService { get; set; }

        /// <summary>
        /// Gets the default MAC address.
        /// </summary>
        /// <returns>
        /// A string containing the default MAC address.
        /// </returns>
        public string GetDefaultMac()
        {
            // Returns the MAC of the physical PCI adapter with the lowest numeric DeviceID, or an
            // empty string when none qualifies.
            string defaultMac = string.Empty;
            int lastDeviceIdIndex = -1;
            var properties = new[] { "DeviceID", "MACAddress", "PhysicalAdapter", "PNPDeviceID" };
            var wmiValues = WmiService.GetWmiValues("Win32_NetworkAdapter", properties);
            // The values are flat, four per adapter. Any remainder beyond a multiple of four is
            // ignored.
            int propertyCount = wmiValues.Count / properties.Length;

            for (int i = 0; i < propertyCount; i++)
            {
                int propertyOffset = i * properties.Length;
                // These fixed offsets assume every adapter gave all four values, in the order its
                // WMI object lists them.
                string deviceId = wmiValues[propertyOffset];
                string physicalAdapter = wmiValues[propertyOffset + 2];
                string pnpDeviceId = wmiValues[propertyOffset + 3];
                string macAddress = wmiValues[propertyOffset + 1];

                // Must be a physical adapter.
                if (!physicalAdapter.Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                // Must be a PCI (not USB!).
                if (!pnpDeviceId.StartsWith("PCI", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                // Must be an int, not alpha.
                int currentDeviceIdIndex;
                if (!int.TryParse(deviceId, out currentDeviceIdIndex))
                {
                    continue;
                }

                // Must have a MAC.
                if (string.IsNullOrWhiteSpace(macAddress))
                {
                    continue;
                }

                // Device 0... else device 1... else device n...
                if (defaultMac.Length > 0 && currentDeviceIdIndex >= lastDeviceIdIndex)
                {
                    continue;
                }

                lastDeviceIdIndex = currentDeviceIdIndex;
                defaultMac = macAddress;
            }

            return defaultMac;
        }
    }
}
