// Stand-in for Windows.Devices.SerialCommunication: the serial port of a simulated TorveRix Air reader attached over USB.
using System;
using TorveRix.Stubs.WindowsRuntime;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Devices.SerialCommunication
{
    public enum SerialParity
    {
        None = 0
    }

    public enum SerialStopBitCount
    {
        One = 0
    }

    public enum SerialHandshake
    {
        None = 0
    }

    public sealed class SerialDevice : IDisposable
    {
        private readonly SimulatedAirReader _reader;
        private readonly InputQueue _input = new InputQueue();

        private SerialDevice(SimulatedAirReader reader)
        {
            _reader = reader;
            PortName = reader.PortName;
            OutputStream = new OutputSink(reader.Receive);
            reader.Link = _input.Add;
        }

        public string PortName { get; }
        /// <summary>
        /// This stub only stores these settings, and they change nothing. Windows applies them to
        /// the port. Here ReadTimeout does not bound a read, which waits in InputQueue until data
        /// arrives or the device is closed.
        /// </summary>
        public TimeSpan WriteTimeout { get; set; }
        public TimeSpan ReadTimeout { get; set; }
        public uint BaudRate { get; set; } = 9600;
        public SerialParity Parity { get; set; }
        public SerialStopBitCount StopBits { get; set; }
        public ushort DataBits { get; set; } = 8;
        public SerialHandshake Handshake { get; set; }

        public IInputStream InputStream => _input;

        public IOutputStream OutputStream { get; }

        public static string GetDeviceSelector(string portName)
        {
            return $"System.Devices.InterfaceClassGuid:=\"{SimulatedAirReader.SerialPortInterfaceClass}\" AND System.DeviceInterface.Serial.PortName:=\"{portName}\"";
        }

        public static string GetDeviceSelectorFromUsbVidPid(ushort vendorId, ushort productId)
        {
            return $"System.Devices.InterfaceClassGuid:=\"{SimulatedAirReader.SerialPortInterfaceClass}\" AND System.DeviceInterface.Serial.UsbVendorId:={vendorId} AND System.DeviceInterface.Serial.UsbProductId:={productId}";
        }

        /// <summary>Opens the serial port of an attached USB reader; null when no such device is attached.</summary>
        public static IAsyncOperation<SerialDevice> FromIdAsync(string deviceId)
        {
            var reader = SimulatedAirReader.ById(deviceId);
            return AsyncOperation.Done(reader?.PortName != null ? new SerialDevice(reader) : null);
        }

        public void Dispose()
        {
            if (_reader.Link == (Action<byte[]>) _input.Add)
                _reader.Link = null;
            _input.Dispose();
            OutputStream.Dispose();
        }
    }
}
