/*
 * Tests reader discovery, connection and command exchange over the simulated USB and Bluetooth Air
 * readers. Each test instance gets a fresh SDK Unity container, and IReaderFinder and the
 * converters are resolved from it. Tests that open a reader keep it in _reader, so Dispose can
 * close its connection before resetting the simulated readers. The failure cases use
 * QuickAirReader, whose short poll and ACK waits make NACK and timeout errors show up quickly.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TorveRix.Sdk;
using TorveRix.Sdk.Device.Protocol.Emv.Command;
using TorveRix.Sdk.Device.Protocol.Emv.Response.Converter;
using TorveRix.Sdk.Device.Reader;
using TorveRix.Sdk.Device.Reader.Connection;
using TorveRix.Sdk.Device.Reader.Service;
using TorveRix.Sdk.Shared;
using TorveRix.Stubs.WindowsRuntime;
using Unity;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Xunit;

// the simulated readers are shared by all tests
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TorveRix.Tests
{
    public class ReaderTests : IDisposable
    {
        private readonly IUnityContainer _container = new SdkUnityContainer().Container;
        /// <summary>
        /// Set by the tests that open a reader so Dispose can close its connection; it stays null
        /// in discovery-only tests, hence the null check there.
        /// </summary>
        private ICardReader _reader;

        private IReaderFinder Finder => _container.Resolve<IReaderFinder>();

        public void Dispose()
        {
            _reader?.Connection.Dispose();
            SimulatedAirReader.Reset();
        }

        [Fact]
        public async Task FindAllUsbListsTheAttachedReaderAndNoneWhenDetached()
        {
            var service = new TorveRixService();

            var found = Assert.Single(await service.CardReader.FindAllUsbAsync());
            // Detaching between the two searches shows that the second FindAllUsbAsync sees the
            // reader gone.
            SimulatedAirReader.DetachAll();

            Assert.Equal(SimulatedAirReader.DefaultPortName, found.PortName);
            Assert.Equal(SimulatedAirReader.DefaultUsbSerialNumber, found.SerialNumber);
            Assert.Equal(ConnectionType.Usb, found.ConnectionType);
            Assert.Empty(await service.CardReader.FindAllUsbAsync());
        }

        [Fact]
        public async Task FindAllBluetoothGattFindsTheAirReader()
        {
            var found = await new TorveRixService().CardReader.FindAllBluetoothGattAsync(CardReaderType.Air, 0, 1);

            // The Bluetooth reader is listed under a name ending in its serial number.
            Assert.Equal("TorveRix Air " + SimulatedAirReader.DefaultBluetoothSerialNumber, Assert.Single(found).Name);
        }

        [Fact]
        public async Task DeviceInfoOverUsb()
        {
            _reader = await Finder.GetReaderBySerialDeviceInformation(
                new SerialDeviceInformation { PortName = SimulatedAirReader.DefaultPortName });

            var info = await _reader.GetDeviceInfoAsync();

            Assert.Equal(new Version(1, 2, 3, 4), info.FirmwareVersion);
            Assert.Equal(SimulatedAirReader.DefaultUsbSerialNumber, info.SerialNumber);
            // Firmware version, serial number and battery level all come from the simulated
            // reader's device-info reply.
            Assert.Equal(87, info.BatteryLevel);
        }

        [Fact]
        public async Task DeviceInfoOverBluetooth()
        {
            var device = Assert.Single(await Finder.FindAllBluetoothGattAsync(CardReaderType.Air, 0, 1));
            _reader = await Finder.GetBluetoothReaderByDeviceInformation(device, CardReaderType.Air);
            // The read characteristic is taken from the GATT connection so the test can confirm
            // the reply arrives through its ValueChanged event.
            var read = ((BluetoothGattConnection) _reader.Connection).ReaderGatt.ReadCharacteristic;
            IGattCharacteristicFacade notifiedBy = null;
            read.ValueChanged += (sender, args) => notifiedBy = sender;

            var info = await _reader.GetDeviceInfoAsync();

            Assert.Equal(SimulatedAirReader.DefaultBluetoothSerialNumber, info.SerialNumber);
            Assert.Equal(ConnectionType.BluetoothGatt, _reader.Media);
            // After the exchange the simulated Bluetooth reader reports itself awake.
            Assert.True(SimulatedAirReader.Attached.Single(r => r.PortName == null).IsAwake);
            Assert.Same(read, notifiedBy);
        }

        [Fact]
        public async Task BluetoothReaderGoneIsNotAccessible()
        {
            var device = Assert.Single(await Finder.FindAllBluetoothGattAsync(CardReaderType.Air, 0, 1));
            // The GATT service is fetched while the reader is still attached; detaching afterwards
            // lets the test see how a vanished device fails.
            var service = (await _container.Resolve<IBluetoothLeDeviceFacade>().FromIdAsync(device.Id)).Services.Single();
            SimulatedAirReader.DetachAll();

            var characteristics = await _container.Resolve<IGattDeviceServiceFacade>().GetCharacteristicsForUuid(new Guid(GattReaderService.AirReadCharacteristic), service);
            var error = await Assert.ThrowsAsync<InvalidOperationException>(() => Finder.GetBluetoothReaderByDeviceInformation(device, CardReaderType.Air));

            // A characteristic lookup on a gone device reports Unreachable instead of throwing,
            // while connecting through the finder throws InvalidOperationException.
            Assert.Equal(GattCommunicationStatus.Unreachable, characteristics.Status);
            Assert.Equal("Reader not accessible.", error.Message);
        }

        [Fact]
        public async Task CardStatusShowsAnInsertedCard()
        {
            _reader = await Finder.GetDefaultUsbReader();
            var converter = _container.Resolve<ICardStatusResponseConverter>();
            // The same raw command is sent before and after the card goes in, so the two replies
            // differ only in card presence.
            var cardStatus = new CardReaderCommand { Command = new byte[] { 0x00, 0x02, 0x00, 0x01, 0x02 } };

            var before = converter.ConvertTo(await _reader.SendCommandAsync(cardStatus));
            SimulatedAirReader.Attached.First().InsertCard();
            var after = converter.ConvertTo(await _reader.SendCommandAsync(cardStatus));

            Assert.False(before.IsCardAvailable());
            Assert.True(after.IsCardAvailable());
        }

        [Fact]
        public async Task UnsolicitedNotificationRaisesEvent()
        {
            _reader = await Finder.GetDefaultUsbReader();
            ReaderNotification? received = null;
            _reader.UnsolicitedMessageReceived += (sender, args) => received = args.Message.Notification;

            // The pushed notification is raised as UnsolicitedMessageReceived during the
            // GetDeviceInfoAsync exchange that follows.
            SimulatedAirReader.Attached.First().PushNotification((byte) ReaderNotification.EnterPin);
            await _reader.GetDeviceInfoAsync();

            Assert.Equal(ReaderNotification.EnterPin, received);
        }

        [Fact]
        public async Task ReaderThatNacksFails()
        {
            var reader = await QuickReaderAsync();
            var badCrc = new byte[14];
            badCrc[0] = 0x02;
            badCrc[1] = 0x80; // protected, 2 bytes long
            badCrc[2] = 0x02;
            badCrc[13] = 0x03;

            // The reader answers this frame with a NACK, which SendCommandAsync reports as
            // ReaderCommunicationException.
            var error = await Assert.ThrowsAsync<ReaderCommunicationException>(
                () => reader.SendCommandAsync(new GenericCommand { BackingData = badCrc }, 100));

            Assert.Contains("NACK", error.Message);
        }

        [Fact]
        public async Task ReaderThatNeverAnswersFails()
        {
            var reader = await QuickReaderAsync();
            SimulatedAirReader.DetachAll();

            // With the reader detached no reply comes, and QuickAirReader's short wait ends the
            // call with a Timeout error.
            var error = await Assert.ThrowsAsync<ReaderCommunicationException>(() => reader.GetDeviceInfoAsync());

            Assert.Contains("Timeout", error.Message);
        }

        private async Task<ICardReader> QuickReaderAsync()
        {
            _reader = await Finder.GetDefaultUsbReader();
            // Resolved from the container so it gets the same dependencies as the SDK's AirReader,
            // then given the connection the finder opened; _reader still holds that connection so
            // Dispose closes it.
            var reader = _container.Resolve<QuickAirReader>();
            reader.SetConnection(_reader.Connection);
            return reader;
        }

        /// <summary>The Air reader with short waits, so that failures show within a second.</summary>
        internal class QuickAirReader : AirReader
        {
            /// <summary>
            /// The 20 ms poll period and the 200 ms ACK wait let the NACK and timeout tests finish
            /// well within a second.
            /// </summary>
            protected override int DataPollPeriodMillis => 20;
            protected override int AckTimeoutMillis => 200;
        }
    }
}
