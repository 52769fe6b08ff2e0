// Stand-in for the TorveRix transaction gateway (stubs/Server): JSON-RPC 2.0 on POST /jsonrpc (checkout, start,
// send_responses, send_signature, cancel). It drives the card reader through the SDK: it answers with reader commands,
// reads the reader's responses and decides the outcome from the amount (merchant.json: card_signature_threshold,
// card_payment_limit). Approved card payments are recorded in the shared Store. The reader command numbers are the
// simulated reader's (stubs/WindowsRuntime/SimulatedAirReader.cs), copied here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace TorveRix.StubServer
{
    public class Gateway
    {
        private const byte ControlModule = 0x01;
        private const byte GetCardStatus = 0x02;
        private const byte WaitForCard = 0x03;
        private const byte DisplayText = 0x04;
        private const byte EnterProtectedSession = 0x05;
        private const byte LeaveProtectedSession = 0x06;
        private const byte EmvModule = 0x03;
        private const byte EmvTransaction = 0x01;
        private const byte EmvFinish = 0x02;
        private const byte CvmPin = 0x01;
        private const byte CvmSignature = 0x02;
        private const byte CardPresent = 0x01;
        private const int SessionTagLength = 5;

        private class CardTransaction
        {
            public string Id;
            public JObject Checkout;
            public string Step = "card_wait";
            public byte[] SessionTag;
            public string CardNumber;
            public string CardLabel;
            public string CancelReason;
        }

        private readonly object _lock = new object();
        private readonly Store _store;
        private readonly Dictionary<string, JObject> _checkouts = new Dictionary<string, JObject>();
        private readonly Dictionary<string, CardTransaction> _transactions = new Dictionary<string, CardTransaction>();

        public Gateway(Store store)
        {
            _store = store;
        }

        /// <summary>The reason the card transaction of a client transaction id was cancelled with; null when it was not.</summary>
        public string CancelReason(string clientTransactionId)
        {
            lock (_lock)
                return _transactions.Values.FirstOrDefault(tx => (string)tx.Checkout["client_transaction_id"] == clientTransactionId)?.CancelReason;
        }

        public StubReply Handle(StubRequest request)
        {
            var body = (JObject)request.Body;
            var parameters = body["params"] as JObject ?? new JObject();
            if (!_store.IsAccessTokenValid((string)parameters["accesstoken"]))
                return StubReply.Json(Error(body, -32001, "Missing, invalid or expired access token"), 401);

            JObject result;
            lock (_lock)
            {
                switch ((string)body["method"])
                {
                    case "checkout":
                        result = Checkout(parameters);
                        break;
                    case "start":
                        result = Start(parameters);
                        break;
                    case "send_responses":
                        result = SendResponses(Transaction(parameters), parameters["reader"]?["responses"] as JArray ?? new JArray());
                        break;
                    case "send_signature":
                        result = SendSignature(Transaction(parameters), parameters["tx"]?["signature"] as JObject);
                        break;
                    case "cancel":
                        result = Cancel(Transaction(parameters), (string)parameters["reason"]);
                        break;
                    default:
                        return StubReply.Json(Error(body, -32601, "Method not found"));
                }
            }
            return StubReply.Json(result == null
                ? Error(body, -32602, "Unknown checkout or transaction")
                : new JObject { ["jsonrpc"] = "2.0", ["id"] = body["id"], ["result"] = result });
        }

        private static JObject Error(JObject body, int code, string message) =>
            new JObject { ["jsonrpc"] = "2.0", ["id"] = body["id"], ["error"] = new JObject { ["code"] = code, ["message"] = message } };

        private CardTransaction Transaction(JObject parameters) =>
            _transactions.TryGetValue((string)parameters["tx_id"] ?? "", out var tx) ? tx : null;

        private JObject Checkout(JObject parameters)
        {
            var id = Guid.NewGuid().ToString();
            _checkouts[id] = parameters;
            return new JObject { ["checkout"] = new JObject { ["id"] = id, ["app"] = (string)parameters["app"]?["id"] ?? _store.Value("affiliate_app") } };
        }

        /// <summary>A new transaction: the reader shows "insert card", waits for the card and enters the protected session.</summary>
        private JObject Start(JObject parameters)
        {
            if (!_checkouts.TryGetValue((string)parameters["checkout"]?["id"] ?? "", out var checkout))
                return null;
            _checkouts.Remove((string)parameters["checkout"]["id"]);
            var tx = new CardTransaction { Id = Guid.NewGuid().ToString(), Checkout = checkout };
            _transactions[tx.Id] = tx;

            var result = Screen(tx, "continue", "insert_card_screen", "transaction_progress", "Insert card");
            result["reader"] = new JObject
            {
                ["unprotected_cmds"] = new JObject
                {
                    ["card_status"] = Unprotected(Command(ControlModule, GetCardStatus), 10000),
                    ["card_wait"] = Unprotected(Command(ControlModule, WaitForCard), 60000),
                    ["display_text_insert_card"] = Unprotected(Command(ControlModule, DisplayText, Ascii("Insert card")), 10000),
                    ["display_text_please_wait"] = Unprotected(Command(ControlModule, DisplayText, Ascii("Please wait")), 10000),
                    ["enter_protected_session"] = Unprotected(Command(ControlModule, EnterProtectedSession), 10000)
                },
                ["requests"] = new JArray(),
                ["leave_protected_session"] = Command(ControlModule, LeaveProtectedSession)
            };
            return result;
        }

        /// <summary>
        /// First the card-wait responses (card status, card wait, protected session): with a card the reader runs the EMV
        /// transaction (PIN below the signature threshold, else signature). Then the EMV response: declined over the
        /// account's limit, signature at or over the threshold, else approved.
        /// </summary>
        private JObject SendResponses(CardTransaction tx, JArray responses)
        {
            if (tx == null)
                return null;
            var replies = responses.Select(r => (bool)r["is_successful"] ? Convert.FromBase64String((string)r["response"]) : null).ToList();
            if (replies.Any(r => r == null || r.Length < 7 || r[5] != 0 || r[6] != 0))
                return Final(tx, "declined_screen", "tx_failed", "Card not read");

            var amount = Amount(tx);
            if (tx.Step == "card_wait")
            {
                var cardWait = replies.FirstOrDefault(r => r[3] == ControlModule && r[4] == WaitForCard);
                var session = replies.FirstOrDefault(r => r[3] == ControlModule && r[4] == EnterProtectedSession);
                if (cardWait == null || cardWait.Length < 9 || (cardWait[8] & CardPresent) == 0 || session == null || session.Length != 7 + SessionTagLength)
                    return Final(tx, "declined_screen", "tx_failed", "Card not read");

                tx.Step = "emv";
                tx.SessionTag = session.Skip(7).ToArray();
                var cvm = amount >= Limit("card_signature_threshold") ? CvmSignature : CvmPin;
                var result = Screen(tx, "continue", "processing_screen", "transaction_progress", "Processing");
                result["reader"] = Reader(Protected(tx, EmvModule, EmvTransaction, cvm), 30000);
                return result;
            }

            var emv = replies.FirstOrDefault(r => (r[0] & 0x80) != 0 && r.Length >= 7 + SessionTagLength);
            if (tx.Step != "emv" || emv == null)
                return Final(tx, "declined_screen", "tx_failed", "Card not read");
            var tlv = Tlv(emv.Skip(7).Take(emv.Length - 7 - SessionTagLength).ToArray());
            tx.CardNumber = tlv.TryGetValue(0x5A, out var pan) ? string.Concat(pan.Select(b => b.ToString("X2", CultureInfo.InvariantCulture))) : null;
            tx.CardLabel = tlv.TryGetValue(0x50, out var label) ? System.Text.Encoding.ASCII.GetString(label) : null;

            if (amount > Limit("card_payment_limit"))
                return Final(tx, "declined_screen", "tx_failed", "Declined");
            if (amount >= Limit("card_signature_threshold"))
            {
                tx.Step = "signature";
                return Screen(tx, "continue", "signature_screen", "signature", "Please sign");
            }
            return Approve(tx, "PIN");
        }

        /// <summary>Approved when the signature has gesture points; a missing signature fails the transaction.</summary>
        private JObject SendSignature(CardTransaction tx, JObject signature)
        {
            if (tx == null)
                return null;
            if (tx.Step != "signature" || !(signature?["gesture"] is JArray gesture) || gesture.Count == 0)
                return Final(tx, "declined_screen", "tx_failed", "Signature missing");
            return Approve(tx, "SIGNATURE");
        }

        private JObject Cancel(CardTransaction tx, string reason)
        {
            if (tx == null)
                return null;
            tx.CancelReason = reason ?? "unknown";
            return Final(tx, "cancelled_screen", "tx_failed", "Cancelled");
        }

        private JObject Approve(CardTransaction tx, string verificationMethod)
        {
            var checkout = tx.Checkout;
            var transaction = _store.Add(new StoredTransaction
            {
                ClientTransactionId = (string)checkout["client_transaction_id"],
                PaymentType = "POS",
                EntryMode = "CHIP",
                VerificationMethod = verificationMethod,
                CardType = tx.CardLabel,
                CardLastFourDigits = tx.CardNumber?.Substring(Math.Max(0, tx.CardNumber.Length - 4)),
                AuthCode = new Random().Next(1000000).ToString("D6", CultureInfo.InvariantCulture),
                Amount = Amount(tx),
                VatAmount = decimal.Parse((string)checkout["vat_amount"] ?? "0", CultureInfo.InvariantCulture),
                TipAmount = decimal.Parse((string)checkout["tip_amount"] ?? "0", CultureInfo.InvariantCulture),
                Currency = (string)checkout["currency"],
                Location = checkout["location"] as JObject,
                Products = _store.Products(checkout["custom_items"])
            });
            var result = Final(tx, "approved_screen", "receipt", "Approved");
            result["transaction"] = new JObject { ["tx_code"] = transaction.TransactionCode };
            return result;
        }

        /// <summary>The last answer: stop, with the outcome screen; the reader ends its EMV transaction (approved or not).</summary>
        private JObject Final(CardTransaction tx, string screenRef, string type, string message)
        {
            var approved = type == "receipt";
            tx.Step = approved ? "approved" : "failed";
            var result = Screen(tx, "stop", screenRef, type, message);
            result["reader"] = tx.SessionTag == null
                ? Reader(null, 0)
                : Reader(Protected(tx, EmvModule, EmvFinish, approved ? (byte)1 : (byte)0), 10000);
            return result;
        }

        private static JObject Screen(CardTransaction tx, string action, string screenRef, string type, string message) => new JObject
        {
            ["tx_id"] = tx.Id,
            ["action"] = action,
            ["show_screen"] = screenRef,
            ["screens"] = new JArray(new JObject { ["ref"] = screenRef, ["type"] = type, ["message"] = message })
        };

        private static JObject Reader(byte[] request, int timeoutMillis) => new JObject
        {
            ["requests"] = request == null ? new JArray() : new JArray(request),
            ["sdk_timeouts"] = request == null ? new JArray() : new JArray(timeoutMillis),
            ["leave_protected_session"] = Command(ControlModule, LeaveProtectedSession)
        };

        private static JObject Unprotected(byte[] command, int timeoutMillis) =>
            new JObject { ["cmd"] = command, ["app_timeout"] = timeoutMillis };

        /// <summary>A reader command without STX/CRC/ETX: header (big-endian length), sequence id, module, command, data.</summary>
        private static byte[] Command(byte moduleId, byte commandId, params byte[] data)
        {
            var length = data.Length + 2;
            return new[] { (byte)(length >> 8), (byte)length, (byte)0, moduleId, commandId }.Concat(data).ToArray();
        }

        /// <summary>A command of the protected session: header bit 15 set, the session tag after the data.</summary>
        private static byte[] Protected(CardTransaction tx, byte moduleId, byte commandId, params byte[] data)
        {
            var command = Command(moduleId, commandId, data).Concat(tx.SessionTag).ToArray();
            command[0] |= 0x80;
            return command;
        }

        private static byte[] Ascii(string text) => System.Text.Encoding.ASCII.GetBytes(text);

        private static Dictionary<byte, byte[]> Tlv(byte[] data)
        {
            var result = new Dictionary<byte, byte[]>();
            for (var i = 0; i + 1 < data.Length; i += 2 + data[i + 1])
                result[data[i]] = data.Skip(i + 2).Take(data[i + 1]).ToArray();
            return result;
        }

        private static decimal Amount(CardTransaction tx) =>
            decimal.Parse((string)tx.Checkout["amount"], CultureInfo.InvariantCulture);

        private decimal Limit(string key) => (decimal)_store.Account[key];
    }
}
