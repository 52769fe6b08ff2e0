/*
 * Public merchant address; unlike the other profile types, its Country setter is public.
 */
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Api.User.Dto
{
    [ExcludeFromCodeCoverage]
    public class MerchantAddress
    {
        public string Country { get; set; }
    }
}
