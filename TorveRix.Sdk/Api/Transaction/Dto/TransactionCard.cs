/*
 * Card summary for callers outside the SDK; the internal setters and internal constructor mean
 * only SDK code fills it.
 */
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Api.Transaction.Dto
{
	[ExcludeFromCodeCoverage]
	public class TransactionCard
	{
		public string LastFourDigits { get; internal set; }
		public CardType? Type { get; internal set; }

		internal TransactionCard()
		{
		}
	}
}
