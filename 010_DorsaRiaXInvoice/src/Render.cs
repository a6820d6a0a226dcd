/*
 * Render is a separate static helper that turns a report into PDF or XPS bytes and writes bytes to
 * a file.
 */
using LibraryResources.Catalogos;
using Telerik.Reporting;
using Telerik.Reporting.Processing;

namespace DorsaRia.XInvoice
{
    /// <summary>
    /// Static helpers with no state; both generators render a report instance held in memory and
    /// return the rendered bytes.
    /// </summary>
    public class Render
    {
        public static byte[] GeneratePDF(Report report)
        {
            Telerik.Reporting.Processing.ReportProcessor reportProcessor = new ReportProcessor();
            System.Collections.Hashtable deviceInfo = new System.Collections.Hashtable();
            // Asks the PDF renderer not to embed fonts.
            deviceInfo.Add("FontEmbedding", "None");
            Telerik.Reporting.ReportSource reportSource = new Telerik.Reporting.InstanceReportSource { ReportDocument = report };
            // The format name comes from the enum member's name, so that name must match a format
            // the report processor knows.
            Telerik.Reporting.Processing.RenderingResult result = reportProcessor.RenderReport(ERenderingFormat.PDF.ToString(), reportSource, deviceInfo);
            return result.DocumentBytes;
        }

        public static byte[] GenerateXPS(Report report)
        {
            Telerik.Reporting.Processing.ReportProcessor reportProcessor = new ReportProcessor();
            System.Collections.Hashtable deviceInfo = new System.Collections.Hashtable();
            Telerik.Reporting.ReportSource reportSource = new Telerik.Reporting.InstanceReportSource { ReportDocument = report };
            // Empty device info leaves XPS rendering on its defaults.
            Telerik.Reporting.Processing.RenderingResult result = reportProcessor.RenderReport(ERenderingFormat.XPS.ToString(), reportSource, deviceInfo);
            return result.DocumentBytes;
        }

        /// <summary>
        /// FileMode.Create makes a new file or truncates an existing one, and the whole array is
        /// then written.
        /// </summary>
        public static void Save(byte[] reportBytes, string filePath)
        {
            using (var fs = new System.IO.FileStream(filePath, System.IO.FileMode.Create))
            {
                fs.Write(reportBytes, 0, reportBytes.Length);
                fs.Close();
            }
        }
    }
}
