/*
 * Handles unsolicited confirmation-of-control-command messages. IsUnsolicitedMessage checks only
 * the module and command IDs, so callers can route a response before converting it. Conversion
 * checks the IDs again, requires a one-byte payload, and turns that byte into a
 * ReaderNotification. No injected services are needed.
 */
using System;
using System.IO;
using TorveRix.Sdk.Device.Reader;
using TorveRix.Sdk.Shared;

namespace TorveRix.Sdk.Device.Protocol.Emv.Response.Converter
{
    internal class UnsolicitedMessageResponseConverter : GenericResponseConverter<UnsolicitedMessageResponse>,
        IUnsolicitedMessageResponseConverter
    {
        public bool IsUnsolicitedMessage(GenericResponse response)
        {
            if (response == null)
                throw new ArgumentNullException(nameof(response));

            return response.ModuleId ==
                   (byte) CommandModules.UnsolicitedMessageCommands && response.CommandId ==
                    (byte) UnsolicitedMessageCommands.ConfirmationOfControlCommands;
        }
        
        protected override void ParsePayload(UnsolicitedMessageResponse response)
        {
            if (response.ModuleId != (byte) CommandModules.UnsolicitedMessageCommands ||
                response.CommandId != (byte) UnsolicitedMessageCommands.ConfirmationOfControlCommands)
                throw new InvalidDataException("Error parsing UnsolicitedMessage. Wrong Module/Command ID");

            if (response.Payload.Length != 1)
                throw new InvalidDataException("Error parsing UnsolicitedMessage. Wrong payload data length");
            
            // The cast accepts any byte, so a value without a named enum member is stored as is.
            response.Notification = (ReaderNotification) response.Payload[0];
        }
    }
}
