/*
 * Holds the string keys that name reader commands from the transaction gateway: card status, card
 * wait, three display texts, protected-session entry and init. They are compile-time constants, so
 * their values are copied into every caller.
 */
using TorveRix.Sdk.Api.TransactionGateway.Json.Transaction;

namespace TorveRix.Sdk.Api.TransactionGateway.Dto
{
    internal static class TransactionCommands
    {
        public const string CommandKeyCardStatus = "card_status";
        public const string CommandKeyCardWait = "card_wait";
        public const string CommandKeyDisplayInsertCard = "display_text_insert_card";
        public const string CommandKeyDisplayPleaseWait = "display_text_please_wait";
        public const string CommandKeyDisplayAborted = "display_text_tx_aborted";
        public const string CommandKeyEnterProtectedMode = "enter_protected_session";
        public const string CommandKeyInit = "init";
    }
}
