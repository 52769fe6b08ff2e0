using System.Collections.Generic;
using TorveRix.Sdk.Api.User.Dto;
using TorveRix.Sdk.Api.User.Json;

namespace TorveRix.Sdk.Api.User.Mapper
{
    /// <summary>
    /// Interface for MerchantProfileBankAccountResponse mapper.
    /// </summary>
    internal interface IMerchantProfileBankAccountResponseMapper
    {
        /// <summary>
        /// Convert an list of MerchantProfileBankAccountResponse API object to a list of MerchantProfileBankAccount DTO objects.
        /// </summary>
        /// <param name="response">The Api list to map.</param>
        /// <returns>The list of Dtos converted from Api objects.</returns>
        List<MerchantProfileBankAccount> FromListMerchantProfileBankAccountResponse(List<MerchantProfileBankAccountResponse> response);

        /// <summary>
        /// Convert an MerchantProfileBankAccountResponse API object to MerchantProfileBankAccount DTO object.
        /// </summary>
        /// <param name="response">The Api object to map.</param>
        /// <returns>The Dto converted from the Api object.</returns>
        MerchantProfileBankAccount FromMerchantProfileBankAccountResponse(MerchantProfileBankAccountResponse response);
    }
}
