/*
 * Public checkout line item; a null VatId means no VAT id is set.
 */
using System.Runtime.CompilerServices;

namespace TorveRix.Sdk.Api.TransactionGateway.Dto
{
    public class CustomItem
    {
        public double Amount;
        public int Quantity;
        public ulong? VatId;
        public string Title;
    }
}
