namespace TorveRix.Sdk.Api.Transaction.Dto
{
    /// <summary>
    /// None leaves the order to the server default; the others request an explicit direction.
    /// </summary>
    public enum GetHistoryRequestOrder
    {
        /// <summary>
        /// No order, default order of transactions
        /// </summary>
        None,

        /// <summary>
        /// Sort the list of transactions by ascending order
        /// </summary>
        Ascending,

        /// <summary>
        /// Sort the list of transactions by descending order
        /// </summary>
        Descending
    }
}
