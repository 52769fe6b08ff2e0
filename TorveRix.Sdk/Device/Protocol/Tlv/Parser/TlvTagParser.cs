/*
 * Reads and writes BER-TLV data objects. Parsing moves one shared index through the byte array:
 * tag bytes, then length, then value. It leaves the index at the next object, so ParseAll can read
 * objects back to back until the array ends. Serialize rebuilds the tag bytes from the hex TagName
 * and writes a short-form or long-form length before the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorveRix.Sdk.Device.Protocol.Tlv.Dto;

namespace TorveRix.Sdk.Device.Protocol.Tlv.Parser
{
    /// <summary>
    /// BER-TLV: the tag's first byte holds the class (bits 8-7) and the constructed flag (bit 6); low bits 11111 mean
    /// more tag bytes follow while their bit 8 is set. A length below 0x80 is one byte, else 0x8n is followed by n
    /// big-endian length bytes.
    /// </summary>
    internal class TlvTagParser : ITlvTagParser
    {
        /// <summary>
        /// The index is passed by value, so the caller's start index does not move.
        /// </summary>
        public TlvTag Parse(byte[] data, int startIndex = 0)
        {
            return Parse(data, ref startIndex);
        }

        public List<TlvTag> ParseAll(byte[] data, int startIndex = 0)
        {
            var tags = new List<TlvTag>();
            // Stops only at the end of the array, so a partial object at the end makes Parse
            // throw.
            while (startIndex < data.Length)
                tags.Add(Parse(data, ref startIndex));

            return tags;
        }

        public byte[] Serialize(TlvTag tag)
        {
            var tagBytes = Enumerable.Range(0, tag.TagName.Length / 2)
                .Select(i => Convert.ToByte(tag.TagName.Substring(i * 2, 2), 16));
            var length = tag.Value.Length;
            var lengthBytes = new List<byte>();
            // Runs only for the long form and pushes the length bytes big-endian: 300 gives 01 2C
            // with prefix 0x82. Lengths below 0x80 skip the loop and become one byte.
            for (var rest = length; rest > 0 && length >= 0x80; rest >>= 8)
                lengthBytes.Insert(0, (byte) rest);
            lengthBytes.Insert(0, length < 0x80 ? (byte) length : (byte) (0x80 | lengthBytes.Count));

            return tagBytes.Concat(lengthBytes).Concat(tag.Value).ToArray();
        }

        private static TlvTag Parse(byte[] data, ref int index)
        {
            var tagStart = index;
            var first = data[index++];
            if ((first & 0x1F) == 0x1F)
            {
                while ((data[index++] & 0x80) != 0)
                {
                }
            }

            var tagName = BitConverter.ToString(data, tagStart, index - tagStart).Replace("-", string.Empty);

            int length = data[index++];
            if (length >= 0x80)
            {
                var lengthBytes = length & 0x7F;
                length = 0;
                for (var i = 0; i < lengthBytes; i++)
                    length = (length << 8) | data[index++];
            }

            // Checks only the value; running out of bytes while reading the tag or length throws
            // IndexOutOfRangeException instead.
            if (index + length > data.Length)
                throw new ArgumentException($"TLV tag {tagName} is longer than the data");

            var value = new byte[length];
            Array.Copy(data, index, value, 0, length);
            index += length;

            // ClassType is the top two bits plus one, so 0x9F gives 2 + 1 = 3; bit 6 (0x20) marks
            // a constructed object.
            return new TlvTag
            {
                TagName = tagName,
                ClassType = (TlvClassType) ((first >> 6) + 1),
                DataObjectType = (first & 0x20) != 0
                    ? TlvDataObjectType.ContructedDataObject
                    : TlvDataObjectType.PrimitiveDataObject,
                Value = value
            };
        }
    }
}
