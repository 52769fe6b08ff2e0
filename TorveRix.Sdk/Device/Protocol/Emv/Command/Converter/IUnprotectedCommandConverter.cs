namespace TorveRix.Sdk.Device.Protocol.Emv.Command.Converter
{
    internal interface IUnprotectedCommandConverter
    {
        /// <summary>
        /// Serializes commands whose IsProtected always returns false.
        /// </summary>
        byte[] ToArray(UnprotectedCommand command);
    }
}
