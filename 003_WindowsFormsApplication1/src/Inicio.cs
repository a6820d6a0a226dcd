/*
 * Compares three installed versions with versions published online and then opens Principal or
 * shows an up-to-date screen. The three are the local web service's version, the key read through
 * ObtenerClaves, and the version in the app's info file under the IIS folder. Load reads the app
 * settings and Parameters.xml, picks the language through a database query and starts the timer,
 * whose first tick runs the checks in order. The check methods leave their results in instance
 * fields that the tick passes to Principal. They set the salir flag when an error message ends the
 * program, so the tick stops early.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using ActualizadorSRM;
using System.Globalization;
using System.Data.SqlClient;
using System.Xml;
using System.Threading;

namespace WindowsFormsApplication1
{
    public partial class Inicio : Form
    {

        /// <summary>
        /// La descarga de los archivos NO se hacen asincronamente, si se hace de forma asincrona, cuando el librry termina rompe la carpeta oculta
        /// </summary>
        /// 

        #region "Rutas Temporales y de versiones"

        private static string webService = "";
        /// <summary>
        /// Address of the remote JSON version manifest. Both the services check and the delivery
        /// check download it to directorioNuevaVer.
        /// </summary>
        private static string urlDescargaNational = "";
        private static string urlDescargainfo = "";

        /// <summary>
        /// Directory handed to CadConexion.Cadena to build the database connection. It starts from
        /// the Rutaini app setting, and an Ini attribute in Parameters.xml can replace it.
        /// </summary>
        string directorioINI;
        /// <summary>
        /// Temporary files shared by the checks. Each download overwrites the previous copy.
        /// </summary>
        private static string directorioNuevaVer = Path.GetTempPath() + "versionNueva.txt";
        /// <summary>
        /// Filled from the manifest's urlACCESS2 whenever the services check or the delivery check
        /// finds a newer version. Both checks write to this same file.
        /// </summary>
        private static string directorioLogcambios= Path.GetTempPath() + "logCambios.txt";
        private static string directorioinfo = Path.GetTempPath() + "info_srm.txt";
        
        string versionactualServicios;
        string versionNuevaServicios;
        /// <summary>
        /// Filled crosswise from the manifest: URL1 takes downloadURL2 and URL2 takes downloadURL1.
        /// </summary>
        string URL1;
        string URL2;

        string URLDELIVERY;
        string versionactualdelivery;
        string versionnuevadelivery;
        /// <summary>
        /// IIS directory taken from Parameters.xml. The installed app version is read from
        /// rutaiis\info\info.txt.
        /// </summary>
        string rutaiis = "";
        /// <summary>
        /// 1 selects ES-CO and 2 selects EN-US in InicializaStrings. It defaults to 1 whenever the
        /// database query gives nothing or fails.
        /// </summary>
        int idioma = 1;
       
        String VersionAPPActual = "";
        String VersionAPPnueva = "";
        String versionActualizador = "";
        bool salir; //una verificacion fallo y su mensaje cerro el programa

       #endregion




        public Inicio()
        {
            InitializeComponent();

        }
     

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Form events

      


        /// <summary>
        /// Controla la verificacion de servicio
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Inicio_Load(object sender, EventArgs e)
        {

            // ConsultaIdioma runs here with the Rutaini path. LeeParametros then queries the
            // language again only if Parameters.xml names a different Ini.
            directorioINI = System.Configuration.ConfigurationManager.AppSettings["Rutaini"];
            urlDescargaNational = System.Configuration.ConfigurationManager.AppSettings["urlDescargaNational"];
            urlDescargainfo = System.Configuration.ConfigurationManager.AppSettings["urlDescargainfo"];


            idioma = ConsultaIdioma();

            // The strings are set and the timer is started only when Parameters.xml exists and has
            // an AppSettings element. Otherwise the message is shown and the application exits.
            if (LeeParametros(Path.Combine(Application.StartupPath, "Parameters.xml")))
            {

                InicializaStrings();
                timer1.Start();
            }
            else
            {
                if (MessageBox.Show(ActualizadorSRM.Resources.StringResources.sNoEncuentraArchivo) == DialogResult.OK)
                {
                    Application.Exit();
                }
            }
        }

        private void InicializaStrings()
        {

            // The UI culture must be set before the texts below are read from StringResources.
            // English moves the labels right by fixed amounts: 30 pixels for three of them and 60
            // for lblnoseencontraron. Any other idioma value leaves both the culture and the
            // designer positions unchanged.
            if (idioma == 1)
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("ES-CO");
                lblBuscando.Left = 34;
                lbltexto.Left = 62;
                lblnoseencontraron.Left = 22;
                lnkCancelar.Left = 274;
            }
            else if (idioma == 2)
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("EN-US");



                lblBuscando.Left = 64;
                lbltexto.Left = 92;
                lblnoseencontraron.Left = 82;
                lnkCancelar.Left = 304;
            }

            lblTitulo.Text = ActualizadorSRM.Resources.StringResources.sActualizador;
            lblnoseencontraron.Text = ActualizadorSRM.Resources.StringResources.sSistemaActualizado;
            lblBuscando.Text = ActualizadorSRM.Resources.StringResources.sBuscandoActu;
            lbltexto.Text = ActualizadorSRM.Resources.StringResources.sNoDescarga;
            lbltexto2.Text = ActualizadorSRM.Resources.StringResources.sProcesoDurar;
            lnkCancelar.Text = ActualizadorSRM.Resources.StringResources.sCancelar;
        }

        void Inicio_Shown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Si verifica el proceso y lo cierra si es el proceso que se va a actualizar.
        /// </summary>
        /// <param name="nombreproceso"></param>
        /// <returns></returns>
        bool verificarProceso(String nombreproceso)
        {
            Boolean Resultado = false;
            // Returns true if at least one process with that name was killed. The timer calls this
            // without using the result.
            Process[] procesos = Process.GetProcessesByName(nombreproceso);

            foreach (Process proceso in procesos)
            {
                if (proceso.ProcessName == nombreproceso)
                {
                    proceso.Kill();
                    Resultado = true;
                }


            }
            return Resultado;
        }



        string VerificaVersionServicios()
        {

            string versionService = "";

            try
            {
                 versionService = new WebClient().DownloadString(webService + "/Servicio/Version2");   
            }
            catch (Exception ex)
            {
                if (MessageBox.Show(ActualizadorSRM.Resources.StringResources.sNoServices) == DialogResult.OK)
                {
                    salir = true;
                    Application.Exit();
                }
            }
            return versionService;
        }



        bool VerificaActualizacionServicios()
        {
            versionactualServicios = VerificaVersionServicios();

            // An empty version means the local service gave no answer, so no manifest is
            // downloaded and the method returns false.
            if ((versionactualServicios != null) && !(versionactualServicios.Equals("")))
            {
                WebClient webClient = new WebClient();

                try
                {
                    WebClient webClient1 = new WebClient();
                    webClient1.DownloadFile(urlDescargaNational, directorioNuevaVer);

                    LeerArchivoTexto leerArchivo = new LeerArchivoTexto();
                    string result = leerArchivo.LeeArchivo(directorioNuevaVer);
                    if (!String.IsNullOrEmpty(result))
                    {
                        JavaScriptSerializer json_serializer = new JavaScriptSerializer();

                        VersionCodeServicios routes_list = json_serializer.Deserialize<VersionCodeServicios>(result);

                        if (routes_list.versionService != null)
                        {
                            // Only a strictly newer remote version counts. In that case the
                            // download URLs and the change log are taken and the method returns
                            // true.
                            if (mComparaVersiones(versionactualServicios, routes_list.versionService))
                            {
                                versionNuevaServicios = routes_list.versionService;
                                URL1 = routes_list.downloadURL2;
                                URL2 = routes_list.downloadURL1;

                                WebClient webClient3 = new WebClient();
                                webClient3.DownloadFile(routes_list.urlACCESS2, directorioLogcambios);



                                return true;


                            }
                        }

                        // With no newer version, the new and current versions are made equal, so
                        // Principal receives the same value for both.
                        versionNuevaServicios = versionactualServicios;
                    }

                }
                catch (Exception ex)
                {
                    // Any failure in the downloads, the reading, the JSON or the version parsing
                    // ends up here.
                    if (MessageBox.Show(ActualizadorSRM.Resources.StringResources.sNoAccesoService) == DialogResult.OK)
                    {
                        salir = true;
                        Application.Exit();
                    }
                }


            }

            return false;
        }



        bool VerificaActualizarDelivery()
        {
            // The installed version of this component comes from the VersionDllDownload key, not
            // from the web service.
            versionactualdelivery = ObtenerClaves.Setting("VersionDllDownload");



            if ((versionactualdelivery != null) && !(versionactualdelivery.Equals("")))
            {
                WebClient webClient = new WebClient();

                try
                {
                    WebClient webClient1 = new WebClient();
                    webClient1.DownloadFile(urlDescargaNational, directorioNuevaVer);

                    LeerArchivoTexto leerArchivo = new LeerArchivoTexto();
                    string result = leerArchivo.LeeArchivo(directorioNuevaVer);
                    if (!String.IsNullOrEmpty(result))
                    {
                        JavaScriptSerializer json_serializer = new JavaScriptSerializer();

                        VersionCodeServicios routes_list = json_serializer.Deserialize<VersionCodeServicios>(result);

                        if (routes_list.VersionDllDownload != null)
                        {
                            if (mComparaVersiones(versionactualdelivery, routes_list.VersionDllDownload))
                            {
                                URLDELIVERY = routes_list.downloadURL5;
                                versionnuevadelivery = routes_list.VersionDllDownload;
                                WebClient webClient3 = new WebClient();
                                webClient3.DownloadFile(routes_list.urlACCESS2, directorioLogcambios);



                                return true;


                            }
                        }
                        versionnuevadelivery = versionactualdelivery;

                        // Even when nothing is newer, the download URL is still filled from the
                        // manifest if it was not already set.
                        if (String.IsNullOrEmpty(URLDELIVERY))
                        {
                            URLDELIVERY = routes_list.downloadURL5;
                        }
                    }

                }
                catch (Exception ex)
                {
                    if (MessageBox.Show(ActualizadorSRM.Resources.StringResources.sNoAccesoService) == DialogResult.OK)
                    {
                        salir = true;
                        Application.Exit();
                    }
                }


            }

            return false;
        }

        /// <summary>
        /// Returns true only when versionNueva is greater. Parts are compared left to right and a
        /// missing part counts as 0. For example, "1.2" against "1.2.1" reaches 0 versus 1 and
        /// returns true, while "2.0" against "1.9.9" returns false at the first part. Equal
        /// versions return false. A part that is not numeric makes Convert.ToInt32 throw, which
        /// each caller's try block catches.
        /// </summary>
        bool mComparaVersiones(string versionActual, string versionNueva)
        {

            string[] va = versionActual.Split('.');
            string[] vn = versionNueva.Split('.');

            //parte por parte; la que falta cuenta como 0
            for (int i = 0; i < Math.Max(va.Length, vn.Length); i++)
            {
                int versionn = i < vn.Length ? Convert.ToInt32(vn[i]) : 0;
                int versiona = i < va.Length ? Convert.ToInt32(va[i]) : 0;
                if (versionn != versiona)
                {
                    return versionn > versiona;
                }
            }
            return false;
        }



        bool VerificaActualizacionAPP()
        {
            LeerArchivoTexto leerArchivo = new LeerArchivoTexto();
            // The installed version is read from the local info.txt, and the published one from
            // urlDescargainfo, downloaded to directorioinfo.
            var rutaArchivoInfo = Path.Combine(rutaiis, "info", "info.txt");
            var ResultadoActualInfo = leerArchivo.LeeArchivo(rutaArchivoInfo);

            // Unlike the other two checks, any error here returns false without a message and
            // without setting salir.
            try
            {
                if (ResultadoActualInfo != null && !ResultadoActualInfo.Equals(""))
                {
                    JavaScriptSerializer json_serializer = new JavaScriptSerializer();
                    var Versionapp = json_serializer.Deserialize<AppVersion>(ResultadoActualInfo);

                    var Versionactual = Versionapp.VersionApp;                   
                    WebClient webClient3 = new WebClient();
                    webClient3.DownloadFile(urlDescargainfo, directorioinfo);
                    string ResultadoInfoNueva = leerArchivo.LeeArchivo(directorioinfo);
                    JavaScriptSerializer json_serializer2 = new JavaScriptSerializer();
                    var Versionapp2 = json_serializer2.Deserialize<AppVersion>(ResultadoInfoNueva);

                    var VersionNueva = Versionapp2.VersionApp;
                    
                        

                    VersionAPPActual = Versionactual;


                    // A missing remote version counts as no update.
                    if (VersionNueva != null && mComparaVersiones(Versionactual, VersionNueva))
                    {
                        VersionAPPnueva = VersionNueva;
                        return true;

                    }
                    // As in the other checks, the current version is copied into the new one when
                    // there is no update.
                    VersionAPPnueva = Versionactual;

                }
            }
            catch (Exception)
            {
                return false;
            }





            return false;
        }


        private bool LeeParametros(String fileName)
        {
            bool Resultado = false;

            // The caller passes this same startup-folder path as fileName.
            if (File.Exists(Path.Combine(Application.StartupPath, "Parameters.xml")))
            {
                XmlReader reader = XmlReader.Create(fileName);

                while (reader.Read())
                {

                    // Each AppSettings element overwrites rutaiis and webService, so when there
                    // are several, the last one wins. A single such element is enough for a true
                    // result.
                    if (reader.Name.Equals("AppSettings") && reader.NodeType == XmlNodeType.Element)
                    {
                        rutaiis = reader.GetAttribute("IISDirectory");
                        webService = "http://localhost:" + reader.GetAttribute("Port");

                        // A different Ini changes the database behind the language query, so the
                        // language is read again.
                        if (reader.GetAttribute("Ini") != null && !reader.GetAttribute("Ini").Equals(directorioINI))
                        {
                            this.directorioINI = reader.GetAttribute("Ini");
                            this.idioma = ConsultaIdioma();
                        }


                        Resultado = true;
                    }
                }
            }
            return Resultado;
        }




        #endregion

        private void lnkCancelar_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Closes the form on both screens. After an up-to-date result the link text reads
            // Salir instead of Cancelar.
            Close();
        }

      

       


       

        private void label2_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Timer que ejecuta la verificacion de actualizaciones
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void timer1_Tick(object sender, EventArgs e)
        {
            // Stopping first keeps the 2000 ms timer from firing again while the synchronous
            // downloads below block the UI thread.
            timer1.Stop();
            //Para que solo lo ejecute una vez.
            timer1.Enabled = false;

            // The process is killed before any check runs, whether or not an update turns out to
            // exist.
            verificarProceso("softrestpocketandroid");
            Boolean servicios = VerificaActualizacionServicios();
            // A failed services check ends the tick here, before the app and delivery checks run.
            if (salir)
            {
                return;
            }
            Boolean app = VerificaActualizacionAPP();
            Boolean VerifDelivery = VerificaActualizarDelivery();
            if (salir)
            {
                return;
            }

            // If any one check found a newer version, Principal receives every collected version,
            // URL and flag. This form is then only hidden, not closed.
            if (servicios || app || VerifDelivery)
            {
                var principal = new Principal(versionactualdelivery, versionnuevadelivery, VerifDelivery, URLDELIVERY, versionactualServicios, versionNuevaServicios, URL1, URL2, rutaiis, webService, VersionAPPActual, VersionAPPnueva, servicios, app, idioma);
                principal.Show();
                this.Hide();
            }
            else
            {
                // With nothing to update, the searching view is swapped for the success image and
                // the up-to-date texts.
                imgactualizando.Visible = false;
                lblBuscando.Visible = false;
                lbltexto2.Visible = false;
                imgcorrecto.Visible = true;
                lbltexto.Visible = true;
                lblnoseencontraron.Visible = true;
                lnkCancelar.Text = ActualizadorSRM.Resources.StringResources.sSalir;
            }
        }


        public int ConsultaIdioma()
        {
            // The connection string comes from the DBSOFTRESTAURANT entry resolved through
            // directorioINI.
            SqlConnection cnnLocal = new System.Data.SqlClient.SqlConnection(new CadConexion.Cadena("DBSOFTRESTAURANT", directorioINI).getConnectionString());

            int idioma = 1;

            try
            {
                cnnLocal.Open();

                SqlCommand cmd = cnnLocal.CreateCommand();

                // The query returns a row only when multiidiomahabilitado is 1. Otherwise the loop
                // never runs and idioma stays 1.
                String strQuery = "IF (select multiidiomahabilitado from parametros) = 1 select ididioma from idiomas where idiomadefault = 1";

                cmd.CommandText = strQuery;

                SqlDataReader dr = cmd.ExecuteReader(CommandBehavior.SingleResult);

                while (dr.Read())
                {//Siempre hara el ciclo una sola vez
                    // The column is read as decimal and converted. A cast error or any connection
                    // failure falls into the catch and yields 1.
                    idioma = Convert.ToInt32(dr.GetDecimal(0));
                }
                dr.Close();
                cmd.ExecuteNonQuery();
                cnnLocal.Close();

            }
            catch (Exception ex)
            {
                idioma = 1;
            }

            return idioma;
        }

        private void imgcorrecto_Click(object sender, EventArgs e)
        {

        }
    }



}
