/*
 * Builds the invoice report layout by creating every item and data source, then sizing and placing
 * the header blocks.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

#endregion

namespace DorsaRia.XInvoice
{
    public partial class ComprobanteCFDI : ReporteSAT
    {
        /// <summary>
        /// All items are created first so that later panel and section AddRange calls can refer to
        /// them.
        /// </summary>
        private void InitializeComponent()
        {
            lblDatosGralHeader = new Telerik.Reporting.TextBox();
            lblClaveProd = new Telerik.Reporting.TextBox();
            lblUnidadProd = new Telerik.Reporting.TextBox();
            tbxCantidad = new Telerik.Reporting.TextBox();
            tbxNoIdent = new Telerik.Reporting.TextBox();
            tbxDescripcion = new Telerik.Reporting.TextBox();
            tbxPrecio = new Telerik.Reporting.TextBox();
            tbxConceptoDesc = new Telerik.Reporting.TextBox();
            tbxImporte = new Telerik.Reporting.TextBox();
            lblCfdiRelacionadosHeader = new Telerik.Reporting.TextBox();
            lblCompINEHeader = new Telerik.Reporting.TextBox();
            lblINEClaveHeader = new Telerik.Reporting.TextBox();
            lblINEAmbitoHeader = new Telerik.Reporting.TextBox();
            lblINEContabilidadHeader = new Telerik.Reporting.TextBox();
            lblEntidades = new Telerik.Reporting.TextBox();
            lblDatosHospedajeHeader = new Telerik.Reporting.TextBox();
            lblEmisorHeader = new Telerik.Reporting.TextBox();
            spcHeaderReceptorEmisor = new Telerik.Reporting.TextBox();
            lblReceptorHeader = new Telerik.Reporting.TextBox();
            lblCompPagosHeader = new Telerik.Reporting.TextBox();
            lblPagosUuidHeader = new Telerik.Reporting.TextBox();
            lblPagosMonedaHeader = new Telerik.Reporting.TextBox();
            lblPagosTipoCambioHeader = new Telerik.Reporting.TextBox();
            lblPagosMetodoPagoHeader = new Telerik.Reporting.TextBox();
            lblPagosNoParcHeader = new Telerik.Reporting.TextBox();
            lblPagosSerieHeader = new Telerik.Reporting.TextBox();
            lblPagosFolioHeader = new Telerik.Reporting.TextBox();
            lblPagosSaldoAnteriorHeader = new Telerik.Reporting.TextBox();
            lblPagosImportePagadoHeader = new Telerik.Reporting.TextBox();
            lblPagosSaldoInsolutoHeader = new Telerik.Reporting.TextBox();
            lblDoctosRelacionados = new Telerik.Reporting.TextBox();
            lblClaveHeader = new Telerik.Reporting.TextBox();
            lblDescripcionHeader = new Telerik.Reporting.TextBox();
            lblSimbologia = new Telerik.Reporting.TextBox();
            DSCfdiRelacionados = new Telerik.Reporting.ObjectDataSource();
            DSINE = new Telerik.Reporting.ObjectDataSource();
            DSSimbologia = new Telerik.Reporting.ObjectDataSource();
            DSAddendaNS = new Telerik.Reporting.ObjectDataSource();
            DSPagos = new Telerik.Reporting.ObjectDataSource();
            detail = new Telerik.Reporting.DetailSection();
            tbxEncabezado = new Telerik.Reporting.TextBox();
            pnlCertificacion = new Telerik.Reporting.Panel();
            lblNoSerieCertificado = new Telerik.Reporting.TextBox();
            tbxNoSerieCertificado = new Telerik.Reporting.TextBox();
            tbxFechaEmision = new Telerik.Reporting.TextBox();
            lblFechaEmision = new Telerik.Reporting.TextBox();
            lblFechaCertificacion = new Telerik.Reporting.TextBox();
            tbxFechaCertificacion = new Telerik.Reporting.TextBox();
            tbxNoSerieCertificadoSat = new Telerik.Reporting.TextBox();
            lblNoSerieCertificadoSat = new Telerik.Reporting.TextBox();
            pbxLogo = new Telerik.Reporting.PictureBox();
            pnlTimbrado = new Telerik.Reporting.Panel();
            pnlCadenaOriginal = new Telerik.Reporting.Panel();
            lblCadenaTFD = new Telerik.Reporting.TextBox();
            htxRfcProveedor = new Telerik.Reporting.HtmlTextBox();
            tbxCadenaTFD = new Telerik.Reporting.TextBox();
            pnlSellos = new Telerik.Reporting.Panel();
            lblSelloCFD = new Telerik.Reporting.TextBox();
            tbxSelloCFD = new Telerik.Reporting.TextBox();
            lblSelloSAT = new Telerik.Reporting.TextBox();
            tbxSelloSAT = new Telerik.Reporting.TextBox();
            bcdCodigoBidimensional = new Telerik.Reporting.Barcode();
            pbxPrevisualizacion = new Telerik.Reporting.PictureBox();
            lblRepresentacionImpresa = new Telerik.Reporting.TextBox();
            lblEfectosFiscales = new Telerik.Reporting.TextBox();
            tblDatos = new Telerik.Reporting.Table();
            pnlDatosGnal = new Telerik.Reporting.Panel();
            tbxLugarExpedicion = new Telerik.Reporting.TextBox();
            tbxTipoCambio = new Telerik.Reporting.TextBox();
            tbxMoneda = new Telerik.Reporting.TextBox();
            tbxFormaPago = new Telerik.Reporting.TextBox();
            tbxMetodoPago = new Telerik.Reporting.TextBox();
            lblMetodoPago = new Telerik.Reporting.TextBox();
            tbxTipoComp = new Telerik.Reporting.TextBox();
            lblLugarExpedicion = new Telerik.Reporting.TextBox();
            lblTipoComp = new Telerik.Reporting.TextBox();
            lblFormaPago = new Telerik.Reporting.TextBox();
            lblMoneda = new Telerik.Reporting.TextBox();
            lblTipoCambio = new Telerik.Reporting.TextBox();
            DSComprobante = new Telerik.Reporting.ObjectDataSource();
            tblConceptos = new Telerik.Reporting.Table();
            tbxDescProd = new Telerik.Reporting.TextBox();
            tbxCantidadProd = new Telerik.Reporting.TextBox();
            tbxPrecioProd = new Telerik.Reporting.TextBox();
            tbxImporteProd = new Telerik.Reporting.TextBox();
            tbxClaveProd = new Telerik.Reporting.TextBox();
            tbxUnidadProd = new Telerik.Reporting.TextBox();
            tbxDescuentoProd = new Telerik.Reporting.TextBox();
            tbxNoIdProd = new Telerik.Reporting.TextBox();
            pnlConceptoImpuestos = new Telerik.Reporting.Panel();
            tblConceptoImpuestos = new Telerik.Reporting.Table();
            lblCImpTrasladadosHeader = new Telerik.Reporting.TextBox();
            lblCImpRetenidosHeader = new Telerik.Reporting.TextBox();
            lblCImpTLocalesHeader = new Telerik.Reporting.TextBox();
            tblCImpuestosTrasladados = new Telerik.Reporting.Table();
            tbxCTrasladoDesc = new Telerik.Reporting.TextBox();
            tbxCTrasladoImporte = new Telerik.Reporting.TextBox();
            tblCImpuestosRetenidos = new Telerik.Reporting.Table();
            tbxCRetencionDesc = new Telerik.Reporting.TextBox();
            tbxCRetencionImporte = new Telerik.Reporting.TextBox();
            tblCImpuestosLocales = new Telerik.Reporting.Table();
            tbxCLocalDesc = new Telerik.Reporting.TextBox();
            tbxCLocalImporte = new Telerik.Reporting.TextBox();
            DSConceptos = new Telerik.Reporting.ObjectDataSource();
            htxSerieFolio = new Telerik.Reporting.HtmlTextBox();
            htxFolioFiscal = new Telerik.Reporting.HtmlTextBox();
            pnlCfdiRelacionados = new Telerik.Reporting.Panel();
            tblCfdiRelacionados = new Telerik.Reporting.Table();
            pnlCntCfdiRelacionados = new Telerik.Reporting.Panel();
            tbxTipoRelacion = new Telerik.Reporting.TextBox();
            lblTipoRelacion = new Telerik.Reporting.TextBox();
            lblUUID = new Telerik.Reporting.TextBox();
            lstUUID = new Telerik.Reporting.List();
            tbxUUID = new Telerik.Reporting.TextBox();
            pnlINE = new Telerik.Reporting.Panel();
            tblINE = new Telerik.Reporting.Table();
            pnlCompINE = new Telerik.Reporting.Panel();
            tbxTipoProceso = new Telerik.Reporting.TextBox();
            lblINETipoProceso = new Telerik.Reporting.TextBox();
            lblINETipoComite = new Telerik.Reporting.TextBox();
            lblINEContabilidad = new Telerik.Reporting.TextBox();
            tbxContabilidad = new Telerik.Reporting.TextBox();
            tbxTipoComite = new Telerik.Reporting.TextBox();
            tblCompINEEntidades = new Telerik.Reporting.Table();
            tbxINEEntidadClave = new Telerik.Reporting.TextBox();
            tbxINEEntidadAmbito = new Telerik.Reporting.TextBox();
            tbxINEEntidadContabilidad = new Telerik.Reporting.TextBox();
            pnlDatosHospedaje = new Telerik.Reporting.Panel();
            tblDatosHospedaje = new Telerik.Reporting.Table();
            pnlCntDatosHospedaje = new Telerik.Reporting.Panel();
            tbxReferencia = new Telerik.Reporting.TextBox();
            tbxFechaSalida = new Telerik.Reporting.TextBox();
            tbxHabitacion = new Telerik.Reporting.TextBox();
            lblHabitacion = new Telerik.Reporting.TextBox();
            tbxFechaRegistro = new Telerik.Reporting.TextBox();
            lblReferencia = new Telerik.Reporting.TextBox();
            lblFechaRegistro = new Telerik.Reporting.TextBox();
            lblFechaSalida = new Telerik.Reporting.TextBox();
            pbxCancelado = new Telerik.Reporting.PictureBox();
            tblEmisorReceptor = new Telerik.Reporting.Table();
            pnlEmisor = new Telerik.Reporting.Panel();
            tbxEmisorNombre = new Telerik.Reporting.TextBox();
            tbxEmisorRfc = new Telerik.Reporting.TextBox();
            tbxEmisorRegimen = new Telerik.Reporting.TextBox();
            lblNombre = new Telerik.Reporting.TextBox();
            lblRfc = new Telerik.Reporting.TextBox();
            lblRegimenFiscal = new Telerik.Reporting.TextBox();
            spcCntEmisorReceptor = new Telerik.Reporting.TextBox();
            pnlReceptor = new Telerik.Reporting.Panel();
            lblReceptorNombre = new Telerik.Reporting.TextBox();
            tbxReceptorNombre = new Telerik.Reporting.TextBox();
            lblReceptorRfc = new Telerik.Reporting.TextBox();
            tbxReceptorRfc = new Telerik.Reporting.TextBox();
            lblReceptorUso = new Telerik.Reporting.TextBox();
            tbxReceptorUso = new Telerik.Reporting.TextBox();
            lblResidenciaFiscal = new Telerik.Reporting.TextBox();
            tbxResidenciaFiscal = new Telerik.Reporting.TextBox();
            lblNumRegId = new Telerik.Reporting.TextBox();
            tbxNumRegId = new Telerik.Reporting.TextBox();
            pnlPagos = new Telerik.Reporting.Panel();
            tblPagos = new Telerik.Reporting.Table();
            pnlCompPagos = new Telerik.Reporting.Panel();
            tblDocRelacionado = new Telerik.Reporting.Table();
            tbxPagosDoctoUuid = new Telerik.Reporting.TextBox();
            tbxPagosDoctoMetodoPago = new Telerik.Reporting.TextBox();
            tbxPagosDoctoNoParcialidad = new Telerik.Reporting.TextBox();
            tbxPagosDoctoSerie = new Telerik.Reporting.TextBox();
            tbxPagosDoctoFolio = new Telerik.Reporting.TextBox();
            tbxPagosDoctoSaldoAnterior = new Telerik.Reporting.TextBox();
            tbxPagosDoctoImportePagado = new Telerik.Reporting.TextBox();
            tbxPagosDoctoSaldoInsoluto = new Telerik.Reporting.TextBox();
            tbxPagosDoctoTipoCambio = new Telerik.Reporting.TextBox();
            tbxPagosDoctoMoneda = new Telerik.Reporting.TextBox();
            pnlPagoIzq = new Telerik.Reporting.Panel();
            lblFechaPago = new Telerik.Reporting.TextBox();
            tbxFechaPago = new Telerik.Reporting.TextBox();
            lblMonedaP = new Telerik.Reporting.TextBox();
            tbxMonedaP = new Telerik.Reporting.TextBox();
            lblMonto = new Telerik.Reporting.TextBox();
            tbxMonto = new Telerik.Reporting.TextBox();
            lblRfcEmisorCtaOrd = new Telerik.Reporting.TextBox();
            tbxRfcEmisorCtaOrd = new Telerik.Reporting.TextBox();
            lblCtaOrdenante = new Telerik.Reporting.TextBox();
            tbxCtaOrdenante = new Telerik.Reporting.TextBox();
            lblCtaBeneficiario = new Telerik.Reporting.TextBox();
            tbxCtaBeneficiario = new Telerik.Reporting.TextBox();
            lblCertPago = new Telerik.Reporting.TextBox();
            tbxCertPago = new Telerik.Reporting.TextBox();
            pnlPagoDer = new Telerik.Reporting.Panel();
            lblFormaDePagoP = new Telerik.Reporting.TextBox();
            tbxFormaDePagoP = new Telerik.Reporting.TextBox();
            lblTipoCambioP = new Telerik.Reporting.TextBox();
            tbxTipoCambioP = new Telerik.Reporting.TextBox();
            lblNumOperacion = new Telerik.Reporting.TextBox();
            tbxNumOperacion = new Telerik.Reporting.TextBox();
            lblNomBancoOrdExt = new Telerik.Reporting.TextBox();
            tbxNomBancoOrdExt = new Telerik.Reporting.TextBox();
            lblRfcEmisorCtaBen = new Telerik.Reporting.TextBox();
            tbxRfcEmisorCtaBen = new Telerik.Reporting.TextBox();
            lblTipoCadPago = new Telerik.Reporting.TextBox();
            tbxTipoCadPago = new Telerik.Reporting.TextBox();
            lblCadPago = new Telerik.Reporting.TextBox();
            tbxCadPago = new Telerik.Reporting.TextBox();
            lblSelloPago = new Telerik.Reporting.TextBox();
            tbxSelloPago = new Telerik.Reporting.TextBox();
            pnlDesglose = new Telerik.Reporting.Panel();
            pnlAnotaciones = new Telerik.Reporting.Panel();
            tblSimbologia = new Telerik.Reporting.Table();
            tbxSimbologiaClave = new Telerik.Reporting.TextBox();
            tbxSimbologiaDesc = new Telerik.Reporting.TextBox();
            pnlObservaciones = new Telerik.Reporting.Panel();
            tbxObservaciones = new Telerik.Reporting.TextBox();
            lblObservaciones = new Telerik.Reporting.TextBox();
            tbxTotalLetras = new Telerik.Reporting.TextBox();
            pnlSubtotales = new Telerik.Reporting.Panel();
            lblSubtotal = new Telerik.Reporting.TextBox();
            tbxSubtotal = new Telerik.Reporting.TextBox();
            tbxDescuento = new Telerik.Reporting.TextBox();
            lblDescuento = new Telerik.Reporting.TextBox();
            tbxTraslados = new Telerik.Reporting.TextBox();
            lblTraslados = new Telerik.Reporting.TextBox();
            tbxRetenciones = new Telerik.Reporting.TextBox();
            lblRetenciones = new Telerik.Reporting.TextBox();
            lstAddendaNS = new Telerik.Reporting.List();
            pnlPropina = new Telerik.Reporting.Panel();
            lblAddendaPropina = new Telerik.Reporting.TextBox();
            tbxAddendaPropina = new Telerik.Reporting.TextBox();
            pnlImporte = new Telerik.Reporting.Panel();
            lblAddendaImporte = new Telerik.Reporting.TextBox();
            tbxAddendaImporte = new Telerik.Reporting.TextBox();
            lstImpuestosTrasladados = new Telerik.Reporting.List();
            tbxTrasladoImporte = new Telerik.Reporting.TextBox();
            lblTrasladoDesc = new Telerik.Reporting.TextBox();
            lstImpuestosRetenidos = new Telerik.Reporting.List();
            tbxRetencionImporte = new Telerik.Reporting.TextBox();
            lblRetencionDesc = new Telerik.Reporting.TextBox();
            lblTotal = new Telerik.Reporting.TextBox();
            tbxTotal = new Telerik.Reporting.TextBox();
            lstImpuestosLocales = new Telerik.Reporting.List();
            tbxLocalImporte = new Telerik.Reporting.TextBox();
            lblLocalDesc = new Telerik.Reporting.TextBox();
            lblLocales = new Telerik.Reporting.TextBox();
            tbxLocales = new Telerik.Reporting.TextBox();
            pftPie = new Telerik.Reporting.PageFooterSection();
            lblHoja = new Telerik.Reporting.TextBox();
            phdBorde = new Telerik.Reporting.PageHeaderSection();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // lblDatosGralHeader
            // 
            lblDatosGralHeader.Name = "lblDatosGralHeader";
            lblDatosGralHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(20.399999618530273d), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046448d));
            lblDatosGralHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            lblDatosGralHeader.Style.BorderColor.Default = System.Drawing.Color.Silver;
            lblDatosGralHeader.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            lblDatosGralHeader.Style.Font.Bold = true;
            lblDatosGralHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            lblDatosGralHeader.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            lblDatosGralHeader.Value = "DATOS GENERALES";
            // 
            // lblClaveProd
            // 
            lblClaveProd.CanGrow = false;
            lblClaveProd.Name = "lblClaveProd";
            lblClaveProd.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.9165227413177490d), Telerik.Reporting.Drawing.Unit.Cm(0.5d));
            lblClaveProd.Style.BackgroundColor = System.Drawing.Color.Silver;
            lblClaveProd.Style.Font.Bold = true;
            lblClaveProd.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            lblClaveProd.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            lblClaveProd.StyleName = "";
            lblClaveProd.Value = "CLAVE";
            // 
            // lblUnidadProd
            // 
            lblUnidadProd.Name = "lblUnidadProd";
            lblUnidadProd.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.0625045299530030d), Telerik.Reporting.Drawing.Unit.Cm(0.5d));
            lblUnidadProd.Style.BackgroundColor = System.Drawing.Color.Silver;
            lblUnidadProd.Style.Font.Bold = true;
            lblUnidadProd.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            lblUnidadProd.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            lblUnidadProd.StyleName = "";
            lblUnidadProd.Value = "UNIDAD";
            // 
            // tbxCantidad
            // 
            tbxCantidad.Name = "tbxCantidad";
            tbxCantidad.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.0377151966094970d), Telerik.Reporting.Drawing.Unit.Cm(0.5d));
            tbxCantidad.Style.BackgroundColor = System.Drawing.Color.Silver;
            tbxCantidad.Style.Font.Bold = true;
            tbxCantidad.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            tbxCantidad.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            tbxCantidad.Value = "CANT";
            // 
            // tbxNoIdent
            // 
            tbxNoIdent.Name = "tbxNoIdent";
            tbxNoIdent.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.9895149469375610d), Telerik.Reporting.Drawing.Unit.Cm(0.5d));
            tbxNoIdent.Style.BackgroundColor = System.Drawing.Color.Silver;
            tbxNoIdent.Style.Font.Bold = true;
            tbxNoIdent.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            tbxNoIdent.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            tbxNoIdent.StyleName = "";
            tbxNoIdent.Value = "NO. ID";
            // 
            // tbxDescripcion
            // 
            tbxDescripcion.Name = "tbxDescripcion";
            tbxDescripcion.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.9300003051757810d), Telerik.Reporting.Drawing.Unit.Cm(0.5d));
            tbxDescripcion.Style.BackgroundColor = System.Drawing.Color.Silver;
            tbxDescripcion.Style.Font.Bold = true;
            tbxDescripcion.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            tbxDescripcion.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            tbxDescripcion.Value = "DESCRIPCIÓN";
            // 
            // tbxPrecio
            // 
            tbxPrecio.CanGrow = false;
            tbxPrecio.Name = "tbxPrecio";
            tbxPrecio.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.2000002861022950d), Telerik.Reporting.Drawing.Unit.Cm(0.5d));
            tbxPrecio.Style.BackgroundColor = System.Drawing.Color.Silver;
            tbxPrecio.Style.Font.Bold = true;
            tbxPrecio.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(9d);
            tbxPrecio.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            tbxPrecio.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            tbxPrecio.StyleName = "";
            tbxPrecio.Value = "VALOR UNITARIO";
            // 
            // tbxConceptoDesc
            // 
            tbxConceptoDesc.CanGrow = false;
            tbxConceptoDesc.Name = "tbxConceptoDesc";
            tbxConceptoDesc.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.0576000213623047d), Telerik.Reporting.Drawing.Unit.Cm(0.5d));
            tbxConceptoDesc.Style.BackgroundColor = System.Drawing.Color.Silver;
            tbxConceptoDesc.Style.Font.Bold = true;
            tbxConceptoDesc.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            tbxConceptoDesc.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            tbxConceptoDesc.StyleName = "";
            tbxConceptoDesc.Value = "DESC";
            // 
            // tbxImporte
            // 
            tbxImporte.CanGrow = false;
            tbxImporte.Name = "tbxImporte";
            tbxImporte.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.2067942619323730d), Telerik.Reporting.Drawing.Unit.Cm(0.5d));
            tbxImporte.Style.BackgroundColor = System.Drawing.Color.Silver;
            tbxImporte.Style.Font.Bold = true;
            tbxImporte.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            tbxImporte.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            tbxImporte.StyleName = "";
            tbxImporte.Value = "IMPORTE";
            // 
            // lblCfdiRelacionadosHeader
            // 
            lblCfdiRelacionadosHeader.Name = "lblCfdiRelacionadosHeader";
            lblCfdiRelacionadosHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(20.399999618530273d), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046448d));
            lblCfdiRelacionadosHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            lblCfdiRelacionadosHeader.Style.BorderColor.Default = System.Drawing.Color.Silver;
            lblCfdiRelacionadosHeader.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            lblCfdiRelacionadosHeader.Style.Font.Bold = true;
            lblCfdiRelacionadosHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            lblCfdiRelacionadosHeader.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            lblCfdiRelacionadosHeader.Value = "CFDI RELACIONADOS";
            // 
            // lblCompINEHeader
            // 
            lblCompINEHeader.Name = "lblCompINEHeader";
            lblCompINEHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(20.399999618530273d), Telerik.Reporting.Drawing.Unit.Cm(0.40000006556510925d));
            lblCompINEHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            lblCompINEHeader.Style.BorderColor.Default = System.Drawing.Color.Silver;
            lblCompINEHeader.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            lblCompINEHeader.Style.Font.Bold = true;
            lblCompINEHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            lblCompINEHeader.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            lblCompINEHeader.Value = "COMPLEMENTO INSTITUTO NACIONAL ELECTORAL (INE) VERSIÓN {Fields.Version}";
            // 
            // lblINEClaveHeader
            // 
            lblINEClaveHeader.CanGrow = false;
            lblINEClaveHeader.Name = "lblINEClaveHeader";
            lblINEClaveHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.1876981258392334d), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046448d));
            lblINEClaveHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            lblINEClaveHeader.Style.Font.Bold = true;
            lblINEClaveHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            lblINEClaveHeader.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            lblINEClaveHeader.StyleName = "";
            lblINEClaveHeader.Value = "CLAVE";
            // 
            // lblINEAmbitoHeader
            // 
            lblINEAmbitoHeader.Name = "lblINEAmbitoHeader";
            lblINEAmbitoHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.5021040439605713d), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046448d));
            lblINEAmbitoHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            lblINEAmbitoHeader.Style.Font.Bold = true;
            lblINEAmbitoHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            lblINEAmbitoHeader.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            lblINEAmbitoHeader.StyleName = "";
            lblINEAmbitoHeader.Value = "ÁMBITO";
            // 
            // lblINEContabilidadHeader
            // 
            lblINEContabilidadHeader.Name = "lblINEContabilidadHeader";
            lblINEContabilidadHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.3893594741821290d), Telerik.Reporting.Drawing.Unit.Cm(0.39999994635581970d));
            lblINEContabilidadHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            lblINEContabilidadHeader.Style.Font.Bold = true;
            lblINEContabilidadHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            lblINEContabilidadHeader.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            lblINEContabilidadHeader.StyleName = "";
            lblINEContabilidadHeader.Value = "CONTABILIDAD";
            // 
            // lblEntidades
            // 
            lblEntidades.Name = "lblEntidades";
            lblEntidades.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10.0791606903076170d), Telerik.Reporting.Drawing.Unit.Cm(0.39999994635581970d));
            lblEntidades.Style.BackgroundColor = System.Drawing.Color.White;
            lblEntidades.Style.Font.Bold = true;
            lblEntidades.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            lblEntidades.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            lblEntidades.StyleName = "";
            lblEntidades.Value = "ENTIDADES";
            // 
            // lblDatosHospedajeHeader
            // 
            lblDatosHospedajeHeader.Name = "lblDatosHospedajeHeader";
            lblDatosHospedajeHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(20.399999618530273d), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046448d));
            lblDatosHospedajeHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            lblDatosHospedajeHeader.Style.BorderColor.Default = System.Drawing.Color.Silver;
            lblDatosHospedajeHeader.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            lblDatosHospedajeHeader.Style.Font.Bold = true;
            lblDatosHospedajeHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            lblDatosHospedajeHeader.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            lblDatosHospedajeHeader.Value = "DATOS DE HOSPEDAJE";
            // 
            // lblEmisorHeader
            // 
            lblEmisorHeader.Name = "lblEmisorHeader";
            lblEmisorHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10.000000953674316d), Telerik.Reporting.Drawing.Unit.Cm(0.40419098734855650d));
            lblEmisorHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            lblEmisorHeader.Style.BorderColor.Default = System.Drawing.Color.Silver;
            lblEmisorHeader.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            lblEmisorHeader.Style.Font.Bold = true;
            lblEmisorHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            lblEmisorHeader.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            lblEmisorHeader.Value = "EMISOR";
            // 
            // spcHeaderReceptorEmisor
            // 
            spcHeaderReceptorEmisor.Name = "spcHeaderReceptorEmisor";
            spcHeaderReceptorEmisor.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046450d), Telerik.Reporting.Drawing.Unit.Cm(0.40419098734855650d));
            spcHeaderReceptorEmisor.Style.BackgroundColor = System.Drawing.Color.Transparent;
            spcHeaderReceptorEmisor.Style.Font.Bold = true;
            spcHeaderReceptorEmisor.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            spcHeaderReceptorEmisor.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            spcHeaderReceptorEmisor.StyleName = "";
            // 
            // lblReceptorHeader
            // 
            lblReceptorHeader.Name = "lblReceptorHeader";
            lblReceptorHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10.000000953674316d), Telerik.Reporting.Drawing.Unit.Cm(0.40419098734855650d));
            lblReceptorHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            lblReceptorHeader.Style.BorderColor.Default = System.Drawing.Color.Silver;
            lblReceptorHeader.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            lblReceptorHeader.Style.Font.Bold = true;
            lblReceptorHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            lblReceptorHeader.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            lblReceptorHeader.StyleName = "";
            lblReceptorHeader.Value = "RECEPTOR";
            // 
            // lblCompPagosHeader
            // 
            lblCompPagosHeader.Name = "lblCompPagosHeader";
            lblCompPagosHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(20.399999618530273d), Telerik.Reporting.Drawing.Unit.Cm(0.40000006556510925d));
            lblCompPagosHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            lblCompPagosHeader.Style.BorderColor.Default = System.Drawing.Color.Silver;
            lblCompPagosHeader.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            lblCompPagosHeader.Style.Font.Bold = true;
            lblCompPagosHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            lblCompPagosHeader.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            lblCompPagosHeader.Value = "COMPLEMENTO PARA RECEPCIÓN DE PAGOS";
            // 
            // lblPagosUuidHeader
            // 
            lblPagosUuidHeader.Name = "lblPagosUuidHeader";
            lblPagosUuidHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.999999761581421d), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046450d));
            lblPagosUuidHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            lblPagosUuidHeader.Style.Font.Bold = true;
            lblPagosUuidHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            lblPagosUuidHeader.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            lblPagosUuidHeader.StyleName = "";
            lblPagosUuidHeader.Value = "UUID";
            // 
            // lblPagosMonedaHeader
            // 
            lblPagosMonedaHeader.Name = "lblPagosMonedaHeader";
            lblPagosMonedaHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.9999999403953552d), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046450d));
            lblPagosMonedaHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            lblPagosMonedaHeader.Style.Font.Bold = true;
            lblPagosMonedaHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            lblPagosMonedaHeader.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            lblPagosMonedaHeader.StyleName = "";
            lblPagosMonedaHeader.Value = "MND";
            // 
            // lblPagosTipoCambioHeader
            // 
            lblPagosTipoCambioHeader.Name = "lblPagosTipoCambioHeader";
            lblPagosTipoCambioHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.5d), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046450d));
            lblPagosTipoCambioHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            lblPagosTipoCambioHeader.Style.Font.Bold = true;
            lblPagosTipoCambioHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            lblPagosTipoCambioHeader.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            lblPagosTipoCambioHeader.StyleName = "";
            lblPagosTipoCambioHeader.Value = "T. CAMBIO";
            // 
            // lblPagosMetodoPagoHeader
            // 
            lblPagosMetodoPagoHeader.Name = "lblPagosMetodoPagoHeader";
            lblPagosMetodoPagoHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.75d), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046450d));
            lblPagosMetodoPagoHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            lblPagosMetodoPagoHeader.Style.Font.Bold = true;
            lblPagosMetodoPagoHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            lblPagosMetodoPagoHeader.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            lblPagosMetodoPagoHeader.StyleName = "";
            lblPagosMetodoPagoHeader.Value = "MÉTODO DE PAGO";
            // 
            // lblPagosNoParcHeader
            // 
            lblPagosNoParcHeader.Name = "lblPagosNoParcHeader";
            lblPagosNoParcHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.25d), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046450d));
            lblPagosNoParcHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            lblPagosNoParcHeader.Style.Font.Bold = true;
            lblPagosNoParcHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            lblPagosNoParcHeader.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            lblPagosNoParcHeader.StyleName = "";
            lblPagosNoParcHeader.Value = "N. PAGO";
            // 
            // lblPagosSerieHeader
            // 
            lblPagosSerieHeader.Name = "lblPagosSerieHeader";
            lblPagosSerieHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.9999999403953552d), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046450d));
            lblPagosSerieHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            lblPagosSerieHeader.Style.Font.Bold = true;
            lblPagosSerieHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            lblPagosSerieHeader.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            lblPagosSerieHeader.StyleName = "";
            lblPagosSerieHeader.Value = "SERIE";
            // 
            // lblPagosFolioHeader
            // 
            lblPagosFolioHeader.Name = "lblPagosFolioHeader";
            lblPagosFolioHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.0d), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046450d));
            lblPagosFolioHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            lblPagosFolioHeader.Style.Font.Bold = true;
            lblPagosFolioHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            lblPagosFolioHeader.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            lblPagosFolioHeader.StyleName = "";
            lblPagosFolioHeader.Value = "FOLIO";
            // 
            // lblPagosSaldoAnteriorHeader
            // 
            lblPagosSaldoAnteriorHeader.CanGrow = false;
            lblPagosSaldoAnteriorHeader.Name = "lblPagosSaldoAnteriorHeader";
            lblPagosSaldoAnteriorHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5500001907348633d), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046450d));
            lblPagosSaldoAnteriorHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            lblPagosSaldoAnteriorHeader.Style.Font.Bold = true;
            lblPagosSaldoAnteriorHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            lblPagosSaldoAnteriorHeader.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            lblPagosSaldoAnteriorHeader.StyleName = "";
            lblPagosSaldoAnteriorHeader.Value = "SALDO ANTERIOR";
            // 
            // lblPagosImportePagadoHeader
            // 
            lblPagosImportePagadoHeader.CanGrow = false;
            lblPagosImportePagadoHeader.Name = "lblPagosImportePagadoHeader";
            lblPagosImportePagadoHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5999999046325684d), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046450d));
            lblPagosImportePagadoHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            lblPagosImportePagadoHeader.Style.Font.Bold = true;
            lblPagosImportePagadoHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            lblPagosImportePagadoHeader.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            lblPagosImportePagadoHeader.StyleName = "";
            lblPagosImportePagadoHeader.Value = "IMPORTE PAGADO";
            // 
            // lblPagosSaldoInsolutoHeader
            // 
            lblPagosSaldoInsolutoHeader.CanGrow = false;
            lblPagosSaldoInsolutoHeader.Name = "lblPagosSaldoInsolutoHeader";
            lblPagosSaldoInsolutoHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5499999523162840d), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046450d));
            lblPagosSaldoInsolutoHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            lblPagosSaldoInsolutoHeader.Style.Font.Bold = true;
            lblPagosSaldoInsolutoHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            lblPagosSaldoInsolutoHeader.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            lblPagosSaldoInsolutoHeader.StyleName = "";
            lblPagosSaldoInsolutoHeader.Value = "SALDO INSOLUTO";
            // 
            // lblDoctosRelacionados
            // 
            lblDoctosRelacionados.Name = "lblDoctosRelacionados";
            lblDoctosRelacionados.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(20.200000762939453d), Telerik.Reporting.Drawing.Unit.Cm(0.39999997615814210d));
            lblDoctosRelacionados.Style.BackgroundColor = System.Drawing.Color.White;
            lblDoctosRelacionados.Style.Font.Bold = true;
            lblDoctosRelacionados.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            lblDoctosRelacionados.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            lblDoctosRelacionados.StyleName = "";
            lblDoctosRelacionados.Value = "DOCUMENTOS RELACIONADOS";
            // 
            // lblClaveHeader
            // 
            lblClaveHeader.CanGrow = false;
            lblClaveHeader.Name = "lblClaveHeader";
            lblClaveHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5000002384185790d), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046450d));
            lblClaveHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            lblClaveHeader.Style.Font.Bold = true;
            lblClaveHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            lblClaveHeader.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            lblClaveHeader.StyleName = "";
            lblClaveHeader.Value = "CLAVE SAT";
            // 
            // lblDescripcionHeader
            // 
            lblDescripcionHeader.Name = "lblDescripcionHeader";
            lblDescripcionHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(9.0000000000000000d), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046450d));
            lblDescripcionHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            lblDescripcionHeader.Style.Font.Bold = true;
            lblDescripcionHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            lblDescripcionHeader.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            lblDescripcionHeader.StyleName = "";
            lblDescripcionHeader.Value = "DESCRIPCIÓN";
            // 
            // lblSimbologia
            // 
            lblSimbologia.Name = "lblSimbologia";
            lblSimbologia.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(11.500000953674316d), Telerik.Reporting.Drawing.Unit.Cm(0.39999997615814210d));
            lblSimbologia.Style.BackgroundColor = System.Drawing.Color.White;
            lblSimbologia.Style.Font.Bold = true;
            lblSimbologia.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            lblSimbologia.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            lblSimbologia.StyleName = "";
            lblSimbologia.Value = "SIMBOLOGÍA DE CLAVES DE CATÁLOGOS DEL SAT";
            // 
            // DSCfdiRelacionados
            // 
            DSCfdiRelacionados.DataSource = typeof(DorsaRia.XInvoice.CFDI.CfdiRelacionados);
            DSCfdiRelacionados.Name = "DSCfdiRelacionados";
            // 
            // DSINE
            // 
            DSINE.DataSource = typeof(DorsaRia.XInvoice.CFDI.ComplementoINE);
            DSINE.Name = "DSINE";
            // 
            // DSSimbologia
            // 
            DSSimbologia.Name = "DSSimbologia";
            // 
            // DSAddendaNS
            // 
            DSAddendaNS.DataSource = typeof(DorsaRia.XInvoice.CFDI.AddendaNS);
            DSAddendaNS.Name = "DSAddendaNS";
            // 
            // DSPagos
            // 
            DSPagos.DataSource = typeof(DorsaRia.XInvoice.CFDI.ComplementoPagos);
            DSPagos.Name = "DSPagos";
            // 
            // detail
            // 
            detail.CanShrink = true;
            detail.Height = Telerik.Reporting.Drawing.Unit.Cm(34.450000762939450d);
            detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] { tbxEncabezado, pnlCertificacion, pbxLogo, pnlTimbrado, lblRepresentacionImpresa, lblEfectosFiscales, tblDatos, tblConceptos, htxSerieFolio, htxFolioFiscal, pnlCfdiRelacionados, pnlINE, pnlDatosHospedaje, pbxCancelado, tblEmisorReceptor, pnlPagos, pnlDesglose });
            detail.Name = "detail";
            detail.Style.BackgroundColor = System.Drawing.Color.Transparent;
            detail.Style.BackgroundImage.MimeType = "";
            detail.Style.BackgroundImage.Repeat = Telerik.Reporting.Drawing.BackgroundRepeat.NoRepeat;
            // 
            // tbxEncabezado
            // 
            tbxEncabezado.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.29999986290931700d), Telerik.Reporting.Drawing.Unit.Cm(0d));
            tbxEncabezado.Name = "tbxEncabezado";
            tbxEncabezado.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(15.5d), Telerik.Reporting.Drawing.Unit.Cm(0.60000002384185790d));
            tbxEncabezado.Style.BackgroundColor = System.Drawing.Color.Maroon;
            tbxEncabezado.Style.Color = System.Drawing.Color.White;
            tbxEncabezado.Style.Font.Bold = true;
            tbxEncabezado.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(11d);
            tbxEncabezado.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            tbxEncabezado.Value = "Comprobante Fiscal";
            // 
            // pnlCertificacion
            // 
            pnlCertificacion.Anchoring = Telerik.Reporting.AnchoringStyles.Right;
            pnlCertificacion.Items.AddRange(new Telerik.Reporting.ReportItemBase[] { lblNoSerieCertificado, tbxNoSerieCertificado, tbxFechaEmision, lblFechaEmision, lblFechaCertificacion, tbxFechaCertificacion, tbxNoSerieCertificadoSat, lblNoSerieCertificadoSat });
            pnlCertificacion.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(8.23552417755127d), Telerik.Reporting.Drawing.Unit.Cm(0.80156248807907110d));
            pnlCertificacion.Name = "pnlCertificacion";
            pnlCertificacion.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(12.460000038146973d), Telerik.Reporting.Drawing.Unit.Cm(1.9400000572204590d));
            pnlCertificacion.Style.BorderColor.Default = System.Drawing.Color.Silver;
            pnlCertificacion.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            pnlCertificacion.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Pixel(0.80000001192092900d);
            pnlCertificacion.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.10000000149011612d);
            pnlCertificacion.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0.10000000149011612d);
            pnlCertificacion.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Cm(0.10000000149011612d);
            pnlCertificacion.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Cm(0.10000000149011612d);
            pnlCertificacion.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            // 
            // lblNoSerieCertificado
            // 
            lblNoSerieCertificado.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
            lblNoSerieCertificado.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.10010048002004623d), Telerik.Reporting.Drawing.Unit.Cm(0.10009986907243729d));
            lblNoSerieCertificado.Name = "lblNoSerieCertificado";
            lblNoSerieCertificado.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.0d), Telerik.Reporting.Drawing.Unit.Cm(0.3998001515865326d));
            lblNoSerieCertificado.Style.BackgroundColor = System.Drawing.Color.Empty;
            lblNoSerieCertificado.Style.Font.Bold = true;
            lblNoSerieCertificado.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(9d);
            lblNoSerieCertificado.Value = "NO. DE SERIE DEL CERTIFICADO DEL EMISOR";
            // 
            // tbxNoSerieCertificado
            // 
            tbxNoSerieCertificado.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
            tbxNoSerieCertificado.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.1002006009221077d), Telerik.Reporting.Drawing.Unit.Cm(0.50009989738464360d));
            tbxNoSerieCertificado.Name = "tbxNoSerieCertificado";
            tbxNoSerieCertificado.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.0d), Telerik.Reporting.Drawing.Unit.Cm(0.3998001515865326d));
            tbxNoSerieCertificado.Style.BackgroundColor = System.Drawing.Color.Empty;
            tbxNoSerieCertificado.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(10d);
            tbxNoSerieCertificado.Value = "= Fields.NoCertificado";
            // 
            // tbxFechaEmision
            // 
            tbxFechaEmision.Anchoring = Telerik.Reporting.AnchoringStyles.Right;
            tbxFechaEmision.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(7.0580039024353030d), Telerik.Reporting.Drawing.Unit.Cm(0.50084412097930910d));
            tbxFechaEmision.Name = "tbxFechaEmision";
            tbxFechaEmision.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.300533771514893d), Telerik.Reporting.Drawing.Unit.Cm(0.39980018138885500d));
            tbxFechaEmision.Style.BackgroundColor = System.Drawing.Color.Empty;
            tbxFechaEmision.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(10d);
            tbxFechaEmision.Value = "= Format(\"{0:dd/MM/yyyy hh:mm:ss tt}\", Fields.Fecha)";
            // 
            // lblFechaEmision
            // 
            lblFechaEmision.Anchoring = Telerik.Reporting.AnchoringStyles.Right;
            lblFechaEmision.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(7.0580039024353030d), Telerik.Reporting.Drawing.Unit.Cm(0.10009986907243729d));
            lblFechaEmision.Name = "lblFechaEmision";
            lblFechaEmision.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.300533771514893d), Telerik.Reporting.Drawing.Unit.Cm(0.3998001515865326d));
            lblFechaEmision.Style.BackgroundColor = System.Drawing.Color.Empty;
            lblFechaEmision.Style.Font.Bold = true;
            lblFechaEmision.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(9d);
            lblFechaEmision.Value = "FECHA DE EMISIÓN";
            // 
            // lblFechaCertificacion
            // 
            lblFechaCertificacion.Anchoring = Telerik.Reporting.AnchoringStyles.Right;
            lblFechaCertificacion.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(7.0580039024353030d), Telerik.Reporting.Drawing.Unit.Cm(1.0295051336288452d));
            lblFechaCertificacion.Name = "lblFechaCertificacion";
            lblFechaCertificacion.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.300533771514893d), Telerik.Reporting.Drawing.Unit.Cm(0.3998001515865326d));
            lblFechaCertificacion.Style.BackgroundColor = System.Drawing.Color.Empty;
            lblFechaCertificacion.Style.Font.Bold = true;
            lblFechaCertificacion.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(9d);
            lblFechaCertificacion.Value = "FECHA DE CERTIFICACIÓN";
            // 
            // tbxFechaCertificacion
            // 
            tbxFechaCertificacion.Anchoring = Telerik.Reporting.AnchoringStyles.Right;
            tbxFechaCertificacion.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(7.0580024719238280d), Telerik.Reporting.Drawing.Unit.Cm(1.4295053482055664d));
            tbxFechaCertificacion.Name = "tbxFechaCertificacion";
            tbxFechaCertificacion.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.300533771514893d), Telerik.Reporting.Drawing.Unit.Cm(0.39980018138885500d));
            tbxFechaCertificacion.Style.BackgroundColor = System.Drawing.Color.Empty;
            tbxFechaCertificacion.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(10d);
            tbxFechaCertificacion.Value = "= Format(\"{0:dd/MM/yyyy hh:mm:ss tt}\", Fields.TimbreFiscalDigital.FechaTimbrado)";
            // 
            // tbxNoSerieCertificadoSat
            // 
            tbxNoSerieCertificadoSat.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
            tbxNoSerieCertificadoSat.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.10073835402727127d), Telerik.Reporting.Drawing.Unit.Cm(1.4295053482055664d));
            tbxNoSerieCertificadoSat.Name = "tbxNoSerieCertificadoSat";
            tbxNoSerieCertificadoSat.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.0d), Telerik.Reporting.Drawing.Unit.Cm(0.3998001515865326d));
            tbxNoSerieCertificadoSat.Style.BackgroundColor = System.Drawing.Color.Empty;
            tbxNoSerieCertificadoSat.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(10d);
            tbxNoSerieCertificadoSat.Value = "= Fields.TimbreFiscalDigital.NoCertificadoSAT";
            // 
            // lblNoSerieCertificadoSat
            // 
            lblNoSerieCertificadoSat.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
            lblNoSerieCertificadoSat.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.10073835402727127d), Telerik.Reporting.Drawing.Unit.Cm(1.0295051336288452d));
            lblNoSerieCertificadoSat.Name = "lblNoSerieCertificadoSat";
            lblNoSerieCertificadoSat.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.0d), Telerik.Reporting.Drawing.Unit.Cm(0.3998001515865326d));
            lblNoSerieCertificadoSat.Style.BackgroundColor = System.Drawing.Color.Empty;
            lblNoSerieCertificadoSat.Style.Font.Bold = true;
            lblNoSerieCertificadoSat.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(9d);
            lblNoSerieCertificadoSat.Value = "NO. DE SERIE DEL CERTIFICADO DEL SAT";
            // 
            // pbxLogo
            // 
            pbxLogo.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.30000001192092896d), Telerik.Reporting.Drawing.Unit.Cm(0.80156248807907110d));
            pbxLogo.Name = "pbxLogo";
            pbxLogo.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.0d), Telerik.Reporting.Drawing.Unit.Cm(2.5999999046325684d));
            pbxLogo.Sizing = Telerik.Reporting.Drawing.ImageSizeMode.ScaleProportional;
            // 
            // pnlTimbrado
            // 
            pnlTimbrado.Anchoring = Telerik.Reporting.AnchoringStyles.Left | Telerik.Reporting.AnchoringStyles.Right;
            pnlTimbrado.Items.AddRange(new Telerik.Reporting.ReportItemBase[] { pnlCadenaOriginal, pnlSellos, pbxPrevisualizacion });
            pnlTimbrado.KeepTogether = false;
            pnlTimbrado.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.30000001192092896d), Telerik.Reporting.Drawing.Unit.Cm(28.809999465942383d));
            pnlTimbrado.Name = "pnlTimbrado";
            pnlTimbrado.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(20.399999618530273d), Telerik.Reporting.Drawing.Unit.Cm(5d));
            pnlTimbrado.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Groove;
            // 
            // pnlCadenaOriginal
            // 
            pnlCadenaOriginal.Items.AddRange(new Telerik.Reporting.ReportItemBase[] { lblCadenaTFD, htxRfcProveedor, tbxCadenaTFD });
            pnlCadenaOriginal.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0d), Telerik.Reporting.Drawing.Unit.Cm(0d));
            pnlCadenaOriginal.Name = "pnlCadenaOriginal";
            pnlCadenaOriginal.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(20.399999618530273d), Telerik.Reporting.Drawing.Unit.Cm(1.2999999523162842d));
            pnlCadenaOriginal.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224d);
            pnlCadenaOriginal.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224d);
            pnlCadenaOriginal.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224d);
            // 
            // lblCadenaTFD
            // 
            lblCadenaTFD.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.20009982585906982d), Telerik.Reporting.Drawing.Unit.Cm(0.2001008242368698d));
            lblCadenaTFD.Name = "lblCadenaTFD";
            lblCadenaTFD.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10.54708480834961d), Telerik.Reporting.Drawing.Unit.Cm(0.39979955554008484d));
            lblCadenaTFD.Style.Font.Bold = true;
            lblCadenaTFD.Value = "CADENA ORIGINAL DEL COMPLEMENTO DE CERTIFICACIÓN DIGITAL DEL SAT";
            // 
            // htxRfcProveedor
            // 
            htxRfcProveedor.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(10.747385978698730d), Telerik.Reporting.Drawing.Unit.Cm(0.2001008242368698d));
            htxRfcProveedor.Name = "htxRfcProveedor";
            htxRfcProveedor.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(9.4525117874145510d), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046450d));
            htxRfcProveedor.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            htxRfcProveedor.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            htxRfcProveedor.Value = "<strong>RFC DEL PROVEEDOR DE CERTIFICACIÓN: </strong>{ToUpper(Fields.TimbreFiscalDigital.RfcProvCertif)}";
            // 
            // tbxCadenaTFD
            // 
            tbxCadenaTFD.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.20010001957416534d), Telerik.Reporting.Drawing.Unit.Cm(0.5999988913536072d));
            tbxCadenaTFD.Name = "tbxCadenaTFD";
            tbxCadenaTFD.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(19.999797821044922d), Telerik.Reporting.Drawing.Unit.Cm(0.69979894161224370d));
            tbxCadenaTFD.Style.BorderColor.Default = System.Drawing.Color.Silver;
            tbxCadenaTFD.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            tbxCadenaTFD.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Pixel(1d);
            tbxCadenaTFD.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Pixel(5d);
            tbxCadenaTFD.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Pixel(5d);

            InitializeComponentPart2();
            InitializeComponentPart3();
            InitializeComponentPart4();
            InitializeComponentPart5();
        }
    }
}
