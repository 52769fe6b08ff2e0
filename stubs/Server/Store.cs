// Stand-in for the TorveRix backend's data (stubs/Server): the merchant account read from merchant.json, the issued
// tokens and the recorded transactions, in memory. The REST routes and the transaction gateway write and read here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;

namespace TorveRix.StubServer
{
    public class Store
    {
        private readonly object _lock = new object();
        private readonly Dictionary<string, DateTimeOffset> _accessTokens = new Dictionary<string, DateTimeOffset>();
        private readonly HashSet<string> _refreshTokens = new HashSet<string>();
        private readonly List<StoredTransaction> _transactions = new List<StoredTransaction>();
        private ulong _lastInternalId;
        private ulong _lastEventId;

        public static string DefaultDataFile =>
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "merchant.json");

        /// <summary>The merchant account (shape of merchant.json).</summary>
        public JObject Account { get; }

        public Store(JObject account)
        {
            Account = account;
        }

        public static Store Load(string dataFile) => new Store(JObject.Parse(File.ReadAllText(dataFile)));

        public string Value(string key) => (string)Account[key];

        /// <summary>Issues an access token valid for expiresInSeconds and a refresh token.</summary>
        public JObject IssueTokens(int expiresInSeconds)
        {
            var accessToken = NewToken();
            var refreshToken = NewToken();
            lock (_lock)
            {
                _accessTokens[accessToken] = DateTimeOffset.UtcNow.AddSeconds(expiresInSeconds);
                _refreshTokens.Add(refreshToken);
            }
            return new JObject
            {
                ["access_token"] = accessToken,
                ["refresh_token"] = refreshToken,
                ["token_type"] = "Bearer",
                ["expires_in"] = expiresInSeconds
            };
        }

        public bool IsAccessTokenValid(string accessToken)
        {
            lock (_lock)
                return accessToken != null && _accessTokens.TryGetValue(accessToken, out var expiry) && expiry > DateTimeOffset.UtcNow;
        }

        /// <summary>A refresh token is good for one refresh.</summary>
        public bool UseRefreshToken(string refreshToken)
        {
            lock (_lock)
                return refreshToken != null && _refreshTokens.Remove(refreshToken);
        }

        public string IssueOneTimeToken() => NewToken();

        /// <summary>The products of a transaction from the custom items of a cash transaction or a checkout.</summary>
        public List<StoredProduct> Products(JToken customItems)
        {
            var vatRates = Account["vat_rates"].ToDictionary(v => (ulong)v["id"], v => (decimal)v["rate"]);
            return (customItems as JArray ?? new JArray()).Select(item => new StoredProduct
            {
                Name = (string)item["title"],
                Quantity = (ulong)item["quantity"],
                PriceWithVat = (decimal)item["amount"],
                VatRate = (ulong?)item["vat_id"] is ulong vatId && vatRates.ContainsKey(vatId) ? vatRates[vatId] : 0
            }).ToList();
        }

        /// <summary>Records a transaction: gives it an id, a transaction code, an internal id, a time and its first event.</summary>
        public StoredTransaction Add(StoredTransaction transaction)
        {
            lock (_lock)
            {
                transaction.Id = Guid.NewGuid().ToString();
                transaction.TransactionCode = "T" + NewToken().Substring(0, 9).ToUpperInvariant();
                transaction.InternalId = ++_lastInternalId;
                transaction.Timestamp = DateTimeOffset.UtcNow;
                transaction.Username = Value("username");
                transaction.MerchantCode = Value("merchant_code");
                transaction.Currency = transaction.Currency ?? Value("currency");
                AddEvent(transaction, "PAYMENT", transaction.Status, transaction.Amount);
                _transactions.Add(transaction);
                return transaction;
            }
        }

        public void AddEvent(StoredTransaction transaction, string type, string status, decimal amount)
        {
            lock (_lock)
                transaction.Events.Add(new StoredEvent { Id = ++_lastEventId, Type = type, Status = status, Amount = amount, Timestamp = DateTimeOffset.UtcNow });
        }

        public StoredTransaction Find(Func<StoredTransaction, bool> match)
        {
            lock (_lock)
                return _transactions.FirstOrDefault(match);
        }

        public List<StoredTransaction> Transactions()
        {
            lock (_lock)
                return _transactions.ToList();
        }

        /// <summary>Refunds the amount (the whole remainder when 0); the status becomes REFUNDED once nothing is left.
        /// False when nothing is left to refund.</summary>
        public bool Refund(StoredTransaction transaction, decimal amount)
        {
            lock (_lock)
            {
                var remaining = transaction.Amount - transaction.Events.Where(e => e.Type == "REFUND").Sum(e => e.Amount);
                if (remaining <= 0)
                    return false;
                var refund = amount > 0 && amount < remaining ? amount : remaining;
                AddEvent(transaction, "REFUND", "SUCCESSFUL", refund);
                if (refund == remaining)
                    transaction.Status = "REFUNDED";
                return true;
            }
        }

        private static string NewToken()
        {
            var bytes = new byte[20];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(bytes);
            return string.Concat(bytes.Select(b => b.ToString("x2", CultureInfo.InvariantCulture)));
        }
    }

    public class StoredEvent
    {
        public ulong Id;
        public string Type;
        public string Status;
        public decimal Amount;
        public DateTimeOffset Timestamp;
    }

    public class StoredProduct
    {
        public string Name;
        public ulong Quantity;
        public decimal PriceWithVat;
        public decimal VatRate;
    }

    /// <summary>One transaction (cash from the REST API, card from the gateway) and its JSON shapes.</summary>
    public class StoredTransaction
    {
        public string Id;
        public string TransactionCode;
        public ulong InternalId;
        public string ClientTransactionId;
        public string Username;
        public string MerchantCode;
        public string Type = "PAYMENT";
        public string Status = "SUCCESSFUL";
        public string PaymentType;
        public string EntryMode;
        public string VerificationMethod;
        public string CardType;
        public string CardLastFourDigits;
        public string AuthCode;
        public decimal Amount;
        public decimal VatAmount;
        public decimal TipAmount;
        public string Currency;
        public DateTimeOffset Timestamp;
        public JObject Location;
        public List<StoredProduct> Products = new List<StoredProduct>();
        public List<StoredEvent> Events = new List<StoredEvent>();

        public string ProductSummary => Products.Count == 0 ? null : string.Join(", ", Products.Select(p => p.Quantity + " x " + p.Name));

        /// <summary>Shape of an item of GET /v0.1/me/transactions/history.</summary>
        public JObject ToHistoryItem() => new JObject
        {
            ["transaction_id"] = Id,
            ["user"] = Username,
            ["type"] = Type,
            ["status"] = Status,
            ["timestamp"] = Timestamp,
            ["currency"] = Currency,
            ["amount"] = Amount,
            ["transaction_code"] = TransactionCode,
            ["product_summary"] = ProductSummary,
            ["installments_count"] = 1,
            ["payment_type"] = PaymentType,
            ["card_type"] = CardType,
            ["payouts_total"] = 0,
            ["payouts_received"] = 0,
            ["payout_plan"] = "SINGLE_PAYMENT"
        };

        /// <summary>Shape of GET /v0.1/me/transactions.</summary>
        public JObject ToDetails()
        {
            var products = Products.Select(p =>
            {
                var price = Math.Round(p.PriceWithVat / (1 + p.VatRate), 2);
                return new JObject
                {
                    ["name"] = p.Name,
                    ["price"] = price,
                    ["vat_rate"] = p.VatRate,
                    ["single_vat_amount"] = p.PriceWithVat - price,
                    ["price_with_vat"] = p.PriceWithVat,
                    ["vat_amount"] = (p.PriceWithVat - price) * p.Quantity,
                    ["quantity"] = p.Quantity,
                    ["total_price"] = price * p.Quantity,
                    ["total_with_vat"] = p.PriceWithVat * p.Quantity
                };
            }).ToList();
            var vatRates = products.GroupBy(p => (decimal)p["vat_rate"]).Select(g => new JObject
            {
                ["rate"] = g.Key,
                ["net"] = g.Sum(p => (decimal)p["total_price"]),
                ["vat"] = g.Sum(p => (decimal)p["vat_amount"]),
                ["gross"] = g.Sum(p => (decimal)p["total_with_vat"])
            });
            return new JObject
            {
                ["id"] = Id,
                ["transaction_code"] = TransactionCode,
                ["internal_id"] = InternalId,
                ["merchant_code"] = MerchantCode,
                ["username"] = Username,
                ["amount"] = Amount,
                ["vat_amount"] = VatAmount,
                ["tip_amount"] = TipAmount,
                ["currency"] = Currency,
                ["timestamp"] = Timestamp,
                ["local_time"] = Timestamp.ToLocalTime(),
                ["status"] = Status,
                ["simple_status"] = Status,
                ["payment_type"] = PaymentType,
                ["simple_payment_type"] = PaymentType,
                ["entry_mode"] = EntryMode,
                ["verification_method"] = VerificationMethod,
                ["auth_code"] = AuthCode,
                ["card"] = CardType == null ? null : new JObject { ["last_4_digits"] = CardLastFourDigits, ["type"] = CardType },
                ["product_summary"] = ProductSummary,
                ["payout_plan"] = "SINGLE_PAYMENT",
                ["installments_count"] = 1,
                ["payouts_total"] = 0,
                ["payouts_received"] = 0,
                ["tax_enabled"] = VatAmount != 0,
                ["lat"] = Location?["lat"] ?? 0,
                ["lon"] = Location?["lon"] ?? 0,
                ["horizontal_accuracy"] = Location?["horizontal_accuracy"] ?? 0,
                ["location"] = Location,
                ["products"] = new JArray(products),
                ["vat_rates"] = new JArray(vatRates),
                ["events"] = new JArray(Events.Select(e => new JObject
                {
                    ["id"] = e.Id, ["transaction_id"] = Id, ["type"] = e.Type, ["status"] = e.Status, ["amount"] = e.Amount, ["timestamp"] = e.Timestamp
                })),
                ["transaction_events"] = new JArray(Events.Select(e => new JObject
                {
                    ["id"] = e.Id, ["event_type"] = e.Type, ["status"] = e.Status, ["amount"] = e.Amount, ["timestamp"] = e.Timestamp,
                    ["date"] = e.Timestamp.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), ["installment_number"] = 1
                })),
                ["links"] = new JArray(new JObject { ["rel"] = "refund", ["href"] = "/v0.1/me/refund/" + Id, ["type"] = "application/json" })
            };
        }
    }
}
