using TorveRix.Sdk.Environment.Wmi;
using TorveRix.Sdk.Shared;
using System.Collections.Generic;
using Unity;

namespace TorveRix.Sdk.Environment.DeviceInformation
{
    /// <summary>
    /// A service that provides device informatoin.
    /// </summary>
    internal class DeviceInformationService : IDeviceInformationService
    {
        [Dependency]
        public ISystemEnvironmentFacade SystemEnvironmentFacade { get; set; }

        [Dependency]
        public IWmiService WmiService { get; set; }

        [Dependency]
        public IDeviceInformationUuidGenerator DeviceInformationUuidGenerator { get; set; }

        /// <summary>
        /// Gets the device information.
        /// </summary>
        /// <returns>
        /// A device information object.
        /// </returns>
        public DeviceInformation GetDeviceInformation()
        {
            // Uuid is left out of the initializer because the generator reads SystemName and Model
            // from this object.
            var deviceInformation = new DeviceInformation
            {
                Name = SystemEnvironmentFacade.GetMachineName(),
                SystemName = SystemEnvironmentFacade.GetSystemName(),
                Model = GetManufacturerModel(),
                SystemVersion = SystemEnvironmentFacade.GetOSVersion()
            };

            // This must stay after the initializer: the id hashes SystemName and Model, so
            // changing either value changes the Uuid.
            deviceInformation.Uuid = DeviceInformationUuidGenerator.GenerateUniqueId(deviceInformation);
            return deviceInformation;
        }

        /// <summary>
        /// Gets the manufacturer/model combination.
        /// </summary>
        /// <returns>
        /// A string containing the manufacturer or the model.
        /// </returns>
        private string GetManufacturerModel()
        {
            var properties = new[] { "Manufacturer", "Model" };
            IList<string> values = WmiService.GetWmiValues("Win32_ComputerSystem", properties);
            // Needs at least two values back, or the indexer throws. Values come in the WMI
            // object's own property order, not this array's. Trim drops the space when one part is
            // empty.
            return $"{values[0]} {values[1]}".Trim();
        }
    }
}
