/*
 * Runs one fixed sequence against a TorveRixService, and each step is awaited before the next one
 * starts. It authenticates with OAuth credentials and an affiliate read from the app settings,
 * prints the profile with its VAT rates, records a cash sale, and then takes a card payment. The
 * card step attaches three console handlers to CardPayment before the payment starts. The last
 * handler also inserts a card into the first attached SimulatedAirReader whenever the status asks
 * for one.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TorveRix.Sdk;
using TorveRix.Sdk.Api.Authentication.OAuth;
using TorveRix.Sdk.Api.Emv;
using TorveRix.Sdk.Api.Transaction.Json;
using TorveRix.Sdk.Api.TransactionGateway.Dto;
using TorveRix.Sdk.Api.User.Dto;
using TorveRix.Stubs.WindowsRuntime;

namespace TorveRix.Sdk.Example
{
    /// <summary>
    /// Authenticates with the credentials from App.config, prints the profile, makes a cash transaction and prints it,
    /// then pays by card with the default USB reader, printing the payment's status events and its result.
    /// </summary>
    public static class Program
    {
        /// <summary>Asked for the customer's signature when the amount needs one.</summary>
        private class SignaturePad : IEmvPaymentSignatureCallback
        {
            /// <summary>
            /// Completes at once with the same two-point gesture on every call, so the payment
            /// never waits on a person. Only the second point sets TimeDelta; the first leaves it
            /// at its default.
            /// </summary>
            public Task<TransactionSignature> GetSignature() => Task.FromResult(new TransactionSignature
            {
                Version = 1,
                Gesture = new List<TransactionSignaturePoint> { new TransactionSignaturePoint { X = 10, Y = 20 }, new TransactionSignaturePoint { X = 40, Y = 25, TimeDelta = 30 } }
            });
        }

        public static async Task Main()
        {
            var settings = ConfigurationManager.AppSettings;
            var torveRix = new TorveRixService();

            // AppSettings gives null for a key missing from App.config, and that null is passed on
            // unchecked.
            var credentials = new OAuthCredentials(settings["ClientId"], settings["ClientSecret"], settings["Username"], settings["Password"]);
            credentials.SetAffiliate(settings["AffiliateApplication"], settings["AffiliateKey"]);
            await torveRix.Authentication.AuthenticateAsync(credentials);

            var profile = await torveRix.User.GetProfileAsync(GetProfileInclude.VatRates);
            Console.WriteLine($"Merchant: {profile.Merchant.CompanyName} ({profile.Merchant.Address?.Country}), user {profile.Account.Username}, " +
                              $"{profile.Personal.FirstName} {profile.Personal.LastName}");
            // Rate is formatted as a percentage with no decimals, so 0.2 prints as 20%, with
            // spacing set by the current culture.
            foreach (var vatRate in profile.Merchant.VatRates)
                Console.WriteLine($"  VAT rate {vatRate.Id}: {vatRate.Description} {vatRate.Rate:P0}");

            // 2.08 is 12.50 − 12.50 / 1.2 ≈ 2.083 rounded to two places. A fresh GUID gives each
            // run its own client id.
            var transaction = await torveRix.Transaction.MakeCashTransactionAsync(new CashTransactionRequest
            {
                Amount = 12.50m,
                VatAmount = 2.08m,
                ClientTransactionId = Guid.NewGuid().ToString()
            });
            Console.WriteLine($"Cash transaction {transaction.TransactionCode}: id {transaction.Id}, " +
                              $"client id {transaction.ClientTransactionId}, created {transaction.ClientTimeCreatedAt:u}");

            torveRix.CardPayment.AssignCallbackFunctions(
                (sender, e) => Console.WriteLine($"  finishing:{e.Result}"),
                (sender, e) => Console.WriteLine($"  reader: {e.Notification}"),
                (sender, e) =>
                {
                    Console.WriteLine($"  status: {e.Status} {e.StatusMessage}");
                    // The reader here is the simulated one of the stand-ins: the customer's card goes in when it is asked for.
                    if (e.StatusMessage == "insert_card")
                        SimulatedAirReader.Attached.First(reader => reader.PortName != null).InsertCard();
                });
            Console.WriteLine("Card payment of 8.90 with the default USB reader:");
            // With CancellationToken.None, nothing can cancel the payment once it has started.
            var payment = await torveRix.CardPayment.MakePaymentUsingDefaultUsbReaderAsync(new SignaturePad(), CancellationToken.None, new CheckoutRequest
            {
                Amount = 8.90,
                Currency = "GBP",
                StartTime = DateTimeOffset.Now,
                TransactionId = Guid.NewGuid().ToString()
            });
            Console.WriteLine($"Card payment {payment.TransactionCode}: {payment.ProcessingStatus} / {payment.ProcessingMessage}");
        }
    }
}
