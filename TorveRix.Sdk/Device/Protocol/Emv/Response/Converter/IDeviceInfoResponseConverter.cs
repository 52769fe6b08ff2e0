/*
 * Contract for turning a generic response into a device information result.
 */
namespace TorveRix.Sdk.Device.Protocol.Emv.Response.Converter
{
    internal interface IDeviceInfoResponseConverter
    {
        DeviceInfoResponse ConvertTo(GenericResponse response);
    }
}
