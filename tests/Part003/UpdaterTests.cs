// 003 ActualizadorSRM, the updater window, under Mono on an X display (Xvfb when DISPLAY is unset).
// The splash (Inicio) asks 006 for its version (/Servicio/Version2, served by Srcm006Host) and the
// update-server stand-in (stubs/UpdateServer) for the offered ones; the wizard (Principal) downloads,
// backs up and installs. Each run gets its own install folder as Application.StartupPath, and its own
// AppDomain read from the updater's exe.config, so the forms' static paths and settings are its own.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Ionic.Zip;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Every class in the "Srcm006" collection shares one Srcm006Host, which supplies site.Port and
    /// site.Db, and xUnit runs the collection's tests one after another.
    /// </summary>
    [Collection("Srcm006")]
    public class UpdaterTests : IDisposable
    {
        readonly Srcm006Host site;
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder tree, which
        /// Dispose removes.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "t003_" + Guid.NewGuid().ToString("N"));
        readonly string inst, iis, served;
        readonly UpdateServer.FileServer server;

        public UpdaterTests(Srcm006Host site)
        {
            this.site = site;
            inst = Directory.CreateDirectory(Path.Combine(root, "inst")).FullName;
            // Creates www/ComanderoMovil/info and keeps its parent. That makes iis the
            // ComanderoMovil folder, with info as its subfolder.
            iis = Directory.CreateDirectory(Path.Combine(root, "www", "ComanderoMovil", "info")).Parent.FullName;
            served = Directory.CreateDirectory(Path.Combine(root, "served")).FullName;
            // The file server publishes whatever sits in served on a free port. A file written by
            // Serve or ServeZip under a name is fetched at Url(name).
            int port = SqlServerFixture.FreePort();
            server = new UpdateServer.FileServer(served, port);
            // Seeds the installed state: link "enlace 1", delivery "delivery 1" with config
            // version 1.0.0, services "servicios 9.5.0", and app "app 2.0.3" with info.txt at
            // 2.0.3. The asserts compare file texts with these values to tell replaced files from
            // kept or restored ones.
            File.WriteAllText(Path.Combine(inst, "softrestpocketandroid.exe"), "enlace 1");
            File.WriteAllText(Path.Combine(inst, "ServiceSRAPP.dll"), "delivery 1");
            File.WriteAllText(Path.Combine(inst, "ServiceSRAPP.dll.config"), DeliveryConfig("1.0.0"));
            File.WriteAllText(Path.Combine(iis, "Web.config"), "servicios 9.5.0");
            File.WriteAllText(Path.Combine(iis, "info", "up.dll"), "app 2.0.3");
            File.WriteAllText(Path.Combine(iis, "info", "info.txt"), "{\"VersionApp\":\"2.0.3\"}");
        }

        public void Dispose()
        {
            server.Dispose();
            // An IOException while deleting is ignored, which leaves the folder in the temp
            // directory.
            try { Directory.Delete(root, true); } catch (IOException) { }
        }

        string Url(string name) => server.BaseUrl + name;

        void Serve(string name, string text) => File.WriteAllText(Path.Combine(served, name), text);

        /// <summary>
        /// Builds an appSettings file that holds only VersionDllDownload. It serves both as the
        /// installed ServiceSRAPP.dll.config and as the config inside an offered delivery zip.
        /// </summary>
        static string DeliveryConfig(string version) => $"<configuration><appSettings><add key=\"VersionDllDownload\" value=\"{version}\" /></appSettings></configuration>";

        /// <summary>A zip of entries given as name, text, name, text...</summary>
        void ServeZip(string name, params string[] entries)
        {
            using (var zip = new ZipFile())
            {
                // Entries are taken in pairs. For example, ServeZip("a.zip", "x", "1", "y", "2")
                // saves entry x with text "1" and entry y with text "2".
                for (int i = 0; i < entries.Length; i += 2)
                    zip.AddEntry(entries[i], entries[i + 1]);
                zip.Save(Path.Combine(served, name));
            }
        }

        /// <summary>The install folder's Parameters.xml and the updater's settings, as a user's machine holds them.</summary>
        string Install(string ini)
        {
            // Parameters.xml gives the services folder, the port 006 is reached on, and the INI
            // path. The config written next points the updater's download keys at this test's file
            // server.
            File.WriteAllText(Path.Combine(inst, "Parameters.xml"),
                $"<Parameters><AppSettings IISDirectory=\"{iis}\" Port=\"{site.Port}\" Ini=\"{ini}\" /></Parameters>");
            string config = Path.Combine(inst, "ActualizadorSRM.exe.config");
            File.WriteAllText(config, $@"<configuration><appSettings>
  <add key=""Rutaini"" value=""{ini}"" />
  <add key=""urlDescargaNational"" value=""{Url("versiones.txt")}"" />
  <add key=""urlDescargainfo"" value=""{Url("info.txt")}"" />
  <add key=""urlUpdateAPP"" value=""{Url("up.dll")}"" />
  <add key=""UpdaterVersion"" value=""1.0.0"" />
</appSettings></configuration>");
            // The returned path becomes the ConfigurationFile of the AppDomain that Run creates.
            return config;
        }

        /// <summary>
        /// "__Internal" resolves the function inside the running Mono process. Run calls it to
        /// replace the arguments the runtime reports for the program.
        /// </summary>
        [DllImport("__Internal")]
        static extern int mono_runtime_set_main_args(int argc, string[] argv);

        /// <summary>Runs the driver in a fresh AppDomain configured by the updater's config, with the
        /// program's path (hence Application.StartupPath) inside the install folder.</summary>
        Dictionary<string, string> Run(string config, Func<UpdaterDriver, Dictionary<string, string>> job)
        {
            XInvoiceTests.EnsureDisplay();
            // The real arguments and UI culture are saved so the finally block can put them back
            // for later tests.
            string[] args = Environment.GetCommandLineArgs();
            var culture = Thread.CurrentThread.CurrentUICulture;
            // The new domain loads assemblies from the test's own base directory but reads the
            // updater's config. Its static fields start fresh, separate from earlier runs.
            var domain = AppDomain.CreateDomain("t003", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            // Sets argv[0] to an executable path inside the install folder. Nothing is written to
            // that path.
            mono_runtime_set_main_args(1, new[] { Path.Combine(inst, "ActualizadorSRM.exe") });
            try
            {
                // UpdaterDriver derives from MarshalByRefObject, so this returns a proxy and each
                // call runs inside the new domain. The string dictionary it returns comes back
                // across the boundary by value.
                return job((UpdaterDriver)domain.CreateInstanceAndUnwrap(typeof(UpdaterDriver).Assembly.FullName, typeof(UpdaterDriver).FullName));
            }
            finally
            {
                // The arguments are restored before the domain is unloaded, whether the job
                // returned or threw.
                mono_runtime_set_main_args(args.Length, args);
                AppDomain.Unload(domain);
                // The windows choose their language on this thread.
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        /// <summary>The restaurant database (English by default) and its INI; the offered versions and their change log.</summary>
        string Offer(string services, string app, string delivery)
        {
            using (var con = new SqlConnection(site.Db.ConnectionString("t003")))
            {
                con.Open();
                // The IF NOT EXISTS guards let several tests call Offer on the same database
                // without duplicate rows. Multi-language is enabled with English as the default,
                // which the English texts asserted after Offer rely on.
                new SqlCommand("IF NOT EXISTS (SELECT 1 FROM parametros) INSERT INTO parametros (multiidiomahabilitado) VALUES (1); " +
                    "IF NOT EXISTS (SELECT 1 FROM idiomas) INSERT INTO idiomas (ididioma, descripcion, idiomadefault) VALUES (2, 'English', 1)", con).ExecuteNonQuery();
            }
            // The JSON names the services version, three package URLs, the change-log URL and the
            // delivery version. Every URL points at files in served.
            Serve("versiones.txt", $"{{\"versionService\":\"{services}\",\"downloadURL1\":\"{Url("ComanderoMovil.zip")}\",\"downloadURL2\":\"{Url("EnlaceAndroid.zip")}\"," +
                $"\"downloadURL5\":\"{Url("ServiceSRAPP.zip")}\",\"urlACCESS2\":\"{Url("cambios.txt")}\",\"VersionDllDownload\":\"{delivery}\"}}");
            Serve("info.txt", "{\"VersionApp\":\"" + app + "\"}");
            Serve("cambios.txt", "9.6.0: nuevos reportes");
            // The INI points at the fixture's SQL Server as "host,port" with database t003. Tests
            // that pass a bare INI name instead of this path get the Spanish texts seen in their
            // assertions.
            return CadenaTests.WriteIni("127.0.0.1," + site.Db.Port, "t003");
        }

        [Fact]
        public void Checks_the_versions_at_start_and_shows_the_wizard_in_the_database_language()
        {
            // An older app than the installed one (2.0.3) is no update.
            string ini = Offer("9.6.0", "1.9.0", "1.0.0");

            // Start(false) only reads the wizard. The wizard opens because services 9.6.0 is newer
            // than the 9.5.0 installed.
            var ui = Run(Install(ini), d => d.Start(false));

            // An empty messages value means no message box appeared during the run.
            Assert.Equal("", ui["messages"]);
            Assert.Equal("True", ui["Principal"]);
            Assert.Equal("SRM Updater", ui["lblTituloPrincipal"]);
            Assert.Equal("9.5.0", ui["txtVersionActual"]);
            Assert.Equal("9.6.0", ui["txtNuevaVersion"]);
            Assert.Equal("9.6.0: nuevos reportes", ui["txtLogCambios"]);
            Assert.Equal("2.0.3", ui["txtActualApp"]);
            // The offered app, 1.9.0, is older, so the latest-app box shows the installed 2.0.3.
            Assert.Equal("2.0.3", ui["txtUltimaApp"]);
            Assert.Equal("1.0.0", ui["txtVersionNuevaDelivery"]);
        }

        [Fact]
        public void Says_the_system_is_up_to_date_when_nothing_newer_is_offered()
        {
            // 006 answers 9.5.0; the installed app is 2.0.3, the delivery libraries 1.0.0. Versions are
            // compared part by part, a missing part counting as 0: 9.4.12 is older, 1.0 the same.
            var ui = Run(Install(Offer("9.4.12", "2.0.3", "1.0")), d => d.Start(false));

            // "False" means the driver stopped on the splash's up-to-date label and read the
            // splash instead of a wizard.
            Assert.Equal("False", ui["Principal"]);
            Assert.Equal("The system is up to date.", ui["lblnoseencontraron"]);
            Assert.Equal("Exit", ui["lnkCancelar"]);
        }

        [Fact]
        public void Updates_the_services_link_and_delivery()
        {
            // The services zip carries a ComanderoMovil/ prefix while the other two are flat. The
            // asserts expect Web.config inside iis, which is itself the ComanderoMovil folder, and
            // the flat files in the install folder.
            ServeZip("ComanderoMovil.zip", "ComanderoMovil/Web.config", "servicios 9.6.0");
            ServeZip("EnlaceAndroid.zip", "softrestpocketandroid.exe", "enlace 2");
            ServeZip("ServiceSRAPP.zip", "ServiceSRAPP.dll", "delivery 2");
            // The box that offers the services' page is accepted (the page opens through xdg-open here).
            string fin = "La instalación ha finalizado. Se abrirá la página de configuración de los servicios.";
            // The fifteen values go to Principal's constructor by position: the delivery, services
            // and app versions, the package URLs, the iis folder and 006's base URL, with flags
            // between them. The other direct tests reuse this layout.
            var ui = Run(Install("SoftRestaurant.ini"), d => d.Update(new object[] { "1.0.0", "1.1.0", true, Url("ServiceSRAPP.zip"), "9.5.0", "9.6.0",
                Url("EnlaceAndroid.zip"), Url("ComanderoMovil.zip"), iis, "http://localhost:" + site.Port, "2.0.3", "2.0.3", true, false, 1 }));

            // Only the final box is recorded, and its text is Spanish because this bare INI name
            // does not reach the database.
            Assert.Equal(fin, ui["messages"]);
            Assert.Equal("Proceso completado.", ui["lblMensajeDescargando"]);
            Assert.Equal("servicios 9.6.0", File.ReadAllText(Path.Combine(iis, "Web.config")));
            Assert.Equal("enlace 2", File.ReadAllText(Path.Combine(inst, "softrestpocketandroid.exe")));
            Assert.Equal("delivery 2", File.ReadAllText(Path.Combine(inst, "ServiceSRAPP.dll")));
            // The downloaded archive is expected to be gone from the install folder once the
            // update finishes.
            Assert.False(File.Exists(Path.Combine(inst, "ComanderoMovil.zip")));
        }

        [Fact]
        public void A_package_missing_on_the_server_undoes_the_update_and_says_so()
        {
            // The server answers 404 for the link package: nothing is installed, as after a cancel.
            ServeZip("ComanderoMovil.zip", "ComanderoMovil/Web.config", "servicios 9.6.0");
            // EnlaceAndroid.zip is never served, so its download fails with a 404 even though the
            // other two packages exist.
            ServeZip("ServiceSRAPP.zip", "ServiceSRAPP.dll", "delivery 2");
            var ui = Run(Install("SoftRestaurant.ini"), d => d.Update(new object[] { "1.0.0", "1.1.0", true, Url("ServiceSRAPP.zip"), "9.5.0", "9.6.0",
                Url("EnlaceAndroid.zip"), Url("ComanderoMovil.zip"), iis, "http://localhost:" + site.Port, "2.0.3", "2.0.3", true, false, 1 }));

            Assert.Equal("No hay conexión con el servidor de actualizaciones.", ui["messages"]);
            // An empty status is the other end condition Actualizar waits for. Together with the
            // three original files it shows the update was rolled back.
            Assert.Equal("", ui["lblMensajeDescargando"]);
            Assert.Equal("servicios 9.5.0", File.ReadAllText(Path.Combine(iis, "Web.config")));
            Assert.Equal("enlace 1", File.ReadAllText(Path.Combine(inst, "softrestpocketandroid.exe")));
            Assert.Equal("delivery 1", File.ReadAllText(Path.Combine(inst, "ServiceSRAPP.dll")));

            // The same for the app package (up.dll is not served).
            ui = Run(Install("SoftRestaurant.ini"), d => d.Update(new object[] { "1.0.0", "1.0.0", false, Url("ServiceSRAPP.zip"), "9.5.0", "9.5.0",
                Url("EnlaceAndroid.zip"), Url("ComanderoMovil.zip"), iis, "http://localhost:" + site.Port, "2.0.3", "2.1.0", false, true, 1 }));

            Assert.Equal("No hay conexión con el servidor de actualizaciones.", ui["messages"]);
            Assert.Equal("app 2.0.3", File.ReadAllText(Path.Combine(iis, "info", "up.dll")));
        }

        [Fact]
        public void Updates_the_app_package_and_delivery_from_the_wizard()
        {
            // 006 answers 9.5.0: the app and the delivery libraries are newer; the delivery zip brings its config.
            string ini = Offer("9.5.0", "2.1.0", "1.1.0");
            // The delivery zip also carries a config at 1.1.0. After installing it, the next start
            // finds the offered 1.1.0 already installed.
            Serve("up.dll", "app 2.1.0");
            ServeZip("ServiceSRAPP.zip", "ServiceSRAPP.dll", "delivery 2", "ServiceSRAPP.dll.config", DeliveryConfig("1.1.0"));

            var ui = Run(Install(ini), d => d.Start(true));
            // The second run uses the same install folder and files the first run changed, so it
            // sees the state after the update.
            var again = Run(Install(ini), d => d.Start(false));

            Assert.Equal("The download finished successfully.", ui["messages"]);
            Assert.Equal("Process completed.", ui["lblMensajeDescargando"]);
            Assert.Equal("{\"VersionApp\":\"2.1.0\"}", File.ReadAllText(Path.Combine(iis, "info", "info.txt")));
            Assert.Equal("app 2.1.0", File.ReadAllText(Path.Combine(iis, "info", "up.dll")));
            Assert.Equal("delivery 2", File.ReadAllText(Path.Combine(inst, "ServiceSRAPP.dll")));
            // The next start finds everything installed.
            Assert.Equal("False", again["Principal"]);
        }

        [Fact]
        public void Cancelling_the_app_download_keeps_the_installed_package()
        {
            // Large enough to be still downloading when Cancelar is pressed.
            File.WriteAllBytes(Path.Combine(served, "up.dll"), new byte[200 << 20]);

            var ui = Run(Install("SoftRestaurant.ini"), d => d.Cancel(new object[] { "1.0.0", "1.0.0", false, Url("ServiceSRAPP.zip"), "9.5.0", "9.5.0",
                Url("EnlaceAndroid.zip"), Url("ComanderoMovil.zip"), iis, "http://localhost:" + site.Port, "2.0.3", "2.1.0", false, true, 1 }));

            // The messages are joined with "|": first the question, answered Yes by the timer,
            // then the notice that the process was cancelled.
            Assert.Equal("¿Desea cancelar la actualización? Se revertirán los cambios.|El proceso ha sido cancelado.", ui["messages"]);
            Assert.Equal("{\"VersionApp\":\"2.0.3\"}", File.ReadAllText(Path.Combine(iis, "info", "info.txt")));
            Assert.Equal("app 2.0.3", File.ReadAllText(Path.Combine(iis, "info", "up.dll")));
        }
    }

    /// <summary>Drives the updater's forms inside the test's AppDomain: pumps the window messages,
    /// answers each message box (Yes to a question, else OK) and reads the controls back.</summary>
    public class UpdaterDriver : MarshalByRefObject
    {
        /// <summary>
        /// Every box the timer answers is recorded here in order. Each Run creates a new driver, so
        /// the list starts empty.
        /// </summary>
        readonly List<string> messages = new List<string>();
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread whenever messages are pumped. That includes
        /// a modal box's own loop, so it can answer a box that is blocking the form's code.
        /// </summary>
        readonly System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 20 };

        public UpdaterDriver()
        {
            answer.Tick += (s, e) =>
            {
                // Boxes are found by Mono's type name and read through private fields. ToList
                // takes a snapshot because setting DialogResult closes the box and changes
                // OpenForms.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    messages.Add((string)Field(box, "msgbox_text"));
                    box.DialogResult = (MessageBoxButtons)Field(box, "msgbox_buttons") == MessageBoxButtons.YesNo ? DialogResult.Yes : DialogResult.OK;
                }
            };
            answer.Start();
        }

        /// <summary>
        /// GetField returns null for a missing field, so a renamed private field ends in a
        /// NullReferenceException.
        /// </summary>
        static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        static Form Open(string name) => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == name);

        static void Pump(Func<bool> done)
        {
            // The wait is capped at 60 seconds and returns quietly on timeout. The asserts then
            // report whatever state was reached.
            for (var until = DateTime.Now.AddSeconds(60); !done() && DateTime.Now < until; Thread.Sleep(20))
                Application.DoEvents();
        }

        Dictionary<string, string> Read(Form form, params string[] controls)
        {
            // Single throws unless exactly one control with that name exists anywhere in the
            // form's tree.
            var ui = controls.ToDictionary(c => c, c => form.Controls.Find(c, true).Single().Text);
            ui["messages"] = string.Join("|", messages);
            return ui;
        }

        /// <summary>Starts the program's first window; when the wizard opens, reads it (after its update, if asked).</summary>
        public Dictionary<string, string> Start(bool update)
        {
            var inicio = new WindowsFormsApplication1.Inicio();
            inicio.Show();
            // Stops waiting once the wizard is open or the splash shows its up-to-date label.
            Pump(() => Open("Principal") != null || inicio.Controls.Find("lblnoseencontraron", true)[0].Visible);
            var principal = Open("Principal");
            if (principal != null && update)
                Actualizar(principal);
            // Without a wizard only the splash's two controls are read. Otherwise the wizard's
            // boxes and status label are read.
            var ui = Read(principal ?? inicio, principal == null ? new[] { "lblnoseencontraron", "lnkCancelar" }
                : new[] { "lblTituloPrincipal", "txtVersionActual", "txtNuevaVersion", "txtLogCambios", "txtActualApp", "txtUltimaApp", "txtVersionNuevaDelivery", "lblMensajeDescargando" });
            ui["Principal"] = (principal != null).ToString();
            principal?.Close();
            inicio.Close();
            return ui;
        }

        public Dictionary<string, string> Update(object[] args)
        {
            // Activator chooses the constructor whose parameters fit the runtime types of the
            // array's values.
            var principal = (Form)Activator.CreateInstance(typeof(WindowsFormsApplication1.Principal), args);
            principal.Show();
            // A single DoEvents lets the form's load and show handlers run before the button
            // handler is invoked.
            Application.DoEvents();
            Actualizar(principal);
            // A failed or cancelled app download ends the program (its windows are gone).
            var ui = Read(principal, principal.IsDisposed ? new string[0] : new[] { "lblMensajeDescargando" });
            principal.Close();
            return ui;
        }

        /// <summary>The wizard's Actualizar button, then Cancelar while it downloads.</summary>
        public Dictionary<string, string> Cancel(object[] args)
        {
            var principal = (Form)Activator.CreateInstance(typeof(WindowsFormsApplication1.Principal), args);
            principal.Show();
            Application.DoEvents();
            // Handlers are called directly with a null sender. Cancelar follows at once so the
            // large download is still in progress.
            principal.GetType().GetMethod("Actualizar_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(principal, new object[] { null, EventArgs.Empty });
            principal.GetType().GetMethod("Cancelar_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(principal, new object[] { null, EventArgs.Empty });
            // Returns when the question and the cancellation notice have both been answered, or
            // after 60 seconds.
            Pump(() => messages.Count == 2);
            return Read(principal);
        }

        /// <summary>The wizard's Actualizar button, then its downloads until the process completes or is undone.</summary>
        static void Actualizar(Form principal)
        {
            principal.GetType().GetMethod("Actualizar_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(principal, new object[] { null, EventArgs.Empty });
            var estado = principal.Controls.Find("lblMensajeDescargando", true)[0];
            // Done when the status equals the resource text for sProcesoComp, or is empty after an
            // undo.
            Pump(() => estado.Text == ActualizadorSRMText("sProcesoComp") || estado.Text == "");
        }

        /// <summary>
        /// Reads the internal StringResources property by reflection. The completion text then
        /// follows the thread's UI culture instead of one fixed language.
        /// </summary>
        static string ActualizadorSRMText(string name) =>
            (string)typeof(WindowsFormsApplication1.Principal).Assembly.GetType("ActualizadorSRM.Resources.StringResources")
                .GetProperty(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
    }
}
