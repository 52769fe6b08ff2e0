/*
 * Newtonsoft target for a full transaction details reply. It carries scalar amounts, times and
 * position, string codes for status, payment type and payout, and nested lists of VAT rates,
 * products, transaction events, links and events. The product and VAT rate lists are the inputs
 * that TransactionProductMapper and TransactionVatRateMapper take. Property names do not always
 * follow the JSON keys, so the attributes, not the names, decide what is read.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Api.Transaction.Json
{
	[ExcludeFromCodeCoverage]
	internal class GetDetailsResponse
	{
		/// <summary>
		/// Filled from the id key, not from transaction_id.
		/// </summary>
		[JsonProperty("id")]
		public string TransactionId { get; set; }

		[JsonProperty("transaction_code")]
		public string TransactionCode { get; set; }

		/// <summary>
		/// Despite its name, this is read from foreign_transaction_id.
		/// </summary>
		[JsonProperty("foreign_transaction_id")]
		public string ForeignTransactionCode { get; set; }

		[JsonProperty("merchant_code")]
		public string MerchantCode { get; set; }

		[JsonProperty("username")]
		public string Username { get; set; }

		[JsonProperty("amount")]
		public decimal Amount { get; set; }

		[JsonProperty("vat_amount")]
		public decimal VatAmount { get; set; }

		[JsonProperty("tip_amount")]
		public decimal TipAmount { get; set; }

		[JsonProperty("currency")]
		public string Currency { get; set; }

		[JsonProperty("timestamp")]
		public DateTimeOffset Timestamp { get; set; }

		/// <summary>
		/// Decimal here, while LocationRequest sends coordinates as double.
		/// </summary>
		[JsonProperty("lat")]
		public decimal Latitude { get; set; }

		[JsonProperty("lon")]
		public decimal Longitude { get; set; }

		[JsonProperty("horizontal_accuracy")]
		public decimal HorizontalAccuracy { get; set; }

		/// <summary>
		/// Status and SimpleStatus come from separate keys, and both are kept as raw strings.
		/// </summary>
		[JsonProperty("status")]
		public string Status { get; set; }

		/// <summary>
		/// PaymentType and SimplePaymentType also come from separate keys and stay raw strings.
		/// </summary>
		[JsonProperty("payment_type")]
		public string PaymentType { get; set; }

		[JsonProperty("simple_payment_type")]
		public string SimplePaymentType { get; set; }

		[JsonProperty("entry_mode")]
		public string EntryMode { get; set; }

		[JsonProperty("verification_method")]
		public string VerificationMethod { get; set; }

		[JsonProperty("card")]
		public CardResponse Card { get; set; }

		/// <summary>
		/// The property name is spelled ElvAcount; the key it reads is elv_account.
		/// </summary>
		[JsonProperty("elv_account")]
		public ElvAccountResponse ElvAcount { get; set; }

		[JsonProperty("product_summary")]
		public string ProductSummary { get; set; }

		[JsonProperty("local_time")]
		public DateTimeOffset LocalTime { get; set; }

		/// <summary>
		/// Kept as the raw string and not parsed as a date.
		/// </summary>
		[JsonProperty("payout_date")]
		public string PayoutDate { get; set; }

		[JsonProperty("payout_plan")]
		public string PayoutPlan { get; set; }

		[JsonProperty("payout_type")]
		public string PayoutType { get; set; }

		[JsonProperty("installments_count")]
		public ulong InstallmentsCount { get; set; }

		[JsonProperty("process_as")]
		public string ProcessAs { get; set; }

		/// <summary>
		/// These list properties stay null when their key is missing, and the product and VAT rate
		/// mappers then return null rather than an empty list.
		/// </summary>
		[JsonProperty("vat_rates")]
		public List<TransactionVatRateResponse> VatRates { get; set; }

		[JsonProperty("products")]
		public List<ProductResponse> Products { get; set; }

		/// <summary>
		/// transaction_events and events are two separate lists with different element types:
		/// TransactionEventResponse and EventResponse.
		/// </summary>
		[JsonProperty("transaction_events")]
		public List<TransactionEventResponse> TransactionEvents { get; set; }

		[JsonProperty("simple_status")]
		public string SimpleStatus { get; set; }
		
		[JsonProperty("links")]
		public List<LinkResponse> Links { get; set; }

		[JsonProperty("events")]
		public List<EventResponse> Events { get; set; }

		[JsonProperty("payouts_received")]
		public ulong PayoutsReceived { get; set; }

		[JsonProperty("payouts_total")]
		public ulong PayoutsTotal { get; set; }

		[JsonProperty("location")]
		public LocationResponse Location { get; set; }

		[JsonProperty("tax_enabled")]
		public bool TaxEnabled { get; set; }

		[JsonProperty("auth_code")]
		public string AuthCode { get; set; }

		/// <summary>
		/// A number here, while GetDetailsRequest carries InternalId as a string.
		/// </summary>
		[JsonProperty("internal_id")]
		public ulong InternalId { get; set; }
	}
}
