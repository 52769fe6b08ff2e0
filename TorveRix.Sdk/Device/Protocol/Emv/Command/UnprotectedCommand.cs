/*
 * Subclasses supply a module ID, a command ID and data. GetPayload joins them as module, command,
 * data..., which UnprotectedCommandConverter then frames. These commands are never protected.
 */
using System;

namespace TorveRix.Sdk.Device.Protocol.Emv.Command
{
    internal abstract class UnprotectedCommand : BaseCommand
    {
        protected abstract byte GetModuleId();
        protected abstract byte GetCommandId();
        protected abstract byte[] GetPayloadData();

        public byte[] GetPayload()
        {
            var payloadData = GetPayloadData();
            // A null array throws; an empty array gives just the two ID bytes.
            if (payloadData == null)
                throw new InvalidOperationException("Command payload data is not set");

            var payload = new byte[payloadData.Length + 2];
            payload[0] = GetModuleId();
            payload[1] = GetCommandId();

            Array.Copy(payloadData, 0, payload, 2, payloadData.Length);

            return payload;
        }

        public override bool IsProtected()
        {
            return false;
        }
    }
}
