/*
 * Converts bank account JSON objects into public MerchantProfileBankAccount values, copying all
 * seven fields one to one.
 */
using System.Collections.Generic;
using System.Linq;
using TorveRix.Sdk.Api.User.Dto;
using TorveRix.Sdk.Api.User.Json;

namespace TorveRix.Sdk.Api.User.Mapper
{
    class MerchantProfileBankAccountResponseMapper : IMerchantProfileBankAccountResponseMapper
    {
        public List<MerchantProfileBankAccount> FromListMerchantProfileBankAccountResponse(
            List<MerchantProfileBankAccountResponse> response)
        {
            // A null list gives null rather than an empty list. Otherwise order and count are
            // kept, and a null element becomes a null element.
            return response?.Select(FromMerchantProfileBankAccountResponse).ToList();
        }

        public MerchantProfileBankAccount FromMerchantProfileBankAccountResponse(
            MerchantProfileBankAccountResponse response)
        {
            // A null input yields null, which keeps null list elements in place.
            if (response == null)
                return null;

            return new MerchantProfileBankAccount
            {
                Status = response.Status,
                AccountHolderName = response.AccountHolderName,
                AccountNumber = response.AccountNumber,
                BankCode = response.BankCode,
                BankName = response.BankName,
                CreatedAt = response.CreatedAt,
                Primary = response.Primary
            };
        }
    }
}
