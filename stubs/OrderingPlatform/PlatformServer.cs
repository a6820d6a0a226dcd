/*
 * Stand-in for the online ordering platform (not to be had here) that 012 ServiceSRAPP downloads
 * orders from and reports back to. A small HTTP server (HttpListener) that holds, in memory, the
 * orders put into it per account, the payment methods per company and the marketplace apps, and
 * serves the calls 012 makes, each answered with a ModelResult {Object, Message{Status 1|2|3}}:
 *   GET  /                                     connectivity check
 *   GET  /api/sale/pending/{account}           orders not yet answered by the restaurant
 *   POST /api/sale/status                      {AccountId, Orders[{SaleId,Status,Date}]}
 *   POST /api/sale/cancelled                   {AccountId, salesIds[]}
 *   POST /api/sale/notification/{account}      SaleNotification
 *   POST /api/sale/details                     SaleInfo: captured products, ids given to new lines
 *   POST /api/sale/cancelleddetails            cancelled lines
 *   POST /api/sale/paid/{account}              paid table accounts
 *   GET  /api/restaurant/paymentmethods/{company}
 *   GET  /api/marketplace/application?apps=X   X = AES(Base64(JSON [guid])) with the private key
 *   POST /stand-in/orders/{account}            puts an order (a Sales JSON object) into it
 *   POST /stand-in/paymentmethods/{company}    adds a payment method {id,PaymentMethodId,Name,IsSelected}
 *   POST /stand-in/apps                        adds a marketplace app {ApplicationId,ApplicationKey,Name,Code}
 * It checks no AuthorizedApp header and keeps nothing on disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebServiceSRCM.Security;

namespace OrderingPlatform
{
    public class PlatformServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly object sync = new object();
        readonly string privateKey;

        /// <summary>Orders per account, as Sales JSON objects; Status is the restaurant's last answer.</summary>
        public Dictionary<string, List<JObject>> Orders { get; } = new Dictionary<string, List<JObject>>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, JArray> PaymentMethods { get; } = new Dictionary<string, JArray>(StringComparer.OrdinalIgnoreCase);
        public List<JObject> Applications { get; } = new List<JObject>();
        /// <summary>Every POST received, as (path, body), in order.</summary>
        public List<Tuple<string, JToken>> Received { get; } = new List<Tuple<string, JToken>>();

        public int Port { get; }

        /// <param name="privateKey">the pass phrase (not Base64) of the marketplace payloads</param>
        public PlatformServer(int port, string privateKey)
        {
            Port = port;
            this.privateKey = privateKey;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void AddOrder(string accountId, JObject sale)
        {
            lock (sync)
            {
                if (!Orders.ContainsKey(accountId)) Orders[accountId] = new List<JObject>();
                Orders[accountId].Add(sale);
            }
        }

        void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                ThreadPool.QueueUserWorkItem(_ => Serve(context));
            }
        }

        void Serve(HttpListenerContext context)
        {
            int status = 200;
            object reply;
            try
            {
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                string[] path = context.Request.Url.AbsolutePath.Trim('/').Split('/');
                lock (sync)
                {
                    // The AES payload travels as raw Base64 in the query: '+' stays '+'.
                    string query = context.Request.Url.Query;
                    int at = query.IndexOf("apps=", StringComparison.Ordinal);
                    string apps = at < 0 ? null : Uri.UnescapeDataString(query.Substring(at + 5).Split('&')[0]);
                    reply = Answer(context.Request.HttpMethod, path, body, apps);
                }
                if (reply == null) { status = 404; reply = Result(null, 3, "No existe " + context.Request.Url.AbsolutePath); }
            }
            catch (Exception ex)
            {
                status = 400;
                reply = Result(null, 3, ex.Message);
            }
            byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        object Answer(string method, string[] path, string body, string apps)
        {
            // The stand-in's own routes have two segments before their argument, the platform's three.
            int segments = path[0] == "stand-in" ? 2 : 3;
            string route = string.Join("/", path.Take(segments));
            string last = path.Length > segments ? Uri.UnescapeDataString(path[segments]) : null;
            if (method == "GET")
            {
                switch (path.Length == 1 && path[0] == "" ? "" : route)
                {
                    case "": return Result("ok");
                    case "api/sale/pending":
                        return Result(new JArray(OrdersOf(last).Where(o => (int?)o["Answered"] != 1)));
                    case "api/restaurant/paymentmethods":
                        return Result(PaymentMethods.ContainsKey(last ?? "") ? PaymentMethods[last] : new JArray());
                    case "api/marketplace/application":
                        var aes = new CriptographyAes();
                        var ids = JsonConvert.DeserializeObject<List<Guid>>(Base64Decode(aes.Decrypt(apps, privateKey)));
                        var found = new JArray(Applications.Where(a => ids.Contains((Guid)a["ApplicationId"]) || ids.Contains((Guid)a["ApplicationKey"])));
                        if (!found.Any()) return Result(null, 2, "Aplicacion no encontrada");
                        return Result(aes.Encrypt(Base64Encode(found.ToString(Formatting.None)), privateKey));
                }
                return null;
            }
            JToken json = JToken.Parse(body);
            Received.Add(Tuple.Create(string.Join("/", path), json));
            switch (route)
            {
                case "stand-in/orders":
                    AddOrder(last, (JObject)json);
                    return Result(null);
                case "stand-in/paymentmethods":
                    if (!PaymentMethods.ContainsKey(last)) PaymentMethods[last] = new JArray();
                    PaymentMethods[last].Add((JObject)json);
                    return Result(null);
                case "stand-in/apps":
                    Applications.Add((JObject)json);
                    return Result(null);
                case "api/sale/status":
                    foreach (var change in json["Orders"])
                        foreach (var order in FindOrders((string)json["AccountId"], (string)change["SaleId"]))
                        {
                            order["ESaleStatus"] = change["Status"];
                            order["Answered"] = 1;
                        }
                    return Result(null);
                case "api/sale/cancelled":
                    foreach (var id in json["salesIds"])
                        foreach (var order in FindOrders((string)json["AccountId"], (string)id))
                            order["Answered"] = 1;
                    return Result(null);
                case "api/sale/details":
                    var sale = FindOrders((string)json["AccountId"], (string)json["SaleId"]).FirstOrDefault();
                    if (sale == null) return Result(null, 2, "Venta no encontrada");
                    var lines = (JArray)(sale["SaleDetail"] ?? (sale["SaleDetail"] = new JArray()));
                    var added = new JArray();
                    foreach (JObject detail in json["SaleDetail"])
                    {
                        var line = new JObject
                        {
                            ["SaleDetailsId"] = Guid.NewGuid(),
                            ["PriorityOrder"] = detail["PriorityOrder"],
                            ["Comments"] = detail["Comments"] ?? "",
                            ["Quantity"] = detail["Quantity"],
                            ["Price"] = detail["Price"],
                            ["IsModifier"] = detail["IsModifier"],
                            ["ProductId"] = detail["Product"]?["ProductId"]
                        };
                        lines.Add(line);
                        added.Add(line);
                    }
                    return Result(new JObject { ["SaleRestaurantId"] = sale["SaleRestaurantId"], ["SaleDetail"] = added });
                case "api/sale/notification":
                case "api/sale/cancelleddetails":
                    return Result(null);
                case "api/sale/paid":
                    foreach (var paid in json)
                        foreach (var order in FindOrders(last, (string)paid["SaleRestaurantId"]))
                            order["IsPaid"] = true;
                    return Result(null);
            }
            return null;
        }

        IEnumerable<JObject> OrdersOf(string accountId)
        {
            return accountId != null && Orders.ContainsKey(accountId) ? Orders[accountId] : Enumerable.Empty<JObject>();
        }

        IEnumerable<JObject> FindOrders(string accountId, string saleId)
        {
            var orders = accountId != null ? OrdersOf(accountId) : Orders.Values.SelectMany(x => x);
            return orders.Where(o => string.Equals((string)o["SaleRestaurantId"], saleId, StringComparison.OrdinalIgnoreCase)).ToList();
        }

        static object Result(object value, int status = 1, string error = null)
        {
            return new { Object = value, Message = new { Application = "OrderingPlatform", ErrorMessage = error, Status = status, Type = "" }, PartialView = (string)null };
        }

        static string Base64Encode(string text) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(text)); }

        static string Base64Decode(string text) { return Encoding.UTF8.GetString(Convert.FromBase64String(text)); }

        public void Dispose()
        {
            listener.Close();
        }

        /// <summary>OrderingPlatform.exe [--port N] [--key PASSPHRASE]: serves until stopped.</summary>
        public static void Main(string[] args)
        {
            int port = 5012;
            string key = "";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                if (args[i] == "--key") key = args[i + 1];
            }
            using (var server = new PlatformServer(port, key))
            {
                server.Start();
                Console.WriteLine("listening on http://127.0.0.1:" + port + "/");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
