namespace TorveRix.Sdk.Api.Transaction.Dto
{
    /// <summary>
    /// Mapped both ways by ITransactionStatusMapper: ListToString turns a list into strings,
    /// FromString parses one, possibly to null.
    /// </summary>
    public enum TransactionStatus
    {
        /// <summary>
        /// Transaction successful
        /// </summary>
        Successful,

        /// <summary>
        /// Transaction has been cancelled
        /// </summary>
        Cancelled,

        /// <summary>
        /// Transaction failed
        /// </summary>
        Failed,

        /// <summary>
        /// Transaction paid out
        /// </summary>
        PaidOut,

        /// <summary>
        /// Transaction has been refunded
        /// </summary>
        Refunded,

        /// <summary>
        /// Transaction has been charged back
        /// </summary>
        ChargeBack
    }
}
