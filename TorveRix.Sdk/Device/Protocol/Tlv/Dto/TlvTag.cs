namespace TorveRix.Sdk.Device.Protocol.Tlv.Dto
{
    /// <summary>
    /// A BER-TLV data object.
    /// </summary>
    internal class TlvTag
    {
        /// <summary>
        /// The tag bytes as upper-case hex without separators, e.g. "C1" or "9F02".
        /// </summary>
        public string TagName { get; set; }

        public TlvClassType ClassType { get; set; }

        public TlvDataObjectType DataObjectType { get; set; }

        /// <summary>
        /// Never null from TlvTagParser.Parse; an empty value gives a zero-length array.
        /// </summary>
        public byte[] Value { get; set; }
    }
}
