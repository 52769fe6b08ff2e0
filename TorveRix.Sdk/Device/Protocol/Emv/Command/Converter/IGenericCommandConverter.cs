namespace TorveRix.Sdk.Device.Protocol.Emv.Command.Converter
{
    /// <summary>
    /// Two-way conversion between raw bytes and a GenericCommand.
    /// </summary>
    internal interface IGenericCommandConverter
    {
        byte[] ToArray(GenericCommand command);
        GenericCommand FromArray(byte[] data);
    }
}
