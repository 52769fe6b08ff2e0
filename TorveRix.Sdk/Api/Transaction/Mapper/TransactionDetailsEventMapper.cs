/*
 * Converts the event list of a transaction details response into TransactionDetailsEvent objects.
 * The list method passes each element through the single-event method. That method copies amounts,
 * fees and identifiers, and resolves the type, status and payout type strings through mappers that
 * Unity injects as properties.
 */
using System.Collections.Generic;
using System.Linq;
using Unity;
using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{

	internal class TransactionDetailsEventMapper : ITransactionDetailsEventMapper
	{
		[Dependency]
		public ITransactionTypeMapper TransactionTypeMapper { get; set; }
		[Dependency]
		public ITransactionStatusMapper TransactionStatusMapper { get; set; }
		[Dependency]
		public ITransactionPayoutTypeMapper TransactionPayoutTypeMapper { get; set; }

		public List<TransactionDetailsEvent> FromListApiResponse(List<EventResponse> transactionEvents)
		{
			// A null list stays null rather than becoming empty, so callers can tell an absent
			// field from an empty one.
			if(transactionEvents == null)
				return null;

			var result = new List<TransactionDetailsEvent>();

			// A null element maps to a null entry, so the result keeps the same length and order
			// as the input.
			result.AddRange(transactionEvents.Select(FromApiResponse));

			return result;
		}

		public TransactionDetailsEvent FromApiResponse(EventResponse apiTransactionEvent)
		{
			if (apiTransactionEvent == null)
				return null;

			return new TransactionDetailsEvent
			{
				Type = TransactionTypeMapper.FromString(apiTransactionEvent.Type),
				Amount = apiTransactionEvent.Amount,
				Status = TransactionStatusMapper.FromString(apiTransactionEvent.Status),
				Id = apiTransactionEvent.Id,
				Timestamp = apiTransactionEvent.Timestamp,
				PayoutType = TransactionPayoutTypeMapper.FromString(apiTransactionEvent.PayoutType),
				TransactionId = apiTransactionEvent.TransactionId,
				InstallmentNumber = apiTransactionEvent.InstallmentNumber,
				DeductedFeeAmount = apiTransactionEvent.DeductedFeeAmount,
				DeductedAmount = apiTransactionEvent.DeductedAmount,
				FeeAmount = apiTransactionEvent.FeeAmount,
				PayoutId = apiTransactionEvent.PayoutId,
				ReceiptNo = apiTransactionEvent.ReceiptNo
			};
		}
	}
}
