/*
 * Example caller of 010 DorsaRia.XInvoice: it does the point-of-sale program's part. Each
 * PuntoDeVenta method is one thing the till does with a stamped invoice (read it, save it as a
 * PDF in the letter or receipt layout, print it, preview it) or with the INE complement data, and
 * returns what the library answered; Main runs the one named on the command line.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DorsaRia.XInvoice.CFDI;

namespace DorsaRia.XInvoice.Example
{
    public static class PuntoDeVenta
    {
        /// <summary>Reads a stamped invoice; the stamp's original string is in TFDCadenaOriginal.</summary>
        public static Comprobante Leer(string uriXml)
        {
            return SAT.XmlToObject(File.ReadAllText(uriXml));
        }

        private static CFDIControl Control(string uriXml, string uriLogo, bool cancelado, string observaciones)
        {
            return new CFDIControl { UriXml = uriXml, UriLogo = uriLogo, Cancelado = cancelado, Observaciones = observaciones };
        }

        /// <summary>Saves the invoice as a PDF, letter or receipt (miniprinter) layout; "" or the library's error message.</summary>
        public static string GuardarPdf(string uriXml, string uriPdf, bool miniprinter, string uriLogo = "", bool cancelado = false, string observaciones = "")
        {
            CFDIControl cfdi = Control(uriXml, uriLogo, cancelado, observaciones);
            bool ok = miniprinter ? cfdi.GuardarPDFMiniprinter(uriPdf) : cfdi.GuardarPDF(uriPdf);
            return ok ? string.Empty : cfdi.MensajeError;
        }

        /// <summary>Prints the invoice on the named printer (none: the default one); "" or the library's error message.</summary>
        public static string Imprimir(string uriXml, string impresora, int copias, bool miniprinter)
        {
            CFDIControl cfdi = Control(uriXml, "", false, "");
            bool ok = miniprinter ? cfdi.ImprimirMiniprinter(false, copias, impresora) : cfdi.Imprimir(false, copias, impresora);
            return ok ? string.Empty : cfdi.MensajeError;
        }

        /// <summary>Opens the preview window (modeless, like the library shows it); "" or the library's error message.</summary>
        public static string Previsualizar(string uriXml)
        {
            CFDIControl cfdi = Control(uriXml, "", false, "");
            return cfdi.Previsualizar() ? string.Empty : cfdi.MensajeError;
        }

        /// <summary>
        /// Checks INE complement data before it is stamped; each entity is "clave|ámbito|contabilidades"
        /// (e.g. "JAL|Local|123,456"). On Windows, INEControl.Show opens a dialog to fill in the same data.
        /// </summary>
        public static bool ValidarINE(string tipoProceso, string tipoComite, int idContabilidad, params string[] entidades)
        {
            return INE(tipoProceso, tipoComite, idContabilidad, entidades).DatosValidos();
        }

        public static INEControl INE(string tipoProceso, string tipoComite, int idContabilidad, string[] entidades)
        {
            INEControl ine = new INEControl { TipoProceso = tipoProceso, TipoComite = tipoComite, IdContabilidad = idContabilidad };
            foreach (string e in entidades)
            {
                string[] partes = (e + "||").Split('|');
                ine.AgregarEntidad(partes[0], partes[1], partes[2]);
            }
            return ine;
        }
    }

    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            // The till runs in Mexico: amounts and dates as there.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("es-MX");
            string cmd = args.Length > 0 ? args[0] : string.Empty;
            string error;
            switch (cmd)
            {
                case "leer":
                    Comprobante c;
                    try
                    {
                        c = PuntoDeVenta.Leer(args[1]);
                    }
                    catch (Exception e)
                    {
                        // Answered like the library's own methods: the innermost exception's message.
                        error = e.GetBaseException().Message;
                        break;
                    }
                    Console.WriteLine("{0}{1} {2} {3} {4:N2}", c.Serie, c.Folio, c.Emisor.Rfc, c.TimbreFiscalDigital.UUID, c.Total);
                    Console.WriteLine(c.TFDCadenaOriginal);
                    return 0;
                case "pdf":
                case "mini":
                    error = PuntoDeVenta.GuardarPdf(args[1], args[2], cmd == "mini", args.Length > 3 ? args[3] : "");
                    break;
                case "imprimir":
                    error = PuntoDeVenta.Imprimir(args[1], args.Length > 2 ? args[2] : "", 1, args.Length > 3 && args[3] == "mini");
                    break;
                case "previsualizar":
                    error = PuntoDeVenta.Previsualizar(args[1]);
                    if (error.Length == 0)
                    {
                        // The window is modeless: keep a message loop until it is closed.
                        Application.OpenForms[0].FormClosed += (s, e) => Application.ExitThread();
                        Application.Run();
                    }
                    break;
                case "ine":
                    string[] entidades = new string[Math.Max(0, args.Length - 4)];
                    Array.Copy(args, 4, entidades, 0, entidades.Length);
                    Console.WriteLine(PuntoDeVenta.ValidarINE(args[1], args[2], int.Parse(args[3]), entidades) ? "válido" : "no válido");
                    return 0;
                default:
                    Console.WriteLine("uso: leer XML | pdf XML PDF [LOGO] | mini XML PDF [LOGO] | imprimir XML [IMPRESORA] [mini] | previsualizar XML");
                    Console.WriteLine("     ine TIPO_PROCESO TIPO_COMITE ID_CONTABILIDAD [CLAVE|AMBITO|CONTABILIDADES ...]");
                    return 2;
            }
            Console.WriteLine(error.Length == 0 ? "listo" : "error: " + error);
            return error.Length == 0 ? 0 : 1;
        }
    }
}
