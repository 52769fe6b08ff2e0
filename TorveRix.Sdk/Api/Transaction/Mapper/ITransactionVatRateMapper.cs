using System.Collections.Generic;
using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
    /// <summary>
    /// Interface for a mapper to convert API objects to DTO objects for
    /// TransactionVatRate.
    /// </summary>
    internal interface ITransactionVatRateMapper
    {
        /// <summary>
        /// Maps a TransactionVatRateResponse API object to a single TransactionVatRate DTO object.
        /// </summary>
        /// <param name="vatRate">The object to convert.</param>
        /// <returns>A TransactionVatRate DTO object.</returns>
        TransactionVatRate FromApiResponse(TransactionVatRateResponse vatRate);

        /// <summary>
        /// Maps a list of TransactionVatRateResponse API object to a list of TransactionVatRate DTO object.
        /// </summary>
        /// <param name="vatRates">The VAT rates to convert.</param>
        /// <returns>The list of converted TransactionVatRate DTO objects.</returns>
        List<TransactionVatRate> FromListApiResponse(List<TransactionVatRateResponse> vatRates);
    }
}
