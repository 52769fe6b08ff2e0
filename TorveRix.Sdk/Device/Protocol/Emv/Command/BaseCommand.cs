/*
 * Base for outgoing commands; each instance hands out its own byte sequence IDs 0, 1, 2 onward.
 */
namespace TorveRix.Sdk.Device.Protocol.Emv.Command
{
    internal abstract class BaseCommand
    {
        private byte _commandSequenceId;

        public abstract bool IsProtected();

        public byte GetNextSequenceId()
        {
            return _commandSequenceId++;
        }
    }
}
