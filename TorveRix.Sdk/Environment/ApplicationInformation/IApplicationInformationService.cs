namespace TorveRix.Sdk.Environment.ApplicationInformation
{
    /// <summary>
    /// A service that provides access to application information.
    /// </summary>
    internal interface IApplicationInformationService
    {
        /// <summary>
        /// Gets application information of the service.
        /// </summary>
        /// <returns>A new ApplicationInformation object.</returns>
        ApplicationInformation GetApplicationInformation();

        /// <summary>
        /// Gets SDK application information.
        /// </summary>
        /// <returns>A new SdkApplicationInformation object.</returns>
        SdkApplicationInformation GetSdkApplicationInformation();
    }
}
