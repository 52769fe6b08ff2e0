/*
 * Copies TransactionVatRateResponse values into public TransactionVatRate objects, one at a time
 * or for a whole list, without any calculation.
 */
using System.Collections.Generic;
using System.Linq;
using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
	// Map Response DTO -> Api DTO
	internal class TransactionVatRateMapper : ITransactionVatRateMapper
	{
		/// <summary>
		/// A null list gives null; a null element maps to a null entry, so the result matches the
		/// input in length and order.
		/// </summary>
		public List<TransactionVatRate> FromListApiResponse(List<TransactionVatRateResponse> vatRates)
		{
			if (vatRates == null)
			{
				return null;
			}

			var result = new List<TransactionVatRate>();
			result.AddRange(vatRates.Select(FromApiResponse));
			return result;
		}
		/// <summary>
		/// Null input returns null rather than throwing.
		/// </summary>
		public TransactionVatRate FromApiResponse(TransactionVatRateResponse vatRate)
		{
			if (vatRate == null)
			{
				return null;
			}

			return new TransactionVatRate
			{
				Rate = vatRate.Rate,
				Vat = vatRate.Vat,
				Gross = vatRate.Gross,
				Net = vatRate.Net
			};
		}
	}
}
