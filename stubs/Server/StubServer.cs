// Stand-in for the TorveRix backend (stubs/Server): an HttpListener on 127.0.0.1 serving the REST API the SDK and the
// plug-in call (token, one-time tokens, profile, cash transactions, history, details, refund) from the in-memory Store.
// All routes are mapped in MapRoutes; the transaction gateway's JSON-RPC path is added there with Map as well.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TorveRix.StubServer
{
    public class StubRequest
    {
        public string Method;
        public string Path;
        public Dictionary<string, List<string>> Query;
        public JToken Body;
        public Dictionary<string, string> RouteValues;

        public string QueryValue(string key) => Query.TryGetValue(key, out var values) ? values.FirstOrDefault() : null;

        public List<string> QueryValues(string key) => Query.TryGetValue(key, out var values) ? values : new List<string>();
    }

    public class StubReply
    {
        public int Status;
        public JToken Body;

        public static StubReply Json(JToken body, int status = 200) => new StubReply { Status = status, Body = body };

        public static StubReply Error(int status, string errorCode, string message) =>
            Json(new JObject { ["error_code"] = errorCode, ["message"] = message }, status);
    }

    public class StubServer : IDisposable
    {
        private class Route
        {
            public string Method;
            public Regex Path;
            public bool NeedsToken;
            public Func<StubRequest, StubReply> Handler;
        }

        private readonly List<Route> _routes = new List<Route>();
        private HttpListener _listener;
        private Thread _thread;

        public Store Store { get; }
        public Gateway Gateway { get; }
        public int Port { get; private set; }
        public string BaseUrl => "http://127.0.0.1:" + Port;

        /// <summary>Lifetime of issued access tokens (expires_in).</summary>
        public int ExpiresInSeconds { get; set; } = 3600;

        /// <param name="port">0 picks a free port</param>
        public StubServer(Store store, int port = 0)
        {
            Store = store;
            Gateway = new Gateway(store);
            Port = port;
            MapRoutes();
        }

        /// <summary>Adds a route; "{name}" segments of the path land in RouteValues. Routes needing a token get 401 without a valid bearer token.</summary>
        public void Map(string method, string path, bool needsToken, Func<StubRequest, StubReply> handler)
        {
            var pattern = "^" + Regex.Replace(Regex.Escape(path), @"\\\{(\w+)}", "(?<$1>[^/]+)") + "$";
            _routes.Add(new Route { Method = method, Path = new Regex(pattern), NeedsToken = needsToken, Handler = handler });
        }

        private void MapRoutes()
        {
            Map("POST", "/token", false, Token);
            Map("POST", "/one-time-tokens", true, r => StubReply.Json(new JObject { ["otpToken"] = Store.IssueOneTimeToken() }, 201));
            Map("GET", "/v0.1/me", true, Profile);
            Map("GET", "/v0.1/me/personal-profile", true, r => StubReply.Json(Store.Account["personal_profile"]));
            Map("GET", "/v0.1/me/merchant-profile", true, r => StubReply.Json(MerchantProfile(false)));
            Map("POST", "/v0.1/me/transactions", true, CashTransaction);
            Map("GET", "/v0.1/me/transactions/history", true, History);
            Map("GET", "/v0.1/me/transactions", true, Details);
            Map("POST", "/v0.1/me/refund/{id}", true, Refund);
            Map("POST", "/jsonrpc", false, Gateway.Handle); // the gateway checks the token in params.accesstoken
        }

        public void Start()
        {
            if (Port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            _listener = new HttpListener();
            _listener.Prefixes.Add(BaseUrl + "/");
            _listener.Start();
            _thread = new Thread(Listen) { IsBackground = true };
            _thread.Start();
        }

        public void Stop()
        {
            _listener?.Close();
            _listener = null;
        }

        public void Dispose() => Stop();

        private void Listen()
        {
            var listener = _listener;
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                catch (HttpListenerException)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            StubReply reply;
            try
            {
                reply = Dispatch(context.Request);
            }
            catch (Exception ex) when (ex is JsonException || ex is FormatException || ex is InvalidCastException)
            {
                reply = StubReply.Error(400, "INVALID", ex.Message);
            }
            var response = context.Response;
            try
            {
                response.StatusCode = reply.Status;
                if (reply.Body != null)
                {
                    var bytes = Encoding.UTF8.GetBytes(reply.Body.ToString(Formatting.None));
                    response.ContentType = "application/json";
                    response.ContentLength64 = bytes.Length;
                    response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                response.Close();
            }
            catch (Exception ex) when (ex is ObjectDisposedException || ex is HttpListenerException || ex is IOException)
            {
                // the client went away, or the listener already answered (e.g. 411 for a POST without a body)
            }
        }

        private StubReply Dispatch(HttpListenerRequest httpRequest)
        {
            var path = httpRequest.Url.AbsolutePath;
            foreach (var route in _routes.Where(r => r.Method == httpRequest.HttpMethod))
            {
                var match = route.Path.Match(path);
                if (!match.Success)
                    continue;

                if (route.NeedsToken && !Store.IsAccessTokenValid(BearerToken(httpRequest)))
                    return StubReply.Error(401, "NOT_AUTHORIZED", "Missing, invalid or expired access token");

                string body;
                using (var reader = new StreamReader(httpRequest.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                var request = new StubRequest
                {
                    Method = httpRequest.HttpMethod,
                    Path = path,
                    Query = ParseQuery(httpRequest.Url.Query),
                    Body = string.IsNullOrWhiteSpace(body) ? new JObject() : JToken.Parse(body),
                    RouteValues = route.Path.GetGroupNames().Skip(1).ToDictionary(n => n, n => match.Groups[n].Value)
                };
                return route.Handler(request);
            }
            return StubReply.Error(404, "NOT_FOUND", "No route for " + httpRequest.HttpMethod + " " + path);
        }

        private static string BearerToken(HttpListenerRequest request)
        {
            var header = request.Headers["Authorization"];
            return header != null && header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7).Trim() : null;
        }

        private static Dictionary<string, List<string>> ParseQuery(string query)
        {
            var result = new Dictionary<string, List<string>>();
            foreach (var pair in query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = pair.Split(new[] { '=' }, 2);
                var key = Uri.UnescapeDataString(parts[0].Replace('+', ' '));
                var value = parts.Length > 1 ? Uri.UnescapeDataString(parts[1].Replace('+', ' ')) : "";
                if (!result.TryGetValue(key, out var values))
                    result[key] = values = new List<string>();
                values.Add(value);
            }
            return result;
        }

        private StubReply Token(StubRequest request)
        {
            var body = (JObject)request.Body;
            string Field(string name) => (string)body[name];

            if (Field("client_id") != Store.Value("client_id") || Field("client_secret") != Store.Value("client_secret"))
                return StubReply.Json(new JObject { ["error"] = "invalid_client" }, 401);

            switch (Field("grant_type"))
            {
                case "password":
                    var affiliateWrong = (Field("affiliate_app") != null || Field("affiliate_key") != null)
                        && (Field("affiliate_app") != Store.Value("affiliate_app") || Field("affiliate_key") != Store.Value("affiliate_key"));
                    if (Field("username") != Store.Value("username") || Field("password") != Store.Value("password") || affiliateWrong)
                        return StubReply.Json(new JObject { ["error"] = "invalid_grant" }, 401);
                    break;
                case "refresh_token":
                    if (!Store.UseRefreshToken(Field("refresh_token")))
                        return StubReply.Json(new JObject { ["error"] = "invalid_grant" }, 401);
                    break;
                default:
                    return StubReply.Json(new JObject { ["error"] = "unsupported_grant_type" }, 400);
            }
            return StubReply.Json(Store.IssueTokens(ExpiresInSeconds));
        }

        private JObject MerchantProfile(bool withVatRates, bool withBankAccounts = true)
        {
            var profile = (JObject)Store.Account["merchant_profile"].DeepClone();
            if (withVatRates)
                profile["vat_rates"] = Store.Account["vat_rates"];
            if (withBankAccounts)
                profile["bank_accounts"] = Store.Account["bank_accounts"];
            return profile;
        }

        private StubReply Profile(StubRequest request)
        {
            var include = request.QueryValues("include[]");
            var profile = new JObject
            {
                ["account"] = new JObject { ["username"] = Store.Value("username") },
                ["personal_profile"] = Store.Account["personal_profile"],
                ["merchant_profile"] = MerchantProfile(include.Contains("vat_rates"), include.Contains("bank_accounts"))
            };
            if (include.Contains("signup_flows"))
                profile["signup_flows"] = Store.Account["signup_flows"];
            return StubReply.Json(profile);
        }

        private StubReply CashTransaction(StubRequest request)
        {
            var body = (JObject)request.Body;
            var transaction = new StoredTransaction
            {
                ClientTransactionId = (string)body["client_transaction_id"],
                PaymentType = "CASH",
                Amount = (decimal)body["amount"],
                VatAmount = (decimal?)body["vat_amount"] ?? 0,
                Location = body["location"] as JObject,
                Products = Store.Products(body["custom_items"])
            };
            Store.Add(transaction);
            return StubReply.Json(new JObject
            {
                ["id"] = transaction.Id,
                ["client_transaction_id"] = transaction.ClientTransactionId,
                ["transaction_code"] = transaction.TransactionCode,
                ["client_time_created_at"] = transaction.Timestamp.UtcDateTime
            }, 201);
        }

        private StubReply History(StubRequest request)
        {
            IEnumerable<StoredTransaction> items = Store.Transactions();
            var statuses = request.QueryValues("statuses[]");
            var types = request.QueryValues("types[]");
            var paymentTypes = request.QueryValues("payment_types[]");
            var users = request.QueryValues("users[]");
            if (statuses.Count > 0)
                items = items.Where(t => statuses.Contains(t.Status));
            if (types.Count > 0)
                items = items.Where(t => types.Contains(t.Type));
            if (paymentTypes.Count > 0)
                items = items.Where(t => paymentTypes.Contains(t.PaymentType));
            if (users.Count > 0)
                items = items.Where(t => users.Contains(t.Username));
            if (request.QueryValue("oldest_time") is string oldest)
                items = items.Where(t => t.Timestamp >= DateTimeOffset.Parse(oldest, CultureInfo.InvariantCulture));
            if (request.QueryValue("newest_time") is string newest)
                items = items.Where(t => t.Timestamp <= DateTimeOffset.Parse(newest, CultureInfo.InvariantCulture));
            items = request.QueryValue("order") == "descending" ? items.OrderByDescending(t => t.InternalId) : items.OrderBy(t => t.InternalId);
            if (request.QueryValue("limit") is string limit)
                items = items.Take(int.Parse(limit, CultureInfo.InvariantCulture));
            return StubReply.Json(new JObject { ["items"] = new JArray(items.Select(t => t.ToHistoryItem())) });
        }

        private StubReply Details(StubRequest request)
        {
            var id = request.QueryValue("id");
            var code = request.QueryValue("transaction_code");
            var clientId = request.QueryValue("client_transaction_id");
            var transaction = id == null && code == null && clientId == null ? null : Store.Find(t =>
                (id == null || t.Id == id) && (code == null || t.TransactionCode == code) && (clientId == null || t.ClientTransactionId == clientId));
            return transaction == null
                ? StubReply.Error(404, "NOT_FOUND", "Resource not found")
                : StubReply.Json(transaction.ToDetails());
        }

        private StubReply Refund(StubRequest request)
        {
            var transaction = Store.Find(t => t.Id == request.RouteValues["id"]);
            if (transaction == null)
                return StubReply.Error(404, "NOT_FOUND", "Resource not found");
            if (!Store.Refund(transaction, (decimal?)request.Body["amount"] ?? 0))
                return StubReply.Error(409, "CONFLICT", "Transaction already refunded");
            return new StubReply { Status = 204 };
        }
    }
}
