/*
 * Turns any command into frame bytes by picking the converter for its runtime type. Unity fills
 * both converters through property injection, so they stay null if the object is created without
 * the container.
 */
using TorveRix.Sdk.Device.Protocol.Emv.Command;
using TorveRix.Sdk.Device.Protocol.Emv.Command.Converter;
using Unity;

namespace TorveRix.Sdk.Device.Protocol.Emv.Command.Converter
{
    internal class BaseCommandConverter: IBaseCommandConverter
    {
        [Dependency]
        public IUnprotectedCommandConverter UnprotectedCommandConverter {get;set;}
        [Dependency]
        public IGenericCommandConverter GenericCommandConverter { get; set; }


        public byte[] ToArray(BaseCommand command)
        {
            switch (command)
            {
                case UnprotectedCommand unprotectedCommand:
                    return UnprotectedCommandConverter.ToArray(unprotectedCommand);
                case GenericCommand genericCommand:
                    return GenericCommandConverter.ToArray(genericCommand);
            }

            // Any other BaseCommand subtype gives null rather than an exception.
            return null;
        }
    }
}
