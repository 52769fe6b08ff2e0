namespace TorveRix.Sdk.Device.Protocol.Emv.Command.Converter
{
    internal interface IBaseCommandConverter
    {
        /// <summary>
        /// Serializes any command, protected or not, into its byte form.
        /// </summary>
        byte[] ToArray(BaseCommand command);
    }
}
