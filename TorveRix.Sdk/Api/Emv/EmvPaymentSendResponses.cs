/*
 * Replays the gateway's protected reader commands and posts the replies back. Handle sends each
 * command to the reader in list order and awaits one before sending the next. It collects every
 * reply as a successful CommandResponse in that same order and submits the list under the server
 * transaction id. The gateway's answer drives the next iteration of EmvPayment's processing loop.
 */
using TorveRix.Sdk.Api.TransactionGateway;
using TorveRix.Sdk.Api.TransactionGateway.Dto;
using TorveRix.Sdk.Api.TransactionGateway.Json.SendResponses;
using TorveRix.Sdk.Api.TransactionGateway.Mapper;
using TorveRix.Sdk.Device.Reader;
using System;
using System.Collections.Generic;
using System.Threading;

namespace TorveRix.Sdk.Api.Emv
{
    using System.Threading.Tasks;

    using TorveRix.Sdk.Api.TransactionGateway.Json.Command;

    internal class EmvPaymentSendResponses : IEmvPaymentSendResponses
    {
        [Unity.Dependency] public ITransactionCommandResponseMapper TransactionCommandResponseMapper { get; set; }

        [Unity.Dependency] public ITransactionGatewayService TransactionGatewayService { get; set; }

        public async Task<SendResponsesResponse> Handle(ICardReader cardReader, string serverTransactionId, StartResponse txgwResponse, CancellationToken cancelPaymentToken)
        {
            var readerCommandReplies = new List<CommandResponse>();
            // An empty command list still results in a gateway call, with an empty reply list.
            foreach (var command in txgwResponse.Reader.ProtectedCommands)
            {
                var cmd = TransactionCommandResponseMapper.ToCardReaderCommand(command);

                var response = await cardReader.SendCommandAsync(cmd, cancelPaymentToken);
                readerCommandReplies.Add(new CommandResponse { IsSuccessful = true, Response = response.BackingData });
            }

            var sendResponsesResponse =
                await TransactionGatewayService.SendResponses(
                    new TransactionGateway.Dto.SendResponsesRequest
                    {
                        ServerTransactionId = serverTransactionId,
                        CommandResponses = readerCommandReplies
                    },
                    cardReader);
            return sendResponsesResponse;
        }
    }
}
