using System;
using Microsoft.Win32;
using Resto.Front.Api;
using Resto.Front.Api.Exceptions;
using Resto.Front.Api.Extensions;
using Resto.Front.Api.TorveRixPlugin;
using Resto.Front.Host;
using TorveRix.Sdk;
using TorveRix.Sdk.Api.Emv.Dto;
using Xunit;

namespace TorveRix.Tests
{
    public class PluginTests
    {
        private readonly ViewManager screen = new ViewManager();
        private readonly PaymentDataContext context = new PaymentDataContext();
        private string shutdownReason;

        public PluginTests()
        {
            PluginContext.Initialize(new ConsoleLog(), new OperationService(typeof(TorveRixPlugin)), reason => shutdownReason = reason);
        }

        [Fact]
        public void StartIsRefusedByTheLicenceAndThePluginShutsDown()
        {
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
            {
                key.SetValue("ProductName", "Windows 10 Pro");
            }

            new TorveRixPlugin().Dispose();

            Assert.Equal("TorveRixPlugin: Unable to initialize plugin", shutdownReason);
        }

        [Fact]
        public void PayAuthenticatesPaysWithTheUsbReaderAndKeepsTheRollbackData()
        {
            Pay(12.50m);

            var response = context.GetRollbackData<StartCardTransactionResponse>();
            Assert.Equal("receipt", response.ProcessingStatus);
            Assert.True(TorveRixPlugin.TorveRixConnected);
            Assert.Contains("Signature verification: Is signature correct? -> yes", screen.Shown);
        }

        [Fact]
        public void SignatureRefusedByTheCashierFailsThePayment()
        {
            screen.YesNoAnswer = false;

            Assert.Throws<PaymentActionFailedException>(() => Pay(12.50m));
            Assert.Null(context.GetRollbackData());
        }

        private TorveRixPaymentProcessor Pay(decimal sum)
        {
            TorveRixPlugin.TorveRix = new TorveRixService();
            TorveRixPlugin.TorveRixConnected = false;
            var processor = new TorveRixPaymentProcessor();
            processor.Pay(sum, new Order(1m), Guid.NewGuid(), Guid.NewGuid(), null, null, PluginContext.Operations, null, screen, context);
            return processor;
        }
    }
}
