/*
 * Builds the start page shown after installation. It checks whether the restaurant database can be
 * reached and which language is the default, then fills every label from the resource strings and
 * draws a QR code holding the server address and port. Page_Load sets the UI culture before any
 * resource string is read, passes the database outcome to PrimeraPagina, then calls SegundaPagina.
 * SegundaPagina gets name, ip and port from ManagerPC.Information and hands the encoded JSON to
 * generaQRconLogo. Response headers at the end keep browsers and proxies from caching the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using Ionic.Zip;
using System.Data.SqlClient;
using System.Threading;
using System.Resources;
using CadConexion;
using System.Text;
using System.Globalization;
using System.Web.Script.Serialization;
using ManagerPC;
using WebServiceSRCM.Areas.ApiConfiguracion.Models;
using ZXing;
using ZXing.Common;
using ZXing.QrCode.Internal;
using System.Drawing;


namespace WebServiceSRCM
{
    public partial class Inicio : System.Web.UI.Page
    {
        /// <summary>
        /// Value of the softrestaurant app setting, read in Page_Load and compared in
        /// PrimeraPagina.
        /// </summary>
        String versionSR = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            Cadena cn_ = new Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
            versionSR = ConfigurationManager.AppSettings["softrestaurant"];
            SqlConnection cnn_ = new SqlConnection(cn_.getConnectionString());
            // Becomes 0 when anything in the try block throws, which makes PrimeraPagina show the
            // error text.
            int onlineDB = 1;
            // Stays 1 unless the query returns a row.
            decimal idiomadefault = 1;

            try
            {
                cnn_.Open();
                // The IF means no result set comes back when multi-language is off or parametros
                // is empty, so the reader reads nothing and the default of 1 is kept.
                String sSQL_ = "IF (select TOP 1 multiidiomahabilitado from parametros) = 1 select ididioma from idiomas where idiomadefault = 1";
                SqlCommand cmd = cnn_.CreateCommand();
                cmd.CommandText = sSQL_;
                SqlDataReader dr = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                // If several languages are flagged default, the last row read wins.
                while (dr.Read())
                {
                    idiomadefault = dr.GetDecimal(0);
                }
                dr.Close();
                cmd.ExecuteNonQuery();
                cnn_.Close();
            }
            catch (Exception)
            {
                onlineDB = 0;
            }
            finally
            {
                cnn_.Close();
            }

            // The culture must change before the resource strings below are read, since
            // StringResources looks them up by the current UI culture; value 2 also swaps the
            // three step images.
            if (idiomadefault == 2)
            {
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("EN-US");
                imgPaso1.ImageUrl = "~/images/econfig.png";
                imgPaso2.ImageUrl = "~/images/econfig2.png";
                imgPaso3.ImageUrl = "~/images/econfig3.png";
            }

            lblInicio.Text = WebServiceSRCM.Resources.StringResources.sInicio;
            lblConfiguracion.Text = WebServiceSRCM.Resources.StringResources.sConfiguracion;
            lblAcercade.Text = WebServiceSRCM.Resources.StringResources.sAcercaDe;
            PrimeraPagina(onlineDB);
            SegundaPagina();

            // These headers tell browsers and proxies not to cache the page, so the IP, port and
            // QR are rebuilt on each visit.
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.Cache.SetExpires(DateTime.UtcNow.AddHours(-1));
            Response.Cache.SetNoServerCaching();
            Response.Cache.SetNoStore();
            Response.ExpiresAbsolute = DateTime.Now.AddDays(-1d);
            Response.Expires = -1500;
            Response.CacheControl = "no-cache";
        }

        /// <summary>
        /// i comes from Page_Load's onlineDB: 1 when the language query ran, 0 when it failed.
        /// </summary>
        public void PrimeraPagina(int i)
        {
            // Only 0 and 1 are handled; any other value leaves these labels untouched.
            switch ((i))
            {
                case 0: // no existe en SR
                    TXTtitulo.Text = WebServiceSRCM.Resources.StringResources.sError;
                    TXTmensaje.Text = WebServiceSRCM.Resources.StringResources.sVerificarConfig;
                    txtVersion.Visible = false;
                    break;
                case 1:
                    TXTtitulo.Text = WebServiceSRCM.Resources.StringResources.sFelicidades;
                    TXTmensaje.Text = WebServiceSRCM.Resources.StringResources.sInstalacionFinalizada;
                    txtVersion.Text = WebServiceSRCM.Resources.StringResources.sVersion + ConfigurationManager.AppSettings["VersionServicios"];
                    txtAppVersion.Text = WebServiceSRCM.Resources.StringResources.sVersionApp + ConfigurationManager.AppSettings["VersionApp"];
                    txtFechaRevision.Text = WebServiceSRCM.Resources.StringResources.sFechaRev + ConfigurationManager.AppSettings["FechaRevision"];
                    // The SR8 text is the fallback for any setting value not matched exactly
                    // below, including an empty one; if the setting is absent, versionSR is null
                    // and Equals throws.
                    String t = WebServiceSRCM.Resources.StringResources.sVersionSR8;
                    if (versionSR.Equals("SOFTRESTAURANT9.0PRO"))
                    {
                        t = WebServiceSRCM.Resources.StringResources.sVersionSR9;
                    }
                    else if (versionSR.Equals("SOFTRESTAURANT9.5PRO"))
                    {
                        t = WebServiceSRCM.Resources.StringResources.sVersionSR95;
                    }
                    else if (versionSR.Equals("SOFTRESTAURANT10"))
                    {
                        t = WebServiceSRCM.Resources.StringResources.sVersionSR10;
                    }
                    txtVersionSR.Text = t;
                    break;
            }
        }

        /// <summary>
        /// Fills the quick-configuration section; the ip and port shown in the labels are the same
        /// values encoded in the QR.
        /// </summary>
        public void SegundaPagina()
        {
            ManagerPC.Information manager = new ManagerPC.Information();
            Dictionary<String, String> diccionario = new Dictionary<String, String>();
            String url = HttpContext.Current.Request.Url.AbsoluteUri.ToString();
            // The dictionary indexers below throw KeyNotFoundException if name, ip or port is
            // missing; the ?? on name only covers a null value.
            diccionario = manager.data(url);
            txtTituloConfig.Text = WebServiceSRCM.Resources.StringResources.sConfigRapida;
            lblParaConfigurar.Text = WebServiceSRCM.Resources.StringResources.sParaconfig;
            txtequipo.Text = diccionario["name"]??"";
            lblPuertoConfiguracion.Text = WebServiceSRCM.Resources.StringResources.sPuertoconfig;
            lblIngresar.Text = WebServiceSRCM.Resources.StringResources.sIngresarip;
            lblParaConfigurar.Text = WebServiceSRCM.Resources.StringResources.sParaconfig;
            lblDireccionIp.Text = WebServiceSRCM.Resources.StringResources.sDireccionip;
            txtip.Text = diccionario["ip"];
            lblPuerto.Text = WebServiceSRCM.Resources.StringResources.sPuerto;
            txtpuerto.Text = diccionario["port"];
            lblProbarConexion.Text = WebServiceSRCM.Resources.StringResources.sProbarConexion;
            lblipnoreal.Text = WebServiceSRCM.Resources.StringResources.sDireccionipnoreal;
            lblAntesdeactualizar.Text = WebServiceSRCM.Resources.StringResources.sExisteEstacion;
            lblInstruccionesQR.Text = WebServiceSRCM.Resources.StringResources.sInstruccionesQR;


            // The QR payload is this object serialized to JSON, with servidor and puerto taken
            // from the same dictionary, then Base64-encoded as UTF-8.
            ConfiguracionQR miconfig = new ConfiguracionQR();
            miconfig.servidor = diccionario["ip"];
            miconfig.puerto = diccionario["port"];
            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            String JSON_EncodeB = Base64Encode(serializer.Serialize(miconfig));
            
            generaQRconLogo(JSON_EncodeB, imgQRrapido);
            lblActualizarBD.Text = WebServiceSRCM.Resources.StringResources.sActualizarBD;
            lblPresioneActualizar.Text = WebServiceSRCM.Resources.StringResources.sPresioneActualizar;
            lblParaActualizar.Text = WebServiceSRCM.Resources.StringResources.sExisteCatalogos;
            lblElegirEstacion.Text = WebServiceSRCM.Resources.StringResources.sEligeEstacion;
            lblSeleccioneEstacion.Text = WebServiceSRCM.Resources.StringResources.sSeleccionelista;
            lblPresioneGuardar.Text = WebServiceSRCM.Resources.StringResources.sPresioneGuardar;
            lblLaseleccionEstacion.Text = WebServiceSRCM.Resources.StringResources.sSeleccionEstacion;
            lblLasimpresoras.Text = WebServiceSRCM.Resources.StringResources.sImpresoras;
            LblEnlaceQR.Text = WebServiceSRCM.Resources.StringResources.sEnlacexQr;
            LblConfigurarSR.Text = WebServiceSRCM.Resources.StringResources.sConfiguracionSR;
            lblTituloAyuda.Text = WebServiceSRCM.Resources.StringResources.sTituloAyuda;

            
        
        }


        /// <summary>
        /// Example: "ab" encodes as "YWI=".
        /// </summary>
        public static string Base64Encode(string texto)
        {
            return (Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(texto)));
        }
        /// <summary>
        /// Renders with QRCoder at error-correction level Q and 20 pixels per module, and always
        /// writes to imgQRrapido, unlike generaQRconLogo, which takes the target image.
        /// </summary>
        public void generaQR(String json)
        {
            QRCoder.QRCodeGenerator qrGenerator = new QRCoder.QRCodeGenerator();
            QRCoder.QRCodeData qrCodeData = qrGenerator.CreateQrCode(json, QRCoder.QRCodeGenerator.ECCLevel.Q);
            QRCoder.QRCode qrCode = new QRCoder.QRCode(qrCodeData);
            using (System.Drawing.Bitmap bitMap = qrCode.GetGraphic(20))
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    bitMap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    byte[] byteImage = ms.ToArray();
                    imgQRrapido.ImageUrl="data:image/png;base64," + Convert.ToBase64String(byteImage);
                }
            }
        }

        public void generaQRconLogo(String json, System.Web.UI.WebControls.Image imageQR)
        {
            var qrcode = new BarcodeWriter();
            // Level H lets the code still be read with its centre covered by the logo; Margin 0
            // removes the quiet border.
            var encodingOptions = new EncodingOptions { Width = 300, Height = 300, Margin = 0, PureBarcode = false };
            encodingOptions.Hints.Add(EncodeHintType.ERROR_CORRECTION, ErrorCorrectionLevel.H);
            qrcode.Renderer = new ZXing.Rendering.BitmapRenderer();
            qrcode.Options = encodingOptions;
            qrcode.Format = BarcodeFormat.QR_CODE;
            // The three using blocks dispose the bitmaps and release the logo file once the data
            // URI is built.
            using (System.Drawing.Bitmap result = qrcode.Write(json))
            using (System.Drawing.Image logo = System.Drawing.Image.FromFile(HttpContext.Current.Server.MapPath("~/images/logosrmanita.png")))
            using (Bitmap bitmap = new Bitmap(logo))
            {
                using (Graphics g = Graphics.FromImage(result))
                {
                    // The logo is drawn at its own size and centred: a 60x60 logo on a 300x300
                    // code goes at (120, 120).
                    g.DrawImage(bitmap,new Point((result.Width - bitmap.Width) / 2, (result.Height - bitmap.Height) / 2));
                }
                using (MemoryStream ms = new MemoryStream())
                {
                    result.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    byte[] byteImage = ms.ToArray();
                    // Embeds the PNG as a data URI, so no image file is written on the server.
                    imageQR.ImageUrl = "data:image/png;base64," + Convert.ToBase64String(byteImage);
                }
            }
        }
    }
}
