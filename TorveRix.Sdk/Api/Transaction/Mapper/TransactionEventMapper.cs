/*
 * Converts the transaction-event list of a details response into TransactionEvent objects. Each
 * event copies its amounts and identifiers and resolves type and status through injected mappers.
 * It then parses its date and due date as yyyy-MM-dd strings through the injected clock, each in
 * its own guarded step.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Unity;
using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;
using TorveRix.Sdk.Shared.Date;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
	internal class TransactionEventMapper : ITransactionEventMapper
	{
		[Dependency]
		public ITransactionTypeMapper TransactionTypeMapper { get; set; }
		[Dependency]
		public ITransactionStatusMapper TransactionStatusMapper { get; set; }
		[Dependency]
		public IClock Clock { get; set; }

		public List<TransactionEvent> FromListApiResponse(List<TransactionEventResponse> transactionEvents)
		{
			// A null list returns null, and a null element becomes a null entry through
			// FromApiResponse.
			if (transactionEvents == null)
				return null;

			var result = new List<TransactionEvent>();

			result.AddRange(transactionEvents.Select(FromApiResponse));

			return result;
		}

		public TransactionEvent FromApiResponse(TransactionEventResponse apiTransactionEvent)
		{
			if (apiTransactionEvent == null)
				return null;

			var result = new TransactionEvent
			{
				Type = TransactionTypeMapper.FromString(apiTransactionEvent.EventType),
				Amount = apiTransactionEvent.Amount,
				Status = TransactionStatusMapper.FromString(apiTransactionEvent.Status),
				Id = apiTransactionEvent.Id,
				Timestamp = apiTransactionEvent.Timestamp,
				InstallmentNumber = apiTransactionEvent.InstallmentNumber
			};

			// Date and due date are parsed in separate try blocks, so a failure on one still lets
			// the other be set.
			try
			{
				// Only the exact yyyy-MM-dd shape is accepted, with invariant culture. On a false
				// result Date is not assigned.
				if (Clock.TryParseExact(apiTransactionEvent.Date, "yyyy-MM-dd", CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var date))
					result.Date = date;
			}
			catch
			{
				result.Date = null;
			}

			try
			{
				if (Clock.TryParseExact(apiTransactionEvent.DueDate, "yyyy-MM-dd", CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var dueDate))
					result.DueDate = dueDate;
			}
			catch
			{
				result.DueDate = null;
			}

			return result;
		}
	}
}
