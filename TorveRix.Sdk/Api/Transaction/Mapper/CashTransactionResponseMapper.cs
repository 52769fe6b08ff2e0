/*
 * Copies a deserialised CashTransactionResponse into the public CashTransaction, each property
 * into the one with the same name.
 */
using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
	// Map Response DTO -> Api DTO
	internal class CashTransactionResponseMapper : ICashTransactionResponseMapper
	{
		/// <summary>
		/// Expects a non-null response, because reading members of null throws
		/// NullReferenceException. No value is changed or validated on the way.
		/// </summary>
		public CashTransaction FromCashTransactionResponse(CashTransactionResponse response)
		{
			return new CashTransaction
			{
				Id = response.Id,
				ClientTransactionId = response.ClientTransactionId,
				TransactionCode = response.TransactionCode,
				Message = response.Message,
				ErrorCode = response.ErrorCode,
				Param = response.Param,
				ClientTimeCreatedAt = response.ClientTimeCreatedAt
			};
		}
	}
}
