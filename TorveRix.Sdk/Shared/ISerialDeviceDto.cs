/*
 * Serial port contract covering the port name and read and write timeouts. It also covers baud
 * rate, parity, stop bits, data bits and handshake, plus reader and writer factories over the
 * device streams and Dispose.
 */
using System;
using Windows.Devices.SerialCommunication;
using Windows.Storage.Streams;

namespace TorveRix.Sdk.Shared
{
    internal interface ISerialDeviceDto
    {
        string PortName { get; }
        TimeSpan WriteTimeout { get; set; }
        TimeSpan ReadTimeout { get; set; }
        uint BaudRate { get; set; }
        SerialParity Parity { get; set; }
        SerialStopBitCount StopBits { get; set; }
        ushort DataBits { get; set; }
        SerialHandshake Handshake { get; set; }

        DataReader GetDataReader();
        DataWriter GetDataWriter();
        void Dispose();
    }
}
