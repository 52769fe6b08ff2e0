/*
 * Performs the card-wait step of an EMV payment when the gateway sends unprotected reader
 * commands. Handle runs either a single init command or the five-command card-wait sequence on the
 * reader. It then posts the collected replies to the gateway under the server transaction id, and
 * the gateway's answer becomes the next step of EmvPayment's processing loop. Status updates go
 * back through the setStatus callback that EmvPayment supplies.
 */
using TorveRix.Sdk.Api.TransactionGateway;
using TorveRix.Sdk.Api.TransactionGateway.Dto;
using TorveRix.Sdk.Api.TransactionGateway.Mapper;
using TorveRix.Sdk.Device.Reader;
using System;
using System.Collections.Generic;
using System.Threading;

namespace TorveRix.Sdk.Api.Emv
{
    using System.Threading.Tasks;

    using TorveRix.Sdk.Api.TransactionGateway.Json.Command;
    using TorveRix.Sdk.Api.TransactionGateway.Json.SendResponses;
    using TorveRix.Sdk.Device.Protocol.Emv.Response;

    using ICardStatusResponseConverter = TorveRix.Sdk.Device.Protocol.Emv.Response.Converter.ICardStatusResponseConverter;

    internal class EmvPaymentCardWait : IEmvPaymentCardWait
    {
        [Unity.Dependency]
        public ITransactionCommandResponseMapper TransactionCommandResponseMapper { get; set; }

        [Unity.Dependency]
        public ITransactionGatewayService TransactionGatewayService { get; set; }

        [Unity.Dependency]
        public ICardStatusResponseConverter CardStatusResponseConverter { get; set; }

        /// <summary>
        /// An init command wins even if the card-wait keys are also present. Otherwise all five
        /// card-wait keys must be present, and a partial set throws InvalidOperationException
        /// rather than running part of the sequence. An empty command map throws before either
        /// check.
        /// </summary>
        public async Task<SendResponsesResponse> Handle(ICardReader cardReader, string serverTransactionId, StartResponse response, CancellationToken cancelPaymentToken, Action<PaymentStatus, string> setStatus)
        {
            if (response.Reader.UnprotectedCommands.Count == 0) throw new Exception("No suitable commands received from TorveRix backend");
            var serverCmds = response.Reader.UnprotectedCommands;

            List<CommandResponse> cardWaitResponses;
            if (serverCmds.ContainsKey(TransactionCommands.CommandKeyInit))
            {
                cardWaitResponses = await SendInitCommand(cardReader, serverCmds[TransactionCommands.CommandKeyInit], cancelPaymentToken);
            }
            else if (serverCmds.ContainsKey(TransactionCommands.CommandKeyCardStatus)
                && serverCmds.ContainsKey(TransactionCommands.CommandKeyCardWait)
                && serverCmds.ContainsKey(TransactionCommands.CommandKeyDisplayInsertCard)
                && serverCmds.ContainsKey(TransactionCommands.CommandKeyDisplayPleaseWait)
                && serverCmds.ContainsKey(TransactionCommands.CommandKeyEnterProtectedMode))
            {
                cardWaitResponses = await SendCardWaitCommandSequence(cardReader, serverCmds, cancelPaymentToken, setStatus);
            }
            else
            {
                throw new InvalidOperationException("Card wait attempted but server did not provide necessary commands");
            }

            var sendResponsesResponse =
                await TransactionGatewayService.SendResponses(
                    new TransactionGateway.Dto.SendResponsesRequest {
                        ServerTransactionId = serverTransactionId,
                        CommandResponses = cardWaitResponses
                    },
                    cardReader);
            return sendResponsesResponse;
        }

        /// <summary>
        /// Sends the init command alone and reports its reply data as one successful response.
        /// </summary>
        public async Task<List<CommandResponse>> SendInitCommand(ICardReader cardReader, TransactionCommandResponse initCommand, CancellationToken cancelPaymentToken) {
            var cmd = TransactionCommandResponseMapper.ToCardReaderCommand(initCommand);
            var initResponse = await cardReader.SendCommandAsync(cmd, cancelPaymentToken);
            return new List<CommandResponse> {
                new CommandResponse {
                    IsSuccessful = true,
                    Response = initResponse.BackingData
                }
            };
        }

        /// <summary>
        /// Runs the reader steps in fixed order: card status, an optional insert-card prompt, card
        /// wait, a please-wait prompt, then enter protected mode. Only three replies are returned,
        /// in this order: card status, card wait and protected mode. The two display replies are
        /// discarded, and each returned reply is marked successful without its content being
        /// checked.
        /// </summary>
        public async Task<List<CommandResponse>> SendCardWaitCommandSequence(ICardReader cardReader, IDictionary<string, TransactionCommandResponse> serverCmds, CancellationToken cancelPaymentToken, Action<PaymentStatus, string> setStatus) {
            // Terminal read card
            var cardStatusResponse = await cardReader.SendCommandAsync(TransactionCommandResponseMapper.ToCardReaderCommand(serverCmds[TransactionCommands.CommandKeyCardStatus]), cancelPaymentToken);
            var cardStatus = CardStatusResponseConverter.ConvertTo(cardStatusResponse);
            // When a card is already present, the insert-card prompt and its status message are
            // skipped, and the card wait follows the status check directly.
            if (!cardStatus.IsCardAvailable()) {
                setStatus(PaymentStatus.InProgress, EmvPayment.StatusMessageInsertCard);
                await cardReader.SendCommandAsync(TransactionCommandResponseMapper.ToCardReaderCommand(serverCmds[TransactionCommands.CommandKeyDisplayInsertCard]), cancelPaymentToken);
            }

            // Wait for card
            var cardWait = await cardReader.SendCommandAsync(TransactionCommandResponseMapper.ToCardReaderCommand(serverCmds[TransactionCommands.CommandKeyCardWait]), cancelPaymentToken);
            // Published only after the reader has answered the card wait command.
            setStatus(PaymentStatus.InProgress, EmvPayment.StatusMessagePleaseWait);
            await cardReader.SendCommandAsync(TransactionCommandResponseMapper.ToCardReaderCommand(serverCmds[TransactionCommands.CommandKeyDisplayPleaseWait]), cancelPaymentToken);

            // Enter protected session
            var protectedMode = await cardReader.SendCommandAsync(TransactionCommandResponseMapper.ToCardReaderCommand(serverCmds[TransactionCommands.CommandKeyEnterProtectedMode]), cancelPaymentToken);

            return new List<CommandResponse> {
                new CommandResponse {
                    IsSuccessful = true,
                    Response = cardStatus.BackingData
                },
                new CommandResponse {
                    IsSuccessful = true,
                    Response = cardWait.BackingData
                },
                new CommandResponse {
                    IsSuccessful = true,
                    Response = protectedMode.BackingData
                }
            };
        }
    }
}
