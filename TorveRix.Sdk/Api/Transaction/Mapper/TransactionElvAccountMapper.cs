/*
 * Copies the ELV bank account fields of a response into a TransactionElvAccount, field for field.
 */
using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
	internal class TransactionElvAccountMapper : ITransactionElvAccountMapper
	{
		public TransactionElvAccount FromApiResponse(ElvAccountResponse elvAccount)
		{
			// Null input gives null, so a transaction without ELV account data keeps that field
			// unset.
			if (elvAccount == null)
				return null;

			return new TransactionElvAccount
			{
				LastFourDigits = elvAccount.LastFourDigits,
				IBAN = elvAccount.IBAN,
				SequenceNo = elvAccount.SequenceNo,
				SortCode = elvAccount.SortCode
			};
		}
	}
}
