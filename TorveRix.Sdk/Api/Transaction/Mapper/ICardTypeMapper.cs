using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
    /// <summary>
    /// Interface for a mapper to convert API objects to DTO objects for Card types.
    /// </summary>
    internal interface ICardTypeMapper
    {
        /// <summary>
        /// Maps a string to a CardType.
        /// </summary>
        /// <param name="cardType">The API CardType string.</param>
        /// <returns>The CardType DTO object, or null if the cardType is null or unknown.</returns>
        CardType? FromString(string cardType);
    }
}
