using System.Collections.Generic;
using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
    /// <summary>
    /// Interface for a mapper to convert API objects to DTO objects for
    /// TransactionProduct.
    /// </summary>
    internal interface ITransactionProductMapper
    {
        /// <summary>
        /// Maps a ProductResponse API object to a single TransactionProduct DTO object.
        /// </summary>
        /// <param name="product">The product to convert.</param>
        /// <returns>A TransactionProduct DTO object.</returns>
        TransactionProduct FromApiResponse(ProductResponse product);

        /// <summary>
        /// Maps a list of ProductResponse API objects to a list of TransactionProduct DTO objects.
        /// </summary>
        /// <param name="products">The products to convert.</param>
        /// <returns>The list of converted TransactionProduct DTO objects.</returns>
        List<TransactionProduct> FromListApiResponse(List<ProductResponse> products);
    }
}
