namespace TorveRix.Sdk.Device.Reader
{
    /// <summary>
    /// Defines the types of TorveRix Card Readers.
    /// </summary>
    public enum CardReaderType
    {
        /// <summary>
        /// Air has value zero, so an unset CardReaderType means Air.
        /// </summary>
        Air,
        AirLite
    }
}
