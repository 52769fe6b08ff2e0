using System.Collections.Generic;
using TorveRix.Sdk.Device.Protocol.Tlv.Dto;

namespace TorveRix.Sdk.Device.Protocol.Tlv.Parser
{
    /// <summary>
    /// Defines behavior for objects that manipulate TLV templates.
    /// </summary>
    internal interface ITlvTemplateParser
    {
        /// <summary>
        /// Parses a byte array for all the templates found.
        /// </summary>
        /// <param name="data">Byte array to look into.</param>
        /// <returns>All the templates in the given array, parsed and available.</returns>
        List<TlvTemplate> ParseAll(byte[] data);

        /// <summary>
        /// Serializes the specified template to its byte representation.
        /// </summary>
        /// <param name="template">Template to look into.</param>
        /// <returns>Byte array containing the serialized template.</returns>
        byte[] Serialize(TlvTemplate template);
    }
}
