/*
 * Contract for turning a generic response into a card status result.
 */
namespace TorveRix.Sdk.Device.Protocol.Emv.Response.Converter
{
    internal interface ICardStatusResponseConverter
    {
        CardStatusResponse ConvertTo(GenericResponse response);
    }
}
