/*
 * Translates a transaction history query into key/value query parameters, setting a key only for
 * each field the caller filled in. Enum lists and the geographic box go through injected mappers,
 * and date values are written in round-trip "o" form.
 */
using System.Collections.Generic;
using TorveRix.Sdk.Api.Transaction.Dto;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
	internal class GetHistoryRequestMapper : IGetHistoryRequestMapper
	{
		private readonly IGeoCoordinateMapper _geoCoordinateMapper;
		private readonly ITransactionStatusMapper _transactionStatusMapper;
		private readonly ITransactionTypeMapper _transactionTypeMapper;
		private readonly ITransactionPaymentTypeMapper _transactionPaymentTypeMapper;

		public GetHistoryRequestMapper(
			IGeoCoordinateMapper geoCoordinateMapper,
			ITransactionStatusMapper transactionStatusMapper,
			ITransactionTypeMapper transactionTypeMapper,
			ITransactionPaymentTypeMapper transactionPaymentTypeMapper)
		{
			_geoCoordinateMapper = geoCoordinateMapper;
			_transactionStatusMapper = transactionStatusMapper;
			_transactionTypeMapper = transactionTypeMapper;
			_transactionPaymentTypeMapper = transactionPaymentTypeMapper;
		}

		/// <summary>
		/// The request must not be null, because its first use reads request.Order without a check.
		/// </summary>
		public Dictionary<string, object> ToGetRequestDictionary(GetHistoryRequest request)
		{
			var result = new Dictionary<string, object>();

			// Any Order value other than Ascending or Descending leaves the order key out
			// entirely.
			if (request.Order == GetHistoryRequestOrder.Ascending)
				result.Add("order", "ascending");
			else if (request.Order == GetHistoryRequestOrder.Descending)
				result.Add("order", "descending");

			// A zero or negative Limit adds no limit key.
			if (request.Limit > 0)
				result.Add("limit", request.Limit);

			if (request.FilterByUsersEmail != null)
				result.Add("users[]", request.FilterByUsersEmail);

			if (request.GeoCoordinate != null)
				result.Add("geo_coordinates", _geoCoordinateMapper.ToCsv(request.GeoCoordinate));

			if (request.ReadersSerialNumber != null)
				result.Add("readers[]", request.ReadersSerialNumber);

			// Unlike in the details request, these lists are added even when empty, which gives a
			// key whose value is an empty list.
			if (request.Statuses != null)
				result.Add("statuses[]", _transactionStatusMapper.ListToString(request.Statuses));

			if (request.PaymentTypes != null)
				result.Add("payment_types[]", _transactionPaymentTypeMapper.ListToString(request.PaymentTypes));

			if (request.Types != null)
				result.Add("types[]", _transactionTypeMapper.ListToString(request.Types));

			// The "o" round-trip format writes the full timestamp with fractional seconds and
			// offset information, independent of culture.
			if (request.ChangesSince.HasValue)
				result.Add("changes_since", request.ChangesSince.Value.ToString("o"));

			if (request.NewestTime.HasValue)
				result.Add("newest_time", request.NewestTime.Value.ToString("o"));

			if (request.NewestRef != null)
				result.Add("newest_ref", request.NewestRef);

			// Nullable flags are written as lowercase "true" or "false" text. A null flag adds no
			// key.
			if (request.NewestInclude != null)
				result.Add("newest_incl", request.NewestInclude.Value ? "true" : "false");

			if (request.OldestTime != null)
				result.Add("oldest_time", request.OldestTime?.ToString("o"));

			if (request.OldestRef != null)
				result.Add("oldest_ref", request.OldestRef);

			if (request.OldestInclude != null)
				result.Add("oldest_incl", request.OldestInclude.Value ? "true" : "false");

			return result;
		}
	}
}
