namespace TorveRix.Sdk.Device.Protocol.Emv.Response
{
    /// <summary>
    /// Answer to <see cref="ControlCommands.GetCardStatus"/>: a 16-bit status word whose bit 0 is set while a card
    /// is in the reader.
    /// </summary>
    internal class CardStatusResponse : GenericResponse
    {
        /// <summary>
        /// Only bit 0 is tested: Status 0x0003 still counts as card available, 0x0002 does not.
        /// </summary>
        internal const ushort CardAvailableFlag = 0x0001;

        public ushort Status { get; set; }

        public bool IsCardAvailable()
        {
            return (Status & CardAvailableFlag) != 0;
        }
    }
}
