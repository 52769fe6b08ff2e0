/*
 * Turns a generic response into device information. After the IDs, the minimum length and the two
 * zero result bytes are checked, the rest is parsed as TLV tags. Values are then picked by tag
 * name. A tag that is missing or has an unexpected size leaves its property unset, and the first
 * tag with a given name wins.
 */
using System;
using System.IO;
using System.Linq;
using TorveRix.Sdk.Device.Protocol.Tlv.Parser;
using Unity;

namespace TorveRix.Sdk.Device.Protocol.Emv.Response.Converter
{
    internal class DeviceInfoResponseConverter : GenericResponseConverter<DeviceInfoResponse>,
        IDeviceInfoResponseConverter
    {
        /// <summary>
        /// Tag names are compared as strings against each parsed tag's TagName.
        /// </summary>
        public const string FwVersion = "C1";
        public const string SerialNumber = "C7";
        public const string BatteryLevel = "CC";
        public const string FactoryTest = "CE";

        [Dependency]
        public ITlvTagParser TlvTagParser { get; set; }

        protected override void ParsePayload(DeviceInfoResponse response)
        {
            if (response.ModuleId != (byte) CommandModules.ControlCommands ||
                response.CommandId != (byte) ControlCommands.GetDeviceInfo)
                throw new InvalidDataException("Error parsing DeviceInfo. Unknown Module/Command ID");

            if (response.Payload.Length < 0x04)
                throw new InvalidDataException("Error parsing DeviceInfo. Payload data too short");

            if (response.Payload[0] != 0x00 || response.Payload[1] != 0x00)
                throw new InvalidOperationException("Response does not indicate successful execution");

            // Parsing starts at index 2, past the result bytes; a null result leaves every
            // property unset.
            var tlvTags = TlvTagParser.ParseAll(response.Payload, 2);
            if (tlvTags == null)
                return;

            var fwVersion = tlvTags.FirstOrDefault(c => c.TagName == FwVersion);
            // Four bytes map to major.minor.build.revision, so {1, 2, 3, 4} becomes 1.2.3.4.
            if (fwVersion != null && fwVersion.Value.Length == 4)
                response.FirmwareVersion = new Version(fwVersion.Value[0], fwVersion.Value[1], fwVersion.Value[2],
                    fwVersion.Value[3]);

            var serialNumberTag = tlvTags.FirstOrDefault(c => c.TagName == SerialNumber);
            if (serialNumberTag?.Value != null)
            {
                // The bytes are folded big-endian into a long and then shifted right by 2. {0x00,
                // 0x00, 0x01, 0x00} gives 256, then 64, and so "64". With more than eight bytes,
                // only the last eight remain.
                long serial = 0;
                foreach (var b in serialNumberTag.Value)
                {
                    serial <<= 8;
                    serial |= b;
                }

                response.SerialNumber = (serial >> 2).ToString();
            }

            var factoryTest = tlvTags.FirstOrDefault(c => c.TagName == FactoryTest);
            if (factoryTest != null && factoryTest.Value.Length == 4)
                response.FactoryTest = new Version(factoryTest.Value[0], factoryTest.Value[1], factoryTest.Value[2],
                    factoryTest.Value[3]);

            var batteryLevel = tlvTags.FirstOrDefault(c => c.TagName == BatteryLevel);
            // The single byte gives a level from 0 to 255.
            if (batteryLevel != null && batteryLevel.Value.Length == 1)
                response.BatteryLevel = Convert.ToInt32(batteryLevel.Value[0]);
        }
    }
}
