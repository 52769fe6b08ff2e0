/*
 * Parses a payout type code from the API into a nullable TransactionPayoutType.
 */
using TorveRix.Sdk.Api.Transaction.Dto;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
	internal class TransactionPayoutTypeMapper : ITransactionPayoutTypeMapper
	{
		public TransactionPayoutType? FromString(string payoutType)
		{
			if (payoutType == null)
				return null;

			// Only BANK_ACCOUNT and PREPAID_CARD, in any letter case, are recognised. Everything
			// else returns null.
			switch (payoutType.ToUpper())
			{
				case "BANK_ACCOUNT":
					return TransactionPayoutType.BankAccount;
				case "PREPAID_CARD":
					return TransactionPayoutType.PrepaidCard;
				default:
					return null;
			}
		}
	}
}
