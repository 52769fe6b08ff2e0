using System.Collections.Generic;
using TorveRix.Sdk.Api.Transaction.Dto;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
    /// <summary>
    /// Interface for a mapper to convert API objects to DTO objects for
    /// paymentType field.
    /// </summary>
    internal interface ITransactionPaymentTypeMapper
    {
        /// <summary>
        /// Maps a list of TransactionPaymentType DTOs to string collection.
        /// </summary>
        /// <param name="transactionPaymentTypes">The DTO collection</param>
        /// <returns>The collection of strings</returns>
        List<string> ListToString(List<TransactionPaymentType> transactionPaymentTypes);

        /// <summary>
        /// Maps a string to a TransactionPaymentType.
        /// </summary>
        /// <param name="paymentType">The payment type as a string</param>
        /// <returns>The TransactionPaymentType DTO</returns>
        TransactionPaymentType? FromString(string paymentType);
    }
}
