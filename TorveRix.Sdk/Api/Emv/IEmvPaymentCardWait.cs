/*
 * Declares the card-wait stage of an EMV payment. It takes a card reader, the server transaction
 * id and the gateway's start response, and returns the gateway's SendResponses reply. Progress is
 * reported through a caller-supplied setStatus callback rather than through events.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TorveRix.Sdk.Api.TransactionGateway;
using TorveRix.Sdk.Api.TransactionGateway.Dto;
using TorveRix.Sdk.Api.TransactionGateway.Json.Command;
using TorveRix.Sdk.Api.TransactionGateway.Json.SendResponses;
using TorveRix.Sdk.Device.Reader;

namespace TorveRix.Sdk.Api.Emv
{
    /// <summary>
    /// Interface for transaction waiting for external input
    /// </summary>
    internal interface IEmvPaymentCardWait
    {
        Task<SendResponsesResponse> Handle(
            ICardReader cardReader,
            string serverTransactionId,
            StartResponse response,
            CancellationToken cancelPaymentToken,
            Action<PaymentStatus, string> setStatus
        );

        /// <summary>
        /// Sends one server-provided init command to the reader and returns the reader's command
        /// responses as a list.
        /// </summary>
        Task<List<CommandResponse>> SendInitCommand(
            ICardReader cardReader,
            TransactionCommandResponse initCommand,
            CancellationToken cancelPaymentToken
        );

        /// <summary>
        /// Server commands arrive as a dictionary keyed by string, so individual commands are
        /// looked up by key; setStatus carries status updates.
        /// </summary>
        Task<List<CommandResponse>> SendCardWaitCommandSequence(
            ICardReader cardReader,
            IDictionary<string, TransactionCommandResponse> serverCmds,
            CancellationToken cancelPaymentToken,
            Action<PaymentStatus, string> setStatus
        );
    }
}
