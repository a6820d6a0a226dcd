// 006 WebServiceSRCM job "device licences": registration, control data, validity codes and the kiosk
// licence, with the licence server's stand-in refusing everything (the licence checks stay in force).
using System;
using System.Text;
using Srcm006Services;
using WebServiceSRCM.Security;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// IClassFixture gives one OutsideServices006 to every test in the class, and its Calls lists
    /// keep what the service sent out. xUnit builds a new class instance for each test and disposes
    /// it afterwards.
    /// </summary>
    [Collection("Srcm006")]
    public class LicenciaTests : IClassFixture<OutsideServices006>, IDisposable
    {
        readonly Srcm006Host site;
        readonly OutsideServices006 outside;
        /// <summary>
        /// Encrypts fields as the service reads them; the tests also build expected answer text
        /// with it, which works only if the same input always gives the same output.
        /// </summary>
        readonly ClassCript crip = new ClassCript();
        /// <summary>
        /// Set only when this test inserted the parametros3 row, so Dispose removes that row only
        /// then.
        /// </summary>
        bool addedParametros3;

        public LicenciaTests(Srcm006Host site, OutsideServices006 outside)
        {
            this.site = site;
            this.outside = outside;
            // Runs before every test and sets every licence row to type 3 and licence LIC-006, the
            // value that the control answers are checked against.
            site.Sql("UPDATE registro_licencias SET tipolicencia = 3, licencia = 'LIC-006'");
        }

        public void Dispose()
        {
            if (addedParametros3) site.Sql("DELETE FROM parametros3");
        }

        /// <summary>The device id as the handheld sends it: Base64 twice (ClassCript.Decripted(x, 2) reads it).</summary>
        static string Twice(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes(s))));

        /// <summary>
        /// Posts one registration with a fixed date and the device id, control number, password and
        /// name encoded the way the service reads them; the answer is the device's folio.
        /// </summary>
        string Register(string id, string vigencia) => OutsideServices006.Post(site, "/Servicio/Licencia/",
            "fecha", "2026-01-02 10:00:00", "id_dispositivo", Twice(id), "numerocontrol", crip.Cripted("NC-006"),
            "contraseniacontrol", crip.Cripted("CC-006"), "nombre_dispositivo", crip.Cripted("Tableta " + id), "sistema_registro", "1", "vigencia", vigencia);

        /// <summary>
        /// The table name is joined into the SQL text, so only literal names are passed in.
        /// </summary>
        int Count(string table) => Convert.ToInt32(OutsideServices006.Scalar(site, "SELECT COUNT(*) FROM " + table));

        [Fact]
        public void Licencia_RegistersADeviceOnce_AndControlDataCarriesItsFolio()
        {
            int before = Count("registro_dispositivos");
            string folio = Register("DEV8-L1", "");
            Assert.True(int.Parse(folio) > 0);
            // Registering the same device again returns the same folio and adds no row (next
            // assert).
            Assert.Equal(folio, Register("DEV8-L1", ""));
            Assert.Equal(before + 1, Count("registro_dispositivos"));
            Assert.True(Count("log_registro_dispositivos") > 0);

            string control = site.GetDecoded("/Servicio/Licencia/Control/DEV8-L1");
            Assert.Contains("\"foliodisp\":" + folio, control);
            Assert.Contains("\"licencia\":\"LIC-006\"", control);
            Assert.Contains("\"nombre\":\"" + crip.Cripted(Srcm006Host.Version) + "\"", control);
            Assert.Contains("\"foliodisp\":" + folio, site.GetDecoded("/Servicio/Licencia/ControlActualizado/DEV8-L1,1"));
            // For a device that is not registered, the control data carries the next free folio,
            // computed just before the call.
            int next = Convert.ToInt32(OutsideServices006.Scalar(site, "SELECT MAX(folio) + 1 FROM registro_dispositivos"));
            Assert.Contains("\"foliodisp\":" + next, site.GetDecoded("/Servicio/Licencia/Control/DEV8-UNKNOWN"));
            // A GET with no arguments on the registration route returns this error JSON.
            Assert.Equal("{\"Error\":true,\"Message\":\"Operación HTTP desconocida\"}", site.Get("/Servicio/Licencia/"));
        }

        [Fact]
        public void Vigencia_AnswersItsCodes_AndNoUnsignedValidityPasses()
        {
            Register("DEV8-V1", "");
            // V2 sends validity text that no one signed; V1 sends none.
            Register("DEV8-V2", "firmada por nadie");
            string serie = Twice("SERIE8");
            // The serial number is also encoded twice; the unknown device is answered "2", V1 "5"
            // and V2 "3".
            Assert.Equal("2", site.Get($"/Servicio/Vigencia/{Twice("DEV8-VX")},{serie},1"));
            Assert.Equal("5", site.Get($"/Servicio/Vigencia/{Twice("DEV8-V1")},{serie},1"));
            Assert.Equal("3", site.Get($"/Servicio/Vigencia/{Twice("DEV8-V2")},{serie},1"));
        }

        [Fact]
        public void ControlKiosco_GetsNoLicenceUnlessTheStoreHasOne_AndTheLicenceServerRefusesIt()
        {
            // A new company id lets this test pick out its own calls in outside.Store.Calls.
            var company = Guid.NewGuid();
            // EnsureRow reports whether it had to insert the row; Dispose uses that flag.
            addedParametros3 = OutsideServices006.EnsureRow(site, "parametros3");
            site.Sql("UPDATE parametros3 SET companyid = @c, workspace_user = ''", "@c", company.ToString());
            string[] kiosk = { "id_dispositivo", "DEV8-K1", "uuid", "uuid-8", "direccionmac", "00:11:22:33:44:88", "modelo", "K8", "marca", "Kiosco", "versionandroid", "9" };

            // The kiosk answer is Base64 JSON and is decoded before the checks.
            string unpaid = Encoding.UTF8.GetString(Convert.FromBase64String(OutsideServices006.Post(site, "/Servicio/Licencia/ControlKiosco/", kiosk)));
            Assert.Contains("\"LicenseId\":null", unpaid);
            Assert.Contains("\"licencia\":\"LIC-006\"", unpaid);
            // With no licence in the store, the store is asked about this company, but the licence
            // server is never asked to register the device.
            Assert.Contains(outside.Store.Calls, c => c.Contains(company.ToString()));
            Assert.DoesNotContain(outside.Licence.Calls, c => c.EndsWith("registrar_dispositivo"));

            // Only code among the tests puts a bought licence in the store; the licence server still refuses to register it.
            outside.Store.Licences.Add(new StoreLicence { CompanyId = company });
            OutsideServices006.Post(site, "/Servicio/Licencia/ControlKiosco/", kiosk);
            Assert.Contains(outside.Licence.Calls, c => c.EndsWith("consultar_dispositivos"));
            Assert.Contains(outside.Licence.Calls, c => c.EndsWith("registrar_dispositivo"));
            // Even though registration was asked for, no row reaches DeviceLicenseStore.
            Assert.Equal(0, Count("DeviceLicenseStore"));
        }
    }
}
