namespace TorveRix.Sdk.Device.Reader.Connection
{
    /// <summary>
    /// Defines the type of media used for communication with the card reader.
    /// </summary>
    public enum ConnectionType
    {
        /// <summary>
        /// Usb has value zero, so an unset ConnectionType means Usb.
        /// </summary>
        Usb,
        BluetoothGatt
    }
}
