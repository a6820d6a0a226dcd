/*
 * Window that shows a report in a Telerik viewer docked to fill it. The constructor wraps the
 * given report in an instance report source. The Load handler then refreshes the viewer, so the
 * report renders in print-preview mode once the form appears.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.Reporting;
using System.ComponentModel;
using Telerik.ReportViewer.WinForms;

namespace DorsaRia.XInvoice.Presentation
{
	public class VisorInformes : Form
	{
		#region  Control Creation/Initialization
		private IContainer components;
		ReportViewer uxVisor;
		public VisorInformes(Telerik.Reporting.Report report)
			: base()
		{
			//This call is required by the Win Form Designer.
			InitializeComponent();

			//Add any initialization after the InitializeComponent() call
			Telerik.Reporting.InstanceReportSource irs = new Telerik.Reporting.InstanceReportSource();
			irs.ReportDocument = report;
			uxVisor.ReportSource = irs;
		}
		private void VisorInformes_Load(object sender, EventArgs e)
		{
			// Rendering starts here, after the viewer and its report source exist.
			this.uxVisor.RefreshReport();
		}

		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.uxVisor = new Telerik.ReportViewer.WinForms.ReportViewer();
			this.SuspendLayout();
			// 
			// uxVisor
			// 
			this.uxVisor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uxVisor.Location = new System.Drawing.Point(0, 0);
			this.uxVisor.Name = "uxVisor";
			this.uxVisor.ShowHistoryButtons = false;
			this.uxVisor.ShowPrintPreviewButton = false;
			this.uxVisor.Size = new System.Drawing.Size(860, 700);
			this.uxVisor.TabIndex = 0;
			this.uxVisor.ViewMode = Telerik.ReportViewer.WinForms.ViewMode.PrintPreview;
			// 
			// VisorInformes
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(860, 700);
			this.Controls.Add(this.uxVisor);
			this.DoubleBuffered = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VisorInformes";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Formato Impreso del Comprobante Fiscal Digital por Internet";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.VisorInformes_Load);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
