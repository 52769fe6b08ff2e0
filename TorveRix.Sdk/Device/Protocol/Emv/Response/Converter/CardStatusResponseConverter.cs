/*
 * Turns a generic response into a card status result. The response must be the control module's
 * card status reply with exactly four payload bytes: two zero result bytes, then a big-endian
 * 16-bit status.
 */
using System;
using System.IO;
using TorveRix.Sdk.Device.Net;
using Unity;

namespace TorveRix.Sdk.Device.Protocol.Emv.Response.Converter
{
    internal class CardStatusResponseConverter : GenericResponseConverter<CardStatusResponse>,
        ICardStatusResponseConverter
    {
        [Dependency]
        public IBigEndianConverter BigEndianConverter { get; set; }

        protected override void ParsePayload(CardStatusResponse response)
        {
            if (response.ModuleId != (byte) CommandModules.ControlCommands ||
                response.CommandId != (byte) ControlCommands.GetCardStatus)
                throw new InvalidDataException("Error parsing CardStatus. Wrong Module/Command ID");

            if (response.Payload.Length != 4)
                throw new InvalidDataException("Error parsing CardStatus. Wrong payload data length");

            if (response.Payload[0] != 0x00 || response.Payload[1] != 0x00)
                throw new InvalidOperationException("Reader response does not indicate successful execution");

            // Payload {0x00, 0x00, 0x01, 0x02} gives status 0x0102, i.e. 258.
            response.Status = BigEndianConverter.ToUInt16(response.Payload, 2);
        }
    }
}
