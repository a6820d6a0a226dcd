/*
 * Drives a WinForms updater that downloads and installs new versions of a web service folder, an
 * Android link program, an Android app library and delivery libraries, first backing up the
 * installed files that the update will overwrite. On load the form shows the current and new
 * version numbers passed to the constructor, plus a change log read from the temp folder. Clicking
 * update starts one chain: services then link then delivery, or the app and then optionally
 * delivery, or delivery alone. Each step is a WebClient async download whose completion handler
 * either starts the next download or extracts and copies files. A failure or cancel restores the
 * backup held in the temp folder, and LimpiarArchivosDescargados deletes the downloads and backups
 * when a chain ends.
 */
using System;
using System.IO;
using System.Net;
using System.Diagnostics;
using System.Configuration;
using System.ComponentModel;
using System.Windows.Forms;
using ActualizadorSRM;
using System.Threading;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// Clase principal del actualizador
    /// </summary>
    public partial class Principal : Form
    {
        /// <summary>
        /// Folder of the running updater. The services, link and delivery zips are downloaded here,
        /// and the link and delivery zips are also extracted here.
        /// </summary>
        private static string directorioInstalacion = Application.StartupPath;
        /// <summary>
        /// Path.GetTempPath ends in a directory separator, so plain concatenations such as
        /// directoriotemporal + "versionNueva.txt" name a file inside the temp folder. All backups
        /// are written under this folder.
        /// </summary>
        private static string directoriotemporal = Path.GetTempPath();
        /// <summary>
        /// Times the current download for the speed shown in ProgressChanged. Each completion
        /// handler resets it, and DescargaActualizacion starts it again.
        /// </summary>
        private Stopwatch sw = new Stopwatch();
        /// <summary>
        /// Static initializers run in textual order, so directoriotemporal is already set when this
        /// path and the ones below are built.
        /// </summary>
        private static string directorioNuevaVer = directoriotemporal + "versionNueva.txt";
        /// <summary>
        /// VerificaActualicion reads this file into the change log box at load; cleanup leaves it
        /// in place.
        /// </summary>
        private static string directorioLogcambios = directoriotemporal + "logCambios.txt";
        /// <summary>
        /// The services, delivery and link archives download into the installation folder, not into
        /// temp. Cleanup deletes each of them if it exists.
        /// </summary>
        private static string directorioDescargaServicios = Path.Combine(directorioInstalacion, "ComanderoMovil.zip");
        private static string directorioDescargaLibrerias = Path.Combine(directorioInstalacion, "ServiceSRAPP.zip");
        /// <summary>
        /// Temp file that reemplazaArchivos copies over info.txt in the app folder; cleanup deletes
        /// it.
        /// </summary>
        private static string directorioinfo = Path.GetTempPath() + "info_srm.txt";
        private static string directorioDescargaEnlace = Path.Combine(directorioInstalacion, "EnlaceAndroid.zip");
        private static string directorioDescargaDeliveryInstalacion = Path.Combine(directorioInstalacion, "Delivery.zip");
        /// <summary>
        /// Filled from the urlUpdateAPP app setting in Actualizador_Load, not from the constructor.
        /// </summary>
        private string urlUpdateAPP = "";
        private string urlUpdateServicios;
        private string urlUpdateEnlace;
        private string urlUpdateDelivery = "";
        private string directorioDescargaAPP;
        /// <summary>
        /// The constructor sets this to &lt;directorioservicios&gt;\info. Backup type 2 mirrors its
        /// files into &lt;temp&gt;\info, and reemplazaArchivos writes info.txt and up.dll into it.
        /// </summary>
        private string directorioInfoAPP; //directorio donde lo guarda el enlace android
        /// <summary>
        /// The constructor unconditionally replaces this default with its directorioservicios
        /// argument.
        /// </summary>
        private string directorioServicios = @"C:\inetpub\wwwroot\ComanderoMovil"; //Directorio inicialmente instalado los servicios
        /// <summary>
        /// Client of the running download. Cancelar_Click checks it together with procesando to
        /// decide between asking to cancel and exiting.
        /// </summary>
        private WebClient webClient;
        private string versionActual = "";
        private string versionNueva = "";
        private string versionActualApp = "";
        private string versionNuevaAPP = "";
        public Thread ThreadDescomprime;
        public Thread ThreadDescomprime2;
        int porcentajeprogreso;
        /// <summary>
        /// Set when a download starts and cleared in the completion and failure paths. While it is
        /// true and a client exists, the cancel button asks before cancelling.
        /// </summary>
        private bool procesando;
        string webService;
        private bool actualizarServicios;
        private bool actualizarAPP;
        private bool actualizarDelivery;
        private string versionActualDelivery = "";
        private string versionNuevaDelivery = "";
        /// <summary>
        /// 1 selects the Spanish UI culture and 2 the English one in InicializaTextos; any other
        /// value leaves the thread's culture unchanged.
        /// </summary>
        int idioma = 1;
        /// <summary>
        /// Set only by CompletadoEnlace after the link download succeeds. It tells
        /// CompletadoDelivery that the services and link archives are also waiting to be extracted.
        /// </summary>
        bool actualizaTodo;
        /// <summary>
        /// Comes from the UpdaterVersion app setting. When it is non-empty, the form shows it as
        /// "Rev:" followed by the value.
        /// </summary>
        private string versionActualizador = "";

        /// <summary>
        /// Constructor del actualizador
        /// </summary>
        /// <param name="versionActualDelivery">Version actual del delivery</param>
        /// <param name="versionnuevadelivery">Version nueva de las libererias delivery</param>
        /// <param name="actualizardelivery">Si se va actualizar las libererias de delivery</param>
        /// <param name="urldelivery">URL para actualizar las librerias de delivery</param>
        /// <param name="updateenlace">URL para actualizar enlace android</param>
        /// <param name="updateservicios">URL para actualizar servicios</param>
        /// <param name="webservice">Wen Service</param>
        /// <param name="versionactual">Version actual</param>
        /// <param name="versionnueva">Version nueva</param>
        /// <param name="directorioservicios">directorio de los servicios</param>
        /// <param name="actualapp">version actual de la aplicacion android</param>
        /// <param name="nuevaapp">version nueva de la aplicacion android</param>
        /// <param name="actualizarservicios">actualizar servicios</param>
        /// <param name="actualizarapp">actualizar aplicacion android</param>
        /// <param name="idioma">idioma de los textos (1 español, 2 ingles)</param>
        public Principal(string versionActualDelivery,string versionnuevadelivery,bool actualizardelivery,string urldelivery,string versionactual, string versionnueva, string updateenlace, string updateservicios,string directorioservicios, string webservice,string actualapp,string nuevaapp, bool actualizarservicios, bool actualizarapp, int idioma)
        {
            // InitializeComponent runs first so the controls exist. The values stored below are
            // only put into controls later, in Actualizador_Load.
            InitializeComponent();
            this.versionActual = versionactual;
            this.versionNueva = versionnueva;
            this.urlUpdateEnlace = updateenlace;
            this.urlUpdateServicios = updateservicios;
            this.directorioServicios = directorioservicios;
            // For example, C:\inetpub\wwwroot\ComanderoMovil gives
            // C:\inetpub\wwwroot\ComanderoMovil\info as the app data folder.
            this.directorioInfoAPP = Path.Combine(directorioservicios, "info");
            this.webService = webservice;
            this.versionNuevaAPP = nuevaapp;
            this.actualizarServicios = actualizarservicios;
            this.actualizarAPP = actualizarapp;
            this.versionActualApp = actualapp;
            this.versionActualDelivery = versionActualDelivery;
            this.versionNuevaDelivery = versionnuevadelivery;
            this.actualizarDelivery = actualizardelivery;
            this.urlUpdateDelivery = urldelivery;
            // The app library downloads to <temp>upsrm.dll; this relies on the trailing separator
            // of the temp path.
            this.directorioDescargaAPP = directoriotemporal + "upsrm.dll";
            this.idioma = idioma;
        }

        private void Actualizador_Load(object sender, EventArgs e)
        {
            // Both settings are read before the two calls below, because InicializaTextos shows
            // versionActualizador.
            this.urlUpdateAPP = ConfigurationManager.AppSettings["urlUpdateAPP"];
            this.versionActualizador = ConfigurationManager.AppSettings["UpdaterVersion"];
            // Besides filling the version boxes, this enables the update button, which the
            // designer leaves disabled.
            VerificaActualicion();
            InicializaTextos();
        }

        /// <summary>
        /// inicializa todos los textos de actualizador de acuerdo al idioma
        /// </summary>
        private void InicializaTextos()
        {
            // The culture must be set before the resource strings below are read, because
            // StringResources looks them up by the current UI culture.
            if (idioma == 1)
            {
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("ES-CO");
            }
            else if (idioma == 2)
            {
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("EN-US");
            }
            lblTituloPrincipal.Text = ActualizadorSRM.Resources.StringResources.sActualizador;
            lblServicioyEnlace.Text = ActualizadorSRM.Resources.StringResources.sServicioyEnlace;
            lblVersionActual.Text = ActualizadorSRM.Resources.StringResources.sVersionActual;
            lblNuevaVersion.Text = ActualizadorSRM.Resources.StringResources.sUltimaVer;
            lblAplicacionAndroid.Text = ActualizadorSRM.Resources.StringResources.sAppAndroid;
            lblVersionActual2.Text = ActualizadorSRM.Resources.StringResources.sVersionActual;
            lblUltimaVer.Text = ActualizadorSRM.Resources.StringResources.sUltimaVer;
            lblMensajeDescargando.Text = ActualizadorSRM.Resources.StringResources.sDescargando;
            lblDescargado.Text = ActualizadorSRM.Resources.StringResources.sDescargado;
            btnActualizar.Text = ActualizadorSRM.Resources.StringResources.sActualizar;
            btnCancelar.Text = ActualizadorSRM.Resources.StringResources.sCancelar;
            lblTituloDelivery.Text = ActualizadorSRM.Resources.StringResources.sDelivery;
            lblVersionActualDelivery.Text = ActualizadorSRM.Resources.StringResources.sVersionActual;
            lblVersionNuevaDelivery.Text = ActualizadorSRM.Resources.StringResources.sUltimaVer;
            lblTituloDelivery.Visible = true;
            // When no updater version is configured, lblRev keeps its empty designer text.
            if (!string.IsNullOrEmpty(versionActualizador))
            {
                lblRev.Visible = true;
                lblRev.Text = "Rev:" + versionActualizador;
            }
        }

        /// <summary>
        /// Boton para actualizar los servicios. este debe estar soportado por un webservice o fichero que disponga de la nueva version
        /// Al completar su descarga, se muestra un mensaje de exito al descarga y se habilita el boton salir del asistente
        /// Se desaparece la advertencia de comunicaciones
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Actualizar_Click(object sender, EventArgs e)
        {
            //se hace una copia de seguridad antes de proceder a actualizar los servicios 
            lblMensajeDescargando.Visible = true;
            // This label is set before the synchronous backup below, which runs on the UI thread.
            lblMensajeDescargando.Text = ActualizadorSRM.Resources.StringResources.sCreandoPunto;
            // The branches are exclusive and checked in this order. When services are flagged,
            // this click does not handle the app even if actualizarAPP is true, and delivery
            // follows later from CompletadoEnlace.
            if (actualizarServicios)
            {
                // The backup copies the services folder into <temp>\ComanderoMovil. The button is
                // disabled and the download started only if the backup succeeds, so a failed
                // backup leaves the installed files unchanged.
                if (CopiaSeguridad(this.directorioServicios, directoriotemporal, 1))
                {
                    this.lblSpeed.Visible = true;
                    this.lblDescargado.Visible = true;
                    this.btnActualizar.Enabled = false;
                    lblMensajeDescargando.Text = ActualizadorSRM.Resources.StringResources.sDescargandoActu1;
                    DescargaActualizacion(urlUpdateServicios, directorioDescargaServicios, 1);
                }
                else
                {
                    MessageBox.Show(ActualizadorSRM.Resources.StringResources.sErrorCopiaSeg);
                }
            }
            else if (actualizarAPP)
            {
                if (CopiaSeguridad(this.directorioInfoAPP, directoriotemporal, 2))
                {
                    this.lblSpeed.Visible = true;
                    this.lblDescargado.Visible = true;
                    this.btnActualizar.Enabled = false;
                    lblMensajeDescargando.Text = ActualizadorSRM.Resources.StringResources.sDescargando;
                    // Type 3 routes completion to CompletadoAPP, which copies the downloaded
                    // library into the app folder.
                    DescargaActualizacion(urlUpdateAPP, directorioDescargaAPP, 3);
                }
                else
                {
                    MessageBox.Show(ActualizadorSRM.Resources.StringResources.sErrorCopiaSeg);
                }
            }
            else if (actualizarDelivery && CopiaSeguridad("", directoriotemporal, 3))
            {
                this.lblSpeed.Visible = true;
                this.lblDescargado.Visible = true;
                this.btnActualizar.Enabled = false;
                lblMensajeDescargando.Text = ActualizadorSRM.Resources.StringResources.sDescargando;
                DescargaActualizacion(urlUpdateDelivery, directorioDescargaLibrerias, 4);
            }
        }

        /// <summary>
        /// Boton para cancelar el asistente.
        /// Si se esta procesando, pregunta si se quiere salir, cancela los procesos activos y REVIERTE los cambios
        /// Si esta completado o no esta procesando, solamente sale del asistente
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cancelar_Click(object sender, EventArgs e)
        {
            // CompletadoServicios sets webClient to null, so after a failed or cancelled services
            // download this button exits instead of asking.
            if (this.webClient != null && this.procesando) 
            {
                if (MessageBox.Show(ActualizadorSRM.Resources.StringResources.sCancelarActualizacion, ActualizadorSRM.Resources.StringResources.sConfirmacion, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // CancelAsync makes the matching completion handler run with Cancelled set,
                    // and that handler restores the backup; this method reverts nothing itself.
                    this.webClient.CancelAsync();
                    this.lblSpeed.Visible = false;
                    this.lblDescargado.Visible = false;
                }
            }
            else
            {
                // Exits without reverting anything. This also applies after a chain has finished.
                Application.Exit();
            }
        }

        /// <summary>
        /// Copies whatever an update of kind tipo will overwrite into destino and reports success:
        /// 1 is the services folder plus the link executable, 2 is the app info folder, 3 is the
        /// delivery library and its config, and any other value returns false. Exceptions become
        /// false, so partial copies can remain in destino.
        /// </summary>
        private bool CopiaSeguridad(string origen, string destino, int tipo)
        {
            bool correcto;
            if (tipo == 1)
            {
                try
                {
                    // The link executable is copied from the installation folder, not from origen.
                    File.Copy(Path.Combine(directorioInstalacion, "softrestpocketandroid.exe"), Path.Combine(destino, "softrestpocketandroid.exe"), true);
                    //crear copia seguridad de los servicios
                    foreach (var directorio in Directory.GetDirectories(origen, "*", SearchOption.AllDirectories))
                    {
                        // Example: with origen C:\inetpub\wwwroot\ComanderoMovil, the subfolder
                        // ...\ComanderoMovil\bin becomes <temp>\ComanderoMovil\bin. Folders are
                        // created first so the file copies below have a target.
                        Directory.CreateDirectory(directorio.Replace(origen, Path.Combine(destino, "ComanderoMovil")));
                    }
                    //copia de seguridad de los archivos en directorio que se encuentran
                    foreach (string sourcefile in Directory.GetFiles(origen, "*.*", SearchOption.AllDirectories))
                    {
                        // Replace swaps every occurrence of origen in the path, so the mapping
                        // expects origen to appear once, as the prefix.
                        File.Copy(sourcefile, sourcefile.Replace(origen, Path.Combine(destino, "ComanderoMovil")), true);
                    }
                    correcto = true;
                }
                catch (Exception)
                {
                    correcto = false;
                }
            
            }
            else if (tipo == 2)
            {
                try
                {
                    // An earlier backup in <temp>\info is emptied and removed so the new copy has
                    // no leftover files. Here destino + "info" equals Path.Combine(destino,
                    // "info") because the temp path ends in a separator.
                    if (Directory.Exists(Path.Combine(destino, "info")))
                    {
                        foreach (string sourcefile in Directory.GetFiles(destino + "info", "*.*", SearchOption.AllDirectories))
                        {
                            File.Delete(sourcefile);
                        }
                        Directory.Delete(Path.Combine(destino, "info"));
                    }
                    Directory.CreateDirectory(Path.Combine(destino, "info"));
                    foreach (string sourcefile in Directory.GetFiles(origen, "*.*", SearchOption.AllDirectories))
                    {
                        File.Copy(sourcefile, sourcefile.Replace(origen, Path.Combine(destino, "info")), true);
                    }
                    correcto = true;
                }
                catch (Exception)
                {
                    correcto = false;
                }
            }
            else if(tipo == 3)
            {
                try
                {
                    // origen is ignored here: both files come from the installation folder, and a
                    // missing config file also makes the backup return false.
                    File.Copy(Path.Combine(directorioInstalacion, "ServiceSRAPP.dll"), Path.Combine(destino, "ServiceSRAPP.dll"), true);
                    File.Copy(Path.Combine(directorioInstalacion, "ServiceSRAPP.dll.config"), Path.Combine(destino, "ServiceSRAPP.dll.config"), true);
                    correcto = true;
                }
                catch (Exception)
                {
                    correcto = false;
                }            
            }
            else
            {
                return false;
            }
            return correcto;
        }

        /// <summary>
        /// Fills the version boxes and the change log, then shows a warning icon for each part
        /// whose current and new version strings differ.
        /// </summary>
        private void VerificaActualicion()
        {
            this.txtVersionActual.Text = versionActual;
            this.txtNuevaVersion.Text = versionNueva;
            this.txtUltimaApp.Text = versionNuevaAPP;
            this.txtActualApp.Text = versionActualApp;
            this.txtVersionActualDelivery.Text = versionActualDelivery;
            this.txtVersionNuevaDelivery.Text = versionNuevaDelivery;

            LeerArchivoTexto read = new LeerArchivoTexto();
            // LeerArchivoTexto is given <temp>logCambios.txt, and its result becomes the read-only
            // change log text.
            string log = read.LeeArchivo(directorioLogcambios);
            txtLogCambios.Text = log;
            // The button is enabled whether or not any version differs.
            this.btnActualizar.Enabled = true;
            // The comparison is ordinal text equality, so "1.0" and "1.00" count as different and
            // show the icon.
            if (this.versionActual.Equals(this.versionNueva))
            {
                this.imgServicioEnlaceAdvertencia.Visible = false;
            }
            else
            {
                this.imgServicioEnlaceAdvertencia.Visible = true;
            }
            if (this.versionActualApp.Equals(this.versionNuevaAPP))
            {
                this.imgAppAndroidAdvertencia.Visible = false;
            }
            else
            {
                this.imgAppAndroidAdvertencia.Visible = true;
            }
            if (this.versionActualDelivery.Equals(this.versionNuevaDelivery))
            {
                this.imgLibDeliveryAdvertencia.Visible = false;
            }
            else
            {
                this.imgLibDeliveryAdvertencia.Visible = true;
            }
        }

        /// <summary>
        /// Descargar actualizacion
        /// </summary>
        /// <param name="urlAddress">URL del archivo a descargar</param>
        /// <param name="location">Ruta a guardar el archivo descargado</param>
        /// <param name="tipo">si es actualizacion de servicios (1), de enlace (2), de la aplicacion (3) o de delivery (4)</param>
        public void DescargaActualizacion(string urlAddress, string location, int tipo)
		{
			// The client is stored in webClient so Cancelar_Click can cancel it. The using block
			// ends as soon as DownloadFileAsync returns, not when the download completes.
			using (this.webClient = new WebClient())
			{
				this.procesando = true;
				// tipo picks the completion handler, and that handler decides the next step: 1 is
				// CompletadoServicios, 2 is CompletadoEnlace, 3 is CompletadoAPP and 4 is
				// CompletadoDelivery. Any other value attaches no handler.
				if (tipo == 1) //tipo para identificar cual es la descarga
				{
					this.webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(CompletadoServicios);
				}
				else if(tipo == 2)
                {
					this.webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(CompletadoEnlace);
                }
                else if (tipo == 3)
                {
                    this.webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(CompletadoAPP);
                }
                else if(tipo ==4)
                {
                    this.webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(CompletadoDelivery);
                }
				webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(ProgressChanged);
				var url = urlAddress.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || urlAddress.StartsWith("https://", StringComparison.OrdinalIgnoreCase) ? new Uri(urlAddress) : new Uri("http://" + urlAddress);
				// The stopwatch starts just before the request, so ProgressChanged divides by the
				// time of this download only.
				this.sw.Start();
				try
				{
					// The catch covers only errors thrown while starting the request. Errors
					// during the transfer reach the completion handler through e.Error.
					this.webClient.DownloadFileAsync(url, location);
				}
				catch (Exception)
				{
                    this.procesando = false;
                    this.btnActualizar.Visible = true;
                    MessageBox.Show(ActualizadorSRM.Resources.StringResources.sNoConexion);
				}
			}
		}

        /// <summary>
        /// Cambiar la barra de progreso para saber como esta la descarga
        /// </summary>
        private void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Example: 2,097,152 bytes received after 4 seconds gives 2097152 / 1024 / 4 = 512.00
            // kb/s.
            this.lblSpeed.Text = string.Format("{0} kb/s", (e.BytesReceived / 1024d / this.sw.Elapsed.TotalSeconds).ToString("0.00")); //actualiza la velocidad de descarga
            this.pBarActualizacion.Value = e.ProgressPercentage;
            porcentajeprogreso = e.ProgressPercentage;
            // Example: 5,242,880 of 10,485,760 bytes shows "5.00 MB's / 10.00 MB's".
            this.lblDescargado.Text = string.Format("{0} MB's / {1} MB's", (e.BytesReceived / 1024d / 1024d).ToString("0.00"), (e.TotalBytesToReceive / 1024d / 1024d).ToString("0.00")); //actualiza el tamaño descargado
        }

        /// <summary>
        /// Cuando termina la descarga de los archivos de servicios este actualiza el boton, verifica si se cancelo o no y muestra un mensaje
        /// </summary>
        private void CompletadoServicios(object sender, AsyncCompletedEventArgs e)
        {
            // Reset stops the stopwatch and sets it to zero, so the next download measures its
            // speed from its own start.
            this.sw.Reset();
            if (e.Cancelled || e.Error != null)
            {
                this.btnActualizar.Enabled = true;
                this.pBarActualizacion.Value = 0;
                this.lblMensajeDescargando.Visible = false;
                // With the client cleared, the cancel button exits the updater instead of asking
                // again.
                this.webClient = null;
                this.procesando = false;
                // Restores the services folder and the link executable from the type 1 backup.
                RevertirCambios(1);
				MessageBox.Show(e.Cancelled ? ActualizadorSRM.Resources.StringResources.sProcesoCancelado : ActualizadorSRM.Resources.StringResources.sNoConexion);
            }
            else
            {
                lblMensajeDescargando.Text = ActualizadorSRM.Resources.StringResources.sDescargandoActu2;
                // Nothing is extracted yet: the services and link archives are only extracted at
                // the end, from CompletadoDelivery through FinalizaActualizacion.
                DescargaActualizacion(urlUpdateEnlace, directorioDescargaEnlace, 2); //se descarga el enlace al finalizar la descarga correcta de los servicios
            }
        }

        /// <summary>
        /// Cuando termina la descarga de los archivos de enlace este actualiza el boton, verifica si se cancelo o no y muestra un mensaje.
        /// Por ultimo comienza la descarga de las librerias delivery.
        /// </summary>
        private void CompletadoEnlace(object sender, AsyncCompletedEventArgs e)
        {
            this.sw.Reset();
            this.lblDescargado.Visible = true;
            this.lblSpeed.Visible = true;
            // A failed link download also reverts with type 1, because this step belongs to the
            // chain that started with the services backup.
            if (e.Cancelled || e.Error != null)
            {
                this.btnActualizar.Enabled = true;
                this.procesando = false;
                RevertirCambios(1);
				MessageBox.Show(e.Cancelled ? ActualizadorSRM.Resources.StringResources.sProcesoCancelado : ActualizadorSRM.Resources.StringResources.sNoConexion);
            }
            else
            {
                // This flag makes CompletadoDelivery run FinalizaActualizacion after extracting
                // the delivery archive.
                actualizaTodo = true;
                CopiaSeguridad("", directoriotemporal, 3); //copia de seguridad de las librerias delivery; si falla, la actualizacion sigue
                lblMensajeDescargando.Text = ActualizadorSRM.Resources.StringResources.sDescargandoActu3;
                // The delivery archive downloads into the installation folder, and
                // CompletadoDelivery extracts it there.
                DescargaActualizacion(urlUpdateDelivery, directorioDescargaLibrerias, 4);
            }
        }

        /// <summary>
        /// Extracts the services and link archives as the last stage of the services chain. It then
        /// either completes the UI and deletes downloads and backups, or restores the type 1
        /// backup. Both extractions run even if the first fails; success needs both.
        /// </summary>
        private void FinalizaActualizacion()
        {
            lblMensajeDescargando.Text = ActualizadorSRM.Resources.StringResources.sInstalandoActualizacion;
            //desactivar boton cancelar para evitar problemas con el descompresor.
            this.btnCancelar.Enabled = false;
            //aqui hay que descomprimir los zip
            Descomprimir d = new Descomprimir(directorioDescargaServicios, Path.GetDirectoryName(directorioServicios));
            // Services extract into the parent of directorioServicios; for
            // C:\inetpub\wwwroot\ComanderoMovil that is C:\inetpub\wwwroot.
            bool s = d.DescomprimirZip();
            Descomprimir c = new Descomprimir(directorioDescargaEnlace, directorioInstalacion);
            bool e = c.DescomprimirZip();

            if (s && e)
            {
                // A box with only text and caption has a single OK button, so the web page opens
                // once the user dismisses it.
                DialogResult ressultado = MessageBox.Show(ActualizadorSRM.Resources.StringResources.sInstalacionFin, ActualizadorSRM.Resources.StringResources.sImportante);
                if (ressultado == DialogResult.OK)
                {
                    //Mono no abre una url con Process.Start; xdg-open si. Si no se abre, la instalacion termina igual.
                    try
                    {
                        if (Environment.OSVersion.Platform == PlatformID.Unix)
                        {
                            Process.Start(new ProcessStartInfo("xdg-open", webService + "/Inicio.aspx") { UseShellExecute = false });
                        }
                        else
                        {
                            // Process.Start with a single address string lets the Windows shell
                            // open it with the default handler.
                            Process.Start(webService + "/Inicio.aspx");
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                this.imgServicioEnlaceAdvertencia.Visible = false;
                this.pBarActualizacion.Value = 100;
                this.btnCancelar.Text = ActualizadorSRM.Resources.StringResources.sSalir;
                this.btnCancelar.Enabled = true;
                this.btnCancelar.Image = ActualizadorSRM.Properties.Resources.aceptar;
                this.btnActualizar.Visible = false;
                lblMensajeDescargando.Text = ActualizadorSRM.Resources.StringResources.sProcesoComp;
                // Cleanup also deletes the backups, so nothing can be reverted after this point.
                LimpiarArchivosDescargados();
                this.procesando = false;
			}
			else
			{
                // If either archive failed to extract, the type 1 backup is copied back over the
                // services folder and the executable.
                RevertirCambios(1);
				this.procesando = false;
			}
		}

        /// <summary>
        /// Al terminar la descarga de actualizacion, hace el proceso de sobreescribir las actualizaciones en las carpetas destino
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CompletadoAPP(object sender, AsyncCompletedEventArgs e)
        {
            this.sw.Reset();
            this.lblDescargado.Visible = false;
            this.lblSpeed.Visible = false;
            if (e.Cancelled || e.Error != null)
            {
                this.btnActualizar.Enabled = true;
                this.procesando = false;
                RevertirCambios(2);
                // This box has one button, so resultado is OK and the updater closes after any
                // failed or cancelled app download.
                DialogResult resultado = MessageBox.Show(e.Cancelled ? ActualizadorSRM.Resources.StringResources.sProcesoCancelado : ActualizadorSRM.Resources.StringResources.sNoConexion);

                if (resultado == DialogResult.OK)
                {
                    //solo aceptar para cerrar
                    Application.Exit();
                }
            }
            else
            {
                // Copies the downloaded library and the temp data file into the app folder; false
                // means at least one copy failed.
                if (this.reemplazaArchivos())
                {
                    DialogResult result = MessageBox.Show(ActualizadorSRM.Resources.StringResources.sDescargaFin);
                    this.imgAppAndroidAdvertencia.Visible = false;
                    this.pBarActualizacion.Value = 100;
                    this.btnCancelar.Text = ActualizadorSRM.Resources.StringResources.sSalir;
                    this.btnCancelar.Enabled = true;
                    this.btnCancelar.Image = ActualizadorSRM.Properties.Resources.aceptar;
                    this.btnActualizar.Visible = false;
                    lblMensajeDescargando.Text = ActualizadorSRM.Resources.StringResources.sProcesoComp;
                    // Cleanup must run before the delivery backup below, because it deletes
                    // <temp>ServiceSRAPP.dll and its config. In the other order, the fresh
                    // delivery backup would be removed.
                    LimpiarArchivosDescargados();
                    this.procesando = false;
                    // The delivery step is chained only when it is flagged and its backup
                    // succeeds.
                    if (actualizarDelivery && CopiaSeguridad("", directoriotemporal, 3))
                    {
                        this.lblSpeed.Visible = true;
                        this.lblDescargado.Visible = true;
                        this.btnActualizar.Enabled = false;
                        lblMensajeDescargando.Text = ActualizadorSRM.Resources.StringResources.sDescargando;
                        DescargaActualizacion(urlUpdateDelivery, directorioDescargaLibrerias, 4);
                    }
                }
                else
                {
                    // If the copy into the app folder fails, the app backup from <temp>\info is
                    // restored after the user presses OK.
                    DialogResult resultado = MessageBox.Show(ActualizadorSRM.Resources.StringResources.sErrorActualizar);
                    if (resultado == DialogResult.OK)
                    {
                        RevertirCambios(2);
                    }
                }
            }
        }

        private void CompletadoDelivery(object sender, AsyncCompletedEventArgs e)
        {
            this.sw.Reset();
            this.lblDescargado.Visible = false;
            this.lblSpeed.Visible = false;
            if (e.Cancelled || e.Error != null)
            {
                this.btnActualizar.Enabled = true;
                this.procesando = false;
                RevertirCambios(3);
                MessageBox.Show(e.Cancelled ? ActualizadorSRM.Resources.StringResources.sProcesoCancelado : ActualizadorSRM.Resources.StringResources.sNoConexion);
            }
            else
            {
                lblMensajeDescargando.Text = ActualizadorSRM.Resources.StringResources.sInstalandoActualizacion;
                //desactivar boton cancelar para evitar problemas con el descompresor.
                this.btnCancelar.Enabled = false;
                // Passes this handler's name and the startup path to Logs.GuardaLog before
                // extracting.
                Logs l = new Logs();
                l.GuardaLog("CompletadoDelivery", Application.StartupPath);
                // The delivery archive extracts into the installation folder, the same place
                // backup type 3 copies ServiceSRAPP.dll from.
                Descomprimir delivery = new Descomprimir(directorioDescargaLibrerias, Application.StartupPath);
                bool bdelivery = delivery.DescomprimirZip();
                // The delivery archive is extracted before FinalizaActualizacion runs, because
                // that method's cleanup deletes every downloaded zip, including this one.
                if (actualizaTodo)
                {
                    FinalizaActualizacion();
                }
                
                // Only the delivery extraction result decides this branch, so the completed state
                // is set even if FinalizaActualizacion reverted the services.
                if (bdelivery)
                {
                    this.imgLibDeliveryAdvertencia.Visible = false;
                    this.pBarActualizacion.Value = 100;
                    this.btnCancelar.Text = ActualizadorSRM.Resources.StringResources.sSalir;
                    this.btnCancelar.Enabled = true;
                    this.btnCancelar.Image = ActualizadorSRM.Properties.Resources.aceptar;
                    this.btnActualizar.Visible = false;
                    lblMensajeDescargando.Text = ActualizadorSRM.Resources.StringResources.sProcesoComp;
                    LimpiarArchivosDescargados();
                    this.procesando = false;
                }
                else
                {
                    RevertirCambios(3);
                    this.procesando = false;
                }
            }
        }

        /// <summary>
        /// Overwrites info.txt and up.dll in directorioInfoAPP with &lt;temp&gt;info_srm.txt and
        /// the downloaded &lt;temp&gt;upsrm.dll. Any exception, such as a missing source file,
        /// gives false.
        /// </summary>
        private bool reemplazaArchivos()
        {
            try
            {
                //rempazar data
                File.Copy(directorioinfo, Path.Combine(directorioInfoAPP, "info.txt"), true);
                //remplazar libreria
                File.Copy(directorioDescargaAPP, Path.Combine(directorioInfoAPP, "up.dll"), true);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Copies the two delivery files from temp into the installation folder, the same copies as
        /// RevertirCambios(3), and returns false on any exception.
        /// </summary>
        private bool reemplazaLibreriasDelivery()
        {
            try
            {
                File.Copy(Path.Combine(directoriotemporal, "ServiceSRAPP.dll"), Path.Combine(directorioInstalacion, "ServiceSRAPP.dll"), true);
                File.Copy(Path.Combine(directoriotemporal, "ServiceSRAPP.dll.config"), Path.Combine(directorioInstalacion, "ServiceSRAPP.dll.config"), true);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Metodo para revertir los cambios de la actualizacion.
        /// Si tipo = 1 se remplazan los archivos anteriores que se distribuyeron antes de incurrir en la actualizacion.
        /// </summary>
        /// <param name="tipo"></param>
        private void RevertirCambios(int tipo)
        {
            // Copies the backup back over the installed files. Files that the update added and
            // that are not in the backup stay in place. This branch has no try, so a missing
            // backup throws out to the calling handler.
            if (tipo == 1)
            {
                File.Copy(Path.Combine(directoriotemporal, "softrestpocketandroid.exe"), Path.Combine(directorioInstalacion, "softrestpocketandroid.exe"), true);
                foreach (var directorio in Directory.GetDirectories(Path.Combine(directoriotemporal, "ComanderoMovil"), "*", SearchOption.AllDirectories))
                {
                    // This is the reverse of the CopiaSeguridad mapping: <temp>\ComanderoMovil\bin
                    // becomes <directorioServicios>\bin.
                    Directory.CreateDirectory(directorio.Replace(Path.Combine(directoriotemporal, "ComanderoMovil"), directorioServicios));
                }
                foreach (string sourcefile in Directory.GetFiles(Path.Combine(directoriotemporal, "ComanderoMovil"), "*.*", SearchOption.AllDirectories))
                {
                    File.Copy(sourcefile, sourcefile.Replace(Path.Combine(directoriotemporal, "ComanderoMovil"), directorioServicios), true);
                }
            }
            else if (tipo == 2)
            {
                // Copy failures while restoring the app files are caught and ignored.
                try
                {
                    //remplazar info
                    File.Copy(Path.Combine(directoriotemporal, "info", "info.txt"), Path.Combine(directorioInfoAPP, "info.txt"), true);
                    //remplazar libreria
                    File.Copy(Path.Combine(directoriotemporal, "info", "up.dll"), Path.Combine(directorioInfoAPP, "up.dll"), true);
                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                }
            }
            else if (tipo == 3)
            {
                try
                {
                    File.Copy(Path.Combine(directoriotemporal, "ServiceSRAPP.dll"), Path.Combine(directorioInstalacion, "ServiceSRAPP.dll"), true);
                    File.Copy(Path.Combine(directoriotemporal, "ServiceSRAPP.dll.config"), Path.Combine(directorioInstalacion, "ServiceSRAPP.dll.config"), true);
                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                }            
            }
            // Cleanup also deletes the backups, so a second revert finds nothing to restore.
            pBarActualizacion.Value = 0;
            lblMensajeDescargando.Text = ActualizadorSRM.Resources.StringResources.sCancelandoProceso;
            LimpiarArchivosDescargados();
            lblMensajeDescargando.Text = "";
        }

        /// <summary>
        /// Metodo para limpiar los archivos temporales que se descargan de la url. Eliminar despues de descomprimir.
        /// </summary>
        private void LimpiarArchivosDescargados()
        {
            // Each file is deleted only if it exists, so cleanup can run after any step. It does
            // not touch <temp>\info, <temp>upsrm.dll or logCambios.txt.
            if (File.Exists(directorioNuevaVer))
            {
                File.Delete(directorioNuevaVer);
            }
            if (File.Exists(directorioDescargaServicios))
            {
                File.Delete(directorioDescargaServicios);
            }
            if (File.Exists(directorioDescargaEnlace))
            {
                File.Delete(directorioDescargaEnlace);
            }
            if (File.Exists(directorioDescargaLibrerias))
            {
                File.Delete(directorioDescargaLibrerias);
            }

            // Deletes the services backup folder recursively, including its subfolders.
            if (Directory.Exists(Path.Combine(directoriotemporal, "ComanderoMovil")))
            {
                Directory.Delete(Path.Combine(directoriotemporal, "ComanderoMovil"), true);
            }
            // Removes the backup of the link executable made by CopiaSeguridad type 1.
            if (File.Exists(Path.Combine(directoriotemporal, "softrestpocketandroid.exe")))
            {
                File.Delete(Path.Combine(directoriotemporal, "softrestpocketandroid.exe"));
            }
            // Removes the delivery backup; a later RevertirCambios(3) has nothing to copy back
            // after this.
            if (File.Exists(Path.Combine(directoriotemporal, "ServiceSRAPP.dll")))
            {
                File.Delete(Path.Combine(directoriotemporal, "ServiceSRAPP.dll"));
            }
            
            if (File.Exists(Path.Combine(directoriotemporal, "ServiceSRAPP.dll.config")))
            {
                File.Delete(Path.Combine(directoriotemporal, "ServiceSRAPP.dll.config"));
            }
            // Removes the temp data file that reemplazaArchivos copies into the app folder.
            if (File.Exists(directorioinfo))
            {
                File.Delete(directorioinfo);
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
			
        }
    }
}
