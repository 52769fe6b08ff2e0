/*
 * Command carrying a ready-made frame. It counts as protected when the header's top bit, in byte 1
 * after STX, is set.
 */
namespace TorveRix.Sdk.Device.Protocol.Emv.Command
{
    internal class GenericCommand: BaseCommand
    {
        public byte[] BackingData { get; set; }

        public override bool IsProtected()
        {
            if (BackingData == null)
                return false;

            if (BackingData.Length < 2)
                return false;

            return (BackingData[1] & 0x80) != 0;
        }
    }
}
