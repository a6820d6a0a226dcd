/*
 * Stand-ins for the three outside HTTP services that 006 WebServiceSRCM calls (not a part of the
 * product). Each is a plain HTTP server on 127.0.0.1; Web.config's settings point the site at them:
 *   licencia_url   LicenceServer: the maker's device-registration server. It always refuses:
 *                  every ws_metodo gets {estado:"error", mensaje:Base64(reason)}.
 *   store_api_url  LicenceStore: GET companies/{companyId}/apps/{appKey} lists the company's kiosk
 *                  licences in a ModelResult envelope, dates AES-encrypted with the company id. It
 *                  holds none (unpaid) unless code among the tests adds one to Licences.
 *   PaymentApiUri  PaymentBroker: point-of-sale registry. GET Pos?companyId&systemId&externalPosId
 *                  searches, POST Pos/Post?companyId&systemId registers one, GET qr/{id}.png serves
 *                  the QR image of a registered point of sale.
 * State lives in memory. Start: mono Srcm006Services.exe [licence-port store-port payment-port]
 * (defaults 8092 8091 8090, the ports Web.config names).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Srcm006Services
{
    public abstract class HttpStandIn : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        protected readonly object gate = new object();
        public string BaseUrl { get; }
        /// <summary>Requests received: method and path (with the form's ws_metodo for the licence server).</summary>
        public List<string> Calls { get; } = new List<string>();

        protected HttpStandIn(int port)
        {
            BaseUrl = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose() => listener.Close();

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch { return; }
                try
                {
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                    lock (gate) Answer(context.Request, context.Response, context.Request.Url.AbsolutePath.Trim('/'), body);
                }
                catch (Exception ex) { Write(context.Response, 500, Envelope(null, 3, ex.Message)); }
            }
        }

        protected abstract void Answer(HttpListenerRequest request, HttpListenerResponse response, string path, string body);

        /// <summary>The ModelResult envelope the site reads: Object and Message{Status 1 = Ok, 3 = error}.</summary>
        protected static object Envelope(object obj, int status, string error) =>
            new { Object = obj, Message = new { Application = "", ErrorMessage = error, Status = status, Type = "" } };

        protected static void Write(HttpListenerResponse response, int status, object value) =>
            Write(response, status, Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value)), "application/json");

        protected static void Write(HttpListenerResponse response, int status, byte[] bytes, string type)
        {
            response.StatusCode = status;
            response.ContentType = type;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }

    /// <summary>The device-registration server. It never consents.</summary>
    public class LicenceServer : HttpStandIn
    {
        public LicenceServer(int port) : base(port) { }

        protected override void Answer(HttpListenerRequest request, HttpListenerResponse response, string path, string body)
        {
            string method = HttpUtility.ParseQueryString(body)["ws_metodo"];
            Calls.Add(request.HttpMethod + " " + path + " " + method);
            string reason = "Servidor de licencias de prueba: no se registra ni consulta ningun dispositivo (" + method + ")";
            Write(response, 200, new { estado = "error", mensaje = Convert.ToBase64String(Encoding.ASCII.GetBytes(reason)), fecha_ultima_validacion = "", datos = (string)null });
        }
    }

    public class StoreLicence
    {
        public Guid LicenseId = Guid.NewGuid(), LicenseCode = Guid.NewGuid(), Application, CompanyId;
        public string Name = "Kiosco";
        public long Module = 3, Days = 365;
        public DateTime StartDate = DateTime.Today, EndDate = DateTime.Today.AddDays(365), ExpirationLicenceDate = DateTime.Today.AddDays(365);
    }

    /// <summary>The store of kiosk licences of each company.</summary>
    public class LicenceStore : HttpStandIn
    {
        /// <summary>Licences bought: none, unless a test adds them.</summary>
        public List<StoreLicence> Licences { get; } = new List<StoreLicence>();

        public LicenceStore(int port) : base(port) { }

        protected override void Answer(HttpListenerRequest request, HttpListenerResponse response, string path, string body)
        {
            Calls.Add(request.HttpMethod + " " + path);
            var parts = request.Url.AbsolutePath.Split('/');
            if (parts.Length < 5 || parts[1] != "companies" || parts[3] != "apps" || !Guid.TryParse(parts[2], out Guid company))
            {
                Write(response, 404, Envelope(null, 3, "Ruta desconocida: " + path));
                return;
            }
            string app = parts[4];
            string key = parts[2];
            var list = Licences.Where(l => l.CompanyId == company && (app == "" || l.Application.ToString().Equals(app, StringComparison.OrdinalIgnoreCase)))
                .Select(l => new
                {
                    l.LicenseId, l.LicenseCode, l.Name, l.Days, l.Module, ModuleName = "Kiosco", l.Application, l.CompanyId, IsInclude = false,
                    StartDate = Encrypt(l.StartDate, key), EndDate = Encrypt(l.EndDate, key), ExpirationLicenceDate = Encrypt(l.ExpirationLicenceDate, key)
                }).ToList();
            Write(response, 200, Envelope(list, 1, ""));
        }

        /// <summary>A date as the store sends it: en-US text, UTF-16, AES under a key derived from the company id.</summary>
        static string Encrypt(DateTime date, string companyId)
        {
            var plain = Encoding.Unicode.GetBytes(date.ToString(new CultureInfo("en-US")));
            using (var aes = Aes.Create())
            {
                var derive = new Rfc2898DeriveBytes(companyId, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
                aes.Key = derive.GetBytes(32);
                aes.IV = derive.GetBytes(16);
                using (var enc = aes.CreateEncryptor())
                    return Convert.ToBase64String(enc.TransformFinalBlock(plain, 0, plain.Length));
            }
        }
    }

    /// <summary>The payment broker's registry of points of sale (cash boxes) with their QR codes.</summary>
    public class PaymentBroker : HttpStandIn
    {
        /// <summary>Registered points of sale, each with the company that registered it.</summary>
        public List<(string Company, JObject Pos)> PointsOfSale { get; } = new List<(string, JObject)>();

        public PaymentBroker(int port) : base(port) { }

        protected override void Answer(HttpListenerRequest request, HttpListenerResponse response, string path, string body)
        {
            Calls.Add(request.HttpMethod + " " + path);
            var q = request.QueryString;
            if (path == "Pos" && request.HttpMethod == "GET")
            {
                var found = PointsOfSale.Where(p => p.Company == q["companyId"] && (string)p.Pos["external_id"] == q["externalPosId"]).Select(p => p.Pos).ToList();
                Write(response, 200, Envelope(new { paging = new { total = found.Count, offset = 0, limit = 50 }, results = found }, 1, ""));
            }
            else if (path == "Pos/Post" && request.HttpMethod == "POST")
            {
                var pos = JObject.Parse(body);
                string externalId = (string)pos["external_id"], name = (string)pos["name"];
                if (string.IsNullOrEmpty(externalId) || string.IsNullOrEmpty(name))
                {
                    Write(response, 200, Envelope(null, 3, "external_id y name son obligatorios"));
                    return;
                }
                if (PointsOfSale.Any(p => p.Company == q["companyId"] && (string)p.Pos["external_id"] == externalId))
                {
                    Write(response, 200, Envelope(null, 3, "La caja " + externalId + " ya existe"));
                    return;
                }
                string id = (PointsOfSale.Count + 1).ToString();
                pos["id"] = id;
                pos["url"] = BaseUrl + "pos/" + id;
                pos["qr"] = new JObject { ["image"] = BaseUrl + "qr/" + id + ".png", ["template_document"] = "", ["template_image"] = "" };
                PointsOfSale.Add((q["companyId"], pos));
                Write(response, 200, Envelope(pos, 1, ""));
            }
            else if (path.StartsWith("qr/") && path.EndsWith(".png") && PointsOfSale.Any(p => (string)p.Pos["id"] == path.Substring(3, path.Length - 7)))
            {
                var pos = PointsOfSale.First(p => (string)p.Pos["id"] == path.Substring(3, path.Length - 7)).Pos;
                using (var data = new QRCoder.QRCodeGenerator().CreateQrCode((string)pos["url"], QRCoder.QRCodeGenerator.ECCLevel.M))
                    Write(response, 200, new QRCoder.PngByteQRCode(data).GetGraphic(4), "image/png");
            }
            else
                Write(response, 404, Envelope(null, 3, "Ruta desconocida: " + path));
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            int Port(int i, int fallback) => args.Length > i ? int.Parse(args[i]) : fallback;
            var licence = new LicenceServer(Port(0, 8092));
            var store = new LicenceStore(Port(1, 8091));
            var broker = new PaymentBroker(Port(2, 8090));
            Console.WriteLine("006 stand-ins: licence server " + licence.BaseUrl + ", licence store " + store.BaseUrl + ", payment broker " + broker.BaseUrl);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
