using System;

namespace TorveRix.Sdk.Api.Transaction.Dto
{
    /// <summary>
    /// Read from API strings by ITransactionPayoutPlanMapper, whose FromString can return null.
    /// </summary>
    public enum TransactionPayoutPlan
    {
        /// <summary>
        /// Single payment
        /// </summary>
        SinglePayment,

        /// <summary>
        /// 3-day payback for digital sales
        /// </summary>
        TrueInstallment,

        /// <summary>
        /// 7-, 14-, 21-day, or 1/3 payouts for digital sales
        /// </summary>
        AcceleratedInstallment
    }
}
