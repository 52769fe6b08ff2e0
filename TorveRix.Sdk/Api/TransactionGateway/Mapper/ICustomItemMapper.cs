/*
 * Converts Dto custom items into their Json checkout form, either one item at a time or a whole
 * list.
 */
using System.Collections.Generic;
using TorveRix.Sdk.Api.TransactionGateway.Dto;

namespace TorveRix.Sdk.Api.TransactionGateway.Mapper
{
    internal interface ICustomItemMapper
    {
        List<Json.Checkout.CustomItem> ToListApi(List<Dto.CustomItem> customItems);
        Json.Checkout.CustomItem ToApi (Dto.CustomItem customItem);
    }
}
