/*
 * Converts the environment's device information into the DeviceInformationRequest of the gateway's
 * Json.Base namespace.
 */
using TorveRix.Sdk.Api.TransactionGateway.Json.Base;
using TorveRix.Sdk.Environment.DeviceInformation;

namespace TorveRix.Sdk.Api.TransactionGateway.Mapper
{
    internal interface IDeviceInformationRequestMapper
    {
        DeviceInformationRequest FromDeviceInformation(DeviceInformation deviceInformation);
    }
}
