// Stand-in (not a part of the product) for the outside services that 015 AxInterface calls: the
// Dynamics AX HTTP flows (POST {AxConfig.BaseUri}{Action}/{Token}?...) and the generic ERP REST
// service (POST {ERPConfig.Baseuri}{_resource}?...). One HttpListener serves both under
// http://127.0.0.1:PORT/ax/ and http://127.0.0.1:PORT/erp/. It keeps a small ledger in memory:
// customers and products come from a JSON data file and are handed out by modification date; sale
// orders and journals are booked against the customers, and balances and transactions are worked
// out from what was booked. The ERP side books sales by order number and cancels them. The token
// and the sig parameter of the AX flows are not checked. GET /_requests lists what was received.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AxErpServices
{
    public class AxErpServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly JObject _data;
        private readonly List<JObject> _orders = new List<JObject>();
        private readonly List<JObject> _journal = new List<JObject>();
        private readonly Dictionary<string, JObject> _erpSales = new Dictionary<string, JObject>();
        private readonly JArray _requests = new JArray();
        private readonly object _lock = new object();

        /// <param name="dataFile">JSON: { compannia, erpApiKey?, clientes: [ClientModel + modificado, limiteCredito], productos: [ProductModel + modificado] }</param>
        public AxErpServer(int port, string dataFile)
        {
            _data = JObject.Parse(File.ReadAllText(dataFile));
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        public void Start()
        {
            _listener.Start();
            new Thread(() =>
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = _listener.GetContext(); } catch { return; }
                    try { Handle(ctx); } catch (Exception ex) { Reply(ctx, 500, new JObject { ["error"] = ex.Message }); }
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            if (_listener.IsListening)
                _listener.Close();
        }

        private void Handle(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            string body = new StreamReader(req.InputStream, Encoding.UTF8).ReadToEnd();
            string[] path = req.Url.AbsolutePath.Trim('/').Split('/');
            lock (_lock)
            {
                if (req.HttpMethod == "GET" && path[0] == "_requests")
                {
                    Reply(ctx, 200, _requests);
                    return;
                }
                _requests.Add(new JObject
                {
                    ["path"] = req.Url.AbsolutePath, ["query"] = req.Url.Query, ["contentType"] = req.ContentType,
                    ["accept"] = req.Headers["Accept"], ["body"] = body
                });
                if (req.HttpMethod != "POST" || path.Length < 2)
                {
                    Reply(ctx, 404, new JObject { ["error"] = "Recurso no encontrado." });
                    return;
                }
                JToken json = JToken.Parse(body.Length == 0 ? "null" : body);
                if (path[0] == "ax")
                    Reply(ctx, 200, Ax(path[1], json as JObject ?? new JObject()));
                else if (path[0] == "erp")
                    Erp(ctx, path[1], json);
                else
                    Reply(ctx, 404, new JObject { ["error"] = "Recurso no encontrado." });
            }
        }

        // ---- Dynamics AX flows ----

        private JObject Ax(string action, JObject body)
        {
            string company = (string)_data["compannia"];
            if ((string)body["compannia"] != company)
                return Fail(action, $"La compañía '{body["compannia"]}' no existe.");

            switch (action)
            {
                case "GetCustomers":
                    return Catalog(body, "clientes");
                case "GetProducts":
                    return Catalog(body, "productos");
                case "OrdenVenta":
                    return SaleOrder(body);
                case "Anticipo":
                case "factura":
                    return Journal(body);
                case "Saldo":
                    return Balance((string)body["cliente"]);
                case "Transacciones":
                    return Transactions((string)body["cliente"]);
            }
            return Fail(action, $"La acción '{action}' no existe.");
        }

        private static JObject Fail(string action, string message)
        {
            // Catalog, balance and transaction replies carry the message in error; sending replies
            // answer error "true" with the message apart.
            return action == "OrdenVenta" || action == "Anticipo" || action == "factura"
                ? new JObject { ["error"] = "true", ["mensaje"] = message }
                : new JObject { ["error"] = message };
        }

        private JObject Catalog(JObject body, string name)
        {
            DateTime from = Date(body["desdeFecha"]), to = Date(body["hastaFecha"]);
            var data = _data[name].Children<JObject>().Where(x => Date(x["modificado"]) >= from && Date(x["modificado"]) <= to);
            return new JObject { ["request"] = new JArray(body), ["data"] = new JArray(data), ["error"] = null };
        }

        private JObject Customer(string account)
        {
            return _data["clientes"].Children<JObject>().FirstOrDefault(x => (string)x["cuenta"] == account);
        }

        private JObject SaleOrder(JObject body)
        {
            string customer = (string)body["cliente"];
            if (Customer(customer) == null)
                return Fail("OrdenVenta", $"El cliente '{customer}' no existe.");
            if (_orders.Any(x => (string)x["numeroOrden"] == (string)body["numeroOrden"]))
                return Fail("OrdenVenta", $"La orden '{body["numeroOrden"]}' ya fue registrada.");

            decimal lines = body["lineas"].Sum(x => Num(x["cantidad"]) * Num(x["precioUnitario"]));
            decimal paid = (body["pagos"] ?? new JArray()).Sum(x => Num(x["monto"]));
            string doc = $"OV-{_orders.Count + 1:000000}";
            _orders.Add(new JObject
            {
                ["documento"] = doc, ["cliente"] = customer, ["numeroOrden"] = body["numeroOrden"],
                ["estado"] = body["estadoVenta"], ["perfil"] = body["perfilContable"], ["fecha"] = DateTime.Now.ToString("s"),
                ["importe"] = lines, ["pagado"] = paid
            });
            return new JObject { ["error"] = "false", ["mensaje"] = $"Orden de venta creada {doc}" };
        }

        private JObject Journal(JObject body)
        {
            var lines = body["lineas"].Children<JObject>().ToList();
            string unknown = lines.Select(x => (string)x["cuenta"]).FirstOrDefault(x => Customer(x) == null);
            if (unknown != null)
                return Fail("Anticipo", $"El cliente '{unknown}' no existe.");

            string doc = $"DG-{_journal.Select(x => (string)x["diario"]).Distinct().Count() + 1:000000}";
            foreach (var line in lines)
            {
                _journal.Add(new JObject
                {
                    ["diario"] = doc, ["cliente"] = line["cuenta"], ["documento"] = line["numDocumento"], ["fecha"] = DateTime.Now.ToString("s"),
                    ["debito"] = Num(line["debito"]), ["credito"] = Num(line["credito"]), ["perfil"] = line["perfilAsientoContable"]
                });
            }
            return new JObject { ["error"] = "false", ["mensaje"] = $"Diario registrado {doc}" };
        }

        private decimal Saldo(string customer)
        {
            return _orders.Where(x => (string)x["cliente"] == customer).Sum(x => (decimal)x["importe"] - (decimal)x["pagado"])
                + _journal.Where(x => (string)x["cliente"] == customer).Sum(x => (decimal)x["debito"] - (decimal)x["credito"]);
        }

        private JObject Balance(string account)
        {
            JObject customer = Customer(account);
            if (customer == null)
                return Fail("Saldo", $"El cliente '{account}' no existe.");
            decimal limit = Num(customer["limiteCredito"]), saldo = Saldo(account);
            return new JObject { ["limiteCredito"] = limit, ["saldo"] = saldo, ["saldoDisponible"] = limit - saldo, ["error"] = null };
        }

        private JObject Transactions(string account)
        {
            JObject customer = Customer(account);
            if (customer == null)
                return Fail("Transacciones", $"El cliente '{account}' no existe.");
            Func<JObject, string, string, JObject> line = (x, order, amount) => new JObject
            {
                ["ordenVenta"] = order, ["estado"] = x["estado"] ?? "registrado", ["fecha"] = x["fecha"],
                ["importe"] = x[amount], ["factura"] = "", ["perfilAsiento"] = x["perfil"]
            };
            var journal = _journal.Where(x => (string)x["cliente"] == account).ToList();
            return new JObject
            {
                ["cliente"] = account, ["nombre"] = customer["nombre"],
                ["ventas"] = new JArray(_orders.Where(x => (string)x["cliente"] == account).Select(x => line(x, (string)x["documento"], "importe"))),
                ["pagos"] = new JArray(journal.Where(x => (decimal)x["credito"] > 0).Select(x => line(x, "", "credito"))),
                ["diarioGeneral"] = new JArray(journal.Where(x => (decimal)x["debito"] > 0).Select(x => line(x, "", "debito"))),
                ["error"] = null
            };
        }

        // ---- ERP REST service ----

        private void Erp(HttpListenerContext ctx, string resource, JToken body)
        {
            var req = ctx.Request;
            string key = (string)_data["erpApiKey"];
            if (key != null && req.Headers["ApiKey"] != key)
            {
                Reply(ctx, 401, new JObject { ["error"] = "Clave de acceso no válida." });
                return;
            }
            string type = (req.ContentType ?? "").Split(';')[0].Trim();
            if (type != "application/json" && type != "text/json")
            {
                Reply(ctx, 415, new JObject { ["error"] = $"Tipo de contenido no soportado: '{req.ContentType}'." });
                return;
            }

            JObject reply;
            if (resource == "ventas")
                reply = ErpSales(body as JObject);
            else if (resource == "cancelaciones")
                reply = ErpCancel(req.QueryString["NumeroOrden"]);
            else
                reply = new JObject { ["error"] = $"El recurso '{resource}' no existe." };
            Reply(ctx, 200, reply);
        }

        private JObject ErpSales(JObject body)
        {
            if ((string)body?["IdEmpresa"] != (string)_data["compannia"])
                return new JObject { ["error"] = $"La empresa '{body?["IdEmpresa"]}' no existe." };
            var sales = body["Ventas"].Children<JObject>().ToList();
            foreach (var sale in sales)
            {
                if (_erpSales.ContainsKey((string)sale["NumeroOrden"]))
                    return new JObject { ["error"] = "Ya existe una venta con este numero de orden", ["mensaje"] = (string)sale["NumeroOrden"] };
                if (!sale["Conceptos"].Any())
                    return new JObject { ["error"] = $"La venta '{sale["NumeroOrden"]}' no tiene conceptos." };
            }
            foreach (var sale in sales)
                _erpSales[(string)sale["NumeroOrden"]] = sale;
            return new JObject { ["error"] = null, ["mensaje"] = $"Ventas registradas: {sales.Count}" };
        }

        private JObject ErpCancel(string order)
        {
            if (order == null || !_erpSales.TryGetValue(order, out JObject sale))
                return new JObject { ["error"] = $"No existe una venta con el numero de orden '{order}'." };
            if ((bool?)sale["Cancelada"] == true)
                return new JObject { ["error"] = $"La venta '{order}' ya está cancelada." };
            sale["Cancelada"] = true;
            return new JObject { ["error"] = null, ["mensaje"] = $"Venta {order} cancelada" };
        }

        // ---- helpers ----

        private static DateTime Date(JToken value)
        {
            return DateTime.Parse((string)value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }

        private static decimal Num(JToken value)
        {
            return value == null || value.Type == JTokenType.Null ? 0 : decimal.Parse(value.ToString(), CultureInfo.InvariantCulture);
        }

        private static void Reply(HttpListenerContext ctx, int status, JToken json)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(json.ToString(Formatting.None));
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }
}
