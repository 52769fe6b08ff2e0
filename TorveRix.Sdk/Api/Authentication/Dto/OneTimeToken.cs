/*
 * Holds a one-time password token that only SDK code can set.
 */
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Api.Authentication.Dto {

    [ExcludeFromCodeCoverage]
    public class OneTimeToken {

        public string OneTimePasswordToken { get; internal set; }
    }
}
