/*
 * Coordinates and their horizontal accuracy as decimals, nested in TransactionDetails and built
 * only inside this assembly.
 */
using System.Diagnostics.CodeAnalysis;

namespace TorveRix.Sdk.Api.Transaction.Dto
{
	[ExcludeFromCodeCoverage]
	public class TransactionLocation
	{
		public decimal Latitude { get; internal set; }
		public decimal Longitude { get; internal set; }
		public decimal HorizontalAccuracy { get; internal set; }

		internal TransactionLocation()
		{
		}
	}
}
