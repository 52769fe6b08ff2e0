/*
 * Bank account details for callers, mirroring ElvAccountResponse field for field; the internal
 * setters and constructor keep it read-only outside the SDK.
 */
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Api.Transaction.Dto
{
	[ExcludeFromCodeCoverage]
	public class TransactionElvAccount
	{
		public string SortCode { get; internal set; }
		public string LastFourDigits { get; internal set; }
		public string SequenceNo { get; internal set; }
		public string IBAN { get; internal set; }

		internal TransactionElvAccount()
		{
		}
	}
}
