/*
 * Reports whether the mobile-ordering link is running by scanning process names and querying SQL
 * Server. VerificaMonitor is the entry point: for version 8 it looks only at the process, while
 * for 9, 9.5 and 10 it also calls validaExisteTablaRegistroEnlace and validaEnlaceAbierto. Each
 * database method opens and closes its own connection, and no state is shared between calls.
 * VerificaNoProcesados separately counts orders and order lines left unsent for more than 300
 * seconds. ThreadComandero launches the link executable hidden through cmd.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Diagnostics;


namespace MonitorAndroid
{
    public class ValidaProceso
    {
      

        

        public string VerificaMonitor(string CadenaConexion, double version)
        {
            string estado = "OK";
            // Because && binds tighter than ||, versions 9, 9.5 and 10 alarm when the table exists
            // with no active row, or when the process is missing. If the table is absent, only the
            // process decides. Example: version 9, table present, zero active rows, process
            // running gives the alarm. Any other version, such as 11, always returns "OK".
            if ((version == 8 && !verificarProceso("softrestpocketandroid"))
                || ((version == 9 || version == 9.5 || version == 10)
                && (validaExisteTablaRegistroEnlace(CadenaConexion) && !validaEnlaceAbierto(CadenaConexion) || !verificarProceso("softrestpocketandroid"))))
            {
                estado = "EL ENLACE ANDROID NO SE ESTA EJECUTANDO. VERIFIQUE CON SU ADMINISTRADOR LA EJECUCION DEL PROGRAMA";
            }
            return estado;
        }


        void ThreadComandero()
        {
            // This variable is set only for a 32-bit process on 64-bit Windows, so the x86 Program
            // Files folder is chosen in that case.
            Boolean isWin64 = !String.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432"));
            string programfiles = "Program Files";
            if (isWin64)
            {
                programfiles = "Program Files (x86)";
            }
            try
            {
                string path = @"C:\" + programfiles + @"\Soft Restaurant Movil 1.0\softrestpocketandroid.exe";
                Process p = new Process();
                ProcessStartInfo psi = new ProcessStartInfo();
                psi.WindowStyle = ProcessWindowStyle.Hidden;
                psi.FileName = "cmd.exe";
                psi.WorkingDirectory = Path.GetDirectoryName(path);
                // START runs through cmd /c from the executable's own folder, so the program runs
                // in that directory and cmd exits right after launching it.
                psi.Arguments = "/c START " + Path.GetFileName(path);
                p.StartInfo = psi;
                p.Start();
            }
            catch (Exception)
            {

            }
        }

        public bool verificarProceso(string nombreproceso)
        {
           
            Process[] ProcesosSoftrestComandero =
                           Process.GetProcesses();
            bool encontrado = false;
            foreach (Process ProcesoSoftresComandero in
                ProcesosSoftrestComandero)
            {
             
                // ProcessName has no ".exe" extension and the comparison is exact and
                // case-sensitive. The loop keeps scanning after a match, and one match is enough
                // to return true.
                // A process that exits during the scan has no name left to read: it is skipped.
                string nombre;
                try { nombre = ProcesoSoftresComandero.ProcessName; }
                catch (InvalidOperationException) { continue; }
                if (nombre == nombreproceso)
                {
                   
                    encontrado = true;

                }
            }

            

            return encontrado;


        }

        public bool VerificaNoProcesados(string cadenaConexion)
        {
            Boolean varReturnTemp = false;
            SqlConnection cnnTemp = new SqlConnection(cadenaConexion);
            // Opening happens outside the try, so connection failures reach the caller instead of
            // returning false.
            cnnTemp.Open();
            SqlCommand cmdTemp = cnnTemp.CreateCommand();
            SqlDataReader drTemp;
            SqlTransaction tnsTemp;
            tnsTemp = cnnTemp.BeginTransaction();

            cmdTemp.Connection = cnnTemp;
            cmdTemp.Transaction = tnsTemp;
            try
            {
                // Matches orders whose enviadosr is null or 0 and whose fecha is more than 300
                // seconds, or five minutes, old.
                string query = "select COUNT(*) from cuentas where isnull(enviadosr,0) = 0 and datediff(SECOND,fecha,GETDATE()) >300";
                cmdTemp.CommandText = query;
                drTemp = cmdTemp.ExecuteReader(CommandBehavior.SingleResult);
                int contador = 0;
                // COUNT(*) yields exactly one row, so the loop just reads that single value.
                while (drTemp.Read())
                {
                    contador = drTemp.GetInt32(0);
                }
                drTemp.Close();


                // Applies the same unsent and five-minute test to order lines, aged by hora.
                string query2 = "select COUNT(*) from detallescuentas where isnull(enviadosr,0) = 0 and datediff(SECOND,hora,GETDATE()) >300";
                cmdTemp.CommandText = query2;
                SqlDataReader drTemp2 = cmdTemp.ExecuteReader(CommandBehavior.SingleResult);
                int contador2 = 0;
                while (drTemp2.Read())
                {
                    contador2 = drTemp2.GetInt32(0);
                }
                drTemp2.Close();

                cmdTemp.ExecuteNonQuery();
                tnsTemp.Commit();

                // Either table is enough. For example, 0 stale orders and 2 stale lines return
                // true.
                if (contador >= 1 || contador2 >= 1)
                {
                    varReturnTemp = true;
                }


            }
            catch (System.Exception ex)
            {
                Console.WriteLine("Error de commit: {0}", ex.GetType());
                Console.WriteLine(" Mensaje: {0}", ex.Message);

                try
                {
                    tnsTemp.Rollback();
                }
                catch (Exception ex2)
                {
                    Console.WriteLine("Exception Roolback Type: {0}", ex2.GetType());
                    Console.WriteLine("Mensaje: {0}", ex2.Message);
                }
                cnnTemp.Close();
                throw;
            }

            cnnTemp.Close();

            return varReturnTemp;
        }

        public bool validaExisteTablaRegistroEnlace(string cadenaconexion)
        {
            bool existetabla = false;

            SqlConnection cnnTemp = new SqlConnection(cadenaconexion);
            cnnTemp.Open();
            SqlCommand cmdTemp = cnnTemp.CreateCommand();

            cmdTemp.Connection = cnnTemp;

            try
            {
                string tsql = @"IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[registro_enlacesrm]') AND type in (N'U')) SELECT 0 ELSE SELECT 1";
                cmdTemp.CommandText = tsql;
                // The T-SQL always returns an int 0 or 1, so the unboxing cast matches. On error
                // the method returns false, and VerificaMonitor then relies on the process check
                // alone.
                existetabla = (int)cmdTemp.ExecuteScalar() == 1;


            }
            catch (System.Exception ex)
            {
                Console.WriteLine("Error de commit: {0}", ex.GetType());
                Console.WriteLine(" Mensaje: {0}", ex.Message);
            }

            cnnTemp.Close();

            return existetabla;
        }


        public bool validaEnlaceAbierto(string cadenaconexion)
        {
            bool EnlaceAbierto = false;

            SqlConnection cnnTemp = new SqlConnection(cadenaconexion);
            cnnTemp.Open();
            SqlCommand cmdTemp = cnnTemp.CreateCommand();
            cmdTemp.Connection = cnnTemp;
            try
            {
                string tsql = @"SELECT COUNT(*) FROM registro_enlacesrm WHERE activo = 1";
                cmdTemp.CommandText = tsql;
                // A single row with activo = 1 counts as an open link. An error returns false, and
                // if the table exists VerificaMonitor then reports the link as down.
                EnlaceAbierto = (int)cmdTemp.ExecuteScalar() > 0;


            }
            catch (System.Exception ex)
            {
                Console.WriteLine("Error de commit: {0}", ex.GetType());
                Console.WriteLine(" Mensaje: {0}", ex.Message);
            }

            cnnTemp.Close();

            return EnlaceAbierto;
        }
    }
}
