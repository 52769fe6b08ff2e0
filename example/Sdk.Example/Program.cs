using System;
using System.Configuration;
using System.Threading.Tasks;
using TorveRix.Sdk;
using TorveRix.Sdk.Api.Authentication.OAuth;
using TorveRix.Sdk.Api.Transaction.Json;
using TorveRix.Sdk.Api.User.Dto;

namespace TorveRix.Sdk.Example
{
    /// <summary>
    /// Authenticates with the credentials from App.config, prints the profile, makes a cash transaction and prints it.
    /// </summary>
    public static class Program
    {
        public static async Task Main()
        {
            var settings = ConfigurationManager.AppSettings;
            var torveRix = new TorveRixService();

            var credentials = new OAuthCredentials(settings["ClientId"], settings["ClientSecret"], settings["Username"], settings["Password"]);
            credentials.SetAffiliate(settings["AffiliateApplication"], settings["AffiliateKey"]);
            await torveRix.Authentication.AuthenticateAsync(credentials);

            var profile = await torveRix.User.GetProfileAsync(GetProfileInclude.VatRates);
            Console.WriteLine($"Merchant: {profile.Merchant.CompanyName} ({profile.Merchant.Address?.Country}), user {profile.Account.Username}, " +
                              $"{profile.Personal.FirstName} {profile.Personal.LastName}");
            foreach (var vatRate in profile.Merchant.VatRates)
                Console.WriteLine($"  VAT rate {vatRate.Id}: {vatRate.Description} {vatRate.Rate:P0}");

            var transaction = await torveRix.Transaction.MakeCashTransactionAsync(new CashTransactionRequest
            {
                Amount = 12.50m,
                VatAmount = 2.08m,
                ClientTransactionId = Guid.NewGuid().ToString()
            });
            Console.WriteLine($"Cash transaction {transaction.TransactionCode}: id {transaction.Id}, " +
                              $"client id {transaction.ClientTransactionId}, created {transaction.ClientTimeCreatedAt:u}");
        }
    }
}
