/*
 * Reader details serialized under snake_case keys into the reader object of basic identity
 * JSON-RPC requests.
 */
using System;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.CardReader
{
    internal class CardReaderInformation
    {
        [JsonProperty("serial_number")]
        public string SerialNumber { get; set; }

        [JsonProperty("firmware_vsn")]
        public string FirmwareVersion { get; set; }
        
        /// <summary>
        /// Packed form of the firmware version with one byte per component, as built by
        /// CardReaderInformationService.
        /// </summary>
        [JsonProperty("firmware_vsn_int")]
        public uint FirmwareVersionInteger { get; set; }
        
        [JsonProperty("firmware_identifier")]
        public string FirmwareIdentifier { get; set; }
        
        /// <summary>
        /// Copied unchanged from the reader's device info response.
        /// </summary>
        [JsonProperty("battery_level")]
        public Int32 BatteryLevel { get; set; }

        /// <summary>
        /// Packed the same way from the reader's factory test version.
        /// </summary>
        [JsonProperty("base_firmware_vsn_int")]
        public uint BaseFirmwareVersionInteger { get; set; }

        /// <summary>
        /// Types are
        /// bluetooth
        /// usb
        /// unknown
        /// </summary>
        [JsonProperty("connection_type")]
        public string ConnectionType { get; set; }
    }
}
