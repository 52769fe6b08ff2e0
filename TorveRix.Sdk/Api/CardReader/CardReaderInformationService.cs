/*
 * Builds CardReaderInformation from a reader's device info response. The version parts are packed
 * into integers, the firmware version is also formatted as dotted text, and the connection type
 * becomes a lower-case string. GetAsync first queries the reader and then passes the response to
 * Get.
 */
using System.Globalization;
using System.Threading.Tasks;
using TorveRix.Sdk.Device.Protocol.Emv.Response;
using TorveRix.Sdk.Device.Reader;
using TorveRix.Sdk.Device.Reader.Connection;
using System;

namespace TorveRix.Sdk.Api.CardReader
{
    internal class CardReaderInformationService : ICardReaderInformationService
    {
        /// <inheritdoc />
        public CardReaderInformation Get(ICardReader cardReader, DeviceInfoResponse deviceInfoResponse)
        {
            // Each part is cast to byte, which keeps its low 8 bits, and is shifted into its own
            // byte. For example, Major 1, Minor 2, Build 3 and Revision 4 give 0x01020304, which
            // is 16909060.
            var firmwareVersionInteger = ((uint)(byte)deviceInfoResponse.FirmwareVersion.Major << 24) |
                                         ((uint)(byte)deviceInfoResponse.FirmwareVersion.Minor << 16) |
                                         ((uint)(byte)deviceInfoResponse.FirmwareVersion.Build << 8) |
                                         ((byte)deviceInfoResponse.FirmwareVersion.Revision);
            // On a little-endian machine GetBytes puts Revision at index 0 and Major at index 3,
            // so the format below reads the example back as 1.2.3.4.
            var firmwareVersionBytes = BitConverter.GetBytes(firmwareVersionInteger);
            var firmwareVersion = string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}", firmwareVersionBytes[3], firmwareVersionBytes[2], firmwareVersionBytes[1], firmwareVersionBytes[0]);

            // Packed the same way as the firmware version, but kept only as an integer, in
            // BaseFirmwareVersionInteger.
            var factoryTestVersionInteger = ((uint)(byte)deviceInfoResponse.FactoryTest.Major << 24) |
                                            ((uint)(byte)deviceInfoResponse.FactoryTest.Minor << 16) |
                                            ((uint)(byte)deviceInfoResponse.FactoryTest.Build << 8) |
                                            ((byte)deviceInfoResponse.FactoryTest.Revision);

            var cardReaderInformation = new CardReaderInformation
            {
                SerialNumber = deviceInfoResponse.SerialNumber,
                BaseFirmwareVersionInteger = factoryTestVersionInteger,
                BatteryLevel = deviceInfoResponse.BatteryLevel,                
                FirmwareIdentifier = cardReader.FirmwareIdentifier,
                FirmwareVersion = firmwareVersion,
                FirmwareVersionInteger = firmwareVersionInteger,
                ConnectionType = ConnectionTypeAsString(cardReader.Connection.GetConnectionType())
            };

            return cardReaderInformation;
        }

        /// <inheritdoc />
        public async Task<CardReaderInformation> GetAsync(ICardReader cardReader)
        {
            // The reader is queried on every call; nothing is cached here.
            var deviceInfoResponse = await cardReader.GetDeviceInfoAsync(true);
            return Get(cardReader, deviceInfoResponse);
        }

        /// <summary>
        /// Only Usb and BluetoothGatt have names; any other value maps to unknown.
        /// </summary>
        private string ConnectionTypeAsString(ConnectionType connectionType)
        {
            switch (connectionType)
            {
                case ConnectionType.Usb:
                    return "usb";
                case ConnectionType.BluetoothGatt:
                    return "bluetooth";
                default:
                    return "unknown";
            }
        }
    }
}
