// Stand-in for WMI (System.Management; Mono's throws NotImplementedException): answers the classes the SDK asks for
// (Win32_ComputerSystem, Win32_Processor, Win32_BIOS, Win32_BaseBoard, Win32_NetworkAdapter) from this machine's
// /sys/class/dmi/id, /proc/cpuinfo and /sys/class/net. A value that cannot be read is an empty string.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ManagementException : Exception
    {
    }

    public class ManagementClass : IDisposable
    {
        private const string Dmi = "/sys/class/dmi/id/";
        private const string Net = "/sys/class/net/";

        /// <summary>CPUID leaf 1 EDX feature flags in bit order, as /proc/cpuinfo names them.</summary>
        private static readonly string[] EdxFlags =
        {
            "fpu", "vme", "de", "pse", "tsc", "msr", "pae", "mce", "cx8", "apic", "", "sep", "mtrr", "pge", "mca", "cmov",
            "pat", "pse36", "pn", "clflush", "", "dts", "acpi", "mmx", "fxsr", "sse", "sse2", "ss", "ht", "tm", "ia64", "pbe"
        };

        private readonly string _path;

        public ManagementClass(string path)
        {
            _path = path;
        }

        /// <summary>Nothing to release: the instances are read from files, not from a WMI connection.</summary>
        public void Dispose()
        {
        }

        public ManagementObjectCollection GetInstances()
        {
            // Class names are matched exactly and case-sensitively, and a path with a namespace
            // such as root\cimv2:Win32_BIOS throws ManagementException; WMI matches class names
            // ignoring case and accepts such paths.
            switch (_path)
            {
                // Every instance here carries only the listed properties; any other name, such as
                // Name, makes the indexer throw ManagementException, though each of these WMI
                // classes defines it.
                case "Win32_ComputerSystem":
                    return Of(new ManagementBaseObject(("Manufacturer", Read(Dmi + "sys_vendor")), ("Model", Read(Dmi + "product_name"))));
                case "Win32_BIOS":
                    return Of(new ManagementBaseObject(("Manufacturer", Read(Dmi + "bios_vendor")),
                        ("SerialNumber", Read(Dmi + "product_serial")), ("SKU", Read(Dmi + "product_sku"))));
                case "Win32_BaseBoard":
                    return Of(new ManagementBaseObject(("Manufacturer", Read(Dmi + "board_vendor")),
                        ("Product", Read(Dmi + "board_name")), ("SerialNumber", Read(Dmi + "board_serial"))));
                case "Win32_Processor":
                    return Of(Processors().ToArray());
                case "Win32_NetworkAdapter":
                    return Of(NetworkAdapters().ToArray());
                default:
                    throw new ManagementException();
            }
        }

        /// <summary>One instance per processor package; on x86 ProcessorId is the CPUID leaf 1 EDX and EAX words in hex.</summary>
        private static IEnumerable<ManagementBaseObject> Processors()
        {
            var blocks = Read("/proc/cpuinfo").Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries)
                .Select(block => block.Split('\n').Select(line => line.Split(new[] { ':' }, 2))
                    .Where(pair => pair.Length == 2)
                    .GroupBy(pair => pair[0].Trim()).ToDictionary(g => g.Key, g => g.First()[1].Trim()));
            foreach (var cpu in blocks.GroupBy(cpu => Value(cpu, "physical id")).Select(g => g.First()))
            {
                if (!int.TryParse(Value(cpu, "cpu family"), out var family) || !int.TryParse(Value(cpu, "model"), out var model))
                {
                    yield return new ManagementBaseObject(("ProcessorId", ArmMainId(cpu)));
                    continue;
                }

                int.TryParse(Value(cpu, "stepping"), out var stepping);
                var eax = stepping | (model & 0xF) << 4 | Math.Min(family, 0xF) << 8 | (model >> 4) << 16
                          | (family > 0xF ? family - 0xF : 0) << 20;
                var flags = Value(cpu, "flags").Split(' ');
                var edx = Enumerable.Range(0, 32).Where(bit => EdxFlags[bit] != "" && flags.Contains(EdxFlags[bit]))
                    .Aggregate(0u, (word, bit) => word | 1u << bit);
                yield return new ManagementBaseObject(("ProcessorId", $"{edx:X8}{eax:X8}"));
            }
        }

        /// <summary>An ARM processor's main id register (MIDR) in hex, from its /proc/cpuinfo fields; else empty.</summary>
        private static string ArmMainId(Dictionary<string, string> cpu)
        {
            var fields = new[] { "CPU implementer", "CPU variant", "CPU architecture", "CPU part", "CPU revision" }
                .Select(key => Value(cpu, key)).ToArray();
            if (fields.Any(field => field == ""))
                return "";
            var v = fields.Select(field => Convert.ToInt32(field, field.StartsWith("0x") ? 16 : 10)).ToArray();
            return $"{v[0] << 24 | v[1] << 20 | (v[2] == 8 ? 0xF : v[2]) << 16 | v[3] << 4 | v[4]:X8}";
        }

        /// <summary>
        /// One instance per interface; PhysicalAdapter when it has a device behind it; PNPDeviceID from the device's
        /// PCI id (PCI\VEN_xxxx&amp;DEV_xxxx) or else its modalias.
        /// </summary>
        private static IEnumerable<ManagementBaseObject> NetworkAdapters()
        {
            var interfaces = Directory.Exists(Net) ? Directory.GetDirectories(Net) : new string[0];
            foreach (var path in interfaces)
            {
                var uevent = Read(path + "/device/uevent").Split('\n').Select(line => line.Split(new[] { '=' }, 2))
                    .Where(pair => pair.Length == 2).GroupBy(pair => pair[0]).ToDictionary(g => g.Key, g => g.First()[1]);
                var pciId = Value(uevent, "PCI_ID").Split(':');
                var pnpDeviceId = pciId.Length == 2
                    ? $"PCI\\VEN_{pciId[0]}&DEV_{pciId[1]}"
                    : Value(uevent, "MODALIAS").ToUpperInvariant();
                yield return new ManagementBaseObject(
                    ("DeviceID", Read(path + "/ifindex")),
                    ("MACAddress", Read(path + "/address").ToUpperInvariant()),
                    ("PhysicalAdapter", Directory.Exists(path + "/device")),
                    ("PNPDeviceID", pnpDeviceId));
            }
        }

        private static string Value(Dictionary<string, string> values, string key)
        {
            return values.TryGetValue(key, out var value) ? value : "";
        }

        private static string Read(string file)
        {
            try
            {
                return File.ReadAllText(file).Trim();
            }
            catch (Exception)
            {
                // A file that cannot be read gives an empty string, where WMI gives null for a
                // property without a value.
                return "";
            }
        }

        private static ManagementObjectCollection Of(params ManagementBaseObject[] instances)
        {
            return new ManagementObjectCollection(instances);
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly ManagementBaseObject[] _instances;

        internal ManagementObjectCollection(ManagementBaseObject[] instances)
        {
            _instances = instances;
        }

        /// <summary>
        /// Enumerates ManagementBaseObject instances, not ManagementObject as WMI's collection
        /// does, so a foreach over ManagementObject throws InvalidCastException here.
        /// </summary>
        public IEnumerator GetEnumerator() => _instances.GetEnumerator();

        public void Dispose()
        {
        }
    }

    /// <summary>A WMI instance; its properties enumerate in WMI's order, by name ignoring case.</summary>
    public class ManagementBaseObject
    {
        private readonly PropertyData[] _properties;

        internal ManagementBaseObject(params (string Name, object Value)[] properties)
        {
            _properties = properties.OrderBy(p => p.Name, StringComparer.OrdinalIgnoreCase)
                .Select(p => new PropertyData(p.Name, p.Value)).ToArray();
        }

        public virtual PropertyDataCollection Properties => new PropertyDataCollection(_properties);

        public object this[string propertyName]
        {
            get => Find(propertyName).Value;
            set => Find(propertyName).Value = value;
        }

        private PropertyData Find(string name)
        {
            return _properties.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))
                   ?? throw new ManagementException();
        }
    }

    public class PropertyDataCollection : IEnumerable
    {
        private readonly PropertyData[] _properties;

        internal PropertyDataCollection(PropertyData[] properties)
        {
            _properties = properties;
        }

        public IEnumerator GetEnumerator() => _properties.GetEnumerator();
    }

    public class PropertyData
    {
        internal PropertyData(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public object Value { get; set; }
    }
}
