/*
 * Sends the closing notice for one shift. It opens the database with the given settings and reads
 * the mail parameters from parametros2. Only when sending is enabled, the option is 1 and at least
 * one recipient row exists does it build attachments and mail them. For each matching turnos row
 * it asks GenerarPDF and GenerarReporteProductos for files and joins their paths into
 * semicolon-separated lists. It then splits recipients by tipocorreo into three lists and passes
 * them, with two header images, to mailsend. Problems go to a fixed text log, and the result is 1
 * only once the send call has returned.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;
using ConexionDB;
using System.Runtime.InteropServices;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Telerik.Reporting;

namespace PelmeLia
{
    public partial class corte_correo : InterFaceCorteSend
    {
        private string Err = string.Empty;
        private string InnerErr = string.Empty;
        /// <summary>
        /// Custom numeric format: each '#' is an optional digit, so leading zeros are dropped and
        /// at most two decimals show.
        /// </summary>
        private string maskValores = "###########.##";
        private bool mostrarventafacturadacorte = true;
        private bool descuentosinivaencorte = true;
        private string campoadicionalcortez = "";
        private string ccespecialidcliente = "";
        private string vercambioclavemonex = "";
        private int impuesto1 = 16;
        private string archivocheques = "";
        private string archivocheqdet = "";
        private string archivochequespagos = "";
        string txtidturno = "";
        string serietext = "";
        string firmacajero = "";
        /// <summary>
        /// The percentage labels start as ready-to-print "(0 %)" text rather than empty strings.
        /// </summary>
        string bebidasporcentaje = "(0 %)";
        string alimentosporcentaje = "(0 %)";
        string otrosporcentaje = "(0 %)";
        string comedorporcentaje = "(0 %)";
        string domicilioporcentaje = "(0 %)";
        string rapidoporcentaje = "(0 %)";

        string cadenadetallepago = string.Empty;
        string cadenadetalleimporte = string.Empty;
        string cadenadetallepagopropina = string.Empty;
        string cadenadetalleimportepropina = string.Empty;

        string cadenadetallepagocxc = string.Empty;
        string cadenadetalleimportecxc = string.Empty;

        string descripcionmonex = string.Empty;
        string strcantidadmonex = string.Empty;
        string cadenadetallegrupoformasdepago = string.Empty;
        string cadenadetallegrupoformasdepagoimporte = string.Empty;
        string minfoliofac = "";
        string maxfoliofac = "";
        string txtFechaCorte = "";

        /// <summary>
        /// rutaini and encabezado are passed unchanged to abrebd and to both generators, so every
        /// step reads the same connection setup. Returns 0 on every path that does not reach the
        /// mail call.
        /// </summary>
        public int SendEmailNotificationCloseShift(string versionSR, string rutaini, string encabezado, int idturno, string idempresa)
        {
            int responseavisoSR = 0;
            ConexionDB.conectiondb ObjDBsenderEmailCorte = new ConexionDB.conectiondb();
            if (ObjDBsenderEmailCorte.abrebd(rutaini, encabezado))
            {
                // Every setting is read from row 0, so parametros2 must hold at least one row; an
                // empty table throws here before anything is logged.
                DataSet conf_correocorte = ObjDBsenderEmailCorte.seleccionasqlds("SELECT enviarcorreocorte,opcionenviocorte,cifradosslcortecorreo,nombredesplegadoCorte,asuntoCorte,servidormailCorte,puertoCorte,autentificacionCorte,emailCorte,passwordemailCorte FROM parametros2");
                bool enviarcorreocorte = Convert.ToBoolean(conf_correocorte.Tables[0].Rows[0]["enviarcorreocorte"]);
                // Only the value 1 leads to sending below; Convert.ToInt16 throws if the stored
                // number is outside the short range.
                int opcionenviocorte = Convert.ToInt16(conf_correocorte.Tables[0].Rows[0]["opcionenviocorte"]);
                bool cifradosslcortecorreo = Convert.ToBoolean(conf_correocorte.Tables[0].Rows[0]["cifradosslcortecorreo"]);
                string nombredesplegadocorte = conf_correocorte.Tables[0].Rows[0]["nombredesplegadoCorte"].ToString();
                string asuntocorte = conf_correocorte.Tables[0].Rows[0]["asuntoCorte"].ToString();
                string servidormailCorte = conf_correocorte.Tables[0].Rows[0]["servidormailCorte"].ToString();
                int puertomailCorte = Convert.ToInt32(conf_correocorte.Tables[0].Rows[0]["puertoCorte"]);
                bool autentificacionCorte = Convert.ToBoolean(conf_correocorte.Tables[0].Rows[0]["autentificacionCorte"]);
                string emailCorte = conf_correocorte.Tables[0].Rows[0]["emailCorte"].ToString();
                string passwordemailCorte = conf_correocorte.Tables[0].Rows[0]["passwordemailCorte"].ToString();

                // Doubles single quotes so an id such as A'B stays inside the quoted SQL literal
                // as A''B; a null id becomes the empty string.
                string idempresaSql = (idempresa ?? "").Replace("'", "''");
                DataSet empdata = ObjDBsenderEmailCorte.seleccionasqlds("SELECT * FROM empresas WHERE idempresa='{idempresa}' ORDER BY idempresa".Replace("{idempresa}", idempresaSql));

                // tipocorreo decides which of the three recipient lists each destinatario joins
                // further down.
                DataSet destterminales = ObjDBsenderEmailCorte.seleccionasqlds("SELECT destinatario,tipocorreo FROM destinatariocorte");
                string destinatariosBCC = "";
                  
                if (enviarcorreocorte && opcionenviocorte == 1)
                { 
                    if (destterminales.Tables[0].Rows.Count > 0)
                    {
                        // idturno is an int, so it is inserted as a bare number, while the escaped
                        // company id goes between quotes.
                        string query = "SELECT * FROM turnos WHERE idempresa='{0}' AND  idturno={1} ORDER BY apertura".Replace("{0}", idempresaSql).Replace("{1}", idturno.ToString());
                        DataSet datosturnoc = ObjDBsenderEmailCorte.seleccionasqlds(query);

                        DataSet tipodoctoenvio = ObjDBsenderEmailCorte.seleccionasqlds("select tipodoctoenviocorte from parametros2");
                        string tipodocto = tipodoctoenvio.Tables[0].Rows[0]["tipodoctoenviocorte"].ToString(); 

                        // The connection is closed before any files are built; the generators get
                        // rutaini and encabezado, not this connection object.
                        ObjDBsenderEmailCorte.cerrarsql();
                        string PDFCorte = string.Empty;
                        string ReportCorteProds = String.Empty;
                        if (datosturnoc.Tables[0].Rows.Count > 0)
	                    {
                            corte_correo objCorte = new corte_correo();
                            for (int m = 0; m < datosturnoc.Tables[0].Rows.Count; m++)
                            {
                                // For idempresa "1" and idturno 25 this gives <current
                                // directory>\productosvendidos_1_25.xls.
                                string nombrearchivoproductos = Directory.GetCurrentDirectory() + "\\productosvendidos_" + idempresa + "_" + idturno + ".xls";
                                // A versionSR of exactly "PRO" maps to 2, and any other value to
                                // 1. A non-empty return is taken as the path of the produced PDF.
                                PDFCorte = objCorte.GenerarPDF(idturno, rutaini, encabezado, (versionSR == "PRO"?2:1), idempresa, Directory.GetCurrentDirectory(), tipodocto);
                                if (PDFCorte.Length > 0)
                                {
                                    // Despite its name, this list carries attachment file paths,
                                    // not addresses; each entry ends with ';'.
                                    destinatariosBCC = destinatariosBCC + PDFCorte + ";";
                                }
                                else
                                { 
                                    // A missing PDF is only logged; the mail still goes out with
                                    // whatever files were produced.
                                    System.IO.File.AppendAllText(@"C:\renravel\log_correos.txt", DateTime.Now.ToShortDateString() + "-" + DateTime.Now.ToShortTimeString() + "No se ha generado el archivo PDF del turno: " + idturno + ".");
                                }

                                // Any result above 0 counts as success and adds the spreadsheet
                                // path to the attachment list.
                                if (objCorte.GenerarReporteProductos(idturno, rutaini, encabezado, idempresa, nombrearchivoproductos) > 0)
                                {
                                    ReportCorteProds = ReportCorteProds + nombrearchivoproductos + ";";
                                } 
                            }
                            if (destinatariosBCC.Length > 0)
                            { 
                                // Drops the trailing separator, e.g. "a.pdf;" becomes "a.pdf"; the
                                // length check keeps Substring from getting -1 on an empty list.
                                destinatariosBCC = destinatariosBCC.Substring(0, destinatariosBCC.Length - 1);
                            }
                            if (ReportCorteProds.Length > 0)
                            { 
                                ReportCorteProds = ReportCorteProds.Substring(0, ReportCorteProds.Length - 1);
                            }
	                    }

                        string casaMatriz = string.Empty;
                        string sucursales = string.Empty;
                        string proveedores = string.Empty;

                        for (int d = 0; d < destterminales.Tables[0].Rows.Count; d++)
                        {
                            // Value 1 goes to casaMatriz, 2 to sucursales, and every other value,
                            // 0 included, to proveedores. Convert.ToInt16 throws on a null
                            // tipocorreo.
                            switch (Convert.ToInt16(destterminales.Tables[0].Rows[d]["tipocorreo"] ))
	                        {
                                case 1:
                                    casaMatriz = casaMatriz + destterminales.Tables[0].Rows[d]["destinatario"].ToString() + ";";
                                    break;
                                case 2:
                                    sucursales = sucursales + destterminales.Tables[0].Rows[d]["destinatario"].ToString() + ";";
                                    break;
                                default:
                                    proveedores = proveedores + destterminales.Tables[0].Rows[d]["destinatario"].ToString() + ";";
                                    break;
                            }
                        }        
                        // Same trailing-';' trim as for the attachment lists; an empty group stays
                        // an empty string.
                        if (casaMatriz.Length >0)
                        	{ casaMatriz = casaMatriz.Substring(0, casaMatriz.Length - 1);}
                        if (sucursales.Length > 0)
                        	{ sucursales = sucursales.Substring(0, sucursales.Length - 1);}
                        if (proveedores.Length > 0)
                        	{ proveedores = proveedores.Substring(0, proveedores.Length - 1);}
                       
                        string body = "";

                        // The body is fixed text with two inline images referenced by content id.
                        // No shift figures are placed in it; the data travels only in the
                        // attachments.
                        body = "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">"+
                                     "<html xmlns=\"http://www.w3.org/1999/xhtml\">"+
                                     "<head>"+
                                     "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\" />"+
                                     "<title>Untitled Document</title>"+
                                     "</head>"+
                                     "<body>"+
                                     "<table width=\"750\" border=\"0\" align=\"center\" cellpadding=\"0\" cellspacing=\"0\">"+
                                       "<tr>"+
                                         "<th scope=\"col\"><img src='cid:imageAlerta1' width=\"750\" height=\"65\" /></th>"+
                                       "</tr>"+
                                       "<tr>"+
                                        "<td><p>Corte de caja concentrado.</p>"+
                                        "<p>Atte. Soft Restaurant<sup>®</sup></p></td>"+
                                       "</td>"+
                                       "</tr>"+
                                       "<tr>"+
                                         "<td><img src='cid:imageAlerta2' width=\"750\" height=\"65\"/></td>"+
                                       "</tr>"+
                                       "<tr>"+
                                            "<td align=\"center\">Este correo fue enviado por su sistema Soft Restaurant®. No contestar este correo</td>"+
                                       "</tr>"+
                                     "</table>"+
                                     "</body>"+
                                 "</html>";

                       mailsend sendcorte = new mailsend();
                                // The last argument joins PDF paths and spreadsheet paths, adding
                                // the ';' between them only when spreadsheets exist. When both
                                // lists are empty, an empty string is passed.
                                sendcorte.SendMailWithAttanchments(casaMatriz, sucursales, proveedores, emailCorte, nombredesplegadocorte, asuntocorte, 
                                                                   true, body, servidormailCorte, puertomailCorte, autentificacionCorte, passwordemailCorte, cifradosslcortecorreo,
                                                                   ".\\images\\hd_mailsr.jpg;.\\images\\btm_mailsr.jpg", destinatariosBCC + (ReportCorteProds.Length > 0 ? ";" + ReportCorteProds : ""));
                                // Set only after the call returns; with no try/catch here, an
                                // exception from the send propagates to the caller instead of
                                // yielding 0.
                                responseavisoSR = 1;
                        
                    }else
                    {
                       // With no recipients configured, no files are generated, nothing is sent
                       // and the result stays 0.
                       System.IO.File.AppendAllText(@"C:\renravel\log_correos.txt", DateTime.Now.ToShortDateString() + "-" + DateTime.Now.ToShortTimeString() + "No se cuenta con destinatarios configurados.");
                       ObjDBsenderEmailCorte.cerrarsql();
                    }
                }
                else
                {
                    // When sending is disabled or the option is not 1, the connection is closed
                    // and 0 is returned without a log entry.
                    ObjDBsenderEmailCorte.cerrarsql();
                }
                
            }
            else
            {
                // abrebd returned false, so no query ran and there is no connection to close.
                System.IO.File.AppendAllText(@"C:\renravel\log_correos.txt", DateTime.Now.ToShortDateString() + "-" + DateTime.Now.ToShortTimeString() + "No se aperturo conexión con la base de datos.");
            } 
            return responseavisoSR;
        }

    }
}
