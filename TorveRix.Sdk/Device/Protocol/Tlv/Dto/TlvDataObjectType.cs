namespace TorveRix.Sdk.Device.Protocol.Tlv.Dto
{
    /// <summary>
    /// The data object type specification.
    /// </summary>
    internal enum TlvDataObjectType
    {
        /// <summary>
        /// Zero is the default value, so a data object whose type was never set reads as Unknown,
        /// not as primitive.
        /// </summary>
        Unknown = 0x0,
        /// <summary>
        /// The content of primitive data object shall be an immutable sequence
        /// of resolved value bytes.
        /// Primitive data objects shall conform to the further specifications
        /// brought by the entity using their tag values.
        /// </summary>
        PrimitiveDataObject = 0x1,
        /// <summary>
        /// The content of a constructed data object shall be a sequence of data
        /// objects, primitive or constructed.
        /// </summary>
        ContructedDataObject = 0x2,
    }
}
