/*
 * Caller-supplied password-grant credentials with an optional affiliate pair, which
 * AuthenticationRequestMapper maps into an AuthenticationRequest.
 */
using System;

namespace TorveRix.Sdk.Api.Authentication.OAuth {

    /// <summary>
    /// Object for holding OAuth credentials
    /// </summary>
    public class OAuthCredentials {

        /// <summary>
        /// The setters are public, so the non-empty checks in the constructor and in SetAffiliate
        /// cover only values passed through them. Assigning a property directly can store null or
        /// empty.
        /// </summary>
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Null until SetAffiliate is called; after that, both affiliate values are sent with the
        /// password grant.
        /// </summary>
        public string AffiliateApplication { get; set; }
        public string AffiliateKey { get; set; }

        /// <exception cref="ArgumentNullException">If any of the parameters are null or empty</exception>
        public OAuthCredentials(string clientId, string clientSecret, string username, string password) {
            if (String.IsNullOrEmpty(clientId))
                throw new ArgumentNullException(nameof(clientId));
            if (String.IsNullOrEmpty(clientSecret))
                throw new ArgumentNullException(nameof(clientSecret));
            if (String.IsNullOrEmpty(username))
                throw new ArgumentNullException(nameof(username));
            if (String.IsNullOrEmpty(password))
                throw new ArgumentNullException(nameof(password));

            ClientId = clientId;
            ClientSecret = clientSecret;
            Username = username;
            Password = password;
        }

        /// <exception cref="ArgumentNullException">If any of the parameters are null or empty</exception>
        public void SetAffiliate(string affiliateApplication, string affiliateKey) {
            // Both values are checked before either is assigned, so a call that throws leaves the
            // previous affiliate pair unchanged.
            if (String.IsNullOrEmpty(affiliateApplication))
                throw new ArgumentNullException(nameof(affiliateApplication));
            if (String.IsNullOrEmpty(affiliateKey))
                throw new ArgumentNullException(nameof(affiliateKey));

            AffiliateApplication = affiliateApplication;
            AffiliateKey = affiliateKey;
        }
    }
}
