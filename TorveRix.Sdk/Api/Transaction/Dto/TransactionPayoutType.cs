namespace TorveRix.Sdk.Api.Transaction.Dto
{
    /// <summary>
    /// Parsed from API strings by ITransactionPayoutTypeMapper; the result may be null.
    /// </summary>
    public enum TransactionPayoutType
    {
        /// <summary>
        /// Bank account
        /// </summary>
        BankAccount,

        /// <summary>
        /// Prepaid card
        /// </summary>
        PrepaidCard
    }
}
