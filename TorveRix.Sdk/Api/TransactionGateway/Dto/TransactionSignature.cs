/*
 * Public signature capture: a list of gesture points, each with X, Y and a time delta, plus
 * version, time, tries and stroke width.
 */
using System.Collections.Generic;

namespace TorveRix.Sdk.Api.TransactionGateway.Dto
{
    public class TransactionSignature
    {
        public uint Version;
        public List<TransactionSignaturePoint> Gesture;
        public uint Time;
        public uint Tries;
        public uint StrokeWidth;
    }

    public class TransactionSignaturePoint
    {
        public uint X;
        public uint Y;
        public uint TimeDelta;
    }
}
