/*
 * Appends an entry to logSRM.txt in the application's startup folder, with time, date, process
 * title and text, and opens and closes the file on each call.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ActualizadorSRM
{
    /// <summary>
    /// Agrega entradas con fecha y hora a logSRM.txt junto al actualizador.
    /// </summary>
    public class Logs
    {
        public void GuardaLog(String titulo, String texto)
        {
            try
            {
                // AppendText creates the file when it is missing, and the using block closes it
                // after every entry.
                using (StreamWriter w = File.AppendText(Path.Combine(Application.StartupPath, "logSRM.txt")))
                {
                    w.Write("\r\nLog : ");
                    w.WriteLine("{0} {1}", DateTime.Now.ToLongTimeString(), DateTime.Now.ToLongDateString());
                    w.WriteLine("  :{0}", "Proceso: " + titulo);
                    w.WriteLine("  :{0}", texto);
                    w.WriteLine("-------------------------------");
                }
            }
            catch (Exception ex)
            {
                // A failure only reaches the console, so the caller goes on without an entry.
                Console.WriteLine(ex.Message);
            }
        }
    }
}
