/*
 * Stand-in for the liquidation web service (subirArchivos, SOAP 1.1, namespace
 * http://www.liquidaciones.example/wsLiquidaciones/) that 017 Externos.RennoRa uploads files to
 * (not a part of the product). A plain HTTP server on 127.0.0.1 that answers the two operations
 * the project calls:
 *   UploadFile(f base64Binary, fileName, Tipo)        stores the bytes as <folder>/<Tipo>/<fileName>
 *   UploadFilePrueba(f base64Binary, fileName, Tipo)  checks the upload and stores nothing
 * Both answer a text with the name and size received; an empty file or name is a SOAP fault.
 * Any other operation is a SOAP fault too.
 * Start: mono LiquidacionesStandIn.exe [--port 5090] [--dir archivos]
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace LiquidacionesStandIn
{
    public class LiquidacionesServer : IDisposable
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Ws = "http://www.liquidaciones.example/wsLiquidaciones/";
        readonly HttpListener listener = new HttpListener();
        public readonly string Folder;
        public readonly string Url;

        public LiquidacionesServer(int port = 0, string folder = null)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Folder = folder ?? Path.Combine(Path.GetTempPath(), "liquidaciones_" + port);
            Directory.CreateDirectory(Folder);
            Url = "http://127.0.0.1:" + port + "/wsLiquidaciones/subirArchivos.asmx";
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch { return; }
                try { Answer(context); } catch { }
            }
        }

        void Answer(HttpListenerContext context)
        {
            string reply;
            int status = 200;
            try
            {
                XDocument request;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    request = XDocument.Load(reader);
                XElement call = request.Root.Element(Soap + "Body").Elements().First();
                reply = Result(call.Name.LocalName, Call(call));
            }
            catch (Exception e)
            {
                status = 500;
                reply = new XElement(Soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", e.Message)).ToString();
            }
            byte[] body = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + Soap.NamespaceName
                + "\"><soap:Body>" + reply + "</soap:Body></soap:Envelope>");
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        string Call(XElement call)
        {
            string op = call.Name.LocalName;
            if (call.Name.Namespace != Ws || (op != "UploadFile" && op != "UploadFilePrueba"))
                throw new InvalidOperationException("Operación no disponible: " + op);
            byte[] data = Convert.FromBase64String((string)call.Element(Ws + "f") ?? "");
            string name = Path.GetFileName((string)call.Element(Ws + "fileName") ?? "");
            string tipo = Path.GetFileName((string)call.Element(Ws + "Tipo") ?? "");
            if (data.Length == 0 || name.Length == 0)
                throw new InvalidOperationException("El archivo está vacío o no tiene nombre.");
            if (op == "UploadFilePrueba")
                return "Prueba correcta: " + name + " (" + data.Length + " bytes)";
            string folder = Path.Combine(Folder, tipo);
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, name), data);
            return "Archivo recibido: " + name + " (" + data.Length + " bytes)";
        }

        static string Result(string op, string text)
        {
            return new XElement(Ws + (op + "Response"), new XElement(Ws + (op + "Result"), text)).ToString(SaveOptions.DisableFormatting);
        }

        public void Dispose()
        {
            listener.Close();
        }

        static void Main(string[] args)
        {
            int port = 5090;
            string dir = "archivos";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--dir") dir = args[i + 1];
            }
            using (var server = new LiquidacionesServer(port, Path.GetFullPath(dir)))
            {
                Console.WriteLine("Liquidation service stand-in at " + server.Url + ", files in " + server.Folder);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
