using System.Collections.Generic;

namespace TorveRix.Sdk.Device.Protocol.Tlv.Dto
{
    /// <summary>
    /// A constructed BER-TLV data object with the data objects it holds.
    /// </summary>
    internal class TlvTemplate
    {
        public TlvTag Tag { get; set; }

        /// <summary>
        /// Decoded one level deep; nested constructed objects stay as raw bytes.
        /// </summary>
        public List<TlvTag> Tags { get; set; }
    }
}
