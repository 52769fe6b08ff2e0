using System.Threading.Tasks;
using TorveRix.Sdk.Api.Transaction.Dto;

namespace TorveRix.Sdk.Api.Facade
{
    /// <summary>
    /// Describes methods related to common actions done based on transaction data. 
    /// Internal use only.
    /// </summary>
    internal interface ITransactionServiceFacadeInternal : ITransactionServiceFacade
    {
        /// <summary>
        /// Gets list of all transactions
        /// </summary>
        /// <returns>TransactionHistoryList dto object</returns>
        Task<TransactionHistoryList> GetHistoryAsync(GetHistoryRequest request);

        /// <summary>
        /// Gets details of a single transaction
        /// </summary>
        /// <param name="request">GetDetailsRequest dto object</param>
        /// <returns>TransactionDetails dto object</returns>
        Task<TransactionDetails> GetDetailsAsync(GetDetailsRequest request);
    }
}
