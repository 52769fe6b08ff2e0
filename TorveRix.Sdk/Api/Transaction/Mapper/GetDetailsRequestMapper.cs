/*
 * Builds the query-parameter dictionary for a transaction details lookup, adding a key only for
 * each identifier or filter the request actually sets. Status and type lists are turned into
 * strings by the injected mappers.
 */
using System.Collections.Generic;
using TorveRix.Sdk.Api.Transaction.Dto;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
	internal class GetDetailsRequestMapper : IGetDetailsRequestMapper
	{
		private readonly ITransactionStatusMapper _transactionStatusMapper;
		private readonly ITransactionTypeMapper _transactionTypeMapper;

		public GetDetailsRequestMapper(
			ITransactionStatusMapper transactionStatusMapper,
			ITransactionTypeMapper transactionTypeMapper)
		{
			_transactionStatusMapper = transactionStatusMapper;
			_transactionTypeMapper = transactionTypeMapper;
		}

		public Dictionary<string, object> ToGetRequestDictionary(GetDetailsRequest request)
		{
			var result = new Dictionary<string, object>();

			// A null request gives an empty dictionary, so the caller sends no parameters rather
			// than getting an exception.
			if (request == null)
				return result;

			if (request.Id != null)
				result.Add("id", request.Id);

			if (request.InternalId != null)
				result.Add("internal_id", request.InternalId);

			if (request.TransactionCode != null)
				result.Add("transaction_code", request.TransactionCode);

			if (request.ForeignTransactionId != null)
				result.Add("foreign_transaction_id", request.ForeignTransactionId);

			if (request.ClientTransactionId != null)
				result.Add("client_transaction_id", request.ClientTransactionId);

			// Empty lists are skipped as well as null ones, so no key with an empty value is
			// added. The [] suffix is part of the key name the request sends.
			if (request.EventStatuses != null && request.EventStatuses.Count > 0)
				result.Add("event_statuses[]", _transactionStatusMapper.ListToString(request.EventStatuses));

			if (request.EventTypes != null && request.EventTypes.Count > 0)
				result.Add("event_types[]", _transactionTypeMapper.ListToString(request.EventTypes));

			return result;
		}
	}
}
