namespace TorveRix.Sdk.Api.TransactionGateway
{
    /// <summary>
    /// Enum telling whether checkout, wait for card presence, transaction after signup has been completed.
    /// In-flight values.
    /// </summary>
    public enum PaymentStatus
    {
        /// <summary>
        /// NotStarted is the first member, so it is the default value of an unset PaymentStatus.
        /// </summary>
        NotStarted,
        InProgress,
        Successful,
        Failed,
        WaitForSignature,
        Error
    }
}
