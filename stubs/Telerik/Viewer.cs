/*
 * Stand-in for Telerik's WinForms report viewer (Telerik.ReportViewer.WinForms.ReportViewer): a
 * control that, on RefreshReport, lays out the report of its ReportSource (Layout.cs) and shows
 * the pages one under the other as pictures in a scrolling panel.
 */
using System;
using System.Windows.Forms;
using Telerik.Reporting;
using Telerik.Reporting.Processing;

namespace Telerik.ReportViewer.WinForms
{
    public enum ViewMode
    {
        Interactive,
        PrintPreview
    }

    public class ReportViewer : UserControl
    {
        private readonly FlowLayoutPanel pages;

        public ReportViewer()
        {
            pages = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            Controls.Add(pages);
        }

        public ReportSource ReportSource { get; set; }

        public ViewMode ViewMode { get; set; }

        public bool ShowHistoryButtons { get; set; }

        public bool ShowPrintPreviewButton { get; set; }

        /// <summary>Lays the report out again and shows its pages.</summary>
        public void RefreshReport()
        {
            foreach (Control c in pages.Controls)
                c.Dispose();
            pages.Controls.Clear();
            if (ReportSource == null)
                return;
            LaidOutReport laid = Telerik.Reporting.Processing.Layout.Run(ReportProcessor.ReportOf(ReportSource));
            for (int i = 0; i < laid.Pages.Count; i++)
            {
                System.Drawing.Bitmap page = GdiPainter.Bitmap(laid, i);
                pages.Controls.Add(new System.Windows.Forms.PictureBox { Image = page, Size = page.Size, BorderStyle = BorderStyle.FixedSingle });
            }
        }
    }
}
