// 006 WebServiceSRCM jobs 28-30 (ApiRescard): the loyalty-card settings, a card lookup and a payment with the
// card's balance, through the routes; the Restcard server is the stand-in in stubs/Restcard, its cards in database t006rc.
using System;
using Xunit;

namespace Enterprise.Tests
{
    [Collection("Srcm006")]
    public class RestcardTests
    {
        readonly Srcm006Host site;

        public RestcardTests(Srcm006Host site)
        {
            this.site = site;
        }

        [Fact]
        public void Restcard_SettingsCardLookupAndPayment()
        {
            // A SQL Server "host,port" address: the card database t006rc is on the same test
            // server as t006.
            string servidor = "127.0.0.1," + site.Db.Port;
            // If configuracion is empty, a default row is added so that the UPDATE has a row to
            // set; the finally block deletes it again only in that case.
            bool added = OutsideServices006.EnsureRow(site, "configuracion");
            try
            {
                site.Sql("UPDATE configuracion SET tipopuntoselectronicos = 2, ipmonedero = @ip, bdmonedero = 't006rc', contrasenamonedero = 'sa', usuariomonedero = 'sa', clavemonederocliente = 'CL9', idsucursalmonedero = 'SUC9'", "@ip", servidor);
                site.Sql("INSERT INTO formasdepago (idformadepago, descripcion, tipo, subtipo, visible) VALUES ('FP9RC', 'Restcard', 4, 4, 1)");
                site.Sql("INSERT INTO app_settings (app_id, field, field_value) VALUES (1, 'use_Restcard_kiosko', 'TRUE')");
                Assert.Contains($"\"tipopuntoselectronicos\":2,\"ipmonedero\":\"{servidor}\",\"bdmonedero\":\"t006rc\",\"contrasenabdmonedero\":\"sa\",\"usuariomonedero\":\"sa\",\"clavemonederocliente\":\"CL9\",\"UseRestcard\":true,\"payment\":\"FP9RC\",\"branch_office\":\"SUC9\"",
                    site.GetDecoded("/Servicio/RC/getRestcard/"));
            }
            finally
            {
                if (added) site.Sql("DELETE FROM configuracion");
            }

            var lista = Guid.NewGuid();
            // The card's classification ORO9 is mapped to a price list, which the lookup returns
            // as FKPriceList.
            site.Sql("INSERT INTO tipoclientesPriceList VALUES (@l, 'ORO9')", "@l", lista);
            // The card row goes straight into t006rc, with a balance of 250.5, the holder's three
            // names and the pin 4321.
            using (var con = new System.Data.SqlClient.SqlConnection(site.Db.ConnectionString("t006rc")))
            using (var cmd = new System.Data.SqlClient.SqlCommand("INSERT INTO restcard_tarjetas VALUES ('CL9', 'T9RC', 1, 'Activa', 250.5, 10, 'ORO9', 'Ana', 'Lopez', 'Diaz', '4321')", con))
            {
                con.Open();
                cmd.ExecuteNonQuery();
            }
            // Server, database, user and password joined with commas. The server itself holds a
            // comma, so the route sees five parts before the card and the customer key.
            string conexion = $"{servidor},t006rc,sa,sa";
            // Titular joins the three names with spaces.
            Assert.Equal($"[{{\"Numerotarjeta\":\"T9RC\",\"Estado\":1,\"monedero\":250.5,\"mensaje\":\"Activa\",\"conexion\":true,\"existetarjeta\":true,\"Titular\":\"Ana Lopez Diaz\",\"Clasificacion\":\"ORO9\",\"FKPriceList\":\"{lista}\",\"Pin\":\"4321\"}}]",
                site.GetDecoded($"/Servicio/RC/Existetarjeta/{conexion},T9RC,CL9"));
            Assert.Contains("\"conexion\":true,\"existetarjeta\":false", site.GetDecoded($"/Servicio/RC/Existetarjeta/{conexion},T9NONE,CL9"));
            // Port 1 has no server, so the answer reports conexion false.
            Assert.Contains("\"conexion\":false,\"existetarjeta\":false", site.GetDecoded("/Servicio/RC/Existetarjeta/127.0.0.1,1,t006rc,sa,sa,T9RC,CL9"));

            string pago = $"/Servicio/RC/pagar/{conexion},T9RC,CL9,suc9,200.5,0,V,VS,0,1,P,TITULAR,0";
            Assert.Equal("true", site.Get(pago));
            Assert.Contains("\"monedero\":50,", site.GetDecoded($"/Servicio/RC/Existetarjeta/{conexion},T9RC,CL9"));
            Assert.Equal("false", site.Get(pago));
        }
    }
}
