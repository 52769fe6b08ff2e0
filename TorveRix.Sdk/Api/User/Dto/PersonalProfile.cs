/*
 * Public personal profile with the name fields and a completion flag, filled only from inside the
 * SDK.
 */
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Api.User.Dto
{
    [ExcludeFromCodeCoverage]
    public class PersonalProfile
    {
        public string FirstName { get; internal set; }
        public string LastName { get; internal set; }
        public bool Complete { get; internal set; }
    }
}
