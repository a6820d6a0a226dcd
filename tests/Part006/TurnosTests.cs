// 006 WebServiceSRCM, the waiter's shift (ApiL): open it, ask its state, close it (the shift's paid
// and cancelled checks go to the history tables), the link's state through 002 and the table map.
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The class shares the collection's one site and database with the others; shift 701 and the
    /// M7T/ME7T keys belong to this test alone.
    /// </summary>
    [Collection("Srcm006")]
    public class TurnosTests : Accounts006
    {
        public TurnosTests(Srcm006Host site) : base(site) { }

        /// <summary>
        /// Returns the query's single value as a number, with optional name/value parameters.
        /// </summary>
        long Count(string sql, params object[] nameValues) => Accounts006.Scalar(site, sql, nameValues);

        [Fact]
        public void WaiterShift_OpensReportsItsStateAndClosesIntoTheHistory()
        {
            site.Sql("INSERT INTO meseros (idmesero, nombre, tipo, turnoabierto) VALUES ('M7T', 'Mesero turno', 1, 0)");
            site.Sql("INSERT INTO estaciones (idestacion, idempresa, estacionpocket) VALUES ('T7T', 'E7T', 0)");

            Assert.Equal("2", Accounts006.Post(site, "/Servicio/Cuentas/VerificaEstadoTurno/", "idmesero", "M7T"));
            // Opening with a fund of 500 creates shift 701 with no close time, raises
            // parametros.ultimoturno to 701 and marks the waiter's shift as open.
            Assert.Equal("1", Accounts006.Post(site, "/Servicio/Cuentas/AbrirTurnoxMesero/", "idmesero", "M7T", "monto", "500", "estacion", "T7T"));
            Assert.Equal(1, Count("SELECT COUNT(*) FROM turnos WHERE idturno = 701 AND idmesero = 'M7T' AND fondo = 500 AND idempresa = 'E7T' AND cierre IS NULL"));
            Assert.Equal(701, Count("SELECT MAX(ultimoturno) FROM parametros"));
            Assert.Equal(1, Count("SELECT turnoabierto FROM meseros WHERE idmesero = 'M7T'"));
            Assert.Equal("1", Accounts006.Post(site, "/Servicio/Cuentas/VerificaEstadoTurno/", "idmesero", "M7T"));

            // One paid check with a detail line, a payment, a production row and a table
            // assignment, and one still open. Both are moved into shift 701.
            long pagada = Accounts006.Check(site, "C7T", "M7T", 80, paid: true);
            long abierta = Accounts006.Check(site, "C7U", "M7T", 81);
            site.Sql("UPDATE tempcheques SET idturno = 701 WHERE folio IN (@a, @b)", "@a", pagada, "@b", abierta);
            site.Sql("INSERT INTO tempcheqdet (foliodet, movimiento, cantidad, idproducto, precio) VALUES (@f, 1, 1, 'PR7T', 116)", "@f", pagada);
            site.Sql("INSERT INTO tempchequespagos (folio, idformadepago, importe, propina, tipodecambio, referencia) VALUES (@f, '01', 116, 0, 1, '')", "@f", pagada);
            site.Sql("INSERT INTO productosenproduccion (folio, movimiento, idproducto, cancelado) VALUES (@f, 1, 'PR7T', 0)", "@f", pagada);
            site.Sql("INSERT INTO mesas (idmesa, idarearestaurant, estatus_ocupacion, personas) VALUES ('ME7T', 'AR7', 1, 2)");
            site.Sql("INSERT INTO mesasasignadas (idmesa, folio, activo) VALUES ('ME7T', @f, 1)", "@f", pagada);

            var cierre = new[] { "idmesero", "M7T", "efectivo", "116", "tarjeta", "0", "vales", "0", "credito", "0" };
            Assert.Equal("2", Accounts006.Post(site, "/Servicio/Cuentas/CerrarTurnoxMesero/", cierre));       // an open check blocks the close
            site.Sql("UPDATE tempcheques SET cancelado = 1 WHERE folio = @f", "@f", abierta);
            // Once the open check is cancelled, the close succeeds.
            Assert.Equal("1", Accounts006.Post(site, "/Servicio/Cuentas/CerrarTurnoxMesero/", cierre));

            long historico = Count("SELECT folio FROM cheques WHERE foliotempcheques = @f", "@f", pagada);
            // Both the paid check and the cancelled check are copied into cheques under shift 701.
            Assert.Equal(2, Count("SELECT COUNT(*) FROM cheques WHERE idturno = 701"));
            Assert.Equal(1, Count("SELECT COUNT(*) FROM cheqdet WHERE foliodet = @f AND idproducto = 'PR7T' AND procesado = 1", "@f", historico));
            Assert.Equal(116, Count("SELECT importe FROM chequespagos WHERE folio = @f", "@f", historico));
            Assert.Equal(0, Count("SELECT COUNT(*) FROM tempcheques WHERE idturno = 701"));
            Assert.Equal(0, Count("SELECT COUNT(*) FROM tempcheqdet WHERE foliodet = @f", "@f", pagada));
            Assert.Equal(0, Count("SELECT COUNT(*) FROM productosenproduccion WHERE folio = @f", "@f", pagada));
            Assert.Equal(0, Count("SELECT estatus_ocupacion FROM mesas WHERE idmesa = 'ME7T'"));
            Assert.Equal(116, Count("SELECT efectivo FROM turnos WHERE idturno = 701 AND cierre IS NOT NULL"));
            Assert.Equal("2", Accounts006.Post(site, "/Servicio/Cuentas/VerificaEstadoTurno/", "idmesero", "M7T"));
            Assert.Equal("1", site.Get("/Servicio/Cuentas/MesasMapa"));
        }

        [Fact]
        public void LinkState_IsReadThroughMonitorAndroid()
        {
            // With no link process running, the answer reports that it is not running.
            Assert.Contains("NO SE ESTA EJECUTANDO", site.Get("/Servicio/Cuentas/VM/M7"));
            // the link program is found by its process name: a copy of sleep under that name
            var exe = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "t006-" + Guid.NewGuid().ToString("N"))).FullName, "softrestpocketandroid");
            File.Copy("/bin/sleep", exe);
            // The copy of sleep runs for 60 seconds, long enough for the checks below.
            using (var link = Process.Start(exe, "60"))
            {
                try
                {
                    // Waits at most 100 × 100 ms, about 10 seconds, until the process check finds
                    // the copy by name.
                    for (int i = 0; i < 100 && !new MonitorAndroid.ValidaProceso().verificarProceso("softrestpocketandroid"); i++)
                        System.Threading.Thread.Sleep(100);
                    site.Sql("INSERT INTO registro_enlacesrm (activo) VALUES (1)");
                    // With the process found and an active registro_enlacesrm row, the route
                    // answers the JSON string "OK", quotes included.
                    Assert.Equal("\"OK\"", site.Get("/Servicio/Cuentas/VM/M7"));
                }
                finally
                {
                    // Removes the link row and stops the process, so later tests again see no link
                    // running.
                    site.Sql("DELETE FROM registro_enlacesrm");
                    link.Kill();
                    link.WaitForExit();
                }
            }
        }
    }
}
