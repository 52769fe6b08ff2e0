/*
 * Holds the two service base URLs the SDK calls. It starts from the production pair and lets
 * appSettings replace either one.
 */
using System.Configuration;

namespace TorveRix.Sdk.Api
{
    class ServiceConfiguration : IServiceConfiguration
    {
        public string ApiServiceUrl { get; set; }
        public string TxgServiceUrl { get; set; }

        public ServiceConfiguration()
        {
            // Production values go in first so each URL has a value even when its appSettings key
            // is missing; a key that is present replaces only its own URL.
            SetEnvironmentType(EnvironmentType.Production);

            // The application config's appSettings, when present, point the SDK elsewhere
            ApiServiceUrl = ConfigurationManager.AppSettings["ApiServiceUrl"] ?? ApiServiceUrl;
            TxgServiceUrl = ConfigurationManager.AppSettings["TxgServiceUrl"] ?? TxgServiceUrl;
        }

        /// <summary>
        /// Sets both URLs to the fixed pair for the given environment. A value with no matching
        /// case leaves both unchanged, and calling this after construction overwrites any
        /// appSettings values.
        /// </summary>
        public void SetEnvironmentType(EnvironmentType environmentType)
        {
            switch (environmentType)
            {
                case EnvironmentType.Staging:
                {
                    ApiServiceUrl = "https://api.stage-env.example";
                    TxgServiceUrl = "https://txg.stage-env.example";
                    break;
                }
                case EnvironmentType.Beta:
                {
                    ApiServiceUrl = "https://api-beta.stage-env.example";
                    TxgServiceUrl = "https://txg-beta.stage-env.example";
                    break;
                }
                case EnvironmentType.Theta:
                {
                    ApiServiceUrl = "https://api-theta.stage-env.example";
                    TxgServiceUrl = "https://txg-theta.stage-env.example";
                    break;
                }
                case EnvironmentType.Production:
                {
                    ApiServiceUrl = "https://api.payments-live.example";
                    TxgServiceUrl = "https://txg.payments-live.example";
                    break;
                }
            }
        }
    }
}
