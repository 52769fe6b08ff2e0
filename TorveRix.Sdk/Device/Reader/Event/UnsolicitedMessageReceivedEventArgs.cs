/*
 * Carries a converted unsolicited reader message to subscribers of
 * CardReader.UnsolicitedMessageReceived, which is raised while a command waits for its response.
 */
using TorveRix.Sdk.Device.Protocol.Emv.Response;
using System;
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Device.Reader.Event
{
    [ExcludeFromCodeCoverage]
    internal class UnsolicitedMessageReceivedEventArgs : EventArgs
    {
        public UnsolicitedMessageResponse Message { get; }

        public UnsolicitedMessageReceivedEventArgs(UnsolicitedMessageResponse message)
        {
            Message = message;
        }
    }
}
