/*
 * Converts payment types in both directions: enum lists to the upper-case codes the history
 * request sends, and response code strings back to the enum. Both methods use the same six codes,
 * so a value written by ListToString reads back unchanged through FromString.
 */
using System.Collections.Generic;
using TorveRix.Sdk.Api.Transaction.Dto;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
	internal class TransactionPaymentTypeMapper : ITransactionPaymentTypeMapper
	{
		public List<string> ListToString(List<TransactionPaymentType> transactionPaymentTypes)
		{
			var result = new List<string>();

			// A null list gives an empty list, not null.
			if (transactionPaymentTypes == null)
				return result;

			foreach (var paymentType in transactionPaymentTypes)
			{
				// An enum value outside these six cases adds nothing, so the output can be shorter
				// than the input.
				switch (paymentType)
				{
					case TransactionPaymentType.Balance:
						result.Add("BALANCE");
						break;
					case TransactionPaymentType.BitCoin:
						result.Add("BITCOIN");
						break;
					case TransactionPaymentType.Cash:
						result.Add("CASH");
						break;
					case TransactionPaymentType.Ecom:
						result.Add("ECOM");
						break;
					case TransactionPaymentType.Pos:
						result.Add("POS");
						break;
					case TransactionPaymentType.Moto:
						result.Add("MOTO");
						break;
				}
			}

			return result;
		}

		public TransactionPaymentType? FromString(string paymentType)
		{
			if (paymentType == null)
				return null;

			// Matching is case-insensitive. Null or an unknown code returns null.
			switch (paymentType.ToUpper())
			{
				case "BALANCE":
					return TransactionPaymentType.Balance;
				case "BITCOIN":
					return TransactionPaymentType.BitCoin;
				case "CASH":
					return TransactionPaymentType.Cash;
				case "ECOM":
					return TransactionPaymentType.Ecom;
				case "POS":
					return TransactionPaymentType.Pos;
				case "MOTO":
					return TransactionPaymentType.Moto;
				default:
					return null;
			}
		}
	}
}
