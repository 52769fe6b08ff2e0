/*
 * Converts between TransactionStatus values and the upper-case strings the API uses, with
 * ListToString for request filters and FromString for reply fields. Both switches cover the same
 * six statuses and must stay in step, because a status added to only one of them converts in one
 * direction only.
 */
using System.Collections.Generic;
using TorveRix.Sdk.Api.Transaction.Dto;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
	// Map Request DTO -> Json
	// Map Response DTO -> Api DTO
	internal class TransactionStatusMapper : ITransactionStatusMapper
	{
		/// <summary>
		/// Null input yields an empty list, never null. Order and duplicates are kept, and a status
		/// missing from the switch is dropped without error, so [Refunded, Refunded] gives
		/// ["REFUNDED", "REFUNDED"].
		/// </summary>
		public List<string> ListToString(List<TransactionStatus> statuses)
		{
			var result = new List<string>();

			if (statuses == null)
			{
				return result;
			}

			foreach (var status in statuses)
			{
				switch (status)
				{
					case TransactionStatus.Cancelled:
						result.Add("CANCELLED");
						break;
					case TransactionStatus.Failed:
						result.Add("FAILED");
						break;
					case TransactionStatus.Successful:
						result.Add("SUCCESSFUL");
						break;
					case TransactionStatus.PaidOut:
						result.Add("PAID_OUT");
						break;
					case TransactionStatus.Refunded:
						result.Add("REFUNDED");
						break;
					case TransactionStatus.ChargeBack:
						result.Add("CHARGE_BACK");
						break;
				}
			}
			return result;
		}
		/// <summary>
		/// ToUpper makes the match case-insensitive, so "paid_out" gives PaidOut; an unknown string
		/// gives null, and a null argument throws at ToUpper.
		/// </summary>
		public TransactionStatus? FromString(string status)
		{
			switch (status.ToUpper())
			{
				default:
					return null;
				case "CANCELLED":
					return TransactionStatus.Cancelled;
				case "FAILED":
					return TransactionStatus.Failed;
				case "SUCCESSFUL":
					return TransactionStatus.Successful;
				case "PAID_OUT":
					return TransactionStatus.PaidOut;
				case "REFUNDED":
					return TransactionStatus.Refunded;
				case "CHARGE_BACK":
					return TransactionStatus.ChargeBack;
			}
		}
	}
}
