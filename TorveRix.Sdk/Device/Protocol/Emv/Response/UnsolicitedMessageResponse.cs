/*
 * Generic response extended with the notification decoded from its one-byte payload; excluded from
 * code coverage.
 */
using System.Diagnostics.CodeAnalysis;
using TorveRix.Sdk.Device.Reader;
using TorveRix.Sdk.Shared;

namespace TorveRix.Sdk.Device.Protocol.Emv.Response
{
    [ExcludeFromCodeCoverage]
    internal class UnsolicitedMessageResponse : GenericResponse
    {
        public ReaderNotification Notification { get; set; }
    }
}
