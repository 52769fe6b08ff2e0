/*
 * Tests reader framing and TLV encoding with the SDK's own Unity container, so parsers and
 * converters are resolved the way the SDK wires them. Frames are made by serializing a
 * DeviceInfoCommand and are then fed back through the response parser. This checks frame
 * detection, the integrity check, and the split between complete frames and leftover bytes.
 */
using System;
using TorveRix.Sdk;
using TorveRix.Sdk.Device.Protocol.Emv;
using TorveRix.Sdk.Device.Protocol.Emv.Command;
using TorveRix.Sdk.Device.Protocol.Emv.Command.Converter;
using TorveRix.Sdk.Device.Protocol.Emv.Response;
using TorveRix.Sdk.Device.Protocol.Tlv.Dto;
using TorveRix.Sdk.Device.Protocol.Tlv.Parser;
using Unity;
using Xunit;

namespace TorveRix.Tests
{
    public class ReaderProtocolTests
    {
        private readonly IUnityContainer _container = new SdkUnityContainer().Container;

        private byte[] DeviceInfoFrame() => _container.Resolve<IBaseCommandConverter>().ToArray(new DeviceInfoCommand());

        [Fact]
        public void FramedCommandIsFoundAndParsed()
        {
            var parser = _container.Resolve<IGenericResponseParser>();
            var frame = DeviceInfoFrame();
            var stream = new byte[] { 0x55 }; // noise, a frame, then the start of the next one
            // Layout is 1 noise byte, the whole frame, then the first 3 bytes of a second copy, so
            // a frame of n bytes gives a stream of n + 4.
            Array.Resize(ref stream, 1 + frame.Length + 3);
            Array.Copy(frame, 0, stream, 1, frame.Length);
            Array.Copy(frame, 0, stream, 1 + frame.Length, 3);

            // The leading noise is skipped, one complete frame is returned, and the 3 bytes of the
            // unfinished frame come back in rest for the next read.
            var found = parser.FindAllResponses(stream, out var rest);
            var parsed = parser.FromArray(Assert.Single(found));

            Assert.Equal(frame, found[0]);
            Assert.Equal(3, rest.Length);
            Assert.Equal((byte) CommandModules.ControlCommands, parsed.ModuleId);
            Assert.Equal((byte) ControlCommands.GetDeviceInfo, parsed.CommandId);
            // A device-info request carries no payload and is neither ACK nor NACK.
            Assert.Empty(parsed.Payload);
            Assert.False(parsed.IsAck() || parsed.IsNack());
        }

        [Fact]
        public void FrameWithBadCrcIsRejected()
        {
            var frame = DeviceInfoFrame();
            // Flipping every bit of one byte near the end must make the frame fail its check, so
            // FromArray throws ArgumentException.
            frame[frame.Length - 2] ^= 0xFF;

            Assert.Throws<ArgumentException>(() => _container.Resolve<IGenericResponseParser>().FromArray(frame));
        }

        [Fact]
        public void TlvWithMultiByteTagAndLongLengthRoundTrips()
        {
            var parser = _container.Resolve<ITlvTagParser>();
            var value = new byte[200];
            value[199] = 7;
            var data = parser.Serialize(new TlvTag { TagName = "9F1A", Value = value });

            var tags = parser.ParseAll(data);

            // A 200-byte value needs the BER long length form: after the two tag bytes comes 0x81,
            // meaning one length byte follows, then 200.
            Assert.Equal(new byte[] { 0x9F, 0x1A, 0x81, 200 }, new[] { data[0], data[1], data[2], data[3] });
            Assert.Equal("9F1A", Assert.Single(tags).TagName);
            // The class comes from the top bits of the first tag byte; 0x9F has them set to 10,
            // which is context-specific.
            Assert.Equal(TlvClassType.ContextSpecificClass, tags[0].ClassType);
            Assert.Equal(value, tags[0].Value);
        }
    }
}
