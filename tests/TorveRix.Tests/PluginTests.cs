using System;
using System.Configuration;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Resto.Front.Api;
using Resto.Front.Api.Exceptions;
using Resto.Front.Api.Extensions;
using Resto.Front.Api.TorveRixPlugin;
using Resto.Front.Host;
using TorveRix.Sdk;
using TorveRix.Sdk.Api.Emv.Dto;
using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;
using TorveRix.Stubs.WindowsRuntime;
using Xunit;

namespace TorveRix.Tests
{
    /// <summary>The plug-in hosted by the stand-in iikoFront host; payments behind the licence check, with the card already in the USB reader.</summary>
    [Collection("Backend")]
    public class PluginTests : IDisposable
    {
        /// <summary>
        /// Records every prompt shown. YesNoAnswer is the cashier's reply to the signature check.
        /// </summary>
        private readonly ViewManager screen = new ViewManager();
        private readonly PaymentDataContext context = new PaymentDataContext();
        private string shutdownReason;

        static PluginTests()
        {
            // Mono's settings provider reads the entry assembly's config, which the tests' AppDomain has none of:
            // hand the plug-in's settings the applicationSettings of this App.config, as the host's config would.
            var settings = (ApplicationSettingsBase)typeof(TorveRixPlugin).Assembly.GetType("Resto.Front.Api.TorveRixPlugin.Properties.Settings").GetProperty("Default").GetValue(null);
            var section = (ClientSettingsSection)ConfigurationManager.GetSection("applicationSettings/Resto.Front.Api.TorveRixPlugin.Properties.Settings");
            foreach (SettingElement setting in section.Settings)
            {
                settings[setting.Name] = setting.Value.ValueXml.InnerText;
            }
        }

        public PluginTests()
        {
            // A fresh context per test; the shutdown callback stores its reason so the licence
            // refusal can be asserted.
            PluginContext.Initialize(new ConsoleLog(), new OperationService(typeof(TorveRixPlugin)), reason => shutdownReason = reason);
        }

        public void Dispose() => SimulatedAirReader.Reset();

        [Fact]
        public void StartIsRefusedByTheLicenceAndThePluginShutsDown()
        {
            // Mono keeps its registry in files under this path. It has to be set before Registry
            // is touched, so the key below lands in the test output folder.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registry"));
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
            {
                // With this ProductName in the registry the licence check refuses start; disposing
                // the new plug-in right away is enough to reach the shutdown.
                key.SetValue("ProductName", "Windows 10 Pro");
            }

            new TorveRixPlugin().Dispose();

            Assert.Equal("TorveRixPlugin: Unable to initialize plugin", shutdownReason);
        }

        [Fact]
        public void PayAuthenticatesPaysWithTheUsbReaderAndKeepsTheRollbackData()
        {
            Pay(150m);

            var response = context.GetRollbackData<StartCardTransactionResponse>();
            Assert.Equal("receipt", response.ProcessingStatus);
            Assert.True(TorveRixPlugin.TorveRixConnected);
            // 150 is over the signature threshold, so the cashier confirms the signature,
            // answering yes unless YesNoAnswer is set to false.
            Assert.Equal(new[] { "InProgress", "insert_card", "please_wait", "processing", "signature", "Signature verification: Is signature correct? -> yes", "please_wait", "approved" }, screen.Shown);
            Assert.Equal(150m, PaidTransaction().Amount);
        }

        [Fact]
        public void DeclinedPaymentFails()
        {
            Assert.Throws<PaymentActionFailedException>(() => Pay(5000m));
            // A failed payment keeps no rollback data, so nothing is left to refund.
            Assert.Null(context.GetRollbackData());
        }

        [Fact]
        public void SignatureRefusedByTheCashierFailsThePayment()
        {
            screen.YesNoAnswer = false;

            Assert.Throws<PaymentActionFailedException>(() => Pay(150m));
            Assert.Contains("Signature verification: Is signature correct? -> no", screen.Shown);
            Assert.Null(context.GetRollbackData());
        }

        [Fact]
        public void ReturnPaymentRefundsThePaidTransaction()
        {
            Pay(12.50m).ReturnPayment(12.50m, Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), null, null, null, screen, context);

            Assert.Equal(TransactionStatus.Refunded, PaidTransaction().Status);
        }

        [Fact]
        public void EmergencyCancelPaymentRefundsThePaidTransaction()
        {
            Pay(12.50m).EmergencyCancelPayment(12.50m, Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), null, null, null, screen, context);

            Assert.Equal(TransactionStatus.Refunded, PaidTransaction().Status);
        }

        private TorveRixPaymentProcessor Pay(decimal sum)
        {
            // A new service with the flag cleared makes Pay authenticate again instead of reusing
            // an earlier test's session.
            TorveRixPlugin.TorveRix = new TorveRixService();
            TorveRixPlugin.TorveRixConnected = false;
            // The card goes in before Pay because nothing here reacts to the insert_card prompt.
            SimulatedAirReader.Attached.First(r => r.PortName != null).InsertCard();
            var processor = new TorveRixPaymentProcessor();
            processor.Pay(sum, new Order(1m), Guid.NewGuid(), Guid.NewGuid(), null, null, PluginContext.Operations, null, screen, context);
            return processor;
        }

        private TransactionDetails PaidTransaction()
        {
            var code = context.GetRollbackData<StartCardTransactionResponse>().TransactionCode;
            // Blocks on .Result because the plug-in's API and these tests are synchronous.
            return TorveRixPlugin.TorveRix.TransactionInternal.GetDetailsAsync(new GetDetailsRequest { TransactionCode = code }).Result;
        }
    }
}
