/*
 * Public checkout input with amounts as doubles; CardPaymentFacade passes this request object to
 * the EMV payment start.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.TransactionGateway.Dto
{
    public class CheckoutRequest
    {
        public List<CustomItem> CustomItems;
        public double Amount;
        public double TipAmount;
        public double VatAmount;
        public string Currency;
        public DateTimeOffset StartTime;
        public string TransactionId;
    }
}
