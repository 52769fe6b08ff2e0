using System.Collections.Generic;
using TorveRix.Sdk.Device.Protocol.Tlv.Dto;

namespace TorveRix.Sdk.Device.Protocol.Tlv.Parser
{
    /// <summary>
    /// Defines behavior for objects that manipulate TLV tags.
    /// </summary>
    internal interface ITlvTagParser
    {
        /// <summary>
        /// Parses a byte array for the first token found at the given position.
        /// </summary>
        /// <param name="data">Byte array to look into.</param>
        /// <param name="startIndex">Index to start looking into.</param>
        /// <returns>An object representing the first tag.</returns>
        TlvTag Parse(byte[] data, int startIndex = 0);

        /// <summary>
        /// Parses a byte array for all the tags found at the given position.
        /// </summary>
        /// <param name="data">Byte array to look into.</param>
        /// <param name="startIndex">Index to start looking into.</param>
        /// <returns>All the tags in the given array, parsed and available.</returns>
        List<TlvTag> ParseAll(byte[] data, int startIndex = 0);

        /// <summary>
        /// Serializes the specified object representing a TLV token to the a byte array representation.
        /// </summary>
        /// <param name="tag">Token to serialize.</param>
        /// <returns>Byte array containing the serialized token.</returns>
        byte[] Serialize(TlvTag tag);
    }
}
