/*
 * Builds the full TransactionDetails model from a details API response. Scalar fields are copied
 * directly and enum-coded strings go through the small FromString mappers. Nested card, location,
 * ELV account, events, links, products and VAT rates are handed to their own mappers. The payout
 * date arrives as text and is parsed last through the injected clock. All collaborators are set by
 * Unity property injection, so the mapper must be resolved from the container.
 */
using System;
using System.Globalization;
using Unity;
using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;
using TorveRix.Sdk.Shared.Date;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
	internal class TransactionDetailsMapper : ITransactionDetailsMapper
	{
		/// <summary>
		/// Each of these stays null unless Unity resolves it, and FromApiResponse uses every one of
		/// them.
		/// </summary>
		[Dependency]
		public ITransactionStatusMapper TransactionStatusMapper { get; set; }
		[Dependency]
		public ITransactionPayoutTypeMapper TransactionPayoutTypeMapper { get; set; }
		[Dependency]
		public ITransactionPaymentTypeMapper TransactionPaymentTypeMapper { get; set; }
		[Dependency]
		public ITransactionCardMapper TransactionCardMapper { get; set; }
		[Dependency]
		public ITransactionLocationMapper TransactionLocationMapper { get; set; }
		[Dependency]
		public ITransactionPayoutPlanMapper TransactionPayoutPlanMapper { get; set; }
		[Dependency]
		public ITransactionElvAccountMapper TransactionElvAccountMapper { get; set; }
		[Dependency]
		public ITransactionDetailsEventMapper TransactionDetailsEventMapper { get; set; }
		[Dependency]
		public ITransactionLinkMapper TransactionLinkMapper { get; set; }
		[Dependency]
		public ITransactionProductMapper TransactionProductMapper { get; set; }
		[Dependency]
		public ITransactionEventMapper TransactionEventMapper { get; set; }
		[Dependency]
		public IClock Clock { get; set; }
		[Dependency]
		public ITransactionVatRateMapper TransactionVatRateMapper { get; set; }

		public TransactionDetails FromApiResponse(GetDetailsResponse transaction)
		{
			// A null response maps to null, the same rule the nested mappers follow for their own
			// inputs.
			if (transaction == null)
				return null;

			// Status and SimpleStatus both go through the same status mapper, so they share one
			// set of recognised codes. Events and TransactionEvents come from different response
			// fields and are built by different mappers.
			var result = new TransactionDetails
			{
				InstallmentsCount = transaction.InstallmentsCount,
				Amount = transaction.Amount,
				Status = TransactionStatusMapper.FromString(transaction.Status),
				Timestamp = transaction.Timestamp,
				PayoutsReceived = transaction.PayoutsReceived,
				PayoutType = TransactionPayoutTypeMapper.FromString(transaction.PayoutType),
				TransactionId = transaction.TransactionId,
				PayoutsTotal = transaction.PayoutsTotal,
				TransactionCode = transaction.TransactionCode,
				PaymentType = TransactionPaymentTypeMapper.FromString(transaction.PaymentType),
				Card = TransactionCardMapper.FromApiResponse(transaction.Card),
				Location = TransactionLocationMapper.FromApiResponse(transaction.Location),
				PayoutPlan = TransactionPayoutPlanMapper.FromString(transaction.PayoutPlan),
				Currency = transaction.Currency,
				Latitude = transaction.Latitude,
				HorizontalAccuracy = transaction.HorizontalAccuracy,
				Longitude = transaction.Longitude,
				VatAmount = transaction.VatAmount,
				AuthCode = transaction.AuthCode,
				ElvAcount = TransactionElvAccountMapper.FromApiResponse(transaction.ElvAcount),
				EntryMode = transaction.EntryMode,
				Events = TransactionDetailsEventMapper.FromListApiResponse(transaction.Events),
				ForeignTransactionCode = transaction.ForeignTransactionCode,
				InternalId = transaction.InternalId,
				Links = TransactionLinkMapper.FromListApiResponse(transaction.Links),
				LocalTime = transaction.LocalTime,
				MerchantCode = transaction.MerchantCode,
				ProcessAs = transaction.ProcessAs,
				ProductSummary = transaction.ProductSummary,
				Products = TransactionProductMapper.FromListApiResponse(transaction.Products),
				SimplePaymentType = transaction.SimplePaymentType,
				SimpleStatus = TransactionStatusMapper.FromString(transaction.SimpleStatus),
				TaxEnabled = transaction.TaxEnabled,
				TipAmount = transaction.TipAmount,
				TransactionEvents = TransactionEventMapper.FromListApiResponse(transaction.TransactionEvents),
				Username = transaction.Username,
				VerificationMethod = transaction.VerificationMethod,
				VatRates = TransactionVatRateMapper.FromListApiResponse(transaction.VatRates)
			};

			// The payout date is parsed only after the object is built, so a bad or missing date
			// leaves PayoutDate unset instead of losing the whole result.
			try
			{
				// Only the exact yyyy-MM-dd shape (four-digit year, two-digit month and day) is
				// accepted, with invariant culture. On a false return PayoutDate is not assigned
				// here.
				if (Clock.TryParseExact(transaction.PayoutDate, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTimeOffset payoutDate))
					result.PayoutDate = payoutDate;
			}
			catch
			{
				// Any exception raised while parsing is swallowed, and PayoutDate is set to null.
				result.PayoutDate = null;
			}

			return result;
		}
	}
}
