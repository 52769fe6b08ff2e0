/*
 * Builds the public MerchantProfile from its JSON object. The VAT rates, address and bank accounts
 * go to their own mappers, and the company name and completion flag are copied directly.
 */
using TorveRix.Sdk.Api.User.Dto;
using TorveRix.Sdk.Api.User.Json;
using Unity;

namespace TorveRix.Sdk.Api.User.Mapper
{
    class MerchantProfileResponseMapper : IMerchantProfileResponseMapper
    {
        /// <summary>
        /// Set by the Unity container after construction. Each sub-mapper handles its own null
        /// input, so absent nested parts come out null.
        /// </summary>
        [Dependency] public IVatRateResponseMapper VatRateResponseMapper { get; set; }
        [Dependency] public IMerchantAddressResponseMapper MerchantAddressResponseMapper { get; set; }
        [Dependency] public IMerchantProfileBankAccountResponseMapper MerchantProfileBankAccountResponseMapper { get; set; }

        public MerchantProfile FromMerchantProfileResponse(MerchantProfileResponse response)
        {
            if (response == null)
                return null;

            return new MerchantProfile()
            {
                Complete = response.Complete,
                VatRates = VatRateResponseMapper.FromListVatRatesResponse(response.VatRates),
                Address = MerchantAddressResponseMapper.FromMerchantAddressResponse(response.Address),
                BankAccounts = MerchantProfileBankAccountResponseMapper.FromListMerchantProfileBankAccountResponse(response.BankAccounts),
                CompanyName = response.CompanyName
            };
        }
    }
}
