namespace TorveRix.Sdk.Api.Transaction.Dto
{
    /// <summary>
    /// Converted to and from API strings by ITransactionPaymentTypeMapper; FromString returns a
    /// nullable, so parsing may yield no value.
    /// </summary>
    public enum TransactionPaymentType
    {
        /// <summary>
        /// Cash payment
        /// </summary>
        Cash,

        /// <summary>
        /// Card present
        /// </summary>
        Pos,

        /// <summary>
        /// Card not present
        /// </summary>
        Ecom,

        /// <summary>
        /// Payment by Bitcoin
        /// </summary>
        BitCoin,

        /// <summary>
        /// TorveRix internal balance
        /// </summary>
        Balance,

        /// <summary>
        /// Payment by telephone
        /// </summary>
        Moto
    }
}
