/*
 * Copies latitude, longitude and horizontal accuracy from a location response into a
 * TransactionLocation.
 */
using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
	internal class TransactionLocationMapper : ITransactionLocationMapper
	{
		public TransactionLocation FromApiResponse(LocationResponse location)
		{
			// A null location stays null, so a transaction without location data keeps the field
			// unset.
			if (location == null)
				return null;

			return new TransactionLocation
			{
				HorizontalAccuracy = location.HorizontalAccuracy,
				Latitude = location.Latitude,
				Longitude = location.Longitude
			};
		}
	}
}
