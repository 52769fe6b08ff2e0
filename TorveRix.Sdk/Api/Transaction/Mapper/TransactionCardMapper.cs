/*
 * Maps the card part of a transaction response to a TransactionCard, with the card type resolved
 * by the card-type mapper.
 */
using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
	internal class TransactionCardMapper : ITransactionCardMapper
	{
		private readonly ICardTypeMapper _cardTypeMapper;

		public TransactionCardMapper(ICardTypeMapper cardTypeMapper)
		{
			_cardTypeMapper = cardTypeMapper;
		}

		public TransactionCard FromApiResponse(CardResponse card)
		{
			// A missing card stays null, so a transaction without card data keeps Card unset.
			if (card == null)
				return null;

			return new TransactionCard
			{
				LastFourDigits = card.LastFourDigits,
				Type = _cardTypeMapper.FromString(card.Type)
			};
		}
	}
}
