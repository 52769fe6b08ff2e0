// Stand-in for Windows.Devices.Enumeration: finds the attached simulated TorveRix Air readers by AQS filter.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using TorveRix.Stubs.WindowsRuntime;
using Windows.Foundation;

namespace Windows.Devices.Enumeration
{
    public enum DeviceInformationKind
    {
        AssociationEndpoint = 5
    }

    public sealed class DeviceInformation
    {
        private DeviceInformation(SimulatedAirReader reader)
        {
            Id = reader.Id;
            Name = reader.Name;
            Properties = reader.Properties;
        }

        public string Id { get; }
        public string Name { get; }
        public IReadOnlyDictionary<string, object> Properties { get; }

        public static IAsyncOperation<DeviceInformationCollection> FindAllAsync(string aqsFilter)
        {
            return AsyncOperation.Done(new DeviceInformationCollection(Find(aqsFilter)));
        }

        /// <summary>
        /// This stub ignores additionalProperties and kind and builds the watcher from the filter
        /// alone. Windows uses them to choose the extra properties fetched and the kind of device
        /// object enumerated.
        /// </summary>
        public static DeviceWatcher CreateWatcher(string aqsFilter, IEnumerable<string> additionalProperties,
            DeviceInformationKind kind)
        {
            return new DeviceWatcher(aqsFilter);
        }

        internal static List<DeviceInformation> Find(string aqsFilter)
        {
            return SimulatedAirReader.Find(aqsFilter).ConvertAll(reader => new DeviceInformation(reader));
        }
    }

    public sealed class DeviceInformationCollection : IReadOnlyList<DeviceInformation>
    {
        private readonly List<DeviceInformation> _items;

        internal DeviceInformationCollection(List<DeviceInformation> items)
        {
            _items = items;
        }

        public int Count => _items.Count;

        public DeviceInformation this[int index] => _items[index];

        public IEnumerator<DeviceInformation> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class DeviceInformationUpdate
    {
    }

    /// <summary>Raises Added for each matching attached reader, then EnumerationCompleted; Stopped on Stop().</summary>
    public sealed class DeviceWatcher
    {
        private readonly string _aqsFilter;
        private volatile bool _stopped;

        internal DeviceWatcher(string aqsFilter)
        {
            _aqsFilter = aqsFilter;
        }

        public event TypedEventHandler<DeviceWatcher, DeviceInformation> Added;
#pragma warning disable 67 // readers are not plugged in or out while a watcher runs
        public event TypedEventHandler<DeviceWatcher, DeviceInformationUpdate> Updated;
        public event TypedEventHandler<DeviceWatcher, DeviceInformationUpdate> Removed;
#pragma warning restore 67
        public event TypedEventHandler<DeviceWatcher, object> EnumerationCompleted;
        public event TypedEventHandler<DeviceWatcher, object> Stopped;

        public void Start()
        {
            Task.Run(() =>
            {
                foreach (var device in DeviceInformation.Find(_aqsFilter))
                {
                    if (_stopped)
                        return;
                    Added?.Invoke(this, device);
                }

                EnumerationCompleted?.Invoke(this, null);
            });
        }

        public void Stop()
        {
            _stopped = true;
            Stopped?.Invoke(this, null);
        }
    }
}
