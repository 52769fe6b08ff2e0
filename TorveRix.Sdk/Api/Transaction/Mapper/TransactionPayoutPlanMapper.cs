/*
 * Parses a payout plan code from the API into a nullable TransactionPayoutPlan.
 */
using TorveRix.Sdk.Api.Transaction.Dto;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
	internal class TransactionPayoutPlanMapper : ITransactionPayoutPlanMapper
	{
		public TransactionPayoutPlan? FromString(string payoutPlan)
		{
			if (payoutPlan == null)
				return null;

			// Codes are upper-cased first, so "single_payment" maps to SinglePayment. Any unlisted
			// code gives null.
			switch (payoutPlan.ToUpper())
			{
				case "ACCELERATED_INSTALLMENT":
					return TransactionPayoutPlan.AcceleratedInstallment;
				case "SINGLE_PAYMENT":
					return TransactionPayoutPlan.SinglePayment;
				case "TRUE_INSTALLMENT":
					return TransactionPayoutPlan.TrueInstallment;
				default:
					return null;
			}
		}
	}
}
