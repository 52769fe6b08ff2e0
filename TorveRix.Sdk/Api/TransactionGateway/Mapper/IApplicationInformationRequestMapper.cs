/*
 * Converts application information, both the host application's and the SDK's own, into the
 * matching request objects in the gateway's Json.Base namespace.
 */
using TorveRix.Sdk.Api.TransactionGateway.Json.Base;
using TorveRix.Sdk.Environment.ApplicationInformation;

namespace TorveRix.Sdk.Api.TransactionGateway.Mapper
{
    internal interface IApplicationInformationRequestMapper
    {
        ApplicationInformationRequest FromApplicationInformation (ApplicationInformation applicationInformation);
        SdkApplicationInformationRequest FromSdkApplicationInformation(SdkApplicationInformation sdkApplicationInformation);
    }
}
