/*
 * Converts between TransactionType values and the API's upper-case type strings in the same way as
 * TransactionStatusMapper; both switches cover the same four types.
 */
using System.Collections.Generic;
using TorveRix.Sdk.Api.Transaction.Dto;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
	// Map Request DTO -> Json
	// Map Response DTO -> Api DTO
	internal class TransactionTypeMapper : ITransactionTypeMapper
	{
		/// <summary>
		/// Null gives an empty list. Order and duplicates are kept and any type outside the switch
		/// is skipped, so [Payout, Payment] gives ["PAYOUT", "PAYMENT"].
		/// </summary>
		public List<string> ListToString(List<TransactionType> transactionTypes)
		{
			var result = new List<string>();

			if (transactionTypes == null)
			{
				return result;
			}

			foreach (var transactionType in transactionTypes)
			{
				switch (transactionType)
				{
					case TransactionType.ChargeBack:
						result.Add("CHARGE_BACK");
						break;
					case TransactionType.Payment:
						result.Add("PAYMENT");
						break;
					case TransactionType.Refund:
						result.Add("REFUND");
						break;
					case TransactionType.Payout:
						result.Add("PAYOUT");
						break;
				}
			}
			return result;
		}
		/// <summary>
		/// Case-insensitive through ToUpper, so "refund" gives Refund; unmatched text gives null,
		/// and a null argument throws.
		/// </summary>
		public TransactionType? FromString(string transactionType)
		{
			switch (transactionType.ToUpper())
			{
				default:
					return null;
				case "PAYMENT":
					return TransactionType.Payment;
				case "REFUND":
					return TransactionType.Refund;
				case "CHARGE_BACK":
					return TransactionType.ChargeBack;
				case "PAYOUT":
					return TransactionType.Payout;
			}
		}
	}
}
