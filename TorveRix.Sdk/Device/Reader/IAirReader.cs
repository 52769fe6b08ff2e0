namespace TorveRix.Sdk.Device.Reader
{
    /// <summary>
    /// A TorveRix Air (or Air Lite) card reader.
    /// </summary>
    internal interface IAirReader : ICardReader
    {
    }
}
