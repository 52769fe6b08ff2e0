/*
 * Public account part of a profile; only the SDK assembly can set Username.
 */
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Api.User.Dto
{
    [ExcludeFromCodeCoverage]
    public class AccountProfile
    {
        public string Username { get; internal set; }
    }
}
