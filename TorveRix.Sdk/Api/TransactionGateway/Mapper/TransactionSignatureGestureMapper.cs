/*
 * Flattens signature points into three-element uint arrays for the gateway JSON.
 */
using System.Collections.Generic;
using System.Linq;
using TorveRix.Sdk.Api.TransactionGateway.Dto;

namespace TorveRix.Sdk.Api.TransactionGateway.Mapper
{
    internal class TransactionSignatureGestureMapper : ITransactionSignatureGestureMapper
    {
        /// <summary>
        /// Each point becomes [x, y, time delta].
        /// </summary>
        public List<uint[]> ToListApi(List<TransactionSignaturePoint> points)
        {
            // A null point list gives null, and the arrays keep the order of the points.
            return points?.Select(point => new[] { point.X, point.Y, point.TimeDelta }).ToList();
        }
    }
}
