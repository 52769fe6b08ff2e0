/*
 * Parses top-level constructed objects into templates whose children are parsed one level deep. A
 * template is serialized by joining its serialized children under the template's tag.
 */
using System.Collections.Generic;
using System.Linq;
using TorveRix.Sdk.Device.Protocol.Tlv.Dto;
using Unity;

namespace TorveRix.Sdk.Device.Protocol.Tlv.Parser
{
    internal class TlvTemplateParser : ITlvTemplateParser
    {
        [Dependency]
        public ITlvTagParser TlvTagParser { get; set; }

        public List<TlvTemplate> ParseAll(byte[] data)
        {
            // Primitive top-level objects are dropped.
            return TlvTagParser.ParseAll(data)
                .Where(tag => tag.DataObjectType == TlvDataObjectType.ContructedDataObject)
                .Select(tag => new TlvTemplate { Tag = tag, Tags = TlvTagParser.ParseAll(tag.Value) })
                .ToList();
        }

        public byte[] Serialize(TlvTemplate template)
        {
            // Serializing needs only TagName and Value, so class and object type are left unset.
            return TlvTagParser.Serialize(new TlvTag
            {
                TagName = template.Tag.TagName,
                Value = template.Tags.SelectMany(TlvTagParser.Serialize).ToArray()
            });
        }
    }
}
