/*
 * Example caller of 017 PelmeLia: it does the desktop point-of-sale program's part, calling the
 * library's COM classes as the till does. Each PuntoDeVenta method is one thing the till does;
 * Main runs one of them from the command line (see Uso). The database is named by an INI file
 * (section with DataSource, Catalog, User, Pwd in Base64, autenticacion; [General] Logocorte).
 */
using System;
using System.Data;
using System.Globalization;
using Externos;
using MonitorCorte.Reportes;
using PelmeLia;

namespace PelmeLiaExample
{
    /// <summary>
    /// Each method creates a new library object, makes one call, copies that object's getError into
    /// Error and returns the call's result. Error therefore holds the message from the most recent
    /// method, apart from ExportarReporte, which leaves it unchanged.
    /// </summary>
    public class PuntoDeVenta
    {
        /// <summary>Last error the library reported.</summary>
        public string Error = "";

        // ---- Shift closing ----

        /// <summary>Mails the closing report and the products-sold sheet of a shift: 1 once sent.</summary>
        public int EnviarCorte(string ini, string seccion, int turno, string empresa)
        {
            var corte = new corte_correo();
            // The first argument is passed as the literal "PRO", and the count returned by the
            // library is passed back unchanged.
            int r = corte.SendEmailNotificationCloseShift("PRO", ini, seccion, turno, empresa);
            Error = corte.getError();
            return r;
        }

        /// <summary>Writes the closing report of a shift to a folder (tipo "1" PDF, else text): the files' paths.</summary>
        public string GenerarCorte(string ini, string seccion, int turno, string empresa, string carpeta, string tipo)
        {
            var corte = new corte_correo();
            // Here the shift comes first, unlike SendEmailNotificationCloseShift, where ini and
            // seccion lead. The literal 2 is passed through as given.
            string rutas = corte.GenerarPDF(turno, ini, seccion, 2, empresa, carpeta, tipo);
            Error = corte.getError();
            return rutas;
        }

        // ---- Mail (modo: simple, html, adjuntos, segmentado), signing in as the sender with clave ----

        public int EnviarCorreo(string modo, string para, string cc, string cco, string de, string clave, string asunto, string mensaje,
            string servidor, int puerto, string imagenes, string adjuntos)
        {
            // The sender's display name is always "Punto de venta", and cc and cco go to every
            // variant.
            var mail = new mailsend();
            int r;
            switch (modo)
            {
                // The simple variant takes its flags as the integers 1 and 0, where the others
                // take booleans, and it has no attachments argument.
                case "simple": r = mail.SendMail(para, cc, cco, de, "Punto de venta", asunto, mensaje, servidor, puerto, 1, clave, 0, imagenes); break;
                case "html": r = mail.SendMailWithHTMLFormat(para, cc, cco, de, "Punto de venta", asunto, true, mensaje, servidor, puerto, true, clave, false, imagenes); break;
                case "adjuntos": r = mail.SendMailWithAttanchments(para, cc, cco, de, "Punto de venta", asunto, true, mensaje, servidor, puerto, true, clave, false, imagenes, adjuntos); break;
                // Both "segmentado" and any unrecognised modo end up in the segmented send.
                default: r = mail.SendMailWithAttanchmentsSegmented(para, cc, cco, de, "Punto de venta", asunto, true, mensaje, servidor, puerto, true, clave, false, imagenes, adjuntos); break;
            }
            Error = mail.getError();
            return r;
        }

        // ---- Product pictures kept in the productos table ----

        public int GuardarImagen(string ini, string seccion, string producto, string archivo)
        {
            // All image methods work on fixed names: table productos, image column
            // imagenmenuelectronico, extension column extmenu, key column idproducto. The producto
            // argument selects the row.
            var img = new ImagenesDB();
            int r = img.insertaImagen(ini, seccion, "productos", "imagenmenuelectronico", "extmenu", "idproducto", producto, archivo);
            Error = img.getError();
            return r;
        }

        /// <summary>
        /// Removes the picture of the product's row, using the same table and columns as
        /// GuardarImagen.
        /// </summary>
        public int BorrarImagen(string ini, string seccion, string producto)
        {
            var img = new ImagenesDB();
            int r = img.eliminaImagen(ini, seccion, "productos", "imagenmenuelectronico", "extmenu", "idproducto", producto);
            Error = img.getError();
            return r;
        }

        /// <summary>Writes the picture as carpeta + producto + "_." + extension.</summary>
        public int ExtraerImagen(string ini, string seccion, string producto, string carpeta)
        {
            // The file name is built from carpeta, so carpeta needs its own trailing separator.
            var img = new ImagenesDB();
            int r = img.generaImagen(ini, seccion, "productos", "imagenmenuelectronico", "extmenu", "idproducto", producto, carpeta);
            Error = img.getError();
            return r;
        }

        public string ImagenBase64(string ini, string seccion, string producto)
        {
            // Returns the picture as Base64 text rather than a file.
            var img = new ImagenesDB();
            string r = img.generaImagenBase64(ini, seccion, "productos", "imagenmenuelectronico", "extmenu", "idproducto", producto);
            Error = img.getError();
            return r;
        }

        public DataTable ImagenesBase64(string ini, string seccion)
        {
            var img = new ImagenesDB();
            // This call passes idproducto before extmenu, the reverse of the single-product calls.
            // Main reads the resulting table's columns as id, ext and imagen.
            DataTable r = img.generarImagenesBase64(ini, seccion, "productos", "imagenmenuelectronico", "idproducto", "extmenu");
            Error = img.getError();
            return r;
        }

        // ---- Receipt QR code (formato 1 jpg, 2 bmp, 3 gif, 4 png): the code, or "" ----

        public string ImprimirQR(string folio, DateTime fecha, decimal total, string establecimiento, string dominio, string llave, string archivo, int formato)
        {
            var coiner = new CoinerMonedero();
            // The date is sent as invariant text in yyyy-MM-dd HH:mm:ss form. The code is read
            // from the object only when generaQR returns 1, and any other result gives "".
            int r = coiner.generaQR(folio, fecha.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), total, establecimiento, dominio, llave, archivo, formato);
            Error = coiner.getError();
            return r == 1 ? coiner.getCodigo() : "";
        }

        // ---- Upload to the liquidation web service: the service's reply, or "" ----

        public string SubirArchivo(string archivo, string nombre, string tipo, string url, bool prueba)
        {
            var renno = new RennoRa();
            // prueba chooses UploadFilePrueba instead of UploadFile with the same arguments. A
            // reply is returned only when the result is 1.
            int r = prueba ? renno.UploadFilePrueba(archivo, nombre, tipo, url) : renno.UploadFile(archivo, nombre, tipo, url);
            Error = renno.getError();
            return r == 1 ? renno.getMessage() : "";
        }

        // ---- Hotel room link ----

        public int EstatusHabitacion(string habitacion)
        {
            var hotel = new enlaceRenvatia();
            // The library's occupancy code is returned unchanged.
            int r = hotel.consultarEstatusOcupacionHabitacion(habitacion);
            Error = hotel.getError();
            return r;
        }

        /// <summary>Guest, folio, check-in and check-out of the room, or null.</summary>
        public string[] Huesped(string habitacion)
        {
            var hotel = new enlaceRenvatia();
            int r = hotel.obtenerDatosOcupacion(habitacion);
            Error = hotel.getError();
            habitacion h = hotel.oHabitacion;
            // oHabitacion is read only when obtenerDatosOcupacion returned 1. The array then has
            // five entries, estado first and then guest, folio, check-in and check-out.
            return r == 1 ? new[] { h.estado, h.huesped, h.folio, h.checkin, h.checkout } : null;
        }

        public bool CargarAHabitacion(string habitacion, decimal bebidas, decimal comidas, string moneda)
        {
            var hotel = new enlaceRenvatia();
            // Drinks and food are charged as separate amounts in the given currency.
            bool r = hotel.realizarCargo(habitacion, bebidas, comidas, moneda);
            Error = hotel.getError();
            return r;
        }

        // ---- Report export ----

        /// <summary>The shift report with its header filled, as PDF bytes; also written to archivo when given.</summary>
        public byte[] ExportarReporte(string empresa, string turno, string cajero, string archivo)
        {
            var rpt = new rptUsuarios();
            rpt.ReportParameters["Empresa"].Value = empresa;
            rpt.ReportParameters["IDTurno"].Value = turno;
            rpt.ReportParameters["Cajero"].Value = cajero;
            // When a path is given, the PDF is written there first and then exported again as the
            // returned bytes.
            if (!string.IsNullOrEmpty(archivo))
                ExportarH.ExportarAPDFRuta(rpt, archivo);
            return ExportarH.ExportarAPDF(rpt);
        }

        /// <summary>
        /// Positions match the a[] indexes in Main, except that correo reads its arguments in a
        /// different order from EnviarCorreo's parameters.
        /// </summary>
        const string Uso = @"PelmeLiaExample <job> ...
  corte     <ini> <seccion> <turno> <empresa>                         mails the shift closing
  reporte   <ini> <seccion> <turno> <empresa> <carpeta> <tipo 1|2>   writes the closing report
  correo    <simple|html|adjuntos|segmentado> <para> <de> <clave> <servidor> <puerto> <asunto> <mensaje> [imagenes] [adjuntos]
  imagen    <ini> <seccion> <guardar|borrar|extraer|base64|todas> [producto] [archivo|carpeta]
  qr        <folio> <total> <establecimiento> <dominio> <llave> <archivo> <formato 1-4>
  subir     <url> <archivo> <nombre> <tipo> [prueba]
  hotel     <estatus|huesped|cargo> <habitacion> [bebidas comidas moneda]
  exportar  <empresa> <turno> <cajero> <archivo.pdf>";

        /// <summary>
        /// Only IndexOutOfRangeException is turned into usage text and exit 2; any other exception,
        /// such as a bad number given to int.Parse, leaves Main uncaught.
        /// </summary>
        public static int Main(string[] a)
        {
            var pos = new PuntoDeVenta();
            string s(int i) => i < a.Length ? a[i] : "";
            try
            {
                switch (s(0))
                {
                    case "corte": Console.WriteLine(pos.EnviarCorte(a[1], a[2], int.Parse(a[3]), a[4])); break;
                    case "reporte": Console.WriteLine(pos.GenerarCorte(a[1], a[2], int.Parse(a[3]), a[4], a[5], a[6])); break;
                    // cc and cco are always empty. a[5] is the server and a[6] the port, while
                    // subject and message come later, at a[7] and a[8]. Images and attachments
                    // default to "".
                    case "correo": Console.WriteLine(pos.EnviarCorreo(a[1], a[2], "", "", a[3], a[4], a[7], a[8], a[5], int.Parse(a[6]), s(9), s(10))); break;
                    case "imagen":
                        // The action is at a[3], after ini and seccion. Any action other than the
                        // four named ones, including "todas", lists every picture.
                        switch (a[3])
                        {
                            case "guardar": Console.WriteLine(pos.GuardarImagen(a[1], a[2], a[4], a[5])); break;
                            case "borrar": Console.WriteLine(pos.BorrarImagen(a[1], a[2], a[4])); break;
                            case "extraer": Console.WriteLine(pos.ExtraerImagen(a[1], a[2], a[4], a[5])); break;
                            case "base64": Console.WriteLine(pos.ImagenBase64(a[1], a[2], a[4])); break;
                            default:
                                DataTable t = pos.ImagenesBase64(a[1], a[2]);
                                // A null table, which the library can return on failure, prints
                                // nothing, and its error is printed after the switch.
                                if (t != null)
                                    foreach (DataRow r in t.Rows)
                                        Console.WriteLine(r["id"] + "\t" + r["ext"] + "\t" + r["imagen"].ToString().Length + " caracteres");
                                break;
                        }
                        break;
                    // The QR always carries the current time; the command line gives no date.
                    case "qr": Console.WriteLine(pos.ImprimirQR(a[1], DateTime.Now, decimal.Parse(a[2], CultureInfo.InvariantCulture), a[3], a[4], a[5], a[6], int.Parse(a[7]))); break;
                    // The URL is the first argument on the command line but the last one passed to
                    // SubirArchivo; a[5] equal to "prueba" selects the test upload.
                    case "subir": Console.WriteLine(pos.SubirArchivo(a[2], a[3], a[4], a[1], s(5) == "prueba")); break;
                    case "hotel":
                        // Only "estatus" and "huesped" are tested, and any other word is treated
                        // as a room charge reading a[3] to a[5].
                        if (a[1] == "estatus") Console.WriteLine(pos.EstatusHabitacion(a[2]));
                        else if (a[1] == "huesped") Console.WriteLine(string.Join(" | ", pos.Huesped(a[2]) ?? new string[0]));
                        else Console.WriteLine(pos.CargarAHabitacion(a[2], decimal.Parse(a[3], CultureInfo.InvariantCulture), decimal.Parse(a[4], CultureInfo.InvariantCulture), a[5]));
                        break;
                    // Only the size of the PDF is printed.
                    case "exportar": Console.WriteLine(pos.ExportarReporte(a[1], a[2], a[3], a[4]).Length + " bytes"); break;
                    default: Console.Error.WriteLine(Uso); return 2;
                }
            }
            catch (IndexOutOfRangeException)
            {
                Console.Error.WriteLine(Uso);
                return 2;
            }
            // A library error is printed to standard error, but the exit code stays 0.
            if (pos.Error.Length > 0)
                Console.Error.WriteLine(pos.Error);
            return 0;
        }
    }
}
