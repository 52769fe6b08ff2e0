using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
    /// <summary>
    /// Converts the API cash transaction response into the CashTransaction DTO returned by
    /// MakeCashTransactionAsync.
    /// </summary>
    internal interface ICashTransactionResponseMapper
    {
        /// <summary>
        /// Maps a CashTransactionResponse object to a CashTransaction object.
        /// </summary>
        /// <param name="response">CashTransactionResponse object</param>
        /// <returns>CashTransaction object</returns>
        CashTransaction FromCashTransactionResponse(CashTransactionResponse response);
    }
}
