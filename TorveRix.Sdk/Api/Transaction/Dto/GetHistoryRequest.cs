/*
 * Mutable filter and paging options for a transaction history query, held in public fields whose
 * null or None default leaves an option unset.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Api.Transaction.Dto
{
	[ExcludeFromCodeCoverage]
	public class GetHistoryRequest
	{
		public GetHistoryRequestOrder Order = GetHistoryRequestOrder.None;
		/// <summary>
		/// Nullable, so null stays distinct from a limit of zero.
		/// </summary>
		public ulong? Limit = null;
		public List<string> FilterByUsersEmail = null;
		public GeoCoordinate GeoCoordinate = null;
		public List<string> ReadersSerialNumber = null;
		public List<TransactionStatus> Statuses = null;
		public List<TransactionPaymentType> PaymentTypes = null;
		public List<TransactionType> Types = null;
		/// <summary>
		/// Newest and Oldest each form a group of a time, a reference string and an include flag,
		/// all nullable and set independently of each other.
		/// </summary>
		public DateTimeOffset? ChangesSince = null;
		public DateTimeOffset? NewestTime = null;
		public string NewestRef = null;
		public bool? NewestInclude = null;
		public DateTimeOffset? OldestTime = null;
		public string OldestRef = null;
		public bool? OldestInclude = null;
	}
}
