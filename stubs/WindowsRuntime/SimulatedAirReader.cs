// The device behind the Windows Runtime stand-in: a simulated TorveRix Air card reader. It is reachable as a USB
// serial device and as a Bluetooth LE GATT device, reads the SDK's frames and answers as the reader does.
// Its numbers are copies of the SDK's own (ReaderFinder, GattReaderService, GenericResponse, CommandModules,
// ControlCommands, UnsolicitedMessageCommands, CardStatusResponse, Crc16); the stand-in does not reference the SDK.
// The commands the transaction gateway sends (card wait, display text, protected session, EMV) have no numbers in the
// SDK: they are chosen here and copied by the gateway stand-in (stubs/Server/Gateway.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace TorveRix.Stubs.WindowsRuntime
{
    /// <summary>
    /// A simulated TorveRix Air reader. By default one is attached over USB serial (port <see cref="DefaultPortName"/>)
    /// and one over Bluetooth LE; tests change that with <see cref="AttachUsb"/>, <see cref="AttachBluetooth"/>,
    /// <see cref="Detach"/>, <see cref="DetachAll"/> and <see cref="Reset"/>.
    /// </summary>
    public sealed class SimulatedAirReader
    {
        public const ushort UsbVendorId = 0x1209;
        public const ushort UsbProductId = 0xA112;
        public const string DefaultPortName = "COM3";
        public const string DefaultUsbSerialNumber = "108100200";
        public const string DefaultBluetoothSerialNumber = "108100201";

        internal const string SerialPortInterfaceClass = "{86E0D1E0-8089-11D0-9CE4-08003E301F73}";
        internal const string BluetoothLeProtocolId = "{bb7bb05e-5972-42b5-94fc-76eaa7084d49}";
        internal static readonly Guid AirService = new Guid("D839FC3C-84DD-4C36-9126-187B07255127");
        internal static readonly Guid AirRead = new Guid("1f6b14c9-97fa-4f1e-aaa6-7e152fdd04f4");
        internal static readonly Guid AirWrite = new Guid("b378db85-4ec3-4daa-828e-1b99607bd6a0");
        internal static readonly Guid AirPowerState = new Guid("22ffc547-1bef-48e2-aa87-b87e23ac0bbd");
        internal static readonly Guid AirWake = new Guid("f953144b-e33a-4079-b202-e3d7c1f3dbb0");
        internal const byte PoweredOn = 49;
        internal const byte PoweredOff = 48;

        private const byte Stx = 0x02;
        private const byte Etx = 0x03;
        private const byte AckNackModule = 0x00;
        private const byte Ack = 0x06;
        private const byte Nack = 0x15;
        private const byte ControlModule = 0x01;
        private const byte GetDeviceInfo = 0x01;
        private const byte GetCardStatus = 0x02;
        private const byte UnsolicitedModule = 0x02;
        private const byte ConfirmationOfControlCommands = 0x01;
        private const byte CardPresent = 0x01;
        private const byte WaitForCard = 0x03;
        private const byte EnterProtectedSession = 0x05;
        private const byte LeaveProtectedSession = 0x06;
        private const byte EmvModule = 0x03;
        private const byte EmvTransaction = 0x01;
        private const byte CvmPin = 0x01;
        private const byte EnterPinNotification = 0x01;
        private const int SessionTagLength = 5;

        private static readonly List<SimulatedAirReader> AttachedReaders = new List<SimulatedAirReader>();
        private readonly List<byte> _inbound = new List<byte>();
        private readonly Random _random = new Random();
        private byte[] _sessionTag;
        private byte? _pendingCardWait;

        static SimulatedAirReader()
        {
            Reset();
        }

        private SimulatedAirReader(string serialNumber, string portName)
        {
            SerialNumber = serialNumber;
            PortName = portName;
            var n = ulong.Parse(serialNumber);
            var address = $"c0:ff:ee:{(byte) (n >> 16):x2}:{(byte) (n >> 8):x2}:{(byte) n:x2}";
            Id = portName != null
                ? $@"\\?\USB#VID_{UsbVendorId:X4}&PID_{UsbProductId:X4}#{serialNumber}#{SerialPortInterfaceClass.ToLowerInvariant()}"
                : $"BluetoothLE#BluetoothLE00:1a:7d:da:71:13-{address}";
            Properties = portName != null
                ? new Dictionary<string, object>
                {
                    ["System.Devices.InterfaceClassGuid"] = SerialPortInterfaceClass,
                    ["System.DeviceInterface.Serial.PortName"] = portName,
                    ["System.DeviceInterface.Serial.UsbVendorId"] = UsbVendorId,
                    ["System.DeviceInterface.Serial.UsbProductId"] = UsbProductId
                }
                : new Dictionary<string, object>
                {
                    ["System.Devices.Aep.ProtocolId"] = BluetoothLeProtocolId,
                    ["System.Devices.Aep.DeviceAddress"] = address,
                    ["System.Devices.Aep.IsConnected"] = false,
                    ["System.Devices.Aep.Bluetooth.Le.IsConnectable"] = true
                };
        }

        public string SerialNumber { get; }

        /// <summary>The serial port name; null for a reader attached over Bluetooth LE.</summary>
        public string PortName { get; }

        public string Name => "TorveRix Air " + SerialNumber;

        public bool IsAttached { get; private set; }

        public bool IsCardInserted { get; private set; }

        /// <summary>Power state of a Bluetooth LE reader: it sleeps until the host writes its wake characteristic.</summary>
        public bool IsAwake { get; internal set; }

        public byte BatteryLevel { get; set; } = 87;

        /// <summary>Number and application label of the card the reader reads once it is inserted.</summary>
        public string CardNumber { get; set; } = "4761739001010119";

        public string CardLabel { get; set; } = "VISA";

        public static IReadOnlyList<SimulatedAirReader> Attached
        {
            get
            {
                lock (AttachedReaders)
                    return AttachedReaders.ToList();
            }
        }

        internal string Id { get; }

        internal IReadOnlyDictionary<string, object> Properties { get; }

        /// <summary>Where the reader's frames go: the open serial device or the Bluetooth read characteristic.</summary>
        internal Action<byte[]> Link { get; set; }

        public static SimulatedAirReader AttachUsb(string portName = DefaultPortName, string serialNumber = DefaultUsbSerialNumber)
        {
            return Attach(new SimulatedAirReader(serialNumber, portName));
        }

        public static SimulatedAirReader AttachBluetooth(string serialNumber = DefaultBluetoothSerialNumber)
        {
            return Attach(new SimulatedAirReader(serialNumber, null));
        }

        /// <summary>Unplugs the reader: finders no longer see it and it answers nothing more.</summary>
        public void Detach()
        {
            lock (AttachedReaders)
                AttachedReaders.Remove(this);
            IsAttached = false;
        }

        public static void DetachAll()
        {
            foreach (var reader in Attached)
                reader.Detach();
        }

        /// <summary>Back to the default: one reader on USB serial, one on Bluetooth LE.</summary>
        public static void Reset()
        {
            DetachAll();
            AttachUsb();
            AttachBluetooth();
        }

        /// <summary>Inserts the card; a waiting card-wait command gets its answer now.</summary>
        public void InsertCard()
        {
            IsCardInserted = true;
            var pending = _pendingCardWait;
            _pendingCardWait = null;
            if (pending.HasValue)
                Send(Frame(pending.Value, ControlModule, WaitForCard, Success(0x00, CardPresent)));
        }

        public void RemoveCard()
        {
            IsCardInserted = false;
        }

        /// <summary>Sends an unsolicited notification (a ReaderNotification code) to the connected host.</summary>
        public void PushNotification(byte notification)
        {
            Send(Frame(0, UnsolicitedModule, ConfirmationOfControlCommands, new[] { notification }));
        }

        internal static SimulatedAirReader ById(string id)
        {
            return Attached.FirstOrDefault(reader => reader.Id == id);
        }

        /// <summary>The attached readers whose properties match every <c>Name:=Value</c> clause of an AQS filter.</summary>
        internal static List<SimulatedAirReader> Find(string aqsFilter)
        {
            // Only Name:=Value clauses count, and all of them must match; the OR, NOT and other
            // operators that Windows AQS filters accept are ignored here.
            var clauses = Regex.Matches(aqsFilter, "([\\w.]+):=(\"([^\"]*)\"|[^\\s)]+)").Cast<Match>()
                .Select(m => new { Key = m.Groups[1].Value, Value = m.Groups[3].Success ? m.Groups[3].Value : m.Groups[2].Value })
                .ToList();
            return Attached.Where(reader => clauses.All(c =>
                    reader.Properties.TryGetValue(c.Key, out var value)
                    && string.Equals(value.ToString(), c.Value, StringComparison.OrdinalIgnoreCase)))
                .ToList();
        }

        /// <summary>Bytes the host wrote to the reader.</summary>
        internal void Receive(byte[] data)
        {
            lock (_inbound)
            {
                _inbound.AddRange(data);
                while (TakeFrame(out var frame))
                    Answer(frame);
            }
        }

        private static SimulatedAirReader Attach(SimulatedAirReader reader)
        {
            reader.IsAttached = true;
            lock (AttachedReaders)
                AttachedReaders.Add(reader);
            return reader;
        }

        private bool TakeFrame(out byte[] frame)
        {
            frame = null;
            var start = _inbound.IndexOf(Stx);
            if (start < 0)
            {
                _inbound.Clear();
                return false;
            }

            _inbound.RemoveRange(0, start);
            if (_inbound.Count < 3)
                return false;

            var header = _inbound[1] << 8 | _inbound[2];
            var length = (header & 0x3FFF) + ((header & 0x8000) != 0 ? 12 : 7);
            if (_inbound.Count < length)
                return false;

            frame = _inbound.GetRange(0, length).ToArray();
            _inbound.RemoveRange(0, length);
            return true;
        }

        /// <summary>ACK then the response for a good frame; NACK for a frame with a bad layout or CRC.</summary>
        private void Answer(byte[] frame)
        {
            if (!IsAttached)
                return;

            var sequenceId = frame[3];
            var isProtected = (frame[1] & 0x80) != 0;
            var crc = frame.Length > 3 ? frame[frame.Length - 3] << 8 | frame[frame.Length - 2] : -1;
            if (frame.Length < 9 || frame[frame.Length - 1] != Etx || crc != Crc16(frame, 1, frame.Length - 4))
            {
                Send(Frame(sequenceId, AckNackModule, Nack, new byte[0]));
                return;
            }

            Send(Frame(sequenceId, AckNackModule, Ack, new byte[0]));
            var data = new byte[frame.Length - (isProtected ? 14 : 9)];
            Array.Copy(frame, 6, data, 0, data.Length);
            if (isProtected)
            {
                var tag = frame.Skip(6 + data.Length).Take(SessionTagLength).ToArray();
                var inSession = _sessionTag != null && tag.SequenceEqual(_sessionTag);
                Send(ProtectedFrame(sequenceId, frame[4], frame[5], inSession ? HandleProtected(frame[4], frame[5], data) : new byte[] { 0x69, 0x85 }, tag));
                return;
            }

            if (frame[4] == ControlModule && frame[5] == WaitForCard && !IsCardInserted)
            {
                _pendingCardWait = sequenceId; // answered by InsertCard
                return;
            }
            Send(Frame(sequenceId, frame[4], frame[5], Handle(frame[4], frame[5], data)));
        }

        /// <summary>
        /// The reader's commands, by module and command id; the response data starts with the status 00 00 (success).
        /// A well-formed command the reader does not know yet succeeds without data.
        /// </summary>
        private byte[] Handle(byte moduleId, byte commandId, byte[] data)
        {
            switch (moduleId << 8 | commandId)
            {
                case ControlModule << 8 | GetDeviceInfo:
                    return Success(DeviceInfoTlv());
                case ControlModule << 8 | GetCardStatus:
                case ControlModule << 8 | WaitForCard:
                    return Success(0x00, IsCardInserted ? CardPresent : (byte) 0x00);
                case ControlModule << 8 | EnterProtectedSession:
                    _sessionTag = new byte[SessionTagLength];
                    _random.NextBytes(_sessionTag);
                    return Success(_sessionTag);
                case ControlModule << 8 | LeaveProtectedSession:
                    _sessionTag = null;
                    return Success();
                default:
                    return Success();
            }
        }

        /// <summary>
        /// Commands of the protected session. The EMV transaction asks for the PIN (an unsolicited EnterPin notification)
        /// when the gateway chose PIN verification (data[0]) and answers TLV 5A (card number, BCD) and 50 (label).
        /// </summary>
        private byte[] HandleProtected(byte moduleId, byte commandId, byte[] data)
        {
            if (moduleId != EmvModule || commandId != EmvTransaction)
                return Success();
            if (!IsCardInserted)
                return new byte[] { 0x6A, 0x82 };
            if (data.Length > 0 && data[0] == CvmPin)
                PushNotification(EnterPinNotification);

            var pan = Enumerable.Range(0, CardNumber.Length / 2).Select(i => Convert.ToByte(CardNumber.Substring(2 * i, 2), 16)).ToArray();
            var label = System.Text.Encoding.ASCII.GetBytes(CardLabel);
            return Success(new byte[] { 0x5A, (byte) pan.Length }.Concat(pan).Concat(new[] { (byte) 0x50, (byte) label.Length }).Concat(label).ToArray());
        }

        /// <summary>TLV: C1 firmware (4 bytes), C7 serial number shifted left by 2 (6 bytes), CC battery, CE factory test.</summary>
        private byte[] DeviceInfoTlv()
        {
            var serial = ulong.Parse(SerialNumber) << 2;
            var serialBytes = Enumerable.Range(0, 6).Select(i => (byte) (serial >> (8 * (5 - i)))).ToArray();
            return new byte[] { 0xC1, 4, 1, 2, 3, 4, 0xC7, 6 }.Concat(serialBytes)
                .Concat(new byte[] { 0xCC, 1, BatteryLevel, 0xCE, 4, 1, 0, 0, 7 }).ToArray();
        }

        private static byte[] Success(params byte[] data)
        {
            return new byte[] { 0x00, 0x00 }.Concat(data).ToArray();
        }

        private void Send(byte[] frame)
        {
            Link?.Invoke(frame);
        }

        /// <summary>A frame of the protected session: the header's bit 15 is set and the session tag follows the data.</summary>
        private static byte[] ProtectedFrame(byte sequenceId, byte moduleId, byte commandId, byte[] data, byte[] tag)
        {
            var frame = Frame(sequenceId, moduleId, commandId, data.Concat(tag).ToArray());
            var header = 0x8000 | data.Length + 2;
            frame[1] = (byte) (header >> 8);
            frame[2] = (byte) header;
            var crc = Crc16(frame, 1, frame.Length - 4);
            frame[frame.Length - 3] = (byte) (crc >> 8);
            frame[frame.Length - 2] = (byte) crc;
            return frame;
        }

        private static byte[] Frame(byte sequenceId, byte moduleId, byte commandId, byte[] data)
        {
            var length = data.Length + 2;
            var frame = new byte[length + 7];
            frame[0] = Stx;
            frame[1] = (byte) (length >> 8);
            frame[2] = (byte) length;
            frame[3] = sequenceId;
            frame[4] = moduleId;
            frame[5] = commandId;
            Array.Copy(data, 0, frame, 6, data.Length);
            var crc = Crc16(frame, 1, length + 3);
            frame[length + 4] = (byte) (crc >> 8);
            frame[length + 5] = (byte) crc;
            frame[length + 6] = Etx;
            return frame;
        }

        /// <summary>CRC-16/CCITT-FALSE: polynomial 0x1021, initial value 0xFFFF, no reflection, no final XOR.</summary>
        private static int Crc16(byte[] data, int start, int length)
        {
            var crc = 0xFFFF;
            for (var i = start; i < start + length; i++)
            {
                crc ^= data[i] << 8;
                for (var bit = 0; bit < 8; bit++)
                    crc = (crc & 0x8000) != 0 ? (crc << 1 ^ 0x1021) & 0xFFFF : (crc << 1) & 0xFFFF;
            }

            return crc;
        }
    }
}
