/*
 * Copies the environment's device information into the gateway request type field by field,
 * without conversion.
 */
using TorveRix.Sdk.Api.TransactionGateway.Json.Base;
using TorveRix.Sdk.Environment.DeviceInformation;

namespace TorveRix.Sdk.Api.TransactionGateway.Mapper
{
    internal class DeviceInformationRequestMapper : IDeviceInformationRequestMapper
    {
        /// <summary>
        /// There is no null check, so a null argument throws NullReferenceException.
        /// </summary>
        public DeviceInformationRequest FromDeviceInformation(DeviceInformation deviceInformation)
        {
            return new DeviceInformationRequest
            {
                Name = deviceInformation.Name,
                SystemName = deviceInformation.SystemName,
                Model = deviceInformation.Model,
                SystemVersion = deviceInformation.SystemVersion,
                Uuid = deviceInformation.Uuid
            };
        }
    }
}
