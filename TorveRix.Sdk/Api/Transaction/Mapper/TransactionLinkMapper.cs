/*
 * Maps response links to TransactionLink objects, copying href, rel and type unchanged. The list
 * method applies the single-link method to every element.
 */
using System.Collections.Generic;
using System.Linq;
using TorveRix.Sdk.Api.Transaction.Dto;
using TorveRix.Sdk.Api.Transaction.Json;

namespace TorveRix.Sdk.Api.Transaction.Mapper
{
	internal class TransactionLinkMapper : ITransactionLinkMapper
	{
		public List<TransactionLink> FromListApiResponse(List<LinkResponse> links)
		{
			// A null list maps to null and a null link to a null entry, so the result has the same
			// length as the input.
			if (links == null)
				return null;

			var result = new List<TransactionLink>();

			result.AddRange(links.Select(FromApiResponse));

			return result;
		}

		public TransactionLink FromApiResponse(LinkResponse link)
		{
			if (link == null)
				return null;

			return new TransactionLink
			{
				Href = link.Href,
				Rel = link.Rel,
				Type = link.Type
			};
		}
	}
}
