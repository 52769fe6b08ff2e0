/*
 * Card reader that keeps all command handling from CardReader and reports the firmware identifier
 * "air".
 */
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Device.Reader
{
    [ExcludeFromCodeCoverage]
    internal class AirReader : CardReader, IAirReader
    {
        public override string FirmwareIdentifier => "air";
    }
}
