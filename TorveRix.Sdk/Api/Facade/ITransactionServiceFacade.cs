using System.Threading.Tasks;
using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;

namespace TorveRix.Sdk.Api.Facade
{
    /// <summary>
    /// Describes methods related to common actions done based on transaction data. 
    /// Public api surface.
    /// </summary>
    public interface ITransactionServiceFacade
    {
        /// <summary>
        /// Creates a cash transaction. 
        /// </summary>
        /// <param name="request">CashTransactionRequest dto object</param>
        /// <returns>CashTransaction dto object</returns>
        Task<CashTransaction> MakeCashTransactionAsync(CashTransactionRequest request);
    }
}
