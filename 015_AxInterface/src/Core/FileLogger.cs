/*
 * Appends log entries to a monthly file under a base folder, opening and closing the file on each
 * call.
 */
using AxInterface.Utilities;

using System;
using System.IO;
using System.Text;

namespace AxInterface.Core
{
    internal class FileLogger : LoggerBase
    {
        private readonly string _basePath;

        public FileLogger(string basePath)
        {
            _basePath = basePath;
        }

        /// <summary>
        /// Each entry goes to a file named "e", then the year and month as yyyyMM, then ".log", so
        /// all entries of one month share a file. An entry holds the timestamp, the level in
        /// brackets, the message if any, and then the formatted exception on its own line, followed
        /// by a blank line.
        /// </summary>
        public override void Log(ELogLevel logLevel, Exception exception, string message)
        {
            DateTime date = DateTime.Now;

            // Creando la ruta en caso de no existir
            if (!string.IsNullOrWhiteSpace(_basePath))
                Directory.CreateDirectory(_basePath);  // Nada ocurre si ya existe el directorio

            // With an empty base path, folder creation is skipped and the file name resolves
            // against the current directory.
            using (var writer = new StreamWriter(
                Path.Combine(_basePath, string.Format("e{0:yyyyMM}.log", date)), true, Encoding.UTF8))
            {
                writer.Write(date.ToString("yyyy-MM-dd HH:mm:ss "));
                writer.Write(string.Format("[{0}] ", logLevel));

                if (!string.IsNullOrWhiteSpace(message))
                {
                    writer.Write(message);
                }

                if (exception != null)
                {
                    writer.Write(Environment.NewLine);
                    writer.Write(ErrorHelper.FormatException(exception));
                }

                writer.WriteLine(Environment.NewLine);
            }
        }
    }
}
