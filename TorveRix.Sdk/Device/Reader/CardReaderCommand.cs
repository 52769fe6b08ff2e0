/*
 * Holds raw command bytes and a per-command timeout, which defaults to 60 * 1000 = 60000 ms.
 */
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Device.Reader
{
    [ExcludeFromCodeCoverage]
    internal class CardReaderCommand
    {
        public const int DefaultTimeoutMillis = 60 * 1000;

        public byte[] Command { get; set; }

        public int TimeoutMillis { get; set; } = DefaultTimeoutMillis;
    }
}
