/*
 * Converts reader commands between gateway JSON, SDK DTOs and CardReaderCommand. Protected
 * commands arrive as parallel lists of requests and timeouts and become one ordered list.
 * Unprotected commands arrive keyed by string and keep those keys in a dictionary.
 */
using System.Collections.Generic;
using TorveRix.Sdk.Api.TransactionGateway.Json.Command;
using TorveRix.Sdk.Api.TransactionGateway.Json.Transaction;
using TorveRix.Sdk.Device.Reader;

namespace TorveRix.Sdk.Api.TransactionGateway.Mapper
{
    /// <summary>
    /// Maps the reader commands sent by the gateway; the collections are never null (empty when the gateway sent none).
    /// </summary>
    internal class TransactionCommandResponseMapper : ITransactionCommandResponseMapper
    {
        /// <summary>
        /// A null command maps to null.
        /// </summary>
        public CardReaderCommand ToCardReaderCommand(Dto.TransactionCommandResponse command)
        {
            if (command == null) return null;

            return new CardReaderCommand
            {
                Command = command.Command,
                TimeoutMillis = command.TimeoutMillis
            };
        }

        public List<Dto.TransactionCommandResponse> FromApiReaderProtectedCommands(TransactionResultReaderResponse reader)
        {
            var result = new List<Dto.TransactionCommandResponse>();
            if (reader?.Requests == null) return result;

            // Pairs each request with the timeout at the same index. A missing or shorter timeout
            // list gives 0, so three requests with timeouts [500] give 500, 0, 0.
            for (var i = 0; i < reader.Requests.Count; i++)
            {
                result.Add(new Dto.TransactionCommandResponse
                {
                    Command = reader.Requests[i],
                    TimeoutMillis = reader.SdkTimeouts != null && i < reader.SdkTimeouts.Count ? reader.SdkTimeouts[i] : 0
                });
            }

            return result;
        }

        public Dictionary<string, Dto.TransactionCommandResponse> FromApiReaderUnprotectedCommands(TransactionResultReaderResponse reader)
        {
            // Follows the same dictionary rules as FromApiUnprotectedCommands, including when the
            // reader itself is null.
            return FromApiUnprotectedCommands(reader?.UnprotectedCommands);
        }

        public Dto.TransactionCommandResponse FromApiUnprotectedCommand(UnprotectedCommandResponse command)
        {
            if (command == null) return null;

            return new Dto.TransactionCommandResponse
            {
                Command = command.Command,
                TimeoutMillis = command.TimeoutMillis
            };
        }

        public Dictionary<string, Dto.TransactionCommandResponse> FromApiUnprotectedCommands(Dictionary<string, UnprotectedCommandResponse> commands)
        {
            var result = new Dictionary<string, Dto.TransactionCommandResponse>();
            if (commands == null) return result;

            // Keys are copied unchanged and a null value maps to null. Add cannot hit a duplicate,
            // because the source is already a dictionary with unique keys.
            foreach (var command in commands)
                result.Add(command.Key, FromApiUnprotectedCommand(command.Value));

            return result;
        }
    }
}
