/*
 * Resolves a USB or Bluetooth GATT connection from the Unity container and binds it to the given
 * device. Only GATT connections get the reader type, which defaults to Air; any other connection
 * type throws InvalidOperationException.
 */
using System;
using TorveRix.Sdk.Shared;
using Unity;

namespace TorveRix.Sdk.Device.Reader.Connection
{
    internal class ConnectionFactory : IConnectionFactory
    {
        [Dependency]
        public IUnityContainer Container { get; set; }

        public IBaseConnection GetConnection(IDeviceInformationDto device, ConnectionType connectionType,
            CardReaderType cardReaderType = CardReaderType.Air)
        {
            switch (connectionType)
            {
                case ConnectionType.Usb:
                    // What comes back depends on the container's registration; the device is set
                    // before the connection is returned.
                    var usbConnection = Container.Resolve<IUsbConnection>();
                    usbConnection.SetDevice(device);
                    return usbConnection;
                case ConnectionType.BluetoothGatt:
                    var gattConnection = Container.Resolve<IBluetoothGattConnection>();
                    gattConnection.SetDevice(device, cardReaderType);
                    return gattConnection;
                default:
                    throw new InvalidOperationException("Cannot determine a valid connection type.");
            }
        }
    }
}
