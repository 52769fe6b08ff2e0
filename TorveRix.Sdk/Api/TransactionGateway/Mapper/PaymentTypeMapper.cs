/*
 * Sends a payment type as the integer value of its enum member.
 */
namespace TorveRix.Sdk.Api.TransactionGateway.Mapper
{
    internal class PaymentTypeMapper : IPaymentTypeMapper
    {
        public int ToInteger(Dto.PaymentType transactionPaymentType)
        {
            return (int)transactionPaymentType;
        }
    }
}
