/*
 * Contract for recognising an unsolicited confirmation message and converting it to its typed
 * form.
 */
namespace TorveRix.Sdk.Device.Protocol.Emv.Response.Converter
{
    internal interface IUnsolicitedMessageResponseConverter
    {
        bool IsUnsolicitedMessage(GenericResponse response);
        UnsolicitedMessageResponse ConvertTo(GenericResponse response);
    }
}
