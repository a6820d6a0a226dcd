/*
 * Checks ValidaProceso against SQL Server databases from the shared fixture, one database name per
 * test. VerificaMonitor is expected to report something other than OK until a process with the
 * link's name is running and registro_enlacesrm holds an active row. VerificaNoProcesados is
 * expected to flag detail lines left unsent for more than five minutes, and to let a failing query
 * surface as a SqlException. Exec is the one helper for every statement the tests send.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using MonitorAndroid;
using Xunit;

namespace Enterprise.Tests
{
    [Collection("SqlServer")]
    public class ValidaProcesoTests
    {
        readonly SqlServerFixture db;

        public ValidaProcesoTests(SqlServerFixture db) { this.db = db; }

        static void Exec(string cs, string sql, object value)
        {
            using (var cn = new SqlConnection(cs))
            {
                cn.Open();
                var cmd = new SqlCommand(sql, cn);
                cmd.Parameters.AddWithValue("@v", value);
                cmd.ExecuteNonQuery();
            }
        }

        [Fact]
        public void VerificaMonitor_AlarmsUntilTheRunningLinkHasAnActiveRow()
        {
            string cs = db.ConnectionString("t002_monitor");
            // the link program is matched by its process name: run a copy of sleep under that name
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "t002-" + Guid.NewGuid().ToString("N"))).FullName;
            var exe = Path.Combine(dir, "softrestpocketandroid");
            // Copying /bin/sleep ties this test to a Unix host. The argument 60 keeps the child
            // alive for up to a minute.
            File.Copy("/bin/sleep", exe);
            using (var link = Process.Start(exe, "60"))
            {
                try
                {
                    // until the child has exec'd, it still runs under the test host's name
                    for (int i = 0; i < 100 && !new ValidaProceso().verificarProceso("softrestpocketandroid"); i++)
                        System.Threading.Thread.Sleep(100);
                    // An inactive row alone must not satisfy the monitor. Only after an active row
                    // is added is "OK" expected.
                    Exec(cs, "INSERT INTO registro_enlacesrm (activo) VALUES (@v)", false);
                    Assert.NotEqual("OK", new ValidaProceso().VerificaMonitor(cs, 9));
                    Exec(cs, "INSERT INTO registro_enlacesrm (activo) VALUES (@v)", true);
                    Assert.Equal("OK", new ValidaProceso().VerificaMonitor(cs, 9));
                }
                finally
                {
                    // Kill and wait first, so the child does not outlive the test before its
                    // folder is removed.
                    link.Kill();
                    link.WaitForExit();
                    Directory.Delete(dir, true);
                }
            }
        }

        [Fact]
        public void VerificaNoProcesados_FindsLinesUnsentForOverFiveMinutes()
        {
            string cs = db.ConnectionString("t002_pendientes");
            // The account is an hour old and already sent. A detail line stamped now with
            // enviadosr 0 is younger than five minutes, so nothing is reported yet.
            Exec(cs, "INSERT INTO cuentas (fecha, enviadosr) VALUES (@v, 1)", DateTime.Now.AddHours(-1));
            Exec(cs, "INSERT INTO detallescuentas (hora, enviadosr) VALUES (@v, 0)", DateTime.Now);
            Assert.False(new ValidaProceso().VerificaNoProcesados(cs));
            // A line ten minutes old with enviadosr NULL is expected to count as unsent.
            Exec(cs, "INSERT INTO detallescuentas (hora, enviadosr) VALUES (@v, NULL)", DateTime.Now.AddMinutes(-10));
            Assert.True(new ValidaProceso().VerificaNoProcesados(cs));
        }

        [Fact]
        public void VerificaNoProcesados_ReportsAFailedCountInsteadOfNothingPending()
        {
            string cs = db.ConnectionString("t002_sinlineas");
            // With the table gone the pending-lines query cannot run. The test expects the
            // exception to propagate rather than a false result that would read as nothing
            // pending.
            Exec(cs, "DROP TABLE detallescuentas", 0);
            Assert.Throws<SqlException>(() => new ValidaProceso().VerificaNoProcesados(cs));
        }
    }
}
