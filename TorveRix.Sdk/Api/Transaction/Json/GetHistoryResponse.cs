/*
 * Envelope of a history reply; Items stays null if the items key is absent.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace TorveRix.Sdk.Api.Transaction.Json
{
	[ExcludeFromCodeCoverage]
	internal class GetHistoryResponse
	{
		[JsonProperty("items")]
		public List<TransactionHistoryItemResponse> Items { get; set; }
	}
}
