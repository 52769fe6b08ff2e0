/*
 * Turns a gateway transaction result into the SDK's StartResponse. The reader part goes through
 * the reader mapper, and IsStop comes from the action. The processing status and message are both
 * derived from the show_screen value and the matching screen. The status is computed only after
 * the object is built, because it checks the mapped reader for commands.
 */
using System;
using System.Linq;
using TorveRix.Sdk.Api.TransactionGateway.Dto;
using TorveRix.Sdk.Api.TransactionGateway.Json.Transaction;
using Unity;

namespace TorveRix.Sdk.Api.TransactionGateway.Mapper
{
    internal class StartResponseMapper : IStartResponseMapper
    {
        /// <summary>
        /// Status used when no screen is named; GetProcessingStatus replaces it with InProgress
        /// when the reader has commands.
        /// </summary>
        private const string UnknownStatus = "unknown";

        [Dependency]
        public IStartReaderResponseMapper StartReaderResponseMapper { get; set; }

        public StartResponse FromApi(TransactionResultResponse result)
        {
            if (result == null) return null;

            var mappedResult = new StartResponse
            {
                Reader = StartReaderResponseMapper.FromApi(result.Reader),
                IsStop = "stop".Equals(result.Action, StringComparison.OrdinalIgnoreCase),
                TransactionId = result.TransactionId,
                TransactionCode = result.Transaction?.TransactionCode
            };
            // Runs after the initializer because HasReaderCommands reads the mappedResult.Reader
            // set above.
            mappedResult.ProcessingStatus = GetProcessingStatus(result, mappedResult);
            mappedResult.ProcessingMessage = GetProcessingMessage(result);

            return mappedResult;
        }

        private string GetProcessingStatus(TransactionResultResponse result, StartResponse mappedResult)
        {
            if (result == null || mappedResult == null) return null;

            var status = GetProcessingStatusBase(result);
            // When the screen gives no usable status but the reader has protected, unprotected or
            // leave-session commands, the status becomes InProgress; any other status is kept.
            if (UnknownStatus.Equals(status, StringComparison.OrdinalIgnoreCase) && HasReaderCommands(mappedResult))
            {
                status = TransactionProcessingStatus.InProgress;
            }

            return status;
        }

        private string GetProcessingStatusBase(TransactionResultResponse result)
        {
            if (string.IsNullOrWhiteSpace(result?.ShowScreen))
            {
                return UnknownStatus;
            }

            // Defaults to the lowercased show_screen name and is replaced by the matched screen's
            // type when that type is non-blank. For example, show_screen Insert_Card with a screen
            // whose ref is insert_card and whose type is Processing yields processing; with no
            // matching screen it yields insert_card.
            var status = result.ShowScreen.ToLower();
            TransactionResultScreenResponse shownScreen = result.Screens.FirstOrDefault(screen =>
                result.ShowScreen.Equals(screen.Ref, StringComparison.CurrentCultureIgnoreCase));
            if (!string.IsNullOrWhiteSpace(shownScreen?.Type))
            {
                status = shownScreen.Type.ToLower();
            }

            return status;
        }

        private string GetProcessingMessage(TransactionResultResponse result)
        {
            if (string.IsNullOrWhiteSpace(result?.ShowScreen))
            {
                return null;
            }

            // Strips a trailing _screen only when something is left: CARD_SCREEN becomes card,
            // while _screen alone (length 7) stays _screen.
            var message = result?.ShowScreen.ToLower();
            if (message.EndsWith("_screen")
                && message.Length > 7)
            {
                var newMessage = message.Substring(0, message.Length - 7);
                if (!string.IsNullOrWhiteSpace(newMessage))
                {
                    message = newMessage;
                }
            }

            return message;
        }

        private bool HasReaderCommands(StartResponse mappedResult)
            => mappedResult?.Reader != null
               && (mappedResult.Reader.ProtectedCommands.Count > 0
                   || mappedResult.Reader.UnprotectedCommands.Count > 0
                   || mappedResult.Reader.LeaveProtectedSessionCommand.Length != 0);
    }
}
