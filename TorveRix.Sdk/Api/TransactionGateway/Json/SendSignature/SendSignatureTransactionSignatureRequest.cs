/*
 * JSON signature payload whose version, time, tries and stroke width match the public
 * TransactionSignature, except that each gesture point is an array of unsigned integers rather
 * than an object.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.TransactionGateway.Json.SendSignature
{
    internal class SendSignatureTransactionSignatureRequest
    {
        [JsonProperty("version")]
        public uint Version { get; set; }

        [JsonProperty("gesture")]
        public List<uint[]> Gesture { get; set; }

        [JsonProperty("time")]
        public uint Time { get; set; }

        [JsonProperty("tries")]
        public uint Tries { get; set; }

        [JsonProperty("stroke_width")]
        public uint StrokeWidth { get; set; }
    }
}
