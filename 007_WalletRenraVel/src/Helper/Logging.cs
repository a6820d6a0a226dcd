/*
 * Writes diagnostics in two ways. Logging forwards an exception to a shared NLog logger at error,
 * info, trace or warn level. LoggingManager appends text entries to a daily file in a Logs folder
 * beside the assembly, with a bracketed title line before and after each entry. Every file step
 * sits in one try block with an empty catch, so a failed write is dropped and the caller carries
 * on.
 */
using NLog;

using System;
using System.IO;
using System.Reflection;
using System.Security.Principal;

namespace WalletRenraVel.Helper
{
    class Logging
    {
        /// <summary>
        /// One logger named after this class, shared by every Logging and LoggingManager instance.
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();
        public void Error(Exception exception)
        {
            logger.Error(exception);
        }

        public void Info(Exception exception)
        {
            logger.Info(exception);
        }

        public void Trace(Exception exception)
        {
            logger.Trace(exception);
        }

        public void Warn(Exception exception)
        {
            logger.Warn(exception);
        }

    }

    class LoggingManager : Logging
    {
        /// <summary>
        /// Passes no title, so the default empty string is used and the entry is framed by lines
        /// reading [].
        /// </summary>
        public void Log(string text)
        {
            WriteFile(text);
        }

        public void Log(string text, string blockTitle)
        {
            WriteFile(text, blockTitle);
        }
        #region METODOS PRIVADOS

        /// <summary>
        /// Funcion para escribir log de errores
        /// </summary>
        private void WriteFile(string text, string blockTitle = "")
        {
            try
            {

                string path = Path.Combine(getPath(), "Logs");

                // Joins day, month and year with no zero padding, so each calendar day gets its
                // own file name.
                string filePath = "log"
                                  + DateTime.Now.Day.ToString()
                                  + DateTime.Now.Month.ToString()
                                  + DateTime.Now.Year.ToString() + ".log";

                filePath = filePath.Replace(":", "").Replace("_", "").Replace("-", "");

                var filePathName = Path.Combine(path, filePath);

                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                // The ?? fallbacks to BEGIN BLOCK and END BLOCK apply only when a null title is
                // passed explicitly, because the default title is an empty string.
                using (var streamWriter = File.AppendText(filePathName))
                {
                    //Write to file
                    streamWriter.WriteLine(string.Format("[{0}]", blockTitle ?? "BEGIN BLOCK"));
                    streamWriter.WriteLine(text);
                    streamWriter.WriteLine(string.Format("[{0}]", blockTitle ?? "END BLOCK"));
                }
            }
            catch
            {

            }

        }


        private static string getPath()
        {
            // Takes the directory of the assembly's CodeBase URI and removes every occurrence of
            // bin and the file:\\ prefix, so logs land beside the bin folder rather than inside
            // it.
            var path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase).Replace("bin", "").Replace("file:\\", "");
            return path;
        }

        #endregion
    }
}
