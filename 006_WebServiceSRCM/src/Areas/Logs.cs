/*
 * Appends timestamped entries to logSRM.txt in the application root and creates the file on first
 * use. Log formats one entry onto any TextWriter, and GuardaLog chooses whether to create or
 * append.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.IO;


namespace WebServiceSRCM.Areas
{
    public class Logs
    {
        public void GuardaLog(String titulo, String texto)
        {
            // MapPath needs HttpContext.Current, so a call outside a request throws before the try
            // and reaches the caller.
            string path = HttpContext.Current.Server.MapPath("~/logSRM.txt");
            try
            {
                if (!File.Exists(path))
                {
                    using (StreamWriter w = File.CreateText(path))
                    {
                        Log(titulo, texto, w);
                    }
                }
                else
                {
                    using (StreamWriter w = File.AppendText(path))
                    {
                        Log(titulo, texto, w);
                    }
                }
            }
            catch (Exception ex)
            {
                // Write failures, such as a locked file, are swallowed and the entry is lost.
                Console.WriteLine(ex.Message);
            }
        }

        public static void Log(string title, string logMessage, TextWriter w)
        {
            w.Write("\r\nLog : ");
            w.WriteLine("{0} {1}", DateTime.Now.ToLongTimeString(),DateTime.Now.ToLongDateString());
            w.WriteLine("  :{0}", "Proceso: " + title);
            w.WriteLine("  :{0}", logMessage);
            w.WriteLine("-------------------------------");
        }
    }
}
