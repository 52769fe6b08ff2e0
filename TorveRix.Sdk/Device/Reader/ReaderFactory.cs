/*
 * Builds a card reader for a connection by asking the connection for its reader type, resolving
 * the matching reader from the container and attaching the connection.
 */
using TorveRix.Sdk.Device.Protocol.Emv.Response.Converter;
using TorveRix.Sdk.Device.Reader.Connection;
using System;
using Unity;

namespace TorveRix.Sdk.Device.Reader
{
    internal class ReaderFactory : IReaderFactory
    {
        [Dependency]
        public IUnityContainer Container { get; set; }

        public ICardReader GetReader(IBaseConnection connection)
        {
            if (connection == null)
                throw new ArgumentNullException(nameof(connection));

            // Both Air and AirLite connections get an IAirReader, and any other type throws. On a
            // Bluetooth GATT connection the type comes from its GATT service.
            var cardReaderType = connection.GetCardReaderType();
            switch (cardReaderType)
            {
                case CardReaderType.Air:
                case CardReaderType.AirLite:
                    var readerAir = Container.Resolve<IAirReader>();
                    readerAir.SetConnection(connection);
                    return readerAir;
                default:
                    throw new InvalidOperationException("Cannot determine a valid card reader type.");
            }
        }
    }
}
