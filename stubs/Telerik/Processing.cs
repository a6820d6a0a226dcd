/*
 * Renderer of the Telerik Reporting stand-in (see Report.cs). RenderReport("PDF", ...) paints the
 * pages Layout.cs lays out through the iTextSharp.LGPLv2.Core package; a report with no sections
 * (only parameters) gets one Letter page per screenful with the report's class name as a title
 * and a two-column table of each parameter's name and value. PrintReport paints the same pages
 * on the printer named in the PrinterSettings through System.Drawing.Printing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Telerik.Reporting.Drawing;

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
            // This stub renders only PDF and throws for any other format name. Telerik's processor
            // also renders other formats, such as XLSX, DOCX, CSV and images.
            if (!string.Equals(format, "PDF", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("Formato de reporte no disponible: " + format);
            Report report = ReportOf(reportSource);
            // Here a report with no sections is rendered as its class name over a table of
            // parameter names and values. Telerik renders only a report's items and does not draw
            // its parameters as a table.
            if (!report.Items.OfType<ReportSectionBase>().Any())
                return new RenderingResult(ParameterList(report));
            return new RenderingResult(PdfPainter.Paint(Layout.Run(report)));
        }

        /// <summary>Prints every page of the report with the given printer settings (printer, copies).</summary>
        public void PrintReport(ReportSource reportSource, PrinterSettings printerSettings)
        {
            Report report = ReportOf(reportSource);
            LaidOutReport laid = Layout.Run(report);
            using (PrintDocument document = new PrintDocument())
            {
                document.PrinterSettings = printerSettings;
                document.DocumentName = report.Name ?? report.GetType().Name;
                document.PrintController = new StandardPrintController();
                // The report's own paper (a receipt's roll, a letter sheet), in hundredths of an inch.
                document.DefaultPageSettings.PaperSize = new PaperSize(report.PageSettings.PaperKind.ToString(),
                    (int)Math.Round(laid.PageWidth * 100 / 72), (int)Math.Round(laid.PageHeight * 100 / 72));
                document.DefaultPageSettings.Landscape = false;
                int page = 0;
                document.PrintPage += (sender, e) =>
                {
                    // Mono reuses one printer surface for every page: each page starts from a reset transform
                    // in the printer's own units, points (Mono draws printer text in points whatever the page unit).
                    e.Graphics.ResetTransform();
                    e.Graphics.PageUnit = GraphicsUnit.Point;
                    GdiPainter.Paint(e.Graphics, laid.Pages[page]);
                    page++;
                    e.HasMorePages = page < laid.Pages.Count;
                };
                document.Print();
            }
        }

        internal static Report ReportOf(ReportSource reportSource)
        {
            InstanceReportSource source = reportSource as InstanceReportSource;
            Report report = source == null ? null : source.ReportDocument as Report;
            // Every source other than an InstanceReportSource that holds a Report throws here.
            // Telerik's processor also resolves TypeReportSource and UriReportSource.
            if (report == null)
                throw new ArgumentException("El origen del reporte no contiene un reporte.", "reportSource");
            return report;
        }

        private static byte[] ParameterList(Report report)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                Document doc = new Document(PageSize.Letter, 36, 36, 36, 36);
                PdfWriter.GetInstance(doc, ms);
                doc.Open();
                doc.Add(new Paragraph(report.GetType().Name, new iTextSharp.text.Font(iTextSharp.text.Font.HELVETICA, 14, iTextSharp.text.Font.BOLD)));
                PdfPTable table = new PdfPTable(2);
                table.WidthPercentage = 100;
                table.SetWidths(new float[] { 1, 2 });
                iTextSharp.text.Font font = new iTextSharp.text.Font(iTextSharp.text.Font.HELVETICA, 8);
                foreach (ReportParameter p in report.ReportParameters)
                {
                    table.AddCell(new Phrase(p.Name ?? "", font));
                    table.AddCell(new Phrase(Convert.ToString(p.Value) ?? "", font));
                }
                doc.Add(table);
                doc.Close();
                return ms.ToArray();
            }
        }
    }

    /// <summary>Paints laid-out pages into a PDF.</summary>
    internal static class PdfPainter
    {
        internal static byte[] Paint(LaidOutReport laid)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                Document doc = new Document(new iTextSharp.text.Rectangle((float)laid.PageWidth, (float)laid.PageHeight), 0, 0, 0, 0);
                PdfWriter writer = PdfWriter.GetInstance(doc, ms);
                doc.Open();
                for (int i = 0; i < laid.Pages.Count; i++)
                {
                    if (i > 0)
                        doc.NewPage();
                    writer.PageEmpty = false;
                    PdfContentByte cb = writer.DirectContent;
                    foreach (Prim p in laid.Pages[i])
                        Draw(cb, p, laid.PageHeight);
                }
                doc.Close();
                return ms.ToArray();
            }
        }

        private static BaseColor Pdf(System.Drawing.Color c)
        {
            return new BaseColor(c.R, c.G, c.B);
        }

        private static void Draw(PdfContentByte cb, Prim p, double pageH)
        {
            float x = (float)p.X, top = (float)(pageH - p.Y), w = (float)p.W, h = (float)p.H;
            if (p.Fill.HasValue)
            {
                cb.SetColorFill(Pdf(p.Fill.Value));
                cb.Rectangle(x, top - h, w, h);
                cb.Fill();
            }
            if (p.Picture != null)
            {
                try
                {
                    iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(p.Picture);
                    image.ScaleToFit(w, h);
                    image.SetAbsolutePosition(x + (w - image.ScaledWidth) / 2, top - h + (h - image.ScaledHeight) / 2);
                    cb.AddImage(image);
                }
                catch (Exception)
                {
                    // A picture format the package cannot read is left out.
                }
            }
            if (p.Qr != null)
            {
                float module = Math.Min(w, h) / p.Qr.Count;
                cb.SetColorFill(BaseColor.Black);
                for (int r = 0; r < p.Qr.Count; r++)
                    for (int c = 0; c < p.Qr[r].Count; c++)
                        if (p.Qr[r][c])
                            cb.Rectangle(x + c * module, top - (r + 1) * module, module, module);
                cb.Fill();
            }
            if (p.Lines != null)
                Text(cb, p, x, top, w, h);
            if (p.BorderTop || p.BorderBottom || p.BorderLeft || p.BorderRight)
            {
                cb.SetColorStroke(Pdf(p.BorderColor));
                cb.SetLineWidth((float)p.BorderWidth);
                if (p.BorderTop) { cb.MoveTo(x, top); cb.LineTo(x + w, top); }
                if (p.BorderBottom) { cb.MoveTo(x, top - h); cb.LineTo(x + w, top - h); }
                if (p.BorderLeft) { cb.MoveTo(x, top); cb.LineTo(x, top - h); }
                if (p.BorderRight) { cb.MoveTo(x + w, top); cb.LineTo(x + w, top - h); }
                cb.Stroke();
            }
        }

        private static void Text(PdfContentByte cb, Prim p, float x, float top, float w, float h)
        {
            BaseFont font = Layout.Font(p.Bold);
            float size = (float)p.FontSize, lineH = size * 1.2f;
            cb.BeginText();
            cb.SetFontAndSize(font, size);
            cb.SetColorFill(Pdf(p.TextColor));
            if (p.Angle != 0)
                cb.ShowTextAligned(Element.ALIGN_CENTER, p.Lines[0], x + w / 2 + size / 3, top - h / 2, (float)p.Angle);
            else
            {
                float textH = p.Lines.Count * lineH;
                float y = top - (float)p.PadT;
                if (p.VAlign == VerticalAlign.Middle) y = top - (h - textH) / 2;
                else if (p.VAlign == VerticalAlign.Bottom) y = top - h + (float)p.PadB + textH;
                foreach (string line in p.Lines)
                {
                    y -= lineH;
                    float baseline = y + lineH - size;
                    if (p.Align == HorizontalAlign.Center)
                        cb.ShowTextAligned(Element.ALIGN_CENTER, line, x + w / 2, baseline, 0);
                    else if (p.Align == HorizontalAlign.Right)
                        cb.ShowTextAligned(Element.ALIGN_RIGHT, line, x + w - (float)p.PadR, baseline, 0);
                    else
                        cb.ShowTextAligned(Element.ALIGN_LEFT, line, x + (float)p.PadL, baseline, 0);
                }
            }
            cb.EndText();
        }
    }

    /// <summary>Paints a laid-out page with System.Drawing (printer pages and viewer bitmaps).</summary>
    internal static class GdiPainter
    {
        /// <summary>Paints in world units that the caller maps to points (fonts too).</summary>
        internal static void Paint(Graphics g, List<Prim> page)
        {
            foreach (Prim p in page)
            {
                RectangleF r = new RectangleF((float)p.X, (float)p.Y, (float)p.W, (float)p.H);
                if (p.Fill.HasValue)
                    using (SolidBrush b = new SolidBrush(p.Fill.Value))
                        g.FillRectangle(b, r);
                if (p.Picture != null)
                {
                    try
                    {
                        using (MemoryStream ms = new MemoryStream(p.Picture))
                        using (System.Drawing.Image image = System.Drawing.Image.FromStream(ms))
                        {
                            float scale = Math.Min(r.Width / image.Width, r.Height / image.Height);
                            g.DrawImage(image, r.X, r.Y, image.Width * scale, image.Height * scale);
                        }
                    }
                    catch (Exception)
                    {
                        // A picture that cannot be read is left out.
                    }
                }
                if (p.Qr != null)
                {
                    float module = Math.Min(r.Width, r.Height) / p.Qr.Count;
                    for (int row = 0; row < p.Qr.Count; row++)
                        for (int c = 0; c < p.Qr[row].Count; c++)
                            if (p.Qr[row][c])
                                g.FillRectangle(Brushes.Black, r.X + c * module, r.Y + row * module, module, module);
                }
                if (p.Lines != null)
                    using (System.Drawing.Font font = new System.Drawing.Font(FontFamily.GenericSansSerif, (float)p.FontSize, p.Bold ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.World))
                    using (SolidBrush brush = new SolidBrush(p.TextColor))
                    using (StringFormat format = new StringFormat(StringFormatFlags.NoClip | StringFormatFlags.NoWrap))
                    {
                        format.Alignment = p.Align == HorizontalAlign.Center ? StringAlignment.Center : p.Align == HorizontalAlign.Right ? StringAlignment.Far : StringAlignment.Near;
                        format.LineAlignment = p.VAlign == VerticalAlign.Middle ? StringAlignment.Center : p.VAlign == VerticalAlign.Bottom ? StringAlignment.Far : StringAlignment.Near;
                        RectangleF inner = new RectangleF(r.X + (float)p.PadL, r.Y + (float)p.PadT, Math.Max(1, r.Width - (float)(p.PadL + p.PadR)), Math.Max(1, r.Height - (float)(p.PadT + p.PadB)));
                        g.DrawString(string.Join("\n", p.Lines), font, brush, inner, format);
                    }
                if (p.BorderTop || p.BorderBottom || p.BorderLeft || p.BorderRight)
                    using (Pen pen = new Pen(p.BorderColor, (float)p.BorderWidth))
                    {
                        if (p.BorderTop) g.DrawLine(pen, r.Left, r.Top, r.Right, r.Top);
                        if (p.BorderBottom) g.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Bottom);
                        if (p.BorderLeft) g.DrawLine(pen, r.Left, r.Top, r.Left, r.Bottom);
                        if (p.BorderRight) g.DrawLine(pen, r.Right, r.Top, r.Right, r.Bottom);
                    }
            }
        }

        /// <summary>A page as a 96-dpi bitmap.</summary>
        internal static Bitmap Bitmap(LaidOutReport laid, int page)
        {
            Bitmap bitmap = new Bitmap((int)(laid.PageWidth * 96 / 72), (int)(laid.PageHeight * 96 / 72));
            bitmap.SetResolution(96, 96);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(System.Drawing.Color.White);
                // Points are mapped to the bitmap's pixels by a world transform, so text and boxes scale alike.
                g.PageUnit = GraphicsUnit.Pixel;
                g.ScaleTransform(g.DpiX / 72f, g.DpiY / 72f);
                Paint(g, laid.Pages[page]);
            }
            return bitmap;
        }
    }
}
