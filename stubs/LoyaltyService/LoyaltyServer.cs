/*
 * Stand-in for the outside loyalty and mobile-wallet service that 007 WalletRenraVel calls (not a
 * part of the product). A plain HTTP server on 127.0.0.1 that answers, in the shapes the library
 * reads (a ModelResult envelope {Object, Message{Application, ErrorMessage, Status, Type}}):
 *   GET  loyalty/prod, loyalty/demo     configuration endpoint: {MainPath, Key[2]}
 *   GET  api/TokenCash/GetAuthentication, GetPayments;  POST api/TokenCash/RequestPayment, CreateCoupon
 *   GET  api/Tuki/<route>               tokens, members and points, rewards, pre-approvals, commerce
 *   GET  images/<name>.png              a small picture (reward images)
 * State lives in memory. Billing answers unpaid: a payment request gets no payments unless code
 * among the tests sets Payments; pre-approvals are made by customers in their app, so only tests add them.
 * Start: mono LoyaltyServiceStandIn.exe [--port 5080]
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LoyaltyServiceStandIn
{
    public class PaymentRequest
    {
        public string Account, Token, Transaction, Reference;
        public int CashRegisterNumber;
        public decimal Amount;
    }

    /// <summary>A pre-approved pay or reward, in the item shape the library reads; folio is the ticket.</summary>
    public class PreApproved
    {
        public int id, idReward, idPrePay, points;
        public string idUser, name, description, folio, table, sku, image;
    }

    public class Reward
    {
        public int id;
        public string name, description, image, points, sku;
    }

    /// <summary>One request as received: path, query and headers.</summary>
    public class Call
    {
        public string Path;
        public NameValueCollection Query, Headers;
    }

    public class LoyaltyServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly object gate = new object();
        readonly Dictionary<string, string> walletSessions = new Dictionary<string, string>();
        readonly List<PaymentRequest> paymentRequests = new List<PaymentRequest>();
        readonly HashSet<string> tukiTokens = new HashSet<string>();
        readonly HashSet<string> ticketsWithPoints = new HashSet<string>();
        int nextId = 1;

        public string BaseUrl { get; }
        /// <summary>App keys the configuration endpoint hands out: [0] TokenCash, [1] Tuki.</summary>
        public List<Guid> AppKeys { get; } = new List<Guid> { Guid.NewGuid(), Guid.NewGuid() };
        public List<Call> Calls { get; } = new List<Call>();
        /// <summary>Payments received for a request: none, unless a test sets its own answer.</summary>
        public Func<PaymentRequest, IEnumerable<object>> Payments { get; set; } = request => new object[0];
        public Dictionary<string, int> Members { get; } = new Dictionary<string, int>();
        public List<Reward> Rewards { get; } = new List<Reward>();
        public List<PreApproved> PreApprovedPays { get; } = new List<PreApproved>();
        public List<PreApproved> PreApprovedRewards { get; } = new List<PreApproved>();
        /// <summary>Points scheme of the commerce: percent of the amount, and points per visit.</summary>
        public int PointsPercent = 10, VisitPoints = 5;

        /// <summary>Starts listening; port 0 takes a free port.</summary>
        public LoyaltyServer(int port = 0)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            BaseUrl = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 1 && args[0] == "--port" ? int.Parse(args[1]) : 5080;
            var server = new LoyaltyServer(port);
            Console.WriteLine("Loyalty service stand-in at " + server.BaseUrl + " (configuration: " + server.BaseUrl + "loyalty/prod)");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Dispose() => listener.Close();

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch { return; }
                try { Answer(context); }
                catch (Exception ex) { Write(context.Response, 500, Envelope(null, 3, ex.Message)); }
            }
        }

        void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            string path = request.Url.AbsolutePath.Trim('/');
            var q = request.QueryString;
            JObject body = null;
            if (request.HttpMethod == "POST")
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    body = JObject.Parse(reader.ReadToEnd());
            var response = context.Response;
            lock (gate)
            {
                Calls.Add(new Call { Path = path, Query = q, Headers = request.Headers });
                if (path == "loyalty/prod" || path == "loyalty/demo")
                    Write(response, 200, new { MainPath = BaseUrl, Key = AppKeys });
                else if (path.StartsWith("images/") && path.EndsWith(".png"))
                    WriteImage(response);
                else if (path.StartsWith("api/TokenCash/"))
                    TokenCash(response, path.Substring(14), q, body);
                else if (path.StartsWith("api/Tuki/"))
                    Tuki(response, path.Substring(9), q);
                else
                    Write(response, 404, Envelope(null, 3, "Ruta desconocida: " + path));
            }
        }

        void TokenCash(HttpListenerResponse response, string route, NameValueCollection q, JObject body)
        {
            if (route == "GetAuthentication")
            {
                if (string.IsNullOrEmpty(q["accountNumber"]) || string.IsNullOrEmpty(q["apiKey"]))
                {
                    Write(response, 400, Envelope(null, 3, "Faltan accountNumber o apiKey"));
                    return;
                }
                string session = Guid.NewGuid().ToString("N");
                walletSessions[session] = q["accountNumber"];
                Write(response, 200, Envelope(session, 1, ""));
                return;
            }
            string authKey = body != null ? (string)body["AuthenticationKey"] : q["authenticationKey"];
            if (authKey == null || !walletSessions.ContainsKey(authKey))
            {
                Write(response, 403, Envelope(null, 3, "Autorización no válida"));
                return;
            }
            switch (route)
            {
                case "RequestPayment":
                    var payment = new PaymentRequest
                    {
                        Account = walletSessions[authKey],
                        Token = (100000000 + nextId++).ToString(),
                        Transaction = Guid.NewGuid().ToString("N"),
                        Reference = (string)body["Reference"],
                        CashRegisterNumber = (int)body["CashRegisterNumber"],
                        Amount = (decimal)body["Amount"]
                    };
                    paymentRequests.Add(payment);
                    Write(response, 200, Envelope(new { Status = "Pending", payment.Token, payment.Transaction }, 1, ""));
                    break;
                case "GetPayments":
                    var found = paymentRequests.FirstOrDefault(p => p.Token == q["token"]);
                    if (found == null)
                    {
                        Write(response, 400, Envelope(null, 3, "Token de pago desconocido"));
                        return;
                    }
                    var pays = Payments(found).Select(JObject.FromObject).ToList();
                    Write(response, 200, Envelope(new
                    {
                        Amount = pays.Sum(p => (decimal?)p["Amount"] ?? 0),
                        FeeAmount = pays.Sum(p => (decimal?)p["FeeAmount"] ?? 0),
                        TipAmount = pays.Sum(p => (decimal?)p["TipAmount"] ?? 0),
                        Currency = "MXN",
                        Pays = pays
                    }, 1, ""));
                    break;
                case "CreateCoupon":
                    // A coupon is good until the end of its thirtieth day.
                    var expiry = DateTime.Today.AddDays(31).AddSeconds(-1);
                    Write(response, 200, Envelope(new
                    {
                        Status = "OK",
                        Coupon = "CPN" + (nextId++).ToString("D6"),
                        Expiration_Date = expiry.ToString("s", CultureInfo.InvariantCulture)
                    }, 1, ""));
                    break;
                default:
                    Write(response, 404, Envelope(null, 3, "Ruta desconocida: " + route));
                    break;
            }
        }

        void Tuki(HttpListenerResponse response, string route, NameValueCollection q)
        {
            if (route == "GenerateToken")
            {
                if (string.IsNullOrEmpty(q["user"]) || string.IsNullOrEmpty(q["password"]))
                {
                    Write(response, 200, Envelope(null, 2, "Usuario o contraseña vacíos"));
                    return;
                }
                string token = Guid.NewGuid().ToString("N");
                tukiTokens.Add(token);
                Write(response, 200, Envelope(new { success = 1, message = "Token generado", token }, 1, ""));
                return;
            }
            if (!tukiTokens.Contains(q["token"] ?? ""))
            {
                Write(response, 200, Envelope(null, 3, "Token no válido"));
                return;
            }
            string card = q["cardnumber"];
            bool member = card != null && Members.ContainsKey(card);
            object result;
            string refusal = null;
            switch (route)
            {
                case "VerifyAfiliateUser":
                    result = member ? Ok("Tarjeta afiliada", new { points = Members[card] }) : null;
                    refusal = "La tarjeta " + card + " no está afiliada";
                    break;
                case "AfiliateUser":
                    if (member) { refusal = "La tarjeta " + card + " ya está afiliada"; result = null; break; }
                    Members[card] = 0;
                    result = Ok("Tarjeta afiliada", new { points = 0 });
                    break;
                case "AddPoints":
                case "AddTicketPoints":
                    if (route == "AddPoints" && !member) { result = null; refusal = "La tarjeta " + card + " no está afiliada"; break; }
                    if (!ticketsWithPoints.Add(q["ticket"])) { result = null; refusal = "El ticket " + q["ticket"] + " ya sumó puntos"; break; }
                    int earned = (int)(Amount(q["amount"]) * PointsPercent / 100);
                    if (route == "AddTicketPoints")
                    {
                        result = Ok("El ticket " + q["ticket"] + " suma " + earned + " puntos al reclamarse", null);
                        break;
                    }
                    Members[card] += earned;
                    result = Points("Puntos agregados", earned, Members[card]);
                    break;
                case "AddVisitPoints":
                    if (!member) { result = null; refusal = "La tarjeta " + card + " no está afiliada"; break; }
                    Members[card] += VisitPoints;
                    result = Points("Visita registrada", VisitPoints, Members[card]);
                    break;
                case "GetAfiliatedPoints":
                    result = member ? Points("Puntos actuales", 0, Members[card]) : null;
                    refusal = "La tarjeta " + card + " no está afiliada";
                    break;
                case "PayAfiliatedPoints":
                    result = Spend(card, (int)Math.Ceiling(Amount(q["amount"])), "Pago con puntos aplicado", out refusal);
                    break;
                case "PayReward":
                    var reward = Rewards.FirstOrDefault(r => r.id.ToString() == q["idReward"]);
                    result = reward == null ? null : Spend(card, int.Parse(reward.points), "Recompensa " + reward.name + " canjeada", out refusal);
                    refusal = refusal ?? "Recompensa " + q["idReward"] + " desconocida";
                    break;
                case "GetPreprovedPays":
                case "GetPreapprovedRewards":
                    var list = (route == "GetPreprovedPays" ? PreApprovedPays : PreApprovedRewards).Where(i => i.folio == q["ticket"]).ToList();
                    result = new { success = list.Count > 0 ? 1 : 0, message = list.Count + " preaprobados", data = new { items = list } };
                    break;
                case "ConfirmPayPreapproved":
                    result = Confirm(PreApprovedPays, i => i.idPrePay.ToString() == q["idprepay"], out refusal);
                    break;
                case "RedemPreapprovedReward":
                    result = Confirm(PreApprovedRewards, i => i.id.ToString() == q["idPreRew"], out refusal);
                    break;
                case "GetRewards":
                    result = new { success = 1, message = "Recompensas", rewards = Rewards };
                    break;
                case "GetAffiliatedRewards":
                    result = member ? new { success = 1, message = "Recompensas al alcance", rewards = Rewards.Where(r => int.Parse(r.points) <= Members[card]) } : null;
                    refusal = "La tarjeta " + card + " no está afiliada";
                    break;
                case "GetWelcomeRewards":
                    result = new { success = 1, message = "Recompensas de bienvenida", rewards = Rewards.Where(r => r.points == "0") };
                    break;
                case "InsertReward":
                    int id = nextId++;
                    var added = new Reward { id = id, name = q["name"], description = q["description"], points = q["points"], sku = q["sku"], image = BaseUrl + "images/reward" + id + ".png" };
                    Rewards.Add(added);
                    result = new { success = 1, message = "Recompensa creada", code = "RW" + id, reward = new { item = added } };
                    break;
                case "GetCommerceInfo":
                    result = Ok("Comercio", new
                    {
                        data = new
                        {
                            idCommerce = 1, idBranch = 1, commerceName = "Restaurante", branchName = "Sucursal Centro", loyaltyName = "Tuki",
                            squema = 1, squemaValue = PointsPercent, squemaDes = "Porcentaje del consumo", squemaValueDes = PointsPercent + "% en puntos"
                        }
                    });
                    break;
                default:
                    Write(response, 404, Envelope(null, 3, "Ruta desconocida: " + route));
                    return;
            }
            Write(response, 200, result != null ? Envelope(result, 1, "") : Envelope(null, 2, refusal));
        }

        object Spend(string card, int points, string message, out string refusal)
        {
            refusal = card == null || !Members.ContainsKey(card) ? "La tarjeta " + card + " no está afiliada"
                    : Members[card] < points ? "Puntos insuficientes" : null;
            if (refusal != null)
                return null;
            Members[card] -= points;
            return Points(message, -points, Members[card]);
        }

        object Confirm(List<PreApproved> list, Func<PreApproved, bool> match, out string refusal)
        {
            var item = list.FirstOrDefault(match);
            if (item == null)
            {
                refusal = "Preaprobado desconocido";
                return null;
            }
            var result = Spend(item.idUser, item.points, item.name + " confirmado", out refusal);
            if (result != null)
                list.Remove(item);
            return result;
        }

        static decimal Amount(string text) => decimal.Parse(text, NumberStyles.Number, CultureInfo.InvariantCulture);

        static object Points(string message, int added, int current) =>
            new { success = 1, message, data = new { addPoints = added, currentPoints = current } };

        static object Ok(string message, object extra)
        {
            var result = extra == null ? new JObject() : JObject.FromObject(extra);
            result["success"] = 1;
            result["message"] = message;
            return result;
        }

        static object Envelope(object content, int status, string error) => new
        {
            Object = content,
            Message = new { Application = "LoyaltyService", ErrorMessage = error, Status = status, Type = "" },
            PartialView = ""
        };

        static void Write(HttpListenerResponse response, int status, object content)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(content));
            response.StatusCode = status;
            response.ContentType = "application/json; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        static void WriteImage(HttpListenerResponse response)
        {
            using (var bitmap = new Bitmap(64, 64))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var stream = new MemoryStream())
            {
                graphics.Clear(Color.DarkOrange);
                graphics.FillEllipse(Brushes.White, 16, 16, 32, 32);
                bitmap.Save(stream, ImageFormat.Png);
                response.ContentType = "image/png";
                response.ContentLength64 = stream.Length;
                response.OutputStream.Write(stream.ToArray(), 0, (int)stream.Length);
                response.Close();
            }
        }
    }
}
