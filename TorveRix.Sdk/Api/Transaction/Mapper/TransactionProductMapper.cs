/*
 * Turns ProductResponse objects into public TransactionProduct objects by copying each field
 * unchanged, either for one product or for a whole list.
 */
using System.Collections.Generic;
using System.Linq;
using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
	// Map Response DTO -> Api DTO
	internal class TransactionProductMapper : ITransactionProductMapper
	{
		/// <summary>
		/// Null input gives null, not an empty list. Each element goes through FromApiResponse, so
		/// the result keeps the input's length and order, and a null element becomes a null entry:
		/// [p, null] gives [product, null].
		/// </summary>
		public List<TransactionProduct> FromListApiResponse(List<ProductResponse> products)
		{
			if (products == null)
			{
				return null;
			}

			var result = new List<TransactionProduct>();
			result.AddRange(products.Select(FromApiResponse));
			return result;
		}
		/// <summary>
		/// A null product returns null instead of throwing.
		/// </summary>
		public TransactionProduct FromApiResponse(ProductResponse product)
		{
			if (product == null)
			{
				return null;
			}

			return new TransactionProduct
			{
				VatRate = product.VatRate,
				Name = product.Name,
				Price = product.Price,
				PriceWithVat = product.PriceWithVat,
				Quantity = product.Quantity,
				SingleVatAmount = product.SingleVatAmount,
				TotalPrice = product.TotalPrice,
				TotalPriceWithVat = product.TotalPriceWithVat,
				VatAmount = product.VatAmount
			};
		}
	}
}
