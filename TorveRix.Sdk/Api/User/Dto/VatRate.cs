/*
 * Public VAT rate entry. Id is an unsigned 64-bit number and Rate is a decimal; the setters are
 * internal, so only the SDK fills it.
 */
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Api.User.Dto
{
    [ExcludeFromCodeCoverage]
    public class VatRate
    {
        public ulong Id { get; internal set; }
        public string Description { get; internal set; }
        public decimal Rate { get; internal set; }
        public int Ordering { get; internal set; }
    }
}
