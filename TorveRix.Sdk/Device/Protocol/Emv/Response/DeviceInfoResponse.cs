/*
 * Decoded device information reply: firmware and factory test versions, serial number and battery
 * level, on top of the raw frame fields it inherits.
 */
using System;

namespace TorveRix.Sdk.Device.Protocol.Emv.Response
{
    internal class DeviceInfoResponse : GenericResponse
    {
        public Version FirmwareVersion { get; set; }

        public Version FactoryTest { get; set; }

        public string SerialNumber { get; set; }

        public int BatteryLevel { get; set; }
    }
}
