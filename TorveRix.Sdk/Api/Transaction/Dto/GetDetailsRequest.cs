/*
 * Mutable set of lookup keys and event filters for one transaction, held in public fields that all
 * start as null.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Api.Transaction.Dto
{
	[ExcludeFromCodeCoverage]
	public class GetDetailsRequest
	{
		public string Id = null;
		public string InternalId = null;
		public string TransactionCode = null;
		public string ForeignTransactionId = null;
		public string ClientTransactionId = null;
		/// <summary>
		/// These are enum lists, not strings; the status and type mappers' ListToString methods
		/// accept lists of these enums.
		/// </summary>
		public List<TransactionStatus> EventStatuses = null;
		public List<TransactionType> EventTypes = null;
	}
}
