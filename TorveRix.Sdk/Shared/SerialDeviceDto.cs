/*
 * Adapts a WinRT SerialDevice to ISerialDeviceDto. Every setting property reads and writes
 * straight through to Device, so Device must be assigned before any other member is used.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Windows.Devices.SerialCommunication;
using Windows.Storage.Streams;

namespace TorveRix.Sdk.Shared
{
    [ExcludeFromCodeCoverage]
    internal class SerialDeviceDto : ISerialDeviceDto
    {
        public string PortName => Device.PortName;
        public TimeSpan WriteTimeout { get => Device.WriteTimeout; set => Device.WriteTimeout = value; }
        public TimeSpan ReadTimeout { get => Device.ReadTimeout; set => Device.ReadTimeout = value; }
        public SerialDevice Device { get; set; }
        public uint BaudRate { get => Device.BaudRate; set => Device.BaudRate = value; }
        public SerialParity Parity { get => Device.Parity; set => Device.Parity = value; }
        public SerialStopBitCount StopBits { get => Device.StopBits; set => Device.StopBits = value; }
        public ushort DataBits { get => Device.DataBits; set => Device.DataBits = value; }
        public SerialHandshake Handshake { get => Device.Handshake; set => Device.Handshake = value; }

        /// <summary>
        /// Creates a new DataReader over the input stream on each call. Disposing a DataReader also
        /// closes its stream unless DetachStream is called first, and the same holds for
        /// DataWriter.
        /// </summary>
        public DataReader GetDataReader()
        {
            return new DataReader(Device.InputStream);
        }

        public DataWriter GetDataWriter()
        {
            return new DataWriter(Device.OutputStream);
        }

        /// <summary>
        /// Disposes the wrapped device, after which none of the pass-through properties or stream
        /// factories can be used.
        /// </summary>
        public void Dispose()
        {
            Device.Dispose();
        }
    }
}
