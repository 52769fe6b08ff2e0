namespace TorveRix.Sdk.Api {

    /// <summary>
    /// In what environment does the SDK operate?
    /// </summary>
    internal enum EnvironmentType {
        /// <summary>
        /// Production is the first member, so default(EnvironmentType) is Production.
        /// </summary>
        Production,
        Staging,
        Theta,
        Beta
    }
}
