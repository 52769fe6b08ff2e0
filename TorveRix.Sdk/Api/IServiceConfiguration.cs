/*
 * Exposes the two base URLs ApiClient posts to, plus an environment setter.
 */
namespace TorveRix.Sdk.Api {

    internal interface IServiceConfiguration {

        string ApiServiceUrl { get; }
        string TxgServiceUrl { get; }

        void SetEnvironmentType(EnvironmentType environmentType);
    }
}
