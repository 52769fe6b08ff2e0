/*
 * Thrown by the reader, connection and GATT service code for failed sends, timeouts, NACKs and
 * missing characteristics. Some throws carry no message.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Device.Reader
{
    [ExcludeFromCodeCoverage]
    internal class ReaderCommunicationException : Exception
    {
        public ReaderCommunicationException()
        {
        }

        public ReaderCommunicationException(string message) : base(message)
        {
        }

        public ReaderCommunicationException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
