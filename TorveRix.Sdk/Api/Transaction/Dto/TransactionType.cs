namespace TorveRix.Sdk.Api.Transaction.Dto
{
    /// <summary>
    /// Mapped both ways, like TransactionStatus, through ITransactionTypeMapper.
    /// </summary>
    public enum TransactionType
    {
        /// <summary>
        /// Payment/Sale
        /// </summary>
        Payment,

        /// <summary>
        /// Refund
        /// </summary>
        Refund,

        /// <summary>
        /// Charge back
        /// </summary>
        ChargeBack,

        /// <summary>
        /// Payout
        /// </summary>
        Payout
    }
}
