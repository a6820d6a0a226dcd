/*
 * Renders a Telerik report to PDF and either returns the bytes or writes them to a file. All three
 * methods run the same render step on an InstanceReportSource that wraps the given report. Any
 * failure is rethrown as a new Exception whose message names the method, with the original kept as
 * InnerException.
 */
using System;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ThoughtWorks.QRCode.Codec;
using ThoughtWorks.QRCode;
using System.Drawing.Imaging;


using Telerik.Reporting;
using Telerik.Reporting.Processing;

namespace MonitorCorte.Reportes
{
    public class ExportarH
    {

        /// <summary>
        /// Keeps the whole rendered PDF in memory and hands it to the caller.
        /// </summary>
        public static byte[] ExportarAPDF(Telerik.Reporting.Report reporteAExportar)
        {
            try
            {
                ReportProcessor reportProcessor = new ReportProcessor();

                InstanceReportSource reportSource = new InstanceReportSource();
                reportSource.ReportDocument = reporteAExportar;
                // A null deviceInfo keeps the PDF renderer's default settings.
                RenderingResult result = reportProcessor.RenderReport("PDF", reportSource, null);

                return result.DocumentBytes;
            }
            catch (Exception ex)
            {
                throw new Exception("ExportarH.ExportarAPDF", ex);
            }
        }

        public static void ExportarAPDFRuta(Telerik.Reporting.Report reporteAExportar)
        {
            try
            {
                ReportProcessor reportProcessor = new ReportProcessor();

                InstanceReportSource reportSource = new InstanceReportSource();
                reportSource.ReportDocument = reporteAExportar;
                RenderingResult result = reportProcessor.RenderReport("PDF", reportSource, null);

                // GetTempPath ends with a directory separator, so plain concatenation forms a
                // valid path.
                string path = System.IO.Path.GetTempPath();

                // The file name is fixed, so each call overwrites the previous file. The path is
                // not returned, so callers must rebuild it the same way.
                string fileName = "random_filename.PDF";

                string filePath = path + fileName;
                using (FileStream fs = new FileStream(filePath, FileMode.Create))
                {
                    fs.Write(result.DocumentBytes, 0, result.DocumentBytes.Length);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ExportarH.ExportarAPDFRuta", ex);
            }
        }

        public static void ExportarAPDFRuta(Telerik.Reporting.Report reporteAExportar, string ruta)
        {
            try
            {
                ReportProcessor reportProcessor = new ReportProcessor();

                InstanceReportSource reportSource = new InstanceReportSource();
                reportSource.ReportDocument = reporteAExportar;
                RenderingResult result = reportProcessor.RenderReport("PDF", reportSource, null);

                // FileMode.Create overwrites any existing file at ruta, and the folder must
                // already exist.
                using (FileStream fs = new FileStream(ruta, FileMode.Create))
                {
                    fs.Write(result.DocumentBytes, 0, result.DocumentBytes.Length);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ExportarH.ExportarAPDFRuta", ex);
            }
        }
    }
}
