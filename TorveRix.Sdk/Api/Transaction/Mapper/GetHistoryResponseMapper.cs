/*
 * Converts a transaction history API response into the SDK's TransactionHistoryList. Plain fields
 * are copied, and each string-coded field (type, status, payment type, card type, payout plan and
 * payout type) is converted through its own enum mapper.
 */
using System.Collections.Generic;
using Unity;
using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
	internal class GetHistoryResponseMapper : IGetHistoryResponseMapper
	{
		/// <summary>
		/// These mappers are set by Unity property injection after construction. An instance made
		/// with new leaves them null, and the first item would then fail.
		/// </summary>
		[Dependency]
		public ITransactionStatusMapper TransactionStatusMapper { get; set; }
		[Dependency]
		public ITransactionTypeMapper TransactionTypeMapper { get; set; }
		[Dependency]
		public ITransactionPaymentTypeMapper TransactionPaymentTypeMapper { get; set; }
		[Dependency]
		public ICardTypeMapper CardTypeMapper { get; set; }
		[Dependency]
		public ITransactionPayoutPlanMapper TransactionPayoutPlanMapper { get; set; }
		[Dependency]
		public ITransactionPayoutTypeMapper TransactionPayoutTypeMapper { get; set; }

		public TransactionHistoryList ToTransactionHistoryList(GetHistoryResponse response)
		{
			var recordsResult = new List<TransactionHistoryItem>();

			// Items must not be null. Each response item yields exactly one history entry, in the
			// same order, and an unrecognised code becomes a null enum value instead of dropping
			// the item.
			foreach (var item in response.Items)
			{
				recordsResult.Add(new TransactionHistoryItem
				{
					TransactionId = item.TransactionId,
					User = item.User,
					Type = TransactionTypeMapper.FromString(item.Type),
					Status = TransactionStatusMapper.FromString(item.Status),
					Timestamp = item.Timestamp,
					Currency = item.Currency,
					Amount = item.Amount,
					TransactionCode = item.TransactionCode,
					ProductSummary = item.ProductSummary,
					InstallmentsCount = item.InstallmentsCount,
					PaymentType = TransactionPaymentTypeMapper.FromString(item.PaymentType),
					CardType = CardTypeMapper.FromString(item.CardType),
					PayoutsTotal = item.PayoutsTotal,
					PayoutsReceived = item.PayoutsReceived,
					PayoutPlan = TransactionPayoutPlanMapper.FromString(item.PayoutPlan),
					PayoutType = TransactionPayoutTypeMapper.FromString(item.PayoutType)
				});
			}

			return new TransactionHistoryList
			{
				Items = recordsResult
			};
		}
	}
}
