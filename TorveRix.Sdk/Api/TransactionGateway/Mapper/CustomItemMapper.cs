/*
 * Maps SDK custom items to their JSON form one by one and writes each amount as an invariant
 * two-decimal string.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace TorveRix.Sdk.Api.TransactionGateway.Mapper
{
    internal class CustomItemMapper : ICustomItemMapper
    {
        /// <summary>
        /// A null list gives null, not an empty list. Null entries stay null in the result, so its
        /// length always matches the input.
        /// </summary>
        public List<Json.Checkout.CustomItem> ToListApi(List<Dto.CustomItem> customItems)
        {
            return customItems?.Select(ToApi).ToList();
        }

        public Json.Checkout.CustomItem ToApi(Dto.CustomItem customItem)
        {
            if (customItem == null) return null;

            return new Json.Checkout.CustomItem
            {
                Amount = customItem.Amount.ToString("0.00", CultureInfo.InvariantCulture),
                Quantity = customItem.Quantity,
                VatId = customItem.VatId,
                Title = customItem.Title
            };
        }
    }
}
