/*
 * Starts one StubServer for the whole "Backend" test collection. It loads its data from the
 * default store file and listens on the port taken from the ApiServiceUrl app setting, so the
 * SDK's configured URL reaches it. Credentials and authenticated services are built from values
 * read from the server's store. Dispose stops the server once the collection has finished.
 */
using System;
using System.Configuration;
using System.Threading.Tasks;
using TorveRix.Sdk;
using TorveRix.Sdk.Api.Authentication.OAuth;
using TorveRix.StubServer;
using Xunit;

namespace TorveRix.Tests
{
    /// <summary>Runs the stand-in backend on the port of the ApiServiceUrl setting (App.config) for the "Backend" collection.</summary>
    public class BackendFixture : IDisposable
    {
        public StubServer.StubServer Server { get; }

        public BackendFixture()
        {
            Server = new StubServer.StubServer(Store.Load(Store.DefaultDataFile), new Uri(ConfigurationManager.AppSettings["ApiServiceUrl"]).Port);
            Server.Start();
        }

        /// <summary>
        /// A null password falls back to the stored one; any other value replaces it, e.g. "wrong"
        /// in the 401 test.
        /// </summary>
        public OAuthCredentials Credentials(string password = null)
        {
            var credentials = new OAuthCredentials(Server.Store.Value("client_id"), Server.Store.Value("client_secret"),
                Server.Store.Value("username"), password ?? Server.Store.Value("password"));
            credentials.SetAffiliate(Server.Store.Value("affiliate_app"), Server.Store.Value("affiliate_key"));
            return credentials;
        }

        public async Task<TorveRixService> AuthenticatedServiceAsync()
        {
            var service = new TorveRixService();
            // Authentication runs before the service is returned, so callers can use it at once.
            await service.Authentication.AuthenticateAsync(Credentials());
            return service;
        }

        public void Dispose() => Server.Stop();
    }

    [CollectionDefinition("Backend")]
    public class BackendCollection : ICollectionFixture<BackendFixture>
    {
    }
}
