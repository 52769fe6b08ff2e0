using TorveRix.Sdk.Environment.Net;
using TorveRix.Sdk.Environment.Wmi;
using System;
using System.Text;
using TorveRix.Sdk.Shared;
using Unity;

namespace TorveRix.Sdk.Environment.DeviceInformation
{
    /// <summary>
    /// A service that generates unique ID for devices.
    /// </summary>
    internal class DeviceInformationUuidGenerator : IDeviceInformationUuidGenerator
    {
        [Dependency]
        public IWmiService WmiService { get; set; }

        [Dependency]
        public INetworkAdapterService NetworkAdapterService { get; set; }

        [Dependency]
        public IHashAlgorithmFacade HashAlgorithmFacade { get; set; }

        /// <summary>
        /// Generates an unique id for a device.
        /// </summary>
        /// <param name="deviceInformation">The device information for which to generate a uuid.</param>
        /// <returns>
        /// A string containing the generated uuid for the provided device information.
        /// </returns>
        public string GenerateUniqueId(DeviceInformation deviceInformation)
        {
            // The id is SHA-256 over "SystemName,Model," then every processor, BIOS and baseboard
            // value, each followed by a comma, then the default MAC. Changing any source, its
            // order or the separator changes every device's id.
            var stringBuilder = new StringBuilder();
            stringBuilder.Append(deviceInformation.SystemName).Append(",");
            stringBuilder.Append(deviceInformation.Model).Append(",");

            // Add processor Id
            var processorIdentifier = WmiService.GetWmiValues("Win32_Processor", new[] { "ProcessorId" });
            // Every instance returned adds its value, so the processor count affects the id.
            foreach (string currentProcessorIdentifier in processorIdentifier)
            {
                stringBuilder.Append(currentProcessorIdentifier).Append(",");
            }

            // Add BIOS info
            var biosInfo = WmiService.GetWmiValues("Win32_BIOS", new[] { "Manufacturer", "SerialNumber", "SKU" });
            foreach (string currentBiosInfo in biosInfo)
            {
                stringBuilder.Append(currentBiosInfo).Append(",");
            }

            // Add motherboard info
            var motherBoardInfo = WmiService.GetWmiValues("Win32_BaseBoard", new[] { "Manufacturer", "Product", "SerialNumber" });
            foreach (string currentMotherBoardInfo in motherBoardInfo)
            {
                stringBuilder.Append(currentMotherBoardInfo).Append(",");
            }

            // Add default mac
            stringBuilder.Append(NetworkAdapterService.GetDefaultMac());

            // Hash everything up.
            byte[] hashedBytes = HashAlgorithmFacade.ComputeSHA256Hash(new UTF8Encoding().GetBytes(stringBuilder.ToString()));
            // 32 hash bytes give 64 upper-case hex digits once BitConverter's dashes are removed,
            // e.g. "0A-FF" -> "0AFF".
            return BitConverter.ToString(hashedBytes).Replace("-", "");
        }
    }
}
