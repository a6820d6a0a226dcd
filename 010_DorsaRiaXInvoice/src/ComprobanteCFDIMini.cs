/*
 * Turns the XML of a CFDI into a compact Telerik report. Each constructor first builds the
 * designer items, then calls AjustarPlantilla to shrink the per-concept tax rows and the totals
 * panel and pull the bottom panel up, and then calls Setup. Setup parses the XML once and hands
 * that one object, and its parts, to the ObjectDataSource fields the report binds to; it also uses
 * it for the QR barcode. The overridden setters change state after construction: the logo, the
 * code-to-text lookup and the header text. Cancelado and VistaPrevia both write tbxEncabezado, so
 * whichever is set last decides the header.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Web.Script.Serialization;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using DorsaRia.XInvoice.CFDI;

namespace DorsaRia.XInvoice
{
    /// <summary>
    /// Summary description for ComprobanteCFDIMini.
    /// </summary>
    public partial class ComprobanteCFDIMini : ReporteSAT
    {
        /// <summary>
        /// Detail section whose height AjustarPlantilla reduces by the same amount that pnlBottom
        /// is moved up, so no blank band is left under the moved panel.
        /// </summary>
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.TextBox tbxEncabezado;
        private Telerik.Reporting.TextBox lblNoSerieCertificado;
        private Telerik.Reporting.TextBox tbxNoSerieCertificado;
        private Telerik.Reporting.Panel pnlCertificacion;
        private Telerik.Reporting.PictureBox pbxLogo;
        /// <summary>
        /// Receives the whole parsed Comprobante in Setup; the sibling DS fields below each receive
        /// one part of that same object.
        /// </summary>
        private Telerik.Reporting.ObjectDataSource DSComprobante;
        private Telerik.Reporting.TextBox lblSelloCFD;
        private Telerik.Reporting.TextBox tbxCadenaTFD;
        private Telerik.Reporting.TextBox lblSelloSAT;
        private Telerik.Reporting.TextBox tbxSelloCFD;
        private Telerik.Reporting.TextBox lblCadenaTFD;
        private Telerik.Reporting.TextBox tbxSelloSAT;
        private Telerik.Reporting.TextBox lblRepresentacionImpresa;
        private Telerik.Reporting.TextBox tbxTotalLetras;
        private Telerik.Reporting.Panel pnlEmisor;
        private Telerik.Reporting.TextBox tbxEmisorNombre;
        private Telerik.Reporting.TextBox tbxEmisorRfc;
        private Telerik.Reporting.Panel pnlObservaciones;
        private Telerik.Reporting.TextBox tbxObservaciones;
        private Telerik.Reporting.TextBox lblObservaciones;
        private Telerik.Reporting.Table tblConceptos;
        private Telerik.Reporting.TextBox tbxFechaEmision;
        private Telerik.Reporting.TextBox lblFechaEmision;
        private Telerik.Reporting.Table tblEmisor;
        private Telerik.Reporting.TextBox lblEmisorHeader;
        private Telerik.Reporting.ObjectDataSource DSEmisor;
        private Telerik.Reporting.ObjectDataSource DSReceptor;
        private Telerik.Reporting.TextBox tbxEmisorRegimen;
        private Telerik.Reporting.Table tblRecepcion;
        private Telerik.Reporting.Panel pnlReceptor;
        private Telerik.Reporting.TextBox tbxReceptorNombre;
        private Telerik.Reporting.TextBox tbxReceptorRfc;
        private Telerik.Reporting.TextBox tbxReceptorUso;
        private Telerik.Reporting.TextBox lblReceptorHeader;
        private Telerik.Reporting.ObjectDataSource DSConceptos;
        private Telerik.Reporting.ObjectDataSource DSCfdiRelacionados;
        private Telerik.Reporting.ObjectDataSource DSAddendaNS;
        private Telerik.Reporting.TextBox lblClaveProd;
        private Telerik.Reporting.TextBox tbxClaveProd;
        private Telerik.Reporting.TextBox lblConceptosHeader;
        private Telerik.Reporting.TextBox tbxSubtotal;
        private Telerik.Reporting.TextBox lblSubtotal;
        /// <summary>
        /// Totals panel that AjustarPlantilla gives a fixed height; pnlBottom is then placed just
        /// below it.
        /// </summary>
        private Telerik.Reporting.Panel pnlSubtotales;
        private Telerik.Reporting.Panel pnlDatosGnal;
        private Telerik.Reporting.TextBox tbxLugarExpedicion;
        private Telerik.Reporting.TextBox tbxTipoCambio;
        private Telerik.Reporting.TextBox lblDatosGralHeader;
        private Telerik.Reporting.Table tblDatos;
        private Telerik.Reporting.TextBox lblNombre;
        private Telerik.Reporting.TextBox lblRfc;
        private Telerik.Reporting.TextBox lblRegimenFiscal;
        private Telerik.Reporting.TextBox lblReceptorNombre;
        private Telerik.Reporting.TextBox lblReceptorRfc;
        private Telerik.Reporting.TextBox lblReceptorUso;
        private Telerik.Reporting.TextBox tbxDescuento;
        private Telerik.Reporting.TextBox lblDescuento;
        private Telerik.Reporting.TextBox tbxTraslados;
        private Telerik.Reporting.TextBox lblTraslados;
        private Telerik.Reporting.TextBox tbxRetenciones;
        private Telerik.Reporting.TextBox lblRetenciones;
        private Telerik.Reporting.TextBox tbxTotal;
        private Telerik.Reporting.TextBox lblTotal;
        private Telerik.Reporting.TextBox lblFechaCertificacion;
        private Telerik.Reporting.TextBox tbxFechaCertificacion;
        private Telerik.Reporting.TextBox tbxNoSerieCertificadoSat;
        private Telerik.Reporting.TextBox lblNoSerieCertificadoSat;
        private Telerik.Reporting.TextBox tbxMoneda;
        private Telerik.Reporting.TextBox tbxFormaPago;
        private Telerik.Reporting.TextBox tbxMetodoPago;
        private Telerik.Reporting.TextBox lblMetodoPago;
        private Telerik.Reporting.TextBox tbxTipoComp;
        private Telerik.Reporting.TextBox lblLugarExpedicion;
        private Telerik.Reporting.TextBox lblTipoComp;
        private Telerik.Reporting.TextBox lblFormaPago;
        private Telerik.Reporting.TextBox lblMoneda;
        private Telerik.Reporting.TextBox lblTipoCambio;
        private Telerik.Reporting.List lstAddendaNS;
        private Telerik.Reporting.Panel pnlPropina;
        private Telerik.Reporting.TextBox lblAddendaPropina;
        private Telerik.Reporting.TextBox tbxAddendaPropina;
        private Telerik.Reporting.Panel pnlImporte;
        private Telerik.Reporting.TextBox tbxAddendaImporte;
        private Telerik.Reporting.TextBox lblAddendaImporte;
        /// <summary>
        /// Filled only by the JsonClavesProdUnidades setter with the deserialized code-to-text
        /// dictionary; until then it keeps its designer value.
        /// </summary>
        private Telerik.Reporting.ObjectDataSource DSSimbologia;
        private Telerik.Reporting.Table tblCfdiRelacionados;
        private Telerik.Reporting.Panel pnlCntCfdiRelacionados;
        private Telerik.Reporting.TextBox tbxTipoRelacion;
        private Telerik.Reporting.TextBox lblTipoRelacion;
        private Telerik.Reporting.TextBox lblUUID;
        private Telerik.Reporting.TextBox lblCfdiRelacionadosHeader;
        private Telerik.Reporting.List lstUUID;
        private Telerik.Reporting.TextBox tbxUUID;
        private Telerik.Reporting.Table tblINE;
        private Telerik.Reporting.Panel pnlCompINE;
        private Telerik.Reporting.TextBox tbxTipoProceso;
        private Telerik.Reporting.TextBox lblINETipoProceso;
        private Telerik.Reporting.TextBox lblINETipoComite;
        private Telerik.Reporting.TextBox lblCompINEHeader;
        private Telerik.Reporting.ObjectDataSource DSINE;
        private Telerik.Reporting.TextBox lblINEContabilidad;
        private Telerik.Reporting.TextBox tbxContabilidad;
        private Telerik.Reporting.TextBox tbxTipoComite;
        private Telerik.Reporting.Table tblCompINEEntidades;
        private Telerik.Reporting.TextBox tbxINEEntidadClave;
        private Telerik.Reporting.TextBox tbxINEEntidadAmbito;
        private Telerik.Reporting.TextBox lblINEClaveHeader;
        private Telerik.Reporting.TextBox lblINEAmbitoHeader;
        private Telerik.Reporting.TextBox lblEntidades;
        private Telerik.Reporting.HtmlTextBox htxRfcProveedor;
        private Telerik.Reporting.Panel pnlConceptoImpuestos;
        private Telerik.Reporting.Table tblConceptoImpuestos;
        private Telerik.Reporting.TextBox lblCImpRetenidosHeader;
        private Telerik.Reporting.Table tblCImpuestosRetenidos;
        private Telerik.Reporting.TextBox tbxCRetencionDesc;
        private Telerik.Reporting.TextBox lblCImpTrasladadosHeader;
        private Telerik.Reporting.Table tblCImpuestosTrasladados;
        private Telerik.Reporting.TextBox tbxCTrasladoDesc;
        private Telerik.Reporting.PageHeaderSection phdBorde;
        private Telerik.Reporting.List lstImpuestosTrasladados;
        private Telerik.Reporting.List lstImpuestosRetenidos;
        private Telerik.Reporting.TextBox tbxRetencionImporte;
        private Telerik.Reporting.TextBox lblRetencionDesc;
        private Telerik.Reporting.TextBox tbxTrasladoImporte;
        private Telerik.Reporting.TextBox lblTrasladoDesc;
        private Telerik.Reporting.Panel pnlSellos;
        private Telerik.Reporting.Table tblCImpuestosLocales;
        private Telerik.Reporting.TextBox tbxCLocalDesc;
        private Telerik.Reporting.List lstImpuestosLocales;
        private Telerik.Reporting.TextBox tbxLocalImporte;
        private Telerik.Reporting.TextBox lblLocalDesc;
        private Telerik.Reporting.TextBox lblLocales;
        private Telerik.Reporting.TextBox tbxLocales;
        private Telerik.Reporting.TextBox lblCImpTLocalesHeader;
        private Telerik.Reporting.TextBox lblUnidadProd;
        private Telerik.Reporting.TextBox tbxUnidadProd;
        private Telerik.Reporting.TextBox lblCantProd;
        private Telerik.Reporting.TextBox tbxCantProd;
        private Telerik.Reporting.TextBox lblNoIdProd;
        private Telerik.Reporting.TextBox tbxNoIdProd;
        private Telerik.Reporting.TextBox lblDescProd;
        private Telerik.Reporting.TextBox tbxDescProd;
        private Telerik.Reporting.TextBox lblValorUnitProd;
        private Telerik.Reporting.TextBox tbxValorUnitProd;
        private Telerik.Reporting.TextBox lblImporteProd;
        private Telerik.Reporting.TextBox tbxImporteProd;
        private Telerik.Reporting.TextBox lblDescuentoProd;
        private Telerik.Reporting.TextBox tbxDescuentoProd;
        /// <summary>
        /// Bottom block that AjustarPlantilla moves up to sit a fixed separation below
        /// pnlSubtotales.
        /// </summary>
        private Telerik.Reporting.Panel pnlBottom;
        /// <summary>
        /// Gets its value in Setup from InformacionQR, built from the same parsed Comprobante as
        /// the data sources.
        /// </summary>
        private Telerik.Reporting.Barcode bcdCodigoBidimensional;
        private Telerik.Reporting.TextBox lblSerieFolio;
        private Telerik.Reporting.TextBox tbxSerieFolio;
        private Telerik.Reporting.TextBox tbxFolioFiscal;
        private Telerik.Reporting.TextBox lblFolioFiscal;
        private Telerik.Reporting.Table tblDatosHospedaje;
        private Telerik.Reporting.Panel pnlCntDatosHospedaje;
        private Telerik.Reporting.TextBox tbxReferencia;
        private Telerik.Reporting.TextBox tbxFechaRegistro;
        private Telerik.Reporting.TextBox tbxHabitacion;
        private Telerik.Reporting.TextBox lblHabitacion;
        private Telerik.Reporting.TextBox tbxFechaSalida;
        private Telerik.Reporting.TextBox lblReferencia;
        private Telerik.Reporting.TextBox lblFechaSalida;
        private Telerik.Reporting.TextBox lblFechaRegistro;
        private Telerik.Reporting.TextBox lblDatosHospedajeHeader;
        private Telerik.Reporting.TextBox textBox4;
        private Telerik.Reporting.TextBox tbxNumRegId;
        private Telerik.Reporting.TextBox lblNumRegId;
        private Telerik.Reporting.TextBox lblResidenciaFiscal;
        private Telerik.Reporting.Panel pnlCfdiRelacionados;
        private Telerik.Reporting.Panel pnlINE;
        private Telerik.Reporting.Panel pnlDatosHospedaje;

        #region Setters

        /// <summary>
        /// Establece la ruta absoluta de la imagen que se mostraa en el reporte como logotipo.
        /// En esta variante el logotipo se encuentrarepresentado por una imagen con forma de rectángulo horizontal.
        /// </summary>
        public override String UriLogo
        {
            set
            {
                // Any exception while loading the image hides the picture box instead of failing
                // the report, so a corrupt or unsupported file still yields a report without a
                // logo.
                try
                {
                    // When the path does not exist nothing changes: the box keeps its designer
                    // value and stays visible, and no exception is raised.
                    if (File.Exists(value))
                        this.pbxLogo.Value = System.Drawing.Image.FromFile(value);
                }
                catch (Exception ex)
                {
                    this.pbxLogo.Visible = false;
                }
            }
        }

        /// <summary>
        /// Establece la cadena json que contiene la información de las claves de unidad y de producto de servicios
        /// </summary>
        public override String JsonClavesProdUnidades
        {
            set
            {
                // The empty dictionary is only a starting value; DSSimbologia is assigned only
                // after a successful deserialize, so bad input leaves the data source as it was.
                Dictionary<String, String> parametros = new Dictionary<String, String>();
                try
                {
                    JavaScriptSerializer _jSerializer = new JavaScriptSerializer();
                    // The JSON must be one flat object whose values are all strings, for example
                    // {"key":"text"}, which gives one entry. Nested objects, arrays or a null
                    // value make the deserialize throw, and the empty catch swallows that.
                    parametros = _jSerializer.Deserialize<Dictionary<String, String>>(value);
                    this.DSSimbologia.DataSource = parametros;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Muestra una leyenda que indique que el CFDI ya fue cancelado.
        /// </summary>
        public override bool Cancelado
        {
            set
            {
                // Passing false also replaces a preview header with the plain one, because this
                // setter always writes tbxEncabezado.
                if (value)
                    this.tbxEncabezado.Value = "** COMPROBANTE FISCAL CANCELADO **";
                else
                    this.tbxEncabezado.Value = "COMPROBANTE FISCAL";
            }
        }

        /// <summary>
        /// Muestra una leyenda que indique que el CFDI es una vista previa del comprobante.
        /// </summary>
        public override bool VistaPrevia
        {
            set
            {
                // Passing false does nothing: it neither restores lblRepresentacionImpresa nor
                // resets the header, so a preview cannot be undone through this setter.
                if (value)
                {
                    this.lblRepresentacionImpresa.Visible = false;
                    this.tbxEncabezado.Value = "VISTA PREVIA DEL COMPROBANTE FISCAL";
                }
            }
        }

        #endregion

        #region CFDI Constructors
		
		/// <summary>
        /// Constructor por default  que carga desde una ruta absoluta el documento XML representativo de un CFDI.
        /// El CFDI cuenta con la versión 3.3
        /// </summary>
        /// <param name="UriXml">Ruta absoluta del documento XML que representa un CFDI</param>
        /// <param name="UriLogo">Ruta absoluta de un archivo de imagen que se mostrará como logotipo en el CFDI</param>
        public ComprobanteCFDIMini(String UriXml, String UriLogo)
        {
            // Must run first, because it creates every item that AjustarPlantilla resizes and that
            // Setup binds.
            this.InitializeComponent();
            this.AjustarPlantilla();
            // StreamReader with no encoding argument reads UTF-8 and honours a byte-order mark. A
            // missing file throws here, before Setup runs.
            using (StreamReader sr = new StreamReader(UriXml))
            {
                String XmlString = sr.ReadToEnd();
                this.Setup(XmlString);
                // The logo is set only after the XML has been parsed and bound, so a bad image
                // path can at most hide the logo; it cannot stop the report from being built.
                this.UriLogo = UriLogo;
            }
        }

        /// <summary>
        /// Constructor por default que carga desde la cadena de texto en formato XML representativo de un CFDI.
        /// El CFDI cuenta con la versión 3.3
        /// </summary>
        /// <param name="XmlString">Cadena de texto que representa el documento XML en el que se cosignan los datos de un CFDI</param>
        public ComprobanteCFDIMini(String XmlString)
        {
            // No logo is set, so pbxLogo keeps whatever the designer gave it.
            this.InitializeComponent();
            this.AjustarPlantilla();
            this.Setup(XmlString);
        }

        /// <summary>
        /// Makes the layout compact. It collapses the rows for per-concept local, transferred and
        /// withheld taxes to a minimal design height. It then fixes the totals panel height, moves
        /// the bottom panel up under it and shrinks the detail section by the distance moved.
        /// </summary>
        private void AjustarPlantilla()
        {
            // reglon is one text line, separacion is the gap left above pnlBottom, and the two
            // margins pad the totals panel.
            Unit reglon = Unit.Cm(0.18);
            // A tiny positive height rather than zero, so that these items still exist in the
            // layout but add almost no vertical space.
            Unit minimo = Unit.Cm(0.001);
            Unit separacion = Unit.Cm(0.25);
            Unit margenTextBox = Unit.Cm(0.1);
            Unit margenBottom = Unit.Cm(0.5);

            List<ReportItem> filas = new List<ReportItem>()
            {
                this.lblCImpTLocalesHeader,
                this.tbxCLocalDesc,
                this.tblCImpuestosLocales,
                this.lblCImpTrasladadosHeader,
                this.tbxCTrasladoDesc,
                this.tblCImpuestosTrasladados,
                this.lblCImpRetenidosHeader,
                this.tbxCRetencionDesc,
                this.pnlConceptoImpuestos,
                this.tblCImpuestosRetenidos
            };

            // Sets the item heights as well as the table rows below; the items in this list are
            // nested inside one another, so every level has to be shrunk.
            foreach (var filaReporte in filas)
            {
                filaReporte.Height = minimo;
            }

            // Indexes the first body row directly, so each of these tables must have at least one
            // body row or this throws.
            this.tblCImpuestosLocales.Body.Rows[0].Height = minimo;
            this.tblCImpuestosTrasladados.Body.Rows[0].Height = minimo;
            this.tblCImpuestosRetenidos.Body.Rows[0].Height = minimo;

            // The concept table must have at least two body rows; only the second is collapsed,
            // and the first keeps its designer height.
            this.tblConceptos.Body.Rows[1].Height = minimo;

            // Worked value: 0.1×2 + 0.5×2 + 0.18 = 0.2 + 1.0 + 0.18 = 1.38 cm.
            var altoContenedorTotales = (margenTextBox * 2) + (margenBottom * 2) + reglon;
            this.pnlSubtotales.Height = altoContenedorTotales;

            // Must be computed before pnlBottom.Top changes. Example: pnlSubtotales at Top 5 cm
            // with height 1.38 and separation 0.25 gives a new top of 6.63 cm. If pnlBottom was at
            // 8 cm, diferencia is 1.37 and detail shrinks by 1.37. If pnlBottom was already
            // higher, diferencia is negative and detail grows.
            var diferencia = this.pnlBottom.Top - (this.pnlSubtotales.Top + this.pnlSubtotales.Height + separacion);
            this.pnlBottom.Top = this.pnlSubtotales.Top + this.pnlSubtotales.Height + separacion;
            this.detail.Height = this.detail.Height - diferencia;

        }

        /// <summary>
        /// Parses the XML once and feeds every data source and the barcode from that single object,
        /// so all parts of the report show the same document.
        /// </summary>
        private void Setup(String xmlString)
        {
            // If this yields null, the next line's member access throws NullReferenceException.
            // The constructor then fails, and no partly bound report is returned.
            Comprobante Comprobante = LeerObjetoXml(xmlString);
            this.DSComprobante.DataSource = Comprobante;
            this.DSEmisor.DataSource = Comprobante.Emisor;
            this.DSReceptor.DataSource = Comprobante.Receptor;
            this.DSConceptos.DataSource = Comprobante.Conceptos;
            // Optional sections such as related CFDIs, the addenda and the INE complement are
            // assigned as they come. A null part simply leaves its data source empty.
            this.DSCfdiRelacionados.DataSource = Comprobante.CfdiRelacionados;
            this.DSAddendaNS.DataSource = Comprobante.AddendaNS;
            this.DSINE.DataSource = Comprobante.ComplementoINE;
            this.bcdCodigoBidimensional.Value = InformacionQR(Comprobante);
        }

        #endregion

        /// <summary>
        /// Formats a tax code for display. A null or empty code gives an empty string. With no
        /// catalog, or no entry for the code, the code comes back unchanged. Otherwise the result
        /// is the code, a dash and the catalog text; for example, code "X" with catalog text "D"
        /// gives "X-D".
        /// </summary>
        internal static String GetImpuesto(String clave)
        {
            // Returning early also keeps null and empty codes from reaching the catalog lookup.
            if (String.IsNullOrEmpty(clave)) return String.Empty;
            return ComprobanteCFDIMini.catCFDI == null || ComprobanteCFDIMini.catCFDI.Impuesto[clave] == null ? clave : clave + "-" + ComprobanteCFDIMini.catCFDI.Impuesto[clave];
        }
    }
}
