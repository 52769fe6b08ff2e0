/*
 * Checks that a freshly constructed TorveRixService, with no setup or authentication, exposes a
 * non-null instance for each of its six facade properties.
 */
using TorveRix.Sdk;
using Xunit;

namespace TorveRix.Tests
{
    public class ServiceTests
    {
        [Fact]
        public void NewServiceResolvesEveryFacade()
        {
            var service = new TorveRixService();

            Assert.NotNull(service.Authentication);
            Assert.NotNull(service.User);
            Assert.NotNull(service.Transaction);
            Assert.NotNull(service.TransactionInternal);
            Assert.NotNull(service.CardReader);
            Assert.NotNull(service.CardPayment);
        }
    }
}
