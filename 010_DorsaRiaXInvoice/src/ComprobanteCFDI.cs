/*
 * Turns one CFDI XML document into a Telerik report. Either constructor first builds the designed
 * items, then shrinks the per-concept tax tables with AjustarPlantilla. Setup then parses the XML
 * into a CFDI.Comprobante and hands it and its sub-collections to the object data sources and to
 * the QR barcode. The report items held in the fields are the only shared state, and everything
 * done after construction works by changing them. The overridden setters and SetLogo can only be
 * used on a built object, so the XML is always bound before they run; they just switch visibility
 * or swap bound values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Web.Script.Serialization;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace DorsaRia.XInvoice
{
    /// <summary>
    /// Comprobante Fiscal digital.
    /// </summary>
    public partial class ComprobanteCFDI : ReporteSAT
    {
        #region Campos
        private DetailSection detail;
        private TextBox tbxEncabezado;
        private TextBox lblNoSerieCertificado;
        private TextBox tbxNoSerieCertificado;
        private Panel pnlCertificacion;
        private PictureBox pbxLogo;
        /// <summary>
        /// Bound in Setup to the whole parsed comprobante, while the data sources below each
        /// receive one part of it.
        /// </summary>
        private ObjectDataSource DSComprobante;
        private Panel pnlTimbrado;
        private TextBox lblSelloCFD;
        private TextBox tbxCadenaTFD;
        private TextBox lblSelloSAT;
        private TextBox tbxSelloCFD;
        private TextBox lblCadenaTFD;
        private TextBox tbxSelloSAT;
        private TextBox lblRepresentacionImpresa;
        /// <summary>
        /// Written by two setters: MostrarEfectosFiscalesPago sets it either way and VistaPrevia
        /// only hides it, so whichever runs last decides what is shown.
        /// </summary>
        private TextBox lblEfectosFiscales;
        private TextBox tbxTotalLetras;
        private Panel pnlEmisor;
        private TextBox tbxEmisorNombre;
        private TextBox tbxEmisorRfc;
        private Panel pnlObservaciones;
        private TextBox tbxObservaciones;
        private TextBox lblObservaciones;
        /// <summary>
        /// AjustarPlantilla shrinks body row 1 of this table, so the table must keep at least two
        /// body rows or that indexing throws.
        /// </summary>
        private Table tblConceptos;
        private TextBox tbxDescProd;
        private TextBox tbxCantidadProd;
        private TextBox tbxPrecioProd;
        private TextBox tbxImporteProd;
        private TextBox tbxCantidad;
        private TextBox tbxDescripcion;
        private TextBox tbxPrecio;
        private TextBox tbxImporte;
        private PageFooterSection pftPie;
        private TextBox lblHoja;
        private TextBox tbxFechaEmision;
        private TextBox lblFechaEmision;
        private Table tblEmisorReceptor;
        private TextBox lblEmisorHeader;
        private TextBox tbxEmisorRegimen;
        private TextBox tbxReceptorNombre;
        private TextBox tbxReceptorRfc;
        private TextBox tbxReceptorUso;
        /// <summary>
        /// Receives comprobante.Conceptos in Setup.
        /// </summary>
        private ObjectDataSource DSConceptos;
        private ObjectDataSource DSCfdiRelacionados;
        private ObjectDataSource DSAddendaNS;
        private TextBox tbxClaveProd;
        private TextBox tbxUnidadProd;
        private TextBox tbxDescuentoProd;
        private TextBox tbxNoIdProd;
        private TextBox lblClaveProd;
        private TextBox lblUnidadProd;
        private TextBox tbxNoIdent;
        private TextBox tbxConceptoDesc;
        private TextBox tbxSubtotal;
        private TextBox lblSubtotal;
        private Panel pnlSubtotales;
        private Panel pnlDatosGnal;
        private TextBox tbxLugarExpedicion;
        private TextBox tbxTipoCambio;
        private TextBox lblDatosGralHeader;
        private Table tblDatos;
        private TextBox lblNombre;
        private TextBox lblRfc;
        private TextBox lblRegimenFiscal;
        private TextBox lblReceptorNombre;
        private TextBox lblReceptorRfc;
        private TextBox lblReceptorUso;
        private TextBox tbxDescuento;
        private TextBox lblDescuento;
        private TextBox tbxTraslados;
        private TextBox lblTraslados;
        private TextBox tbxRetenciones;
        private TextBox lblRetenciones;
        private TextBox tbxTotal;
        private TextBox lblTotal;
        private TextBox lblFechaCertificacion;
        private TextBox tbxFechaCertificacion;
        private TextBox tbxNoSerieCertificadoSat;
        private TextBox lblNoSerieCertificadoSat;
        private TextBox tbxMoneda;
        private TextBox tbxFormaPago;
        private TextBox tbxMetodoPago;
        private TextBox lblMetodoPago;
        private TextBox tbxTipoComp;
        private TextBox lblLugarExpedicion;
        private TextBox lblTipoComp;
        private TextBox lblFormaPago;
        private TextBox lblMoneda;
        private TextBox lblTipoCambio;
        private List lstAddendaNS;
        private Panel pnlPropina;
        private TextBox lblAddendaPropina;
        private TextBox tbxAddendaPropina;
        private Panel pnlImporte;
        private TextBox tbxAddendaImporte;
        private TextBox lblAddendaImporte;
        private Table tblSimbologia;
        private TextBox tbxSimbologiaClave;
        private TextBox tbxSimbologiaDesc;
        private TextBox lblClaveHeader;
        private TextBox lblDescripcionHeader;
        /// <summary>
        /// Fed only by the JsonClavesProdUnidades setter. If that setter is never called or its
        /// JSON fails to parse, this source keeps whatever it held after construction.
        /// </summary>
        private ObjectDataSource DSSimbologia;
        private Table tblCfdiRelacionados;
        private Panel pnlCntCfdiRelacionados;
        private TextBox tbxTipoRelacion;
        private TextBox lblTipoRelacion;
        private TextBox lblUUID;
        private TextBox lblCfdiRelacionadosHeader;
        private List lstUUID;
        private TextBox tbxUUID;
        private Table tblINE;
        private Panel pnlCompINE;
        private TextBox tbxTipoProceso;
        private TextBox lblINETipoProceso;
        private TextBox lblINETipoComite;
        private TextBox lblCompINEHeader;
        private ObjectDataSource DSINE;
        private TextBox lblINEContabilidad;
        private TextBox tbxContabilidad;
        private TextBox tbxTipoComite;
        private Table tblCompINEEntidades;
        private TextBox tbxINEEntidadClave;
        private TextBox tbxINEEntidadAmbito;
        private TextBox lblINEClaveHeader;
        private TextBox lblINEAmbitoHeader;
        private TextBox lblEntidades;
        private TextBox tbxINEEntidadContabilidad;
        private TextBox lblINEContabilidadHeader;
        private HtmlTextBox htxSerieFolio;
        private HtmlTextBox htxFolioFiscal;
        private HtmlTextBox htxRfcProveedor;
        private Panel pnlConceptoImpuestos;
        private PageHeaderSection phdBorde;
        private List lstImpuestosTrasladados;
        private List lstImpuestosRetenidos;
        private TextBox tbxRetencionImporte;
        private TextBox lblRetencionDesc;
        private TextBox tbxTrasladoImporte;
        private TextBox lblTrasladoDesc;
        private Panel pnlAnotaciones;
        private Panel pnlCadenaOriginal;
        private Panel pnlSellos;
        private List lstImpuestosLocales;
        private TextBox tbxLocalImporte;
        private TextBox lblLocalDesc;
        private TextBox lblLocales;
        private TextBox tbxLocales;
        /// <summary>
        /// Its Value is set once in Setup from InformacionQR of the same parsed comprobante that
        /// the data sources receive.
        /// </summary>
        private Barcode bcdCodigoBidimensional;
        private Table tblDatosHospedaje;
        private Panel pnlCntDatosHospedaje;
        private TextBox tbxReferencia;
        private TextBox tbxFechaSalida;
        private TextBox tbxHabitacion;
        private TextBox lblHabitacion;
        private TextBox tbxFechaRegistro;
        private TextBox lblReferencia;
        private TextBox lblFechaRegistro;
        private TextBox lblFechaSalida;
        private TextBox lblDatosHospedajeHeader;
        private TextBox tbxResidenciaFiscal;
        private TextBox lblResidenciaFiscal;
        private TextBox tbxNumRegId;
        private TextBox lblNumRegId;
        private Panel pnlCfdiRelacionados;
        private Panel pnlINE;
        private Panel pnlDatosHospedaje;
        /// <summary>
        /// Shown or hidden by the Cancelado setter.
        /// </summary>
        private PictureBox pbxCancelado;
        private TextBox spcCntEmisorReceptor;
        private TextBox spcHeaderReceptorEmisor;
        private TextBox lblReceptorHeader;
        private Panel pnlReceptor;
        private TextBox lblSimbologia;
        /// <summary>
        /// The VistaPrevia setter can only make this visible and never hides it again.
        /// </summary>
        private PictureBox pbxPrevisualizacion;
        private Panel pnlPagos;
        private Table tblPagos;
        private Panel pnlCompPagos;
        private TextBox tbxFormaDePagoP;
        private TextBox tbxMonedaP;
        private TextBox tbxTipoCambioP;
        private TextBox lblTipoCambioP;
        private TextBox tbxFechaPago;
        private TextBox lblFormaDePagoP;
        private TextBox lblFechaPago;
        private TextBox lblMonedaP;
        private TextBox lblCompPagosHeader;
        private TextBox tbxNumOperacion;
        private TextBox tbxRfcEmisorCtaOrd;
        private TextBox tbxNomBancoOrdExt;
        private TextBox lblNomBancoOrdExt;
        private TextBox tbxMonto;
        private TextBox lblNumOperacion;
        private TextBox lblMonto;
        private TextBox lblRfcEmisorCtaOrd;
        private TextBox tbxRfcEmisorCtaBen;
        private TextBox tbxCtaBeneficiario;
        private TextBox tbxTipoCadPago;
        private TextBox lblTipoCadPago;
        private TextBox tbxCtaOrdenante;
        private TextBox lblRfcEmisorCtaBen;
        private TextBox lblCtaOrdenante;
        private TextBox lblCtaBeneficiario;
        private Table tblDocRelacionado;
        private TextBox tbxPagosDoctoUuid;
        private TextBox tbxPagosDoctoMetodoPago;
        private TextBox tbxPagosDoctoNoParcialidad;
        private TextBox lblPagosUuidHeader;
        private TextBox lblPagosMetodoPagoHeader;
        private TextBox lblPagosNoParcHeader;
        private TextBox lblDoctosRelacionados;
        private TextBox tbxPagosDoctoSerie;
        private TextBox tbxPagosDoctoFolio;
        private TextBox lblPagosSerieHeader;
        private TextBox lblPagosFolioHeader;
        private TextBox tbxPagosDoctoSaldoAnterior;
        private TextBox tbxPagosDoctoImportePagado;
        private TextBox tbxPagosDoctoSaldoInsoluto;
        private TextBox lblPagosSaldoAnteriorHeader;
        private TextBox lblPagosImportePagadoHeader;
        private TextBox lblPagosSaldoInsolutoHeader;
        /// <summary>
        /// Receives the Pago collection of the payments complement, or null when the comprobante
        /// has no such complement.
        /// </summary>
        private ObjectDataSource DSPagos;
        private Panel pnlPagoIzq;
        private Panel pnlPagoDer;
        private Panel pnlDesglose;
        private TextBox lblCertPago;
        private TextBox tbxCertPago;
        private TextBox lblCadPago;
        private TextBox tbxCadPago;
        private TextBox lblSelloPago;
        private TextBox tbxSelloPago;
        private TextBox tbxPagosDoctoTipoCambio;
        private TextBox tbxPagosDoctoMoneda;
        private TextBox lblPagosMonedaHeader;
        private TextBox lblPagosTipoCambioHeader;
        private TextBox tbxCLocalImporte;
        private TextBox tbxCLocalDesc;
        private Table tblCImpuestosLocales;
        private TextBox tbxCRetencionImporte;
        private TextBox tbxCRetencionDesc;
        private Table tblCImpuestosRetenidos;
        private TextBox tbxCTrasladoImporte;
        private TextBox tbxCTrasladoDesc;
        /// <summary>
        /// Like the retained and local tables, this table is brought down to 0.001 cm by
        /// AjustarPlantilla, together with its header, its cells and its first body row.
        /// </summary>
        private Table tblCImpuestosTrasladados;
        private TextBox lblCImpTLocalesHeader;
        private TextBox lblCImpRetenidosHeader;
        private TextBox lblCImpTrasladadosHeader;
        private Table tblConceptoImpuestos;
        #endregion

        #region Propiedades
        /// <summary>
        /// A path that does not exist, including null, leaves the logo untouched and visible. An
        /// existing file that Image.FromFile cannot load hides the picture box instead of failing
        /// the whole report.
        /// </summary>
        public override string UriLogo
        {
            set
            {
                try
                {
                    if (System.IO.File.Exists(value))
                    {
                        pbxLogo.Value = System.Drawing.Image.FromFile(value);
                    }
                }
                catch (Exception)
                {
                    // Every load error ends here, so a bad logo file only removes the logo from
                    // the page.
                    pbxLogo.Visible = false;
                }
            }
        }

        public override string JsonClavesProdUnidades
        {
            set
            {
                Dictionary<string , string> diccionario = new Dictionary<string , string>();
                try
                {
                    JavaScriptSerializer serializador = new JavaScriptSerializer();
                    // A JSON object such as {"A":"Uno"} becomes a one-entry dictionary with key A
                    // and value Uno.
                    diccionario = serializador.Deserialize<Dictionary<string , string>>(value);
                    // The source is assigned only after Deserialize returns, so invalid JSON skips
                    // this line and leaves DSSimbologia as it was.
                    DSSimbologia.DataSource = diccionario;                    
                }
                catch (Exception)
                {
                }

            }
        }

        public override bool Cancelado
        {
            set
            {
                // Visibility is set in both directions, so a later false hides a stamp that was
                // shown earlier.
                this.pbxCancelado.Visible = value;
            }
        }

        public override bool MostrarEfectosFiscalesPago
        {
            set
            {
                // Setting this to true after VistaPrevia(true) shows the label again, even in
                // preview mode.
                this.lblEfectosFiscales.Visible = value;
            }
        }

        /// <summary>
        /// Muestra una imagen en las ocaciones donde un XML no ha sido certificado.
        /// </summary>
        public override bool VistaPrevia
        {
            set
            {
                // A false value changes nothing: it neither restores the two labels nor hides the
                // preview image, so preview mode cannot be undone through this property.
                if(value)
                {
                    lblRepresentacionImpresa.Visible = false;
                    lblEfectosFiscales.Visible = false;
                    this.pbxPrevisualizacion.Visible = true;
                }
            }
        }
        #endregion

        #region Métodos
        /// <summary>
        /// Initializes a new instance of the <see cref="ComprobanteCFDI" /> class.
        /// Crea una nueva instancia de ComprobanteCFDI tomando como fuente de datos un archivo XML.
        /// </summary>
        /// <param name="UriXml">Dirección del archivo XML.</param>
        /// <param name="UriLogo">Dirección del logo.</param>
        public ComprobanteCFDI(string UriXml , string UriLogo)
        {
            // The report items must exist before AjustarPlantilla and Setup touch them, so this
            // call comes first in both constructors.
            InitializeComponent();
            AjustarPlantilla();

            //Lee el XML
            using(System.IO.StreamReader sr = new System.IO.StreamReader(UriXml))
            {
                // The whole file is read into one string and then handled exactly as in the
                // XmlString constructor. A missing or unreadable path throws from the StreamReader
                // before any data is bound.
                string textoXml = sr.ReadToEnd();
                Setup(textoXml);
                // The logo is applied after the data is bound. A null or nonexistent logo path
                // just leaves the logo as designed.
                this.UriLogo = UriLogo;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComprobanteCFDI" /> class.
        /// Crea una nueva instancia de ComprobanteCFDI tomando como fuente de datos una cadena que representa un archivo XML.
        /// </summary>
        /// <param name="XmlString">Cadena que contiene un XML.</param>
        public ComprobanteCFDI(string XmlString)
        {
            InitializeComponent();
            AjustarPlantilla();
            // Unlike the path constructor, this one sets no logo; UriLogo or SetLogo can add one
            // afterwards.
            Setup(XmlString);
        }

        private void AjustarPlantilla()
        {
            // 0.001 cm is one hundredth of a millimetre, so these items start with effectively no
            // fixed height and take space only through their content.
            Unit tamanoCelda = Telerik.Reporting.Drawing.Unit.Cm( 0.001 );

            foreach (ReportItem itm in new List<ReportItem>{
                lblCImpTrasladadosHeader, tbxCTrasladoDesc, tbxCTrasladoImporte, tblCImpuestosTrasladados,
                lblCImpRetenidosHeader, tbxCRetencionDesc, tbxCRetencionImporte, tblCImpuestosRetenidos,
                lblCImpTLocalesHeader, tbxCLocalDesc, tbxCLocalImporte, pnlConceptoImpuestos, tblCImpuestosLocales}) 
            {
                // The list covers the three tax tables, their headers and cells, and the panel
                // that holds them, so each gets the same near-zero height.
                itm.Height = tamanoCelda;
            }

            //Ajuste de alto en conceptos de impuestos
            tblCImpuestosTrasladados.Body.Rows[0].Height = tamanoCelda;
            tblCImpuestosRetenidos.Body.Rows[0].Height = tamanoCelda;
            tblCImpuestosLocales.Body.Rows[0].Height = tamanoCelda;

            //Ajuste de alto de conceptos para impuestos locales en blanco
            tblConceptos.Body.Rows[1].Height = tamanoCelda;

        }

        private void Setup(string xmlString)
        {
            // If parsing yields null, the next line throws NullReferenceException and nothing gets
            // bound.
            CFDI.Comprobante comprobante = LeerObjetoXml(xmlString);
            DSComprobante.DataSource = comprobante;
            DSConceptos.DataSource = comprobante.Conceptos;
            // These sub-collections are assigned without null checks, unlike Pago below, so a
            // section missing from the XML reaches its source as null.
            DSCfdiRelacionados.DataSource = comprobante.CfdiRelacionados;
            DSAddendaNS.DataSource = comprobante.AddendaNS;
            DSINE.DataSource = comprobante.ComplementoINE;            
            // The null-conditional operator gives null instead of throwing when ComplementoPagos
            // is absent, so invoices without a payments complement still bind.
            DSPagos.DataSource = comprobante.ComplementoPagos?.Pago;
            // The QR content is computed once, here. Later changes to the data sources do not
            // update it.
            bcdCodigoBidimensional.Value = InformacionQR(comprobante);
        }

        /// <summary>
        /// Stream counterpart of UriLogo: a null stream leaves the logo as it is, and an image that
        /// cannot be read hides pbxLogo. The stream is neither closed nor disposed here, so the
        /// caller keeps ownership of it.
        /// </summary>
        public void SetLogo(System.IO.Stream value)
        {
            try
            {
                if (value != null)
                {
                    pbxLogo.Value = System.Drawing.Image.FromStream(value);
                }
            }
            catch (Exception)
            {
                // Any error from Image.FromStream ends here, so an unreadable logo only removes
                // the picture and never stops the report.
                pbxLogo.Visible = false;
            }
        }
        #endregion
    }   
}
