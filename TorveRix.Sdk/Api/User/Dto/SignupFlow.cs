/*
 * One signup flow entry of a profile, with string id, name and state; the setters are internal.
 */
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Api.User.Dto
{
    [ExcludeFromCodeCoverage]
    public class SignupFlow
    {
        public string Name { get; internal set; }
        public string Id { get; internal set; }
        public string State { get; internal set; }
    }
}
