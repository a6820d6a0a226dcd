/*
 * Stand-in for Telerik Reporting's renderer (see Report.cs). RenderReport("PDF", ...) writes one
 * Letter page per screenful: the report's class name as a title, then a two-column table of each
 * parameter's name and value, through the iTextSharp.LGPLv2.Core package.
 */
using System;
using System.Collections;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Telerik.Reporting.Processing
{
    public class RenderingResult
    {
        public RenderingResult(byte[] documentBytes)
        {
            DocumentBytes = documentBytes;
        }

        public byte[] DocumentBytes { get; private set; }
    }

    public class ReportProcessor
    {
        /// <summary>
        /// Renders the report of an InstanceReportSource. Only the PDF format is known; deviceInfo
        /// (null for the defaults) is not used.
        /// </summary>
        public RenderingResult RenderReport(string format, ReportSource reportSource, Hashtable deviceInfo)
        {
            if (!string.Equals(format, "PDF", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("Formato de reporte no disponible: " + format);
            InstanceReportSource source = reportSource as InstanceReportSource;
            Report report = source == null ? null : source.ReportDocument as Report;
            if (report == null)
                throw new ArgumentException("El origen del reporte no contiene un reporte.", "reportSource");

            using (MemoryStream ms = new MemoryStream())
            {
                Document doc = new Document(PageSize.Letter, 36, 36, 36, 36);
                PdfWriter.GetInstance(doc, ms);
                doc.Open();
                doc.Add(new Paragraph(report.GetType().Name, new Font(Font.HELVETICA, 14, Font.BOLD)));
                PdfPTable table = new PdfPTable(2);
                table.WidthPercentage = 100;
                table.SetWidths(new float[] { 1, 2 });
                Font font = new Font(Font.HELVETICA, 8);
                foreach (ReportParameter p in report.ReportParameters)
                {
                    table.AddCell(new Phrase(p.Name ?? "", font));
                    table.AddCell(new Phrase(Convert.ToString(p.Value) ?? "", font));
                }
                doc.Add(table);
                doc.Close();
                return new RenderingResult(ms.ToArray());
            }
        }
    }
}
