/*
 * Full record of one transaction as the SDK hands it out. It is created and filled only inside the
 * assembly, through the internal setters and constructor. It nests the card, account, location,
 * product, VAT rate, event and link types. The nullable enum properties stay null when no value
 * was set, and the list properties stay null unless assigned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Api.Transaction.Dto
{
	[ExcludeFromCodeCoverage]
	public class TransactionDetails
	{
		public string TransactionId { get; internal set; }
		public string TransactionCode { get; internal set; }
		public string ForeignTransactionCode { get; internal set; }
		public string MerchantCode { get; internal set; }
		public string Username { get; internal set; }
		public decimal Amount { get; internal set; }
		public decimal VatAmount { get; internal set; }
		public decimal TipAmount { get; internal set; }
		public string Currency { get; internal set; }
		public DateTimeOffset Timestamp { get; internal set; }
		public decimal Latitude { get; internal set; }
		public decimal Longitude { get; internal set; }
		public decimal HorizontalAccuracy { get; internal set; }
		/// <summary>
		/// Nullable, so an unset status stays apart from every enum member. SimpleStatus below has
		/// the same type but is a separate property.
		/// </summary>
		public TransactionStatus? Status { get; internal set; }
		public TransactionPaymentType? PaymentType { get; internal set; }
		public string SimplePaymentType { get; internal set; }
		public string EntryMode { get; internal set; }
		public string VerificationMethod { get; internal set; }
		public TransactionCard Card { get; internal set; }
		public TransactionElvAccount ElvAcount { get; internal set; }
		public string ProductSummary { get; internal set; }
		public DateTimeOffset LocalTime { get; internal set; }
		public DateTimeOffset? PayoutDate { get; internal set; }
		public TransactionPayoutPlan? PayoutPlan { get; internal set; }
		public TransactionPayoutType? PayoutType { get; internal set; }
		public ulong InstallmentsCount { get; internal set; }
		public string ProcessAs { get; internal set; }
		/// <summary>
		/// The constructor creates none of the lists here or below, so a caller must expect null
		/// when one was never assigned.
		/// </summary>
		public List<TransactionVatRate> VatRates { get; internal set; }
		public List<TransactionProduct> Products { get; internal set; }
		public List<TransactionEvent> TransactionEvents { get; internal set; }
		public TransactionStatus? SimpleStatus { get; internal set; }
		public List<TransactionLink> Links { get; internal set; }
		public List<TransactionDetailsEvent> Events { get; internal set; }
		public ulong PayoutsReceived { get; internal set; }
		public ulong PayoutsTotal { get; internal set; }
		/// <summary>
		/// Holds the same three coordinate values as the flat Latitude, Longitude and
		/// HorizontalAccuracy properties, as a nested object; each is a separate property.
		/// </summary>
		public TransactionLocation Location { get; internal set; }
		public bool TaxEnabled { get; internal set; }
		public string AuthCode { get; internal set; }
		public ulong InternalId { get; internal set; }

		internal TransactionDetails()
		{
		}
	}
}
