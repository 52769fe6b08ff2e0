/*
 * Reply to a cash transaction, holding the identifiers together with the message, error_code and
 * param fields; CashTransactionResponseMapper copies every one of them into CashTransaction.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.Transaction.Json
{
	[ExcludeFromCodeCoverage]
	internal class CashTransactionResponse
	{
		[JsonProperty("id")]
		public string Id { get; set; }

		[JsonProperty("client_transaction_id")]
		public string ClientTransactionId { get; set; }

		[JsonProperty("transaction_code")]
		public string TransactionCode { get; set; }

		[JsonProperty("message")]
		public string Message { get; set; }

		[JsonProperty("error_code")]
		public string ErrorCode { get; set; }

		[JsonProperty("param")]
		public string Param { get; set; }

		/// <summary>
		/// A plain DateTime, unlike the DateTimeOffset timestamps in the other responses; if the
		/// key is absent it stays DateTime.MinValue.
		/// </summary>
		[JsonProperty("client_time_created_at")]
		public DateTime ClientTimeCreatedAt { get; set; }
	}
}
