/*
 * Copies application and SDK information from the environment types into the request types sent to
 * the transaction gateway, field for field and without conversion.
 */
using TorveRix.Sdk.Api.TransactionGateway.Json.Base;
using TorveRix.Sdk.Environment.ApplicationInformation;

namespace TorveRix.Sdk.Api.TransactionGateway.Mapper
{
    internal class ApplicationInformationRequestMapper : IApplicationInformationRequestMapper
    {
        /// <summary>
        /// There is no null check, so a null argument throws NullReferenceException.
        /// </summary>
        public ApplicationInformationRequest FromApplicationInformation(ApplicationInformation applicationInformation)
        {
            return new ApplicationInformationRequest
            {
                Id = applicationInformation.Id,
                Version = applicationInformation.Version,
                VersionName = applicationInformation.VersionName
            };
        }

        /// <summary>
        /// The SDK variant carries the target SDK version instead of a version name.
        /// </summary>
        public SdkApplicationInformationRequest FromSdkApplicationInformation(SdkApplicationInformation sdkApplicationInformation)
        {
            return new SdkApplicationInformationRequest
            {
                Id = sdkApplicationInformation.Id,
                Version = sdkApplicationInformation.Version,
                TargetSdkVersion = sdkApplicationInformation.TargetSdkVersion
            };
        }
    }
}
