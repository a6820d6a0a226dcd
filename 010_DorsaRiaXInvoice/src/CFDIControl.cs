/*
 * Builds a Telerik invoice report from either an XML string or an XML file path and turns it into
 * a saved PDF, a print job or an on-screen preview, in full-size or receipt layout. Callers set
 * the input through write-only properties, then call one output method. Every output goes through
 * GenerarReporte, which applies the same settings to whichever report type is chosen. Output
 * methods never throw: they catch any failure, store its message and full text for MensajeError
 * and DetalleError, and return false.
 */
#region Usings
using System;
using System.IO;
using Telerik.Reporting;
using System.Drawing.Printing;
using System.Windows.Forms;
using DorsaRia.XInvoice.Utilities;
using DorsaRia.XInvoice.Presentation;
using Telerik.Reporting.Processing;
#endregion

namespace DorsaRia.XInvoice
{
    public class CFDIControl
    {
        /// <summary>
        /// Inline XML content; when set, GenerarReporte uses it instead of _uriXml.
        /// </summary>
        private string _xml;
        private string _uriXml;
        private string _jsonClavesSat;
        private string _uriJsonCatalogosSat;
        private string _uriLogo;
        private string _observaciones;
        private bool _cancelado;
        private bool _efectosFiscalesPago;
        private string _msjError;
        private string _detalleError;
        
        public CFDIControl()
        {
            _xml = null;
            _uriXml = null;
            _jsonClavesSat = "";
            _uriJsonCatalogosSat = null;
            _uriLogo = "";
            _observaciones = "";
            _cancelado = false;
            _efectosFiscalesPago = false;
            _msjError = "";
            _detalleError = "";
        }

        #region Assignment Properties
        public string Xml { set { _xml = value; } }
        public string UriXml { set { _uriXml = value; } }
        public string JsonClavesSat { set { _jsonClavesSat = value; } }
        public string UriJsonCatalogosSat { set { _uriJsonCatalogosSat = value; } }
        public string UriLogo { set { _uriLogo = value; } }
        public string Observaciones { set { _observaciones = value; } }
        public bool Cancelado { set { _cancelado = value; } }
        public bool MostrarEfectosFiscalesPago { set { _efectosFiscalesPago = value; } }
        #endregion

        #region Getter Properties
        /// <summary>
        /// Neither error property is cleared when a later call succeeds, so read them only after a
        /// method returns false.
        /// </summary>
        public string MensajeError { get { return _msjError; } }
        public string DetalleError { get { return _detalleError; } }
        #endregion

        /// <summary>
        /// Picks the input source in a fixed order: inline XML first, then the file path, and
        /// throws if neither is set. Inline XML goes to a one-argument constructor and the logo is
        /// assigned afterwards. A file path goes to a two-argument constructor together with the
        /// logo, so reportType must derive from ReporteSAT and offer both constructors.
        /// </summary>
        private ReporteSAT GenerarReporte(Type reportType, bool vistaPrevia = false)
        {
            ReporteSAT result = null;

            if(!String.IsNullOrEmpty(_xml))
            {
                result = Activator.CreateInstance(reportType, _xml) as ReporteSAT;
                result.UriLogo = _uriLogo;
            }
            else if(!String.IsNullOrEmpty(_uriXml))
            {
                if(File.Exists(_uriXml))
                {
                    result = Activator.CreateInstance(reportType, _uriXml, _uriLogo) as ReporteSAT;
                }
                else
                {
                    // A wrong path fails here with a message naming the file, before any report is
                    // built.
                    throw new FileNotFoundException(String.Format("El archivo XML {0} no existe", _uriXml));
                }
            }
            else
            {
                throw new InvalidOperationException("No se ha asignado el XML del CFDI");
            }
            
            // Catalog and key JSON are assigned only when non-empty, so otherwise the report keeps
            // what it already had; the remaining settings are always copied.
            if(!String.IsNullOrEmpty(_uriJsonCatalogosSat))
            {
                result.UriJsonCatalogos = _uriJsonCatalogosSat;
            }
            if(!String.IsNullOrEmpty(_jsonClavesSat))
            {
                result.JsonClavesProdUnidades = _jsonClavesSat;
            }
            result.Observaciones = _observaciones;
            result.Cancelado = _cancelado;
            result.MostrarEfectosFiscalesPago = _efectosFiscalesPago;
            // Only Previsualizar passes true; PDF and print output build the report with
            // VistaPrevia false.
            result.VistaPrevia = vistaPrevia;
            return result;
        }

        private bool GuardarPDF(string uriPDF, Type reportType)
        {
            try
            {
                Render.Save(Render.GeneratePDF(GenerarReporte(reportType)), uriPDF);
                return true;
            }
            catch(Exception ex)
            {
                // The error stored is the exception returned by InnerestException rather than the
                // one caught here.
                ex = ex.InnerestException();
                _msjError = ex.Message;
                _detalleError = ex.ToString();
            }
            
            return false;
        }

        public bool GuardarPDF(string uriPDF)
        {
            return GuardarPDF(uriPDF, typeof(ComprobanteCFDI));
        }

        public bool GuardarPDFMiniprinter(string uriPDF)
        {
            return GuardarPDF(uriPDF, typeof(ComprobanteCFDIMini));
        }

        /// <summary>
        /// Copies and printer name are applied only when impresoraPredeterminada is non-empty;
        /// otherwise copias is ignored and the default settings, or the user's dialog choices, are
        /// used. Copies below 1 become 1, e.g. 0 prints one copy and 3 prints three.
        /// </summary>
        private bool Imprimir(bool mostrarAjustes, int copias, string impresoraPredeterminada, Type reportType)
        {
            try
            {
                var report = GenerarReporte(reportType);
                var reportProcessor = new ReportProcessor();
                var reportSource = new InstanceReportSource();
                reportSource.ReportDocument = report;
                if(mostrarAjustes)
                {
                    System.Windows.Forms.PrintDialog printForm = new System.Windows.Forms.PrintDialog();
                    if(printForm.ShowDialog() == DialogResult.OK)
                    {
                        // A non-empty impresoraPredeterminada overrides the printer and copy count
                        // the user picked in the dialog.
                        if(!String.IsNullOrEmpty(impresoraPredeterminada))
                        {
                            printForm.PrinterSettings.Copies = (copias < 1) ? (short)1 : (short)copias;
                            printForm.PrinterSettings.PrinterName = impresoraPredeterminada;
                        }
                        reportProcessor.PrintReport(reportSource, printForm.PrinterSettings);
                        return true;
                    }
                }
                else
                {
                    PrinterSettings settings = new PrinterSettings();
                    if(!String.IsNullOrEmpty(impresoraPredeterminada))
                    {
                        settings.Copies = (copias < 1) ? (short)1 : (short)copias;
                        settings.PrinterName = impresoraPredeterminada;
                    }
                    reportProcessor.PrintReport(reportSource, settings);
                    return true;
                }
            }
            catch(Exception ex)
            {
                ex = ex.InnerestException();
                _msjError = ex.Message;
                _detalleError = ex.ToString();
            }

            // Also reached when the user closes the print dialog without OK; in that case no error
            // message is stored.
            return false;
        }

        public bool Imprimir(bool MostrarAjustes, int Copias, string ImpresoraPredeterminada)
        {
            return Imprimir(MostrarAjustes, Copias, ImpresoraPredeterminada, typeof(ComprobanteCFDI));
        }

        public bool ImprimirMiniprinter(bool MostrarAjustes, int Copias, string ImpresoraPredeterminada)
        {
            return Imprimir(MostrarAjustes, Copias, ImpresoraPredeterminada, typeof(ComprobanteCFDIMini));
        }

        /// <summary>
        /// Always uses the full-size layout. The viewer is shown modelessly, so true means the
        /// window opened, not that the user has closed it.
        /// </summary>
        public bool Previsualizar()
        {
            try
            {
                VisorInformes previewForm = new VisorInformes(GenerarReporte(typeof(ComprobanteCFDI), true));
                previewForm.Show();
                return true;
            }
            catch(Exception ex)
            {
                ex = ex.InnerestException();
                _msjError = ex.Message;
                _detalleError = ex.ToString();
            }

            return false;
        }
    }
}
