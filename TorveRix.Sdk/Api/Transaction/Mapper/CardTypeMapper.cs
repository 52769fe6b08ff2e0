/*
 * Turns a card-type code from an API response into a nullable CardType, so other mappers can fill
 * a card type without handling strings.
 */
using TorveRix.Sdk.Api.Transaction.Dto;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{

	internal class CardTypeMapper : ICardTypeMapper
	{
		public CardType? FromString(string cardType)
		{
			if (cardType == null)
				return null;

			// Upper-casing first makes matching case-insensitive, so "visa", "Visa" and "VISA" all
			// map to CardType.Visa.
			switch (cardType.ToUpper())
			{
				case "AMEX":
					return CardType.Amex;

				case "VISA":
					return CardType.Visa;

				case "VISA_VPAY":
					return CardType.VisaVPay;

				case "VISA_ELECTRON":
					return CardType.VisaElectron;

				case "MAESTRO":
					return CardType.Maestro;

				case "MASTERCARD":
					return CardType.Mastercard;

				case "ELV":
					return CardType.Elv;

				case "JCB":
					return CardType.Jcb;

				case "DINERS":
					return CardType.Diners;

				case "DISCOVER":
					return CardType.Discover;

				case "ELO":
					return CardType.Elo;

				// An unrecognised code returns null instead of throwing, so the card type is
				// simply left unset and the rest of the mapping goes on.
				default:
					return null;
			}
		}
	}
}
