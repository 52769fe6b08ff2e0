/*
 * Turns a PaymentType into an int; CreditCard, its only value, is declared 8.
 */
using TorveRix.Sdk.Api.TransactionGateway.Dto;

namespace TorveRix.Sdk.Api.TransactionGateway.Mapper
{
    internal interface IPaymentTypeMapper
    {
        int ToInteger (Dto.PaymentType transactionPaymentType);
    }
}
