using System.Collections.Generic;
using TorveRix.Sdk.Api.TransactionGateway.Dto;

namespace TorveRix.Sdk.Api.TransactionGateway.Mapper
{
    /// <summary>
    /// Maps a single gesture/line to a list of points
    /// </summary>
    internal interface ITransactionSignatureGestureMapper
    {
        /// <summary>
        /// One entry per point, in input order.
        /// </summary>
        List<uint[]> ToListApi(List<TransactionSignaturePoint> points);
    }
}
