using System.Threading.Tasks;
using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;

namespace TorveRix.Sdk.Api.Transaction
{
    /// <summary>
    /// Interface for the transaction service in the TorveRix API.
    /// </summary>
    internal interface ITransactionService
    {
        /// <summary>
        /// Gets the list of transactions.
        /// </summary>
        /// <param name="request">The request params to filter the transactions to retrieve.</param>
        /// <returns>
        /// An asynchronous task that returns a paginated list of transactions.
        /// </returns>
        Task<TransactionHistoryList> GetHistoryAsync(GetHistoryRequest request);

        /// <summary>
        /// Gets the details of the transaction with the given Id.
        /// </summary>
        /// <param name="request">The request with the transactionId to retrieve.</param>
        /// <returns>The transaction with the specified data, or null if the transaction could not be retrieved.</returns>
        Task<TransactionDetails> GetDetailsAsync(GetDetailsRequest request);

        /// <summary>
        /// Creates a new transaction paid with cash.
        /// </summary>
        /// <param name="request">The required data to create the transaction. </param>
        /// <returns>The transaction with the specified data, or null if the transaction could not be created.</returns>
        Task<CashTransaction> MakeCashTransactionAsync(CashTransactionRequest request);
    }
}
