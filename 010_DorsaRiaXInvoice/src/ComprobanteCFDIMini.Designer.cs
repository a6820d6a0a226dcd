/*
 * Builds the compact receipt (miniprinter) layout, 8 cm wide: logo, heading, issuer, receiver,
 * general and certification data, related CFDIs, INE and lodging sections, the concepts with
 * their taxes, totals, amount in words, remarks, QR code and seals. AjustarPlantilla then
 * collapses the per-concept tax rows and pulls pnlBottom up under pnlSubtotales; LeerObjetoXml
 * sets the CadenaOriginalTFD and Observaciones parameters.
 */
namespace DorsaRia.XInvoice
{
    public partial class ComprobanteCFDIMini
    {
        private void InitializeComponent()
        {
            Telerik.Reporting.TableGroup tableGroup1 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup2 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup3 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup4 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup5 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup6 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup7 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup8 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup9 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup10 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup11 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup12 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup13 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup14 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup15 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup16 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup17 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup18 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup19 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup20 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup21 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup22 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup23 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup24 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup25 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup26 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup27 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup28 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup29 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup30 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup31 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup32 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup33 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup34 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup35 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup36 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup37 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup38 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup39 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup40 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup41 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.Barcodes.QRCodeEncoder qRCodeEncoder1 = new Telerik.Reporting.Barcodes.QRCodeEncoder();
            Telerik.Reporting.ReportParameter reportParameter1 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter2 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter3 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter4 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter5 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter6 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter7 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            this.DSComprobante = new Telerik.Reporting.ObjectDataSource();
            this.DSEmisor = new Telerik.Reporting.ObjectDataSource();
            this.DSReceptor = new Telerik.Reporting.ObjectDataSource();
            this.DSConceptos = new Telerik.Reporting.ObjectDataSource();
            this.DSCfdiRelacionados = new Telerik.Reporting.ObjectDataSource();
            this.DSAddendaNS = new Telerik.Reporting.ObjectDataSource();
            this.DSINE = new Telerik.Reporting.ObjectDataSource();
            this.DSSimbologia = new Telerik.Reporting.ObjectDataSource();
            this.pbxLogo = new Telerik.Reporting.PictureBox();
            this.tbxEncabezado = new Telerik.Reporting.TextBox();
            this.lblEmisorHeader = new Telerik.Reporting.TextBox();
            this.lblNombre = new Telerik.Reporting.TextBox();
            this.tbxEmisorNombre = new Telerik.Reporting.TextBox();
            this.lblRfc = new Telerik.Reporting.TextBox();
            this.tbxEmisorRfc = new Telerik.Reporting.TextBox();
            this.lblRegimenFiscal = new Telerik.Reporting.TextBox();
            this.tbxEmisorRegimen = new Telerik.Reporting.TextBox();
            this.pnlEmisor = new Telerik.Reporting.Panel();
            this.tblEmisor = new Telerik.Reporting.Table();
            this.lblReceptorHeader = new Telerik.Reporting.TextBox();
            this.lblReceptorNombre = new Telerik.Reporting.TextBox();
            this.tbxReceptorNombre = new Telerik.Reporting.TextBox();
            this.lblReceptorRfc = new Telerik.Reporting.TextBox();
            this.tbxReceptorRfc = new Telerik.Reporting.TextBox();
            this.lblReceptorUso = new Telerik.Reporting.TextBox();
            this.tbxReceptorUso = new Telerik.Reporting.TextBox();
            this.lblResidenciaFiscal = new Telerik.Reporting.TextBox();
            this.textBox4 = new Telerik.Reporting.TextBox();
            this.lblNumRegId = new Telerik.Reporting.TextBox();
            this.tbxNumRegId = new Telerik.Reporting.TextBox();
            this.pnlReceptor = new Telerik.Reporting.Panel();
            this.tblRecepcion = new Telerik.Reporting.Table();
            this.lblDatosGralHeader = new Telerik.Reporting.TextBox();
            this.lblSerieFolio = new Telerik.Reporting.TextBox();
            this.tbxSerieFolio = new Telerik.Reporting.TextBox();
            this.lblFechaEmision = new Telerik.Reporting.TextBox();
            this.tbxFechaEmision = new Telerik.Reporting.TextBox();
            this.lblNoSerieCertificado = new Telerik.Reporting.TextBox();
            this.tbxNoSerieCertificado = new Telerik.Reporting.TextBox();
            this.lblTipoComp = new Telerik.Reporting.TextBox();
            this.tbxTipoComp = new Telerik.Reporting.TextBox();
            this.lblLugarExpedicion = new Telerik.Reporting.TextBox();
            this.tbxLugarExpedicion = new Telerik.Reporting.TextBox();
            this.lblFormaPago = new Telerik.Reporting.TextBox();
            this.tbxFormaPago = new Telerik.Reporting.TextBox();
            this.lblMetodoPago = new Telerik.Reporting.TextBox();
            this.tbxMetodoPago = new Telerik.Reporting.TextBox();
            this.lblMoneda = new Telerik.Reporting.TextBox();
            this.tbxMoneda = new Telerik.Reporting.TextBox();
            this.lblTipoCambio = new Telerik.Reporting.TextBox();
            this.tbxTipoCambio = new Telerik.Reporting.TextBox();
            this.pnlDatosGnal = new Telerik.Reporting.Panel();
            this.tblDatos = new Telerik.Reporting.Table();
            this.lblFolioFiscal = new Telerik.Reporting.TextBox();
            this.tbxFolioFiscal = new Telerik.Reporting.TextBox();
            this.lblFechaCertificacion = new Telerik.Reporting.TextBox();
            this.tbxFechaCertificacion = new Telerik.Reporting.TextBox();
            this.lblNoSerieCertificadoSat = new Telerik.Reporting.TextBox();
            this.tbxNoSerieCertificadoSat = new Telerik.Reporting.TextBox();
            this.pnlCertificacion = new Telerik.Reporting.Panel();
            this.lblCfdiRelacionadosHeader = new Telerik.Reporting.TextBox();
            this.tbxUUID = new Telerik.Reporting.TextBox();
            this.lstUUID = new Telerik.Reporting.List();
            this.lblTipoRelacion = new Telerik.Reporting.TextBox();
            this.tbxTipoRelacion = new Telerik.Reporting.TextBox();
            this.lblUUID = new Telerik.Reporting.TextBox();
            this.pnlCntCfdiRelacionados = new Telerik.Reporting.Panel();
            this.tblCfdiRelacionados = new Telerik.Reporting.Table();
            this.pnlCfdiRelacionados = new Telerik.Reporting.Panel();
            this.lblCompINEHeader = new Telerik.Reporting.TextBox();
            this.lblINEClaveHeader = new Telerik.Reporting.TextBox();
            this.lblINEAmbitoHeader = new Telerik.Reporting.TextBox();
            this.tbxINEEntidadClave = new Telerik.Reporting.TextBox();
            this.tbxINEEntidadAmbito = new Telerik.Reporting.TextBox();
            this.tblCompINEEntidades = new Telerik.Reporting.Table();
            this.lblINETipoProceso = new Telerik.Reporting.TextBox();
            this.tbxTipoProceso = new Telerik.Reporting.TextBox();
            this.lblINETipoComite = new Telerik.Reporting.TextBox();
            this.tbxTipoComite = new Telerik.Reporting.TextBox();
            this.lblINEContabilidad = new Telerik.Reporting.TextBox();
            this.tbxContabilidad = new Telerik.Reporting.TextBox();
            this.lblEntidades = new Telerik.Reporting.TextBox();
            this.pnlCompINE = new Telerik.Reporting.Panel();
            this.tblINE = new Telerik.Reporting.Table();
            this.pnlINE = new Telerik.Reporting.Panel();
            this.lblDatosHospedajeHeader = new Telerik.Reporting.TextBox();
            this.lblReferencia = new Telerik.Reporting.TextBox();
            this.tbxReferencia = new Telerik.Reporting.TextBox();
            this.lblFechaRegistro = new Telerik.Reporting.TextBox();
            this.tbxFechaRegistro = new Telerik.Reporting.TextBox();
            this.lblFechaSalida = new Telerik.Reporting.TextBox();
            this.tbxFechaSalida = new Telerik.Reporting.TextBox();
            this.lblHabitacion = new Telerik.Reporting.TextBox();
            this.tbxHabitacion = new Telerik.Reporting.TextBox();
            this.pnlCntDatosHospedaje = new Telerik.Reporting.Panel();
            this.tblDatosHospedaje = new Telerik.Reporting.Table();
            this.pnlDatosHospedaje = new Telerik.Reporting.Panel();
            this.lblConceptosHeader = new Telerik.Reporting.TextBox();
            this.lblCantProd = new Telerik.Reporting.TextBox();
            this.lblDescProd = new Telerik.Reporting.TextBox();
            this.lblImporteProd = new Telerik.Reporting.TextBox();
            this.tbxCantProd = new Telerik.Reporting.TextBox();
            this.tbxDescProd = new Telerik.Reporting.TextBox();
            this.tbxImporteProd = new Telerik.Reporting.TextBox();
            this.lblCImpTrasladadosHeader = new Telerik.Reporting.TextBox();
            this.lblCImpRetenidosHeader = new Telerik.Reporting.TextBox();
            this.lblCImpTLocalesHeader = new Telerik.Reporting.TextBox();
            this.tbxCTrasladoDesc = new Telerik.Reporting.TextBox();
            this.tbxCRetencionDesc = new Telerik.Reporting.TextBox();
            this.tbxCLocalDesc = new Telerik.Reporting.TextBox();
            this.tblCImpuestosTrasladados = new Telerik.Reporting.Table();
            this.tblCImpuestosRetenidos = new Telerik.Reporting.Table();
            this.tblCImpuestosLocales = new Telerik.Reporting.Table();
            this.tblConceptoImpuestos = new Telerik.Reporting.Table();
            this.lblClaveProd = new Telerik.Reporting.TextBox();
            this.tbxClaveProd = new Telerik.Reporting.TextBox();
            this.lblUnidadProd = new Telerik.Reporting.TextBox();
            this.tbxUnidadProd = new Telerik.Reporting.TextBox();
            this.lblNoIdProd = new Telerik.Reporting.TextBox();
            this.tbxNoIdProd = new Telerik.Reporting.TextBox();
            this.lblValorUnitProd = new Telerik.Reporting.TextBox();
            this.tbxValorUnitProd = new Telerik.Reporting.TextBox();
            this.lblDescuentoProd = new Telerik.Reporting.TextBox();
            this.tbxDescuentoProd = new Telerik.Reporting.TextBox();
            this.pnlConceptoImpuestos = new Telerik.Reporting.Panel();
            this.tblConceptos = new Telerik.Reporting.Table();
            this.lblSubtotal = new Telerik.Reporting.TextBox();
            this.tbxSubtotal = new Telerik.Reporting.TextBox();
            this.lblDescuento = new Telerik.Reporting.TextBox();
            this.tbxDescuento = new Telerik.Reporting.TextBox();
            this.lblTrasladoDesc = new Telerik.Reporting.TextBox();
            this.tbxTrasladoImporte = new Telerik.Reporting.TextBox();
            this.lstImpuestosTrasladados = new Telerik.Reporting.List();
            this.lblTraslados = new Telerik.Reporting.TextBox();
            this.tbxTraslados = new Telerik.Reporting.TextBox();
            this.lblRetencionDesc = new Telerik.Reporting.TextBox();
            this.tbxRetencionImporte = new Telerik.Reporting.TextBox();
            this.lstImpuestosRetenidos = new Telerik.Reporting.List();
            this.lblRetenciones = new Telerik.Reporting.TextBox();
            this.tbxRetenciones = new Telerik.Reporting.TextBox();
            this.lblLocalDesc = new Telerik.Reporting.TextBox();
            this.tbxLocalImporte = new Telerik.Reporting.TextBox();
            this.lstImpuestosLocales = new Telerik.Reporting.List();
            this.lblLocales = new Telerik.Reporting.TextBox();
            this.tbxLocales = new Telerik.Reporting.TextBox();
            this.lblTotal = new Telerik.Reporting.TextBox();
            this.tbxTotal = new Telerik.Reporting.TextBox();
            this.lblAddendaPropina = new Telerik.Reporting.TextBox();
            this.tbxAddendaPropina = new Telerik.Reporting.TextBox();
            this.pnlPropina = new Telerik.Reporting.Panel();
            this.lblAddendaImporte = new Telerik.Reporting.TextBox();
            this.tbxAddendaImporte = new Telerik.Reporting.TextBox();
            this.pnlImporte = new Telerik.Reporting.Panel();
            this.lstAddendaNS = new Telerik.Reporting.List();
            this.pnlSubtotales = new Telerik.Reporting.Panel();
            this.tbxTotalLetras = new Telerik.Reporting.TextBox();
            this.lblObservaciones = new Telerik.Reporting.TextBox();
            this.tbxObservaciones = new Telerik.Reporting.TextBox();
            this.pnlObservaciones = new Telerik.Reporting.Panel();
            this.bcdCodigoBidimensional = new Telerik.Reporting.Barcode();
            this.htxRfcProveedor = new Telerik.Reporting.HtmlTextBox();
            this.lblCadenaTFD = new Telerik.Reporting.TextBox();
            this.tbxCadenaTFD = new Telerik.Reporting.TextBox();
            this.lblSelloCFD = new Telerik.Reporting.TextBox();
            this.tbxSelloCFD = new Telerik.Reporting.TextBox();
            this.lblSelloSAT = new Telerik.Reporting.TextBox();
            this.tbxSelloSAT = new Telerik.Reporting.TextBox();
            this.pnlSellos = new Telerik.Reporting.Panel();
            this.lblRepresentacionImpresa = new Telerik.Reporting.TextBox();
            this.pnlBottom = new Telerik.Reporting.Panel();
            this.detail = new Telerik.Reporting.DetailSection();
            this.phdBorde = new Telerik.Reporting.PageHeaderSection();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // Data sources, typed to the CFDI classes; Setup gives them the parsed invoice.
            this.DSComprobante.DataSource = typeof(DorsaRia.XInvoice.CFDI.Comprobante);
            this.DSComprobante.Name = "DSComprobante";
            this.DSEmisor.DataSource = typeof(DorsaRia.XInvoice.CFDI.ComprobanteEmisor);
            this.DSEmisor.Name = "DSEmisor";
            this.DSReceptor.DataSource = typeof(DorsaRia.XInvoice.CFDI.ComprobanteReceptor);
            this.DSReceptor.Name = "DSReceptor";
            this.DSConceptos.DataSource = typeof(DorsaRia.XInvoice.CFDI.Concepto);
            this.DSConceptos.Name = "DSConceptos";
            this.DSCfdiRelacionados.DataSource = typeof(DorsaRia.XInvoice.CFDI.CfdiRelacionados);
            this.DSCfdiRelacionados.Name = "DSCfdiRelacionados";
            this.DSAddendaNS.DataSource = typeof(DorsaRia.XInvoice.CFDI.AddendaNS);
            this.DSAddendaNS.Name = "DSAddendaNS";
            this.DSINE.DataSource = typeof(DorsaRia.XInvoice.CFDI.ComplementoINE);
            this.DSINE.Name = "DSINE";
            this.DSSimbologia.DataSource = typeof(System.Collections.Generic.Dictionary<string, string>);
            this.DSSimbologia.Name = "DSSimbologia";
            // Logo and heading.
            this.pbxLogo.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.0D));
            this.pbxLogo.Name = "pbxLogo";
            this.pbxLogo.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(1.5D));
            this.pbxLogo.Sizing = Telerik.Reporting.Drawing.ImageSizeMode.ScaleProportional;
            this.tbxEncabezado.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(1.6D));
            this.tbxEncabezado.Name = "tbxEncabezado";
            this.tbxEncabezado.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
            this.tbxEncabezado.Style.Font.Bold = true;
            this.tbxEncabezado.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9D);
            this.tbxEncabezado.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.tbxEncabezado.Value = "COMPROBANTE FISCAL";
            // Issuer.
            this.lblEmisorHeader.Name = "lblEmisorHeader";
            this.lblEmisorHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.4D));
            this.lblEmisorHeader.Style.Font.Bold = true;
            this.lblEmisorHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.lblEmisorHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            this.lblEmisorHeader.Value = "EMISOR";
            this.lblNombre.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.0D));
            this.lblNombre.Name = "lblNombre";
            this.lblNombre.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblNombre.Style.Font.Bold = true;
            this.lblNombre.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.Nombre, \"\")) > 0"));
            this.lblNombre.Value = "NOMBRE:";
            this.tbxEmisorNombre.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.0D));
            this.tbxEmisorNombre.Name = "tbxEmisorNombre";
            this.tbxEmisorNombre.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxEmisorNombre.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.Nombre, \"\")) > 0"));
            this.tbxEmisorNombre.Value = "= Fields.Nombre";
            this.lblRfc.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblRfc.Name = "lblRfc";
            this.lblRfc.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblRfc.Style.Font.Bold = true;
            this.lblRfc.Value = "RFC:";
            this.tbxEmisorRfc.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxEmisorRfc.Name = "tbxEmisorRfc";
            this.tbxEmisorRfc.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxEmisorRfc.Value = "= ToUpper(Fields.Rfc)";
            this.lblRegimenFiscal.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.7D));
            this.lblRegimenFiscal.Name = "lblRegimenFiscal";
            this.lblRegimenFiscal.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblRegimenFiscal.Style.Font.Bold = true;
            this.lblRegimenFiscal.Value = "RÉGIMEN FISCAL:";
            this.tbxEmisorRegimen.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.7D));
            this.tbxEmisorRegimen.Name = "tbxEmisorRegimen";
            this.tbxEmisorRegimen.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxEmisorRegimen.Value = "= DorsaRia.XInvoice.ReporteSAT.GetRegimenFiscal(Fields.RegimenFiscal)";
            this.pnlEmisor.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.lblNombre,
            this.tbxEmisorNombre,
            this.lblRfc,
            this.tbxEmisorRfc,
            this.lblRegimenFiscal,
            this.tbxEmisorRegimen});
            this.pnlEmisor.Name = "pnlEmisor";
            this.pnlEmisor.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(1.05D));
            this.tblEmisor.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(7.6D)));
            this.tblEmisor.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(1.05D)));
            this.tblEmisor.Body.SetCellContent(0, 0, this.pnlEmisor);
            tableGroup1.Name = "tableGroup1";
            tableGroup1.ReportItem = this.lblEmisorHeader;
            this.tblEmisor.ColumnGroups.Add(tableGroup1);
            tableGroup2.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup2.Name = "tableGroup2";
            this.tblEmisor.RowGroups.Add(tableGroup2);
            this.tblEmisor.DataSource = this.DSEmisor;
            this.tblEmisor.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pnlEmisor,
            this.lblEmisorHeader});
            this.tblEmisor.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(2.2D));
            this.tblEmisor.Name = "tblEmisor";
            this.tblEmisor.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(1.4500000000000002D));
            // Receiver.
            this.lblReceptorHeader.Name = "lblReceptorHeader";
            this.lblReceptorHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.4D));
            this.lblReceptorHeader.Style.Font.Bold = true;
            this.lblReceptorHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.lblReceptorHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            this.lblReceptorHeader.Value = "RECEPTOR";
            this.lblReceptorNombre.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.0D));
            this.lblReceptorNombre.Name = "lblReceptorNombre";
            this.lblReceptorNombre.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblReceptorNombre.Style.Font.Bold = true;
            this.lblReceptorNombre.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.Nombre, \"\")) > 0"));
            this.lblReceptorNombre.Value = "NOMBRE:";
            this.tbxReceptorNombre.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.0D));
            this.tbxReceptorNombre.Name = "tbxReceptorNombre";
            this.tbxReceptorNombre.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxReceptorNombre.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.Nombre, \"\")) > 0"));
            this.tbxReceptorNombre.Value = "= Fields.Nombre";
            this.lblReceptorRfc.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblReceptorRfc.Name = "lblReceptorRfc";
            this.lblReceptorRfc.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblReceptorRfc.Style.Font.Bold = true;
            this.lblReceptorRfc.Value = "RFC:";
            this.tbxReceptorRfc.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxReceptorRfc.Name = "tbxReceptorRfc";
            this.tbxReceptorRfc.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxReceptorRfc.Value = "= ToUpper(Fields.Rfc)";
            this.lblReceptorUso.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.7D));
            this.lblReceptorUso.Name = "lblReceptorUso";
            this.lblReceptorUso.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblReceptorUso.Style.Font.Bold = true;
            this.lblReceptorUso.Value = "USO CFDI:";
            this.tbxReceptorUso.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.7D));
            this.tbxReceptorUso.Name = "tbxReceptorUso";
            this.tbxReceptorUso.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxReceptorUso.Value = "= DorsaRia.XInvoice.ReporteSAT.GetUsoCFDI(Fields.UsoCFDI)";
            this.lblResidenciaFiscal.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(1.05D));
            this.lblResidenciaFiscal.Name = "lblResidenciaFiscal";
            this.lblResidenciaFiscal.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblResidenciaFiscal.Style.Font.Bold = true;
            this.lblResidenciaFiscal.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.ResidenciaFiscal, \"\")) > 0"));
            this.lblResidenciaFiscal.Value = "RESIDENCIA FISCAL:";
            this.textBox4.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(1.05D));
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.textBox4.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.ResidenciaFiscal, \"\")) > 0"));
            this.textBox4.Value = "= DorsaRia.XInvoice.ReporteSAT.GetPais(Fields.ResidenciaFiscal)";
            this.lblNumRegId.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(1.4D));
            this.lblNumRegId.Name = "lblNumRegId";
            this.lblNumRegId.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblNumRegId.Style.Font.Bold = true;
            this.lblNumRegId.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.NumRegIdTrib, \"\")) > 0"));
            this.lblNumRegId.Value = "NUM. REG. ID. TRIB.:";
            this.tbxNumRegId.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(1.4D));
            this.tbxNumRegId.Name = "tbxNumRegId";
            this.tbxNumRegId.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxNumRegId.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.NumRegIdTrib, \"\")) > 0"));
            this.tbxNumRegId.Value = "= Fields.NumRegIdTrib";
            this.pnlReceptor.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.lblReceptorNombre,
            this.tbxReceptorNombre,
            this.lblReceptorRfc,
            this.tbxReceptorRfc,
            this.lblReceptorUso,
            this.tbxReceptorUso,
            this.lblResidenciaFiscal,
            this.textBox4,
            this.lblNumRegId,
            this.tbxNumRegId});
            this.pnlReceptor.Name = "pnlReceptor";
            this.pnlReceptor.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(1.75D));
            this.tblRecepcion.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(7.6D)));
            this.tblRecepcion.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(1.75D)));
            this.tblRecepcion.Body.SetCellContent(0, 0, this.pnlReceptor);
            tableGroup3.Name = "tableGroup3";
            tableGroup3.ReportItem = this.lblReceptorHeader;
            this.tblRecepcion.ColumnGroups.Add(tableGroup3);
            tableGroup4.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup4.Name = "tableGroup4";
            this.tblRecepcion.RowGroups.Add(tableGroup4);
            this.tblRecepcion.DataSource = this.DSReceptor;
            this.tblRecepcion.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pnlReceptor,
            this.lblReceptorHeader});
            this.tblRecepcion.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(3.7D));
            this.tblRecepcion.Name = "tblRecepcion";
            this.tblRecepcion.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(2.15D));
            // General data and certification.
            this.lblDatosGralHeader.Name = "lblDatosGralHeader";
            this.lblDatosGralHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.4D));
            this.lblDatosGralHeader.Style.Font.Bold = true;
            this.lblDatosGralHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.lblDatosGralHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            this.lblDatosGralHeader.Value = "DATOS GENERALES";
            this.lblSerieFolio.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.0D));
            this.lblSerieFolio.Name = "lblSerieFolio";
            this.lblSerieFolio.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblSerieFolio.Style.Font.Bold = true;
            this.lblSerieFolio.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Fields.Folio Is Not Null"));
            this.lblSerieFolio.Value = "SERIE Y FOLIO:";
            this.tbxSerieFolio.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.0D));
            this.tbxSerieFolio.Name = "tbxSerieFolio";
            this.tbxSerieFolio.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxSerieFolio.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Fields.Folio Is Not Null"));
            this.tbxSerieFolio.Value = "{IsNull(Fields.Serie, \"\")}{Fields.Folio}";
            this.lblFechaEmision.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblFechaEmision.Name = "lblFechaEmision";
            this.lblFechaEmision.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblFechaEmision.Style.Font.Bold = true;
            this.lblFechaEmision.Value = "FECHA EMISIÓN:";
            this.tbxFechaEmision.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxFechaEmision.Name = "tbxFechaEmision";
            this.tbxFechaEmision.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxFechaEmision.Value = "= Format(\"{0:dd/MM/yyyy HH:mm:ss}\", Fields.Fecha)";
            this.lblNoSerieCertificado.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.7D));
            this.lblNoSerieCertificado.Name = "lblNoSerieCertificado";
            this.lblNoSerieCertificado.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblNoSerieCertificado.Style.Font.Bold = true;
            this.lblNoSerieCertificado.Value = "CERTIFICADO:";
            this.tbxNoSerieCertificado.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.7D));
            this.tbxNoSerieCertificado.Name = "tbxNoSerieCertificado";
            this.tbxNoSerieCertificado.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxNoSerieCertificado.Value = "= Fields.NoCertificado";
            this.lblTipoComp.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(1.05D));
            this.lblTipoComp.Name = "lblTipoComp";
            this.lblTipoComp.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblTipoComp.Style.Font.Bold = true;
            this.lblTipoComp.Value = "TIPO:";
            this.tbxTipoComp.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(1.05D));
            this.tbxTipoComp.Name = "tbxTipoComp";
            this.tbxTipoComp.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxTipoComp.Value = "= DorsaRia.XInvoice.ReporteSAT.GetTipoDeComprobante(Fields.TipoDeComprobante)";
            this.lblLugarExpedicion.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(1.4D));
            this.lblLugarExpedicion.Name = "lblLugarExpedicion";
            this.lblLugarExpedicion.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblLugarExpedicion.Style.Font.Bold = true;
            this.lblLugarExpedicion.Value = "LUGAR EXPEDICIÓN:";
            this.tbxLugarExpedicion.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(1.4D));
            this.tbxLugarExpedicion.Name = "tbxLugarExpedicion";
            this.tbxLugarExpedicion.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxLugarExpedicion.Value = "= Fields.LugarExpedicion";
            this.lblFormaPago.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(1.75D));
            this.lblFormaPago.Name = "lblFormaPago";
            this.lblFormaPago.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblFormaPago.Style.Font.Bold = true;
            this.lblFormaPago.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.FormaPago, \"\")) > 0"));
            this.lblFormaPago.Value = "FORMA DE PAGO:";
            this.tbxFormaPago.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(1.75D));
            this.tbxFormaPago.Name = "tbxFormaPago";
            this.tbxFormaPago.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxFormaPago.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.FormaPago, \"\")) > 0"));
            this.tbxFormaPago.Value = "= DorsaRia.XInvoice.ReporteSAT.GetFormaPago(Fields.FormaPago)";
            this.lblMetodoPago.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(2.1D));
            this.lblMetodoPago.Name = "lblMetodoPago";
            this.lblMetodoPago.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblMetodoPago.Style.Font.Bold = true;
            this.lblMetodoPago.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.MetodoPago, \"\")) > 0"));
            this.lblMetodoPago.Value = "MÉTODO DE PAGO:";
            this.tbxMetodoPago.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(2.1D));
            this.tbxMetodoPago.Name = "tbxMetodoPago";
            this.tbxMetodoPago.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxMetodoPago.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.MetodoPago, \"\")) > 0"));
            this.tbxMetodoPago.Value = "= DorsaRia.XInvoice.ReporteSAT.GetMetodoPago(Fields.MetodoPago)";
            this.lblMoneda.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(2.45D));
            this.lblMoneda.Name = "lblMoneda";
            this.lblMoneda.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblMoneda.Style.Font.Bold = true;
            this.lblMoneda.Value = "MONEDA:";
            this.tbxMoneda.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(2.45D));
            this.tbxMoneda.Name = "tbxMoneda";
            this.tbxMoneda.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxMoneda.Value = "= DorsaRia.XInvoice.ReporteSAT.GetMoneda(Fields.Moneda)";
            this.lblTipoCambio.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(2.8D));
            this.lblTipoCambio.Name = "lblTipoCambio";
            this.lblTipoCambio.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblTipoCambio.Style.Font.Bold = true;
            this.lblTipoCambio.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Fields.TipoCambio > 0"));
            this.lblTipoCambio.Value = "TIPO DE CAMBIO:";
            this.tbxTipoCambio.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(2.8D));
            this.tbxTipoCambio.Name = "tbxTipoCambio";
            this.tbxTipoCambio.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxTipoCambio.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Fields.TipoCambio > 0"));
            this.tbxTipoCambio.Value = "= Fields.TipoCambio";
            this.pnlDatosGnal.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.lblSerieFolio,
            this.tbxSerieFolio,
            this.lblFechaEmision,
            this.tbxFechaEmision,
            this.lblNoSerieCertificado,
            this.tbxNoSerieCertificado,
            this.lblTipoComp,
            this.tbxTipoComp,
            this.lblLugarExpedicion,
            this.tbxLugarExpedicion,
            this.lblFormaPago,
            this.tbxFormaPago,
            this.lblMetodoPago,
            this.tbxMetodoPago,
            this.lblMoneda,
            this.tbxMoneda,
            this.lblTipoCambio,
            this.tbxTipoCambio});
            this.pnlDatosGnal.Name = "pnlDatosGnal";
            this.pnlDatosGnal.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(3.15D));
            this.tblDatos.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(7.6D)));
            this.tblDatos.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(3.15D)));
            this.tblDatos.Body.SetCellContent(0, 0, this.pnlDatosGnal);
            tableGroup5.Name = "tableGroup5";
            tableGroup5.ReportItem = this.lblDatosGralHeader;
            this.tblDatos.ColumnGroups.Add(tableGroup5);
            tableGroup6.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup6.Name = "tableGroup6";
            this.tblDatos.RowGroups.Add(tableGroup6);
            this.tblDatos.DataSource = this.DSComprobante;
            this.tblDatos.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pnlDatosGnal,
            this.lblDatosGralHeader});
            this.tblDatos.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(5.95D));
            this.tblDatos.Name = "tblDatos";
            this.tblDatos.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(3.55D));
            this.lblFolioFiscal.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.0D));
            this.lblFolioFiscal.Name = "lblFolioFiscal";
            this.lblFolioFiscal.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblFolioFiscal.Style.Font.Bold = true;
            this.lblFolioFiscal.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.lblFolioFiscal.Value = "FOLIO FISCAL:";
            this.tbxFolioFiscal.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxFolioFiscal.Name = "tbxFolioFiscal";
            this.tbxFolioFiscal.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxFolioFiscal.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.tbxFolioFiscal.Value = "= ToUpper(Fields.TimbreFiscalDigital.UUID)";
            this.lblFechaCertificacion.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.7D));
            this.lblFechaCertificacion.Name = "lblFechaCertificacion";
            this.lblFechaCertificacion.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblFechaCertificacion.Style.Font.Bold = true;
            this.lblFechaCertificacion.Value = "FECHA CERTIFICACIÓN:";
            this.tbxFechaCertificacion.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.7D));
            this.tbxFechaCertificacion.Name = "tbxFechaCertificacion";
            this.tbxFechaCertificacion.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxFechaCertificacion.Value = "= Format(\"{0:dd/MM/yyyy HH:mm:ss}\", Fields.TimbreFiscalDigital.FechaTimbrado)";
            this.lblNoSerieCertificadoSat.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(1.05D));
            this.lblNoSerieCertificadoSat.Name = "lblNoSerieCertificadoSat";
            this.lblNoSerieCertificadoSat.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblNoSerieCertificadoSat.Style.Font.Bold = true;
            this.lblNoSerieCertificadoSat.Value = "CERTIFICADO SAT:";
            this.tbxNoSerieCertificadoSat.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(1.05D));
            this.tbxNoSerieCertificadoSat.Name = "tbxNoSerieCertificadoSat";
            this.tbxNoSerieCertificadoSat.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxNoSerieCertificadoSat.Value = "= Fields.TimbreFiscalDigital.NoCertificadoSAT";
            this.pnlCertificacion.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Fields.TimbreFiscalDigital Is Not Null"));
            this.pnlCertificacion.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.lblFolioFiscal,
            this.tbxFolioFiscal,
            this.lblFechaCertificacion,
            this.tbxFechaCertificacion,
            this.lblNoSerieCertificadoSat,
            this.tbxNoSerieCertificadoSat});
            this.pnlCertificacion.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(9.6D));
            this.pnlCertificacion.Name = "pnlCertificacion";
            this.pnlCertificacion.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(1.4D));
            // Related CFDIs.
            this.lblCfdiRelacionadosHeader.Name = "lblCfdiRelacionadosHeader";
            this.lblCfdiRelacionadosHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.4D));
            this.lblCfdiRelacionadosHeader.Style.Font.Bold = true;
            this.lblCfdiRelacionadosHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.lblCfdiRelacionadosHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            this.lblCfdiRelacionadosHeader.Value = "CFDI RELACIONADOS";
            this.tbxUUID.Name = "tbxUUID";
            this.tbxUUID.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxUUID.Value = "= ToUpper(Fields.UUID)";
            this.lstUUID.Bindings.Add(new Telerik.Reporting.Binding("DataSource", "= ReportItem.DataObject.CfdiRelacionado"));
            this.lstUUID.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(7.6D)));
            this.lstUUID.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.35D)));
            this.lstUUID.Body.SetCellContent(0, 0, this.tbxUUID);
            tableGroup7.Name = "tableGroup7";
            this.lstUUID.ColumnGroups.Add(tableGroup7);
            tableGroup8.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup8.Name = "tableGroup8";
            this.lstUUID.RowGroups.Add(tableGroup8);
            this.lstUUID.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.tbxUUID});
            this.lstUUID.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.7D));
            this.lstUUID.Name = "lstUUID";
            this.lstUUID.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblTipoRelacion.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.0D));
            this.lblTipoRelacion.Name = "lblTipoRelacion";
            this.lblTipoRelacion.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblTipoRelacion.Style.Font.Bold = true;
            this.lblTipoRelacion.Value = "TIPO RELACIÓN:";
            this.tbxTipoRelacion.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.0D));
            this.tbxTipoRelacion.Name = "tbxTipoRelacion";
            this.tbxTipoRelacion.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxTipoRelacion.Value = "= DorsaRia.XInvoice.ReporteSAT.GetTipoRelacion(Fields.TipoRelacion)";
            this.lblUUID.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblUUID.Name = "lblUUID";
            this.lblUUID.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblUUID.Style.Font.Bold = true;
            this.lblUUID.Value = "UUID:";
            this.pnlCntCfdiRelacionados.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.lblTipoRelacion,
            this.tbxTipoRelacion,
            this.lblUUID,
            this.lstUUID});
            this.pnlCntCfdiRelacionados.Name = "pnlCntCfdiRelacionados";
            this.pnlCntCfdiRelacionados.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(1.05D));
            this.tblCfdiRelacionados.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(7.6D)));
            this.tblCfdiRelacionados.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(1.05D)));
            this.tblCfdiRelacionados.Body.SetCellContent(0, 0, this.pnlCntCfdiRelacionados);
            tableGroup9.Name = "tableGroup9";
            tableGroup9.ReportItem = this.lblCfdiRelacionadosHeader;
            this.tblCfdiRelacionados.ColumnGroups.Add(tableGroup9);
            tableGroup10.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup10.Name = "tableGroup10";
            this.tblCfdiRelacionados.RowGroups.Add(tableGroup10);
            this.tblCfdiRelacionados.DataSource = this.DSCfdiRelacionados;
            this.tblCfdiRelacionados.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pnlCntCfdiRelacionados,
            this.lblCfdiRelacionadosHeader});
            this.tblCfdiRelacionados.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.0D));
            this.tblCfdiRelacionados.Name = "tblCfdiRelacionados";
            this.tblCfdiRelacionados.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(1.4500000000000002D));
            this.pnlCfdiRelacionados.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Parameters.CfdiRelacionadosCount.Value > 0"));
            this.pnlCfdiRelacionados.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.tblCfdiRelacionados});
            this.pnlCfdiRelacionados.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(11.1D));
            this.pnlCfdiRelacionados.Name = "pnlCfdiRelacionados";
            this.pnlCfdiRelacionados.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(1.45D));
            // INE complement.
            this.lblCompINEHeader.Name = "lblCompINEHeader";
            this.lblCompINEHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.4D));
            this.lblCompINEHeader.Style.Font.Bold = true;
            this.lblCompINEHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.lblCompINEHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            this.lblCompINEHeader.Value = "COMPLEMENTO INE VERSIÓN {Fields.Version}";
            this.lblINEClaveHeader.Name = "lblINEClaveHeader";
            this.lblINEClaveHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.4D));
            this.lblINEClaveHeader.Style.Font.Bold = true;
            this.lblINEClaveHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.lblINEClaveHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            this.lblINEClaveHeader.Value = "CLAVE";
            this.lblINEAmbitoHeader.Name = "lblINEAmbitoHeader";
            this.lblINEAmbitoHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0D), Telerik.Reporting.Drawing.Unit.Cm(0.4D));
            this.lblINEAmbitoHeader.Style.Font.Bold = true;
            this.lblINEAmbitoHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.lblINEAmbitoHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            this.lblINEAmbitoHeader.Value = "ÁMBITO";
            this.tbxINEEntidadClave.Name = "tbxINEEntidadClave";
            this.tbxINEEntidadClave.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxINEEntidadClave.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.tbxINEEntidadClave.Value = "= Fields.ClaveEntidad";
            this.tbxINEEntidadAmbito.Name = "tbxINEEntidadAmbito";
            this.tbxINEEntidadAmbito.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxINEEntidadAmbito.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.tbxINEEntidadAmbito.Value = "= Fields.Ambito";
            this.tblCompINEEntidades.Bindings.Add(new Telerik.Reporting.Binding("DataSource", "= ReportItem.DataObject.Entidad"));
            this.tblCompINEEntidades.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.Entidad Is Null, False, Iif(Count(Fields.Entidad) > 0, True, False))"));
            this.tblCompINEEntidades.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2.6D)));
            this.tblCompINEEntidades.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(5.0D)));
            this.tblCompINEEntidades.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.35D)));
            this.tblCompINEEntidades.Body.SetCellContent(0, 0, this.tbxINEEntidadClave);
            this.tblCompINEEntidades.Body.SetCellContent(0, 1, this.tbxINEEntidadAmbito);
            tableGroup11.Name = "tableGroup11";
            tableGroup11.ReportItem = this.lblINEClaveHeader;
            this.tblCompINEEntidades.ColumnGroups.Add(tableGroup11);
            tableGroup12.Name = "tableGroup12";
            tableGroup12.ReportItem = this.lblINEAmbitoHeader;
            this.tblCompINEEntidades.ColumnGroups.Add(tableGroup12);
            tableGroup13.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup13.Name = "tableGroup13";
            this.tblCompINEEntidades.RowGroups.Add(tableGroup13);
            this.tblCompINEEntidades.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.tbxINEEntidadClave,
            this.tbxINEEntidadAmbito,
            this.lblINEClaveHeader,
            this.lblINEAmbitoHeader});
            this.tblCompINEEntidades.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(1.4D));
            this.tblCompINEEntidades.Name = "tblCompINEEntidades";
            this.tblCompINEEntidades.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.75D));
            this.lblINETipoProceso.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.0D));
            this.lblINETipoProceso.Name = "lblINETipoProceso";
            this.lblINETipoProceso.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblINETipoProceso.Style.Font.Bold = true;
            this.lblINETipoProceso.Value = "TIPO DE PROCESO:";
            this.tbxTipoProceso.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.0D));
            this.tbxTipoProceso.Name = "tbxTipoProceso";
            this.tbxTipoProceso.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxTipoProceso.Value = "= Fields.TipoProceso";
            this.lblINETipoComite.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblINETipoComite.Name = "lblINETipoComite";
            this.lblINETipoComite.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblINETipoComite.Style.Font.Bold = true;
            this.lblINETipoComite.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.TipoComite Is Null, False, True)"));
            this.lblINETipoComite.Value = "TIPO DE COMITÉ:";
            this.tbxTipoComite.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxTipoComite.Name = "tbxTipoComite";
            this.tbxTipoComite.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxTipoComite.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.TipoComite Is Null, False, True)"));
            this.tbxTipoComite.Value = "= Fields.TipoComite";
            this.lblINEContabilidad.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.7D));
            this.lblINEContabilidad.Name = "lblINEContabilidad";
            this.lblINEContabilidad.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblINEContabilidad.Style.Font.Bold = true;
            this.lblINEContabilidad.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.IdContabilidad > 0, True, False)"));
            this.lblINEContabilidad.Value = "CONTABILIDAD:";
            this.tbxContabilidad.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.7D));
            this.tbxContabilidad.Name = "tbxContabilidad";
            this.tbxContabilidad.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxContabilidad.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.IdContabilidad > 0, True, False)"));
            this.tbxContabilidad.Value = "= Fields.IdContabilidad";
            this.lblEntidades.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(1.05D));
            this.lblEntidades.Name = "lblEntidades";
            this.lblEntidades.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblEntidades.Style.Font.Bold = true;
            this.lblEntidades.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.lblEntidades.Value = "ENTIDADES";
            this.pnlCompINE.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.lblINETipoProceso,
            this.tbxTipoProceso,
            this.lblINETipoComite,
            this.tbxTipoComite,
            this.lblINEContabilidad,
            this.tbxContabilidad,
            this.lblEntidades,
            this.tblCompINEEntidades});
            this.pnlCompINE.Name = "pnlCompINE";
            this.pnlCompINE.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(2.15D));
            this.tblINE.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(7.6D)));
            this.tblINE.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(2.15D)));
            this.tblINE.Body.SetCellContent(0, 0, this.pnlCompINE);
            tableGroup14.Name = "tableGroup14";
            tableGroup14.ReportItem = this.lblCompINEHeader;
            this.tblINE.ColumnGroups.Add(tableGroup14);
            tableGroup15.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup15.Name = "tableGroup15";
            this.tblINE.RowGroups.Add(tableGroup15);
            this.tblINE.DataSource = this.DSINE;
            this.tblINE.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pnlCompINE,
            this.lblCompINEHeader});
            this.tblINE.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.0D));
            this.tblINE.Name = "tblINE";
            this.tblINE.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(2.55D));
            this.pnlINE.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Parameters.INECount.Value > 0"));
            this.pnlINE.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.tblINE});
            this.pnlINE.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(12.65D));
            this.pnlINE.Name = "pnlINE";
            this.pnlINE.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(2.55D));
            // Lodging data of the addenda.
            this.lblDatosHospedajeHeader.Name = "lblDatosHospedajeHeader";
            this.lblDatosHospedajeHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.4D));
            this.lblDatosHospedajeHeader.Style.Font.Bold = true;
            this.lblDatosHospedajeHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.lblDatosHospedajeHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            this.lblDatosHospedajeHeader.Value = "DATOS DE HOSPEDAJE";
            this.lblReferencia.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.0D));
            this.lblReferencia.Name = "lblReferencia";
            this.lblReferencia.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblReferencia.Style.Font.Bold = true;
            this.lblReferencia.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.Referencia, \"\")) > 0"));
            this.lblReferencia.Value = "REFERENCIA:";
            this.tbxReferencia.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.0D));
            this.tbxReferencia.Name = "tbxReferencia";
            this.tbxReferencia.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxReferencia.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.Referencia, \"\")) > 0"));
            this.tbxReferencia.Value = "= Fields.Referencia";
            this.lblFechaRegistro.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblFechaRegistro.Name = "lblFechaRegistro";
            this.lblFechaRegistro.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblFechaRegistro.Style.Font.Bold = true;
            this.lblFechaRegistro.Value = "FECHA REGISTRO:";
            this.tbxFechaRegistro.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxFechaRegistro.Name = "tbxFechaRegistro";
            this.tbxFechaRegistro.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxFechaRegistro.Value = "= Format(\"{0:dd/MM/yyyy}\", Fields.FechaRegistro)";
            this.lblFechaSalida.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.7D));
            this.lblFechaSalida.Name = "lblFechaSalida";
            this.lblFechaSalida.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblFechaSalida.Style.Font.Bold = true;
            this.lblFechaSalida.Value = "FECHA SALIDA:";
            this.tbxFechaSalida.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.7D));
            this.tbxFechaSalida.Name = "tbxFechaSalida";
            this.tbxFechaSalida.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxFechaSalida.Value = "= Format(\"{0:dd/MM/yyyy}\", Fields.FechaSalida)";
            this.lblHabitacion.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(1.05D));
            this.lblHabitacion.Name = "lblHabitacion";
            this.lblHabitacion.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblHabitacion.Style.Font.Bold = true;
            this.lblHabitacion.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Len(IsNull(Fields.Habitacion, \"\")) > 0, True, False)"));
            this.lblHabitacion.Value = "HABITACIÓN:";
            this.tbxHabitacion.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.6D), Telerik.Reporting.Drawing.Unit.Cm(1.05D));
            this.tbxHabitacion.Name = "tbxHabitacion";
            this.tbxHabitacion.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxHabitacion.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Len(IsNull(Fields.Habitacion, \"\")) > 0, True, False)"));
            this.tbxHabitacion.Value = "= Fields.Habitacion";
            this.pnlCntDatosHospedaje.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.lblReferencia,
            this.tbxReferencia,
            this.lblFechaRegistro,
            this.tbxFechaRegistro,
            this.lblFechaSalida,
            this.tbxFechaSalida,
            this.lblHabitacion,
            this.tbxHabitacion});
            this.pnlCntDatosHospedaje.Name = "pnlCntDatosHospedaje";
            this.pnlCntDatosHospedaje.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(1.4D));
            this.tblDatosHospedaje.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(7.6D)));
            this.tblDatosHospedaje.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(1.4D)));
            this.tblDatosHospedaje.Body.SetCellContent(0, 0, this.pnlCntDatosHospedaje);
            tableGroup16.Name = "tableGroup16";
            tableGroup16.ReportItem = this.lblDatosHospedajeHeader;
            this.tblDatosHospedaje.ColumnGroups.Add(tableGroup16);
            tableGroup17.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup17.Name = "tableGroup17";
            this.tblDatosHospedaje.RowGroups.Add(tableGroup17);
            this.tblDatosHospedaje.DataSource = this.DSAddendaNS;
            this.tblDatosHospedaje.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pnlCntDatosHospedaje,
            this.lblDatosHospedajeHeader});
            this.tblDatosHospedaje.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.0D));
            this.tblDatosHospedaje.Name = "tblDatosHospedaje";
            this.tblDatosHospedaje.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(1.7999999999999998D));
            this.pnlDatosHospedaje.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Parameters.AddendaNSHospedaje.Value"));
            this.pnlDatosHospedaje.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.tblDatosHospedaje});
            this.pnlDatosHospedaje.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(15.3D));
            this.pnlDatosHospedaje.Name = "pnlDatosHospedaje";
            this.pnlDatosHospedaje.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(1.8D));
            // Concepts: quantity, description and amount, then a row with the codes, unit price and taxes of the concept.
            this.lblConceptosHeader.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(17.2D));
            this.lblConceptosHeader.Name = "lblConceptosHeader";
            this.lblConceptosHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.4D));
            this.lblConceptosHeader.Style.Font.Bold = true;
            this.lblConceptosHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.lblConceptosHeader.Style.BackgroundColor = System.Drawing.Color.Silver;
            this.lblConceptosHeader.Value = "CONCEPTOS";
            this.lblCantProd.Name = "lblCantProd";
            this.lblCantProd.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.2D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblCantProd.Style.Font.Bold = true;
            this.lblCantProd.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.lblCantProd.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.lblCantProd.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.lblCantProd.Value = "CANT";
            this.lblDescProd.Name = "lblDescProd";
            this.lblDescProd.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblDescProd.Style.Font.Bold = true;
            this.lblDescProd.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.lblDescProd.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.lblDescProd.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.lblDescProd.Value = "DESCRIPCIÓN";
            this.lblImporteProd.Name = "lblImporteProd";
            this.lblImporteProd.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.4D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblImporteProd.Style.Font.Bold = true;
            this.lblImporteProd.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.lblImporteProd.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.lblImporteProd.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.lblImporteProd.Value = "IMPORTE";
            this.tbxCantProd.Name = "tbxCantProd";
            this.tbxCantProd.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.2D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxCantProd.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.tbxCantProd.Format = "{0:N2}";
            this.tbxCantProd.Value = "= Fields.Cantidad";
            this.tbxDescProd.Name = "tbxDescProd";
            this.tbxDescProd.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxDescProd.Value = "= Fields.Descripcion";
            this.tbxImporteProd.Name = "tbxImporteProd";
            this.tbxImporteProd.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.4D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxImporteProd.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.tbxImporteProd.Format = "{0:C2}";
            this.tbxImporteProd.Value = "= Fields.Importe";
            this.lblCImpTrasladadosHeader.Name = "lblCImpTrasladadosHeader";
            this.lblCImpTrasladadosHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.4D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblCImpTrasladadosHeader.Style.Font.Bold = true;
            this.lblCImpTrasladadosHeader.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Fields.Traslados Is Not Null"));
            this.lblCImpTrasladadosHeader.Value = "TRASLADOS:";
            this.lblCImpRetenidosHeader.Name = "lblCImpRetenidosHeader";
            this.lblCImpRetenidosHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.4D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblCImpRetenidosHeader.Style.Font.Bold = true;
            this.lblCImpRetenidosHeader.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Fields.Retenciones Is Not Null"));
            this.lblCImpRetenidosHeader.Value = "RETENCIONES:";
            this.lblCImpTLocalesHeader.Name = "lblCImpTLocalesHeader";
            this.lblCImpTLocalesHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.4D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblCImpTLocalesHeader.Style.Font.Bold = true;
            this.lblCImpTLocalesHeader.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Fields.ImpuestosLocales Is Not Null"));
            this.lblCImpTLocalesHeader.Value = "LOCALES:";
            this.tbxCTrasladoDesc.Name = "tbxCTrasladoDesc";
            this.tbxCTrasladoDesc.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.199999999999999D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxCTrasladoDesc.Value = "= DorsaRia.XInvoice.ComprobanteCFDIMini.GetImpuesto(Fields.Impuesto) + \" \" + Fields.TipoFactor + Iif(Fields.TipoFactor <> \"Exento\", Format(\" {0:P2}\", Fields.TasaOCuota), \"\") + Format(\"  {0:C2}\", Fields.Importe)";
            this.tbxCRetencionDesc.Name = "tbxCRetencionDesc";
            this.tbxCRetencionDesc.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.199999999999999D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxCRetencionDesc.Value = "= DorsaRia.XInvoice.ComprobanteCFDIMini.GetImpuesto(Fields.Impuesto) + \" \" + Fields.TipoFactor + Iif(Fields.TipoFactor <> \"Exento\", Format(\" {0:P2}\", Fields.TasaOCuota), \"\") + Format(\"  {0:C2}\", Fields.Importe)";
            this.tbxCLocalDesc.Name = "tbxCLocalDesc";
            this.tbxCLocalDesc.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.199999999999999D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxCLocalDesc.Value = "= Fields.ImpLocTrasladado + Format(\" {0:P2}\", Fields.TasadeTraslado/100) + Format(\"  {0:C2}\", Fields.Importe)";
            this.tblCImpuestosTrasladados.Bindings.Add(new Telerik.Reporting.Binding("DataSource", "= ReportItem.DataObject.Traslados.Traslado"));
            this.tblCImpuestosTrasladados.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(5.199999999999999D)));
            this.tblCImpuestosTrasladados.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.35D)));
            this.tblCImpuestosTrasladados.Body.SetCellContent(0, 0, this.tbxCTrasladoDesc);
            tableGroup18.Name = "tableGroup18";
            this.tblCImpuestosTrasladados.ColumnGroups.Add(tableGroup18);
            tableGroup19.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup19.Name = "tableGroup19";
            this.tblCImpuestosTrasladados.RowGroups.Add(tableGroup19);
            this.tblCImpuestosTrasladados.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.tbxCTrasladoDesc});
            this.tblCImpuestosTrasladados.Name = "tblCImpuestosTrasladados";
            this.tblCImpuestosTrasladados.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.199999999999999D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tblCImpuestosRetenidos.Bindings.Add(new Telerik.Reporting.Binding("DataSource", "= ReportItem.DataObject.Retenciones.Retencion"));
            this.tblCImpuestosRetenidos.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(5.199999999999999D)));
            this.tblCImpuestosRetenidos.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.35D)));
            this.tblCImpuestosRetenidos.Body.SetCellContent(0, 0, this.tbxCRetencionDesc);
            tableGroup20.Name = "tableGroup20";
            this.tblCImpuestosRetenidos.ColumnGroups.Add(tableGroup20);
            tableGroup21.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup21.Name = "tableGroup21";
            this.tblCImpuestosRetenidos.RowGroups.Add(tableGroup21);
            this.tblCImpuestosRetenidos.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.tbxCRetencionDesc});
            this.tblCImpuestosRetenidos.Name = "tblCImpuestosRetenidos";
            this.tblCImpuestosRetenidos.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.199999999999999D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tblCImpuestosLocales.Bindings.Add(new Telerik.Reporting.Binding("DataSource", "= ReportItem.DataObject.ImpuestosLocales.TrasladosLocales"));
            this.tblCImpuestosLocales.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(5.199999999999999D)));
            this.tblCImpuestosLocales.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.35D)));
            this.tblCImpuestosLocales.Body.SetCellContent(0, 0, this.tbxCLocalDesc);
            tableGroup22.Name = "tableGroup22";
            this.tblCImpuestosLocales.ColumnGroups.Add(tableGroup22);
            tableGroup23.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup23.Name = "tableGroup23";
            this.tblCImpuestosLocales.RowGroups.Add(tableGroup23);
            this.tblCImpuestosLocales.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.tbxCLocalDesc});
            this.tblCImpuestosLocales.Name = "tblCImpuestosLocales";
            this.tblCImpuestosLocales.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.199999999999999D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tblConceptoImpuestos.Bindings.Add(new Telerik.Reporting.Binding("DataSource", "= ReportItem.DataObject.Impuestos"));
            this.tblConceptoImpuestos.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Count(Fields.Impuestos) > 0, True, False)"));
            this.tblConceptoImpuestos.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2.4D)));
            this.tblConceptoImpuestos.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(5.199999999999999D)));
            this.tblConceptoImpuestos.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.35D)));
            this.tblConceptoImpuestos.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.35D)));
            this.tblConceptoImpuestos.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.35D)));
            this.tblConceptoImpuestos.Body.SetCellContent(0, 0, this.lblCImpTrasladadosHeader);
            this.tblConceptoImpuestos.Body.SetCellContent(0, 1, this.tblCImpuestosTrasladados);
            this.tblConceptoImpuestos.Body.SetCellContent(1, 0, this.lblCImpRetenidosHeader);
            this.tblConceptoImpuestos.Body.SetCellContent(1, 1, this.tblCImpuestosRetenidos);
            this.tblConceptoImpuestos.Body.SetCellContent(2, 0, this.lblCImpTLocalesHeader);
            this.tblConceptoImpuestos.Body.SetCellContent(2, 1, this.tblCImpuestosLocales);
            tableGroup24.Name = "tableGroup24";
            this.tblConceptoImpuestos.ColumnGroups.Add(tableGroup24);
            tableGroup25.Name = "tableGroup25";
            this.tblConceptoImpuestos.ColumnGroups.Add(tableGroup25);
            tableGroup26.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup26.Name = "tableGroup26";
            this.tblConceptoImpuestos.RowGroups.Add(tableGroup26);
            this.tblConceptoImpuestos.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.lblCImpTrasladadosHeader,
            this.tblCImpuestosTrasladados,
            this.lblCImpRetenidosHeader,
            this.tblCImpuestosRetenidos,
            this.lblCImpTLocalesHeader,
            this.tblCImpuestosLocales});
            this.tblConceptoImpuestos.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(1.05D));
            this.tblConceptoImpuestos.Name = "tblConceptoImpuestos";
            this.tblConceptoImpuestos.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(1.0499999999999998D));
            this.lblClaveProd.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.0D));
            this.lblClaveProd.Name = "lblClaveProd";
            this.lblClaveProd.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.5D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblClaveProd.Style.Font.Bold = true;
            this.lblClaveProd.Value = "CLAVE:";
            this.tbxClaveProd.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.5D), Telerik.Reporting.Drawing.Unit.Cm(0.0D));
            this.tbxClaveProd.Name = "tbxClaveProd";
            this.tbxClaveProd.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.3D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxClaveProd.Value = "= Fields.ClaveProdServ";
            this.lblUnidadProd.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.8D), Telerik.Reporting.Drawing.Unit.Cm(0.0D));
            this.lblUnidadProd.Name = "lblUnidadProd";
            this.lblUnidadProd.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.3D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblUnidadProd.Style.Font.Bold = true;
            this.lblUnidadProd.Value = "UNIDAD:";
            this.tbxUnidadProd.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(5.1D), Telerik.Reporting.Drawing.Unit.Cm(0.0D));
            this.tbxUnidadProd.Name = "tbxUnidadProd";
            this.tbxUnidadProd.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxUnidadProd.Value = "{Fields.ClaveUnidad}{IIf(Fields.Unidad = Null, \"\", \" - \" + Fields.Unidad)}";
            this.lblNoIdProd.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblNoIdProd.Name = "lblNoIdProd";
            this.lblNoIdProd.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.5D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblNoIdProd.Style.Font.Bold = true;
            this.lblNoIdProd.Value = "NO. ID:";
            this.tbxNoIdProd.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(1.5D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxNoIdProd.Name = "tbxNoIdProd";
            this.tbxNoIdProd.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.3D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxNoIdProd.Value = "= Fields.NoIdentificacion";
            this.lblValorUnitProd.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.8D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblValorUnitProd.Name = "lblValorUnitProd";
            this.lblValorUnitProd.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.3D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblValorUnitProd.Style.Font.Bold = true;
            this.lblValorUnitProd.Value = "P. UNIT.:";
            this.tbxValorUnitProd.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(5.1D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxValorUnitProd.Name = "tbxValorUnitProd";
            this.tbxValorUnitProd.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxValorUnitProd.Format = "{0:C2}";
            this.tbxValorUnitProd.Value = "= Fields.ValorUnitario";
            this.lblDescuentoProd.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.8D), Telerik.Reporting.Drawing.Unit.Cm(0.7D));
            this.lblDescuentoProd.Name = "lblDescuentoProd";
            this.lblDescuentoProd.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.3D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblDescuentoProd.Style.Font.Bold = true;
            this.lblDescuentoProd.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Fields.Descuento > 0"));
            this.lblDescuentoProd.Value = "DESC.:";
            this.tbxDescuentoProd.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(5.1D), Telerik.Reporting.Drawing.Unit.Cm(0.7D));
            this.tbxDescuentoProd.Name = "tbxDescuentoProd";
            this.tbxDescuentoProd.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxDescuentoProd.Format = "{0:C2}";
            this.tbxDescuentoProd.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Fields.Descuento > 0"));
            this.tbxDescuentoProd.Value = "= Fields.Descuento";
            this.pnlConceptoImpuestos.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.lblClaveProd,
            this.tbxClaveProd,
            this.lblUnidadProd,
            this.tbxUnidadProd,
            this.lblNoIdProd,
            this.tbxNoIdProd,
            this.lblValorUnitProd,
            this.tbxValorUnitProd,
            this.lblDescuentoProd,
            this.tbxDescuentoProd,
            this.tblConceptoImpuestos});
            this.pnlConceptoImpuestos.Name = "pnlConceptoImpuestos";
            this.pnlConceptoImpuestos.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(2.1D));
            this.tblConceptos.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(1.2D)));
            this.tblConceptos.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(4.0D)));
            this.tblConceptos.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2.4D)));
            this.tblConceptos.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.35D)));
            this.tblConceptos.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(2.1D)));
            this.tblConceptos.Body.SetCellContent(0, 0, this.tbxCantProd);
            this.tblConceptos.Body.SetCellContent(0, 1, this.tbxDescProd);
            this.tblConceptos.Body.SetCellContent(0, 2, this.tbxImporteProd);
            this.tblConceptos.Body.SetCellContent(1, 0, this.pnlConceptoImpuestos, 1, 3);
            tableGroup27.Name = "tableGroup27";
            tableGroup27.ReportItem = this.lblCantProd;
            this.tblConceptos.ColumnGroups.Add(tableGroup27);
            tableGroup28.Name = "tableGroup28";
            tableGroup28.ReportItem = this.lblDescProd;
            this.tblConceptos.ColumnGroups.Add(tableGroup28);
            tableGroup29.Name = "tableGroup29";
            tableGroup29.ReportItem = this.lblImporteProd;
            this.tblConceptos.ColumnGroups.Add(tableGroup29);
            tableGroup30.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup30.Name = "tableGroup30";
            this.tblConceptos.RowGroups.Add(tableGroup30);
            this.tblConceptos.DataSource = this.DSConceptos;
            this.tblConceptos.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.tbxCantProd,
            this.tbxDescProd,
            this.tbxImporteProd,
            this.pnlConceptoImpuestos,
            this.lblCantProd,
            this.lblDescProd,
            this.lblImporteProd});
            this.tblConceptos.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(17.7D));
            this.tblConceptos.Name = "tblConceptos";
            this.tblConceptos.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(2.85D));
            // Totals.
            this.lblSubtotal.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.0D));
            this.lblSubtotal.Name = "lblSubtotal";
            this.lblSubtotal.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblSubtotal.Style.Font.Bold = true;
            this.lblSubtotal.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.lblSubtotal.Value = "SUBTOTAL:";
            this.tbxSubtotal.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.6D), Telerik.Reporting.Drawing.Unit.Cm(0.0D));
            this.tbxSubtotal.Name = "tbxSubtotal";
            this.tbxSubtotal.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxSubtotal.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.tbxSubtotal.Format = "{0:C2}";
            this.tbxSubtotal.Value = "= Fields.Subtotal";
            this.lblDescuento.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblDescuento.Name = "lblDescuento";
            this.lblDescuento.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblDescuento.Style.Font.Bold = true;
            this.lblDescuento.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.lblDescuento.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.Descuento > 0, True, False)"));
            this.lblDescuento.Value = "DESCUENTO:";
            this.tbxDescuento.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxDescuento.Name = "tbxDescuento";
            this.tbxDescuento.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxDescuento.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.tbxDescuento.Format = "{0:C2}";
            this.tbxDescuento.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.Descuento > 0, True, False)"));
            this.tbxDescuento.Value = "= Fields.Descuento";
            this.lblTrasladoDesc.Name = "lblTrasladoDesc";
            this.lblTrasladoDesc.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblTrasladoDesc.Style.Font.Bold = true;
            this.lblTrasladoDesc.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.lblTrasladoDesc.Value = "= DorsaRia.XInvoice.ComprobanteCFDIMini.GetImpuesto(Fields.Impuesto) + \" \" + Fields.TipoFactor + Iif(Fields.TipoFactor <> \"Exento\", Format(\" {0:P2}\", Fields.TasaOCuota), \"\")";
            this.tbxTrasladoImporte.Name = "tbxTrasladoImporte";
            this.tbxTrasladoImporte.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxTrasladoImporte.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.tbxTrasladoImporte.Format = "{0:C2}";
            this.tbxTrasladoImporte.Value = "= Fields.Importe";
            this.lstImpuestosTrasladados.Bindings.Add(new Telerik.Reporting.Binding("DataSource", "= ReportItem.DataObject.Impuestos.Traslados.Traslado"));
            this.lstImpuestosTrasladados.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.Impuestos Is Null, False, Iif(Count(Fields.Impuestos.Traslados) > 0, True, False))"));
            this.lstImpuestosTrasladados.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(4.6D)));
            this.lstImpuestosTrasladados.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(3.0D)));
            this.lstImpuestosTrasladados.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.35D)));
            this.lstImpuestosTrasladados.Body.SetCellContent(0, 0, this.lblTrasladoDesc);
            this.lstImpuestosTrasladados.Body.SetCellContent(0, 1, this.tbxTrasladoImporte);
            tableGroup31.Name = "tableGroup31";
            this.lstImpuestosTrasladados.ColumnGroups.Add(tableGroup31);
            tableGroup32.Name = "tableGroup32";
            this.lstImpuestosTrasladados.ColumnGroups.Add(tableGroup32);
            tableGroup33.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup33.Name = "tableGroup33";
            this.lstImpuestosTrasladados.RowGroups.Add(tableGroup33);
            this.lstImpuestosTrasladados.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.lblTrasladoDesc,
            this.tbxTrasladoImporte});
            this.lstImpuestosTrasladados.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.7D));
            this.lstImpuestosTrasladados.Name = "lstImpuestosTrasladados";
            this.lstImpuestosTrasladados.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblTraslados.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(1.05D));
            this.lblTraslados.Name = "lblTraslados";
            this.lblTraslados.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblTraslados.Style.Font.Bold = true;
            this.lblTraslados.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.lblTraslados.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.Impuestos Is Null Or Fields.Impuestos.TotalImpuestosTrasladados <= 0, False, True)"));
            this.lblTraslados.Value = "TOTAL TRASLADOS:";
            this.tbxTraslados.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.6D), Telerik.Reporting.Drawing.Unit.Cm(1.05D));
            this.tbxTraslados.Name = "tbxTraslados";
            this.tbxTraslados.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxTraslados.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.tbxTraslados.Format = "{0:C2}";
            this.tbxTraslados.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.Impuestos Is Null Or Fields.Impuestos.TotalImpuestosTrasladados <= 0, False, True)"));
            this.tbxTraslados.Value = "= Fields.Impuestos.TotalImpuestosTrasladados";
            this.lblRetencionDesc.Name = "lblRetencionDesc";
            this.lblRetencionDesc.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblRetencionDesc.Style.Font.Bold = true;
            this.lblRetencionDesc.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.lblRetencionDesc.Value = "= DorsaRia.XInvoice.ComprobanteCFDIMini.GetImpuesto(Fields.Impuesto)";
            this.tbxRetencionImporte.Name = "tbxRetencionImporte";
            this.tbxRetencionImporte.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxRetencionImporte.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.tbxRetencionImporte.Format = "{0:C2}";
            this.tbxRetencionImporte.Value = "= Fields.Importe";
            this.lstImpuestosRetenidos.Bindings.Add(new Telerik.Reporting.Binding("DataSource", "= ReportItem.DataObject.Impuestos.Retenciones.Retencion"));
            this.lstImpuestosRetenidos.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.Impuestos Is Null, False, Iif(Count(Fields.Impuestos.Retenciones) > 0, True, False))"));
            this.lstImpuestosRetenidos.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(4.6D)));
            this.lstImpuestosRetenidos.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(3.0D)));
            this.lstImpuestosRetenidos.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.35D)));
            this.lstImpuestosRetenidos.Body.SetCellContent(0, 0, this.lblRetencionDesc);
            this.lstImpuestosRetenidos.Body.SetCellContent(0, 1, this.tbxRetencionImporte);
            tableGroup34.Name = "tableGroup34";
            this.lstImpuestosRetenidos.ColumnGroups.Add(tableGroup34);
            tableGroup35.Name = "tableGroup35";
            this.lstImpuestosRetenidos.ColumnGroups.Add(tableGroup35);
            tableGroup36.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup36.Name = "tableGroup36";
            this.lstImpuestosRetenidos.RowGroups.Add(tableGroup36);
            this.lstImpuestosRetenidos.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.lblRetencionDesc,
            this.tbxRetencionImporte});
            this.lstImpuestosRetenidos.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(1.4D));
            this.lstImpuestosRetenidos.Name = "lstImpuestosRetenidos";
            this.lstImpuestosRetenidos.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblRetenciones.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(1.75D));
            this.lblRetenciones.Name = "lblRetenciones";
            this.lblRetenciones.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblRetenciones.Style.Font.Bold = true;
            this.lblRetenciones.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.lblRetenciones.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.Impuestos Is Null Or Fields.Impuestos.TotalImpuestosRetenidos <= 0, False, True)"));
            this.lblRetenciones.Value = "TOTAL RETENCIONES:";
            this.tbxRetenciones.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.6D), Telerik.Reporting.Drawing.Unit.Cm(1.75D));
            this.tbxRetenciones.Name = "tbxRetenciones";
            this.tbxRetenciones.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxRetenciones.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.tbxRetenciones.Format = "{0:C2}";
            this.tbxRetenciones.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.Impuestos Is Null Or Fields.Impuestos.TotalImpuestosRetenidos <= 0, False, True)"));
            this.tbxRetenciones.Value = "= Fields.Impuestos.TotalImpuestosRetenidos";
            this.lblLocalDesc.Name = "lblLocalDesc";
            this.lblLocalDesc.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblLocalDesc.Style.Font.Bold = true;
            this.lblLocalDesc.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.lblLocalDesc.Value = "= Fields.ImpLocTrasladado + Format(\" {0:P2}\", Fields.TasadeTraslado/100)";
            this.tbxLocalImporte.Name = "tbxLocalImporte";
            this.tbxLocalImporte.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxLocalImporte.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.tbxLocalImporte.Format = "{0:C2}";
            this.tbxLocalImporte.Value = "= Fields.Importe";
            this.lstImpuestosLocales.Bindings.Add(new Telerik.Reporting.Binding("DataSource", "= ReportItem.DataObject.ImpuestosLocales.TrasladosLocales"));
            this.lstImpuestosLocales.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.ImpuestosLocales Is Null, False, Iif(Count(Fields.ImpuestosLocales.TrasladosLocales) > 0, True, False))"));
            this.lstImpuestosLocales.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(4.6D)));
            this.lstImpuestosLocales.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(3.0D)));
            this.lstImpuestosLocales.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.35D)));
            this.lstImpuestosLocales.Body.SetCellContent(0, 0, this.lblLocalDesc);
            this.lstImpuestosLocales.Body.SetCellContent(0, 1, this.tbxLocalImporte);
            tableGroup37.Name = "tableGroup37";
            this.lstImpuestosLocales.ColumnGroups.Add(tableGroup37);
            tableGroup38.Name = "tableGroup38";
            this.lstImpuestosLocales.ColumnGroups.Add(tableGroup38);
            tableGroup39.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup39.Name = "tableGroup39";
            this.lstImpuestosLocales.RowGroups.Add(tableGroup39);
            this.lstImpuestosLocales.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.lblLocalDesc,
            this.tbxLocalImporte});
            this.lstImpuestosLocales.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(2.1D));
            this.lstImpuestosLocales.Name = "lstImpuestosLocales";
            this.lstImpuestosLocales.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblLocales.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(2.45D));
            this.lblLocales.Name = "lblLocales";
            this.lblLocales.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblLocales.Style.Font.Bold = true;
            this.lblLocales.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.lblLocales.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.ImpuestosLocales Is Null Or Fields.ImpuestosLocales.TotaldeTraslados <= 0, False, True)"));
            this.lblLocales.Value = "TOTAL LOCALES:";
            this.tbxLocales.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.6D), Telerik.Reporting.Drawing.Unit.Cm(2.45D));
            this.tbxLocales.Name = "tbxLocales";
            this.tbxLocales.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxLocales.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.tbxLocales.Format = "{0:C2}";
            this.tbxLocales.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.ImpuestosLocales Is Null Or Fields.ImpuestosLocales.TotaldeTraslados <= 0, False, True)"));
            this.tbxLocales.Value = "= Fields.ImpuestosLocales.TotaldeTraslados";
            this.lblTotal.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(2.8D));
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblTotal.Style.Font.Bold = true;
            this.lblTotal.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.lblTotal.Value = "TOTAL:";
            this.tbxTotal.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.6D), Telerik.Reporting.Drawing.Unit.Cm(2.8D));
            this.tbxTotal.Name = "tbxTotal";
            this.tbxTotal.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxTotal.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.tbxTotal.Format = "{0:C2}";
            this.tbxTotal.Value = "= Fields.Total";
            this.lblAddendaPropina.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.0D));
            this.lblAddendaPropina.Name = "lblAddendaPropina";
            this.lblAddendaPropina.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblAddendaPropina.Style.Font.Bold = true;
            this.lblAddendaPropina.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.lblAddendaPropina.Value = "PROPINAS Y OTROS:";
            this.tbxAddendaPropina.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.6D), Telerik.Reporting.Drawing.Unit.Cm(0.0D));
            this.tbxAddendaPropina.Name = "tbxAddendaPropina";
            this.tbxAddendaPropina.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxAddendaPropina.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.tbxAddendaPropina.Format = "{0:C2}";
            this.tbxAddendaPropina.Value = "= Fields.PropinasYOtros";
            this.pnlPropina.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.lblAddendaPropina,
            this.tbxAddendaPropina});
            this.pnlPropina.Name = "pnlPropina";
            this.pnlPropina.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblAddendaImporte.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.0D));
            this.lblAddendaImporte.Name = "lblAddendaImporte";
            this.lblAddendaImporte.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblAddendaImporte.Style.Font.Bold = true;
            this.lblAddendaImporte.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.lblAddendaImporte.Value = "IMPORTE A PAGAR:";
            this.tbxAddendaImporte.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.6D), Telerik.Reporting.Drawing.Unit.Cm(0.0D));
            this.tbxAddendaImporte.Name = "tbxAddendaImporte";
            this.tbxAddendaImporte.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxAddendaImporte.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.tbxAddendaImporte.Format = "{0:C2}";
            this.tbxAddendaImporte.Value = "= Fields.ImporteAPagar";
            this.pnlImporte.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.lblAddendaImporte,
            this.tbxAddendaImporte});
            this.pnlImporte.Name = "pnlImporte";
            this.pnlImporte.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lstAddendaNS.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Parameters.AddendaNSPropina.Value"));
            this.lstAddendaNS.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(7.6D)));
            this.lstAddendaNS.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.35D)));
            this.lstAddendaNS.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.35D)));
            this.lstAddendaNS.Body.SetCellContent(0, 0, this.pnlPropina);
            this.lstAddendaNS.Body.SetCellContent(1, 0, this.pnlImporte);
            tableGroup40.Name = "tableGroup40";
            this.lstAddendaNS.ColumnGroups.Add(tableGroup40);
            tableGroup41.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup41.Name = "tableGroup41";
            this.lstAddendaNS.RowGroups.Add(tableGroup41);
            this.lstAddendaNS.DataSource = this.DSAddendaNS;
            this.lstAddendaNS.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pnlPropina,
            this.pnlImporte});
            this.lstAddendaNS.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(3.15D));
            this.lstAddendaNS.Name = "lstAddendaNS";
            this.lstAddendaNS.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.7D));
            this.pnlSubtotales.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.lblSubtotal,
            this.tbxSubtotal,
            this.lblDescuento,
            this.tbxDescuento,
            this.lstImpuestosTrasladados,
            this.lblTraslados,
            this.tbxTraslados,
            this.lstImpuestosRetenidos,
            this.lblRetenciones,
            this.tbxRetenciones,
            this.lstImpuestosLocales,
            this.lblLocales,
            this.tbxLocales,
            this.lblTotal,
            this.tbxTotal,
            this.lstAddendaNS});
            this.pnlSubtotales.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(20.7D));
            this.pnlSubtotales.Name = "pnlSubtotales";
            this.pnlSubtotales.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(3.85D));
            // Amount in words, remarks, QR code, seals and the stamp's original string.
            this.tbxTotalLetras.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.0D));
            this.tbxTotalLetras.Name = "tbxTotalLetras";
            this.tbxTotalLetras.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxTotalLetras.Style.Font.Bold = true;
            this.tbxTotalLetras.Value = "SON: {DorsaRia.XInvoice.ReporteSAT.MonedaATexto(Fields.Total, Fields.Moneda)}";
            this.lblObservaciones.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.0D));
            this.lblObservaciones.Name = "lblObservaciones";
            this.lblObservaciones.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblObservaciones.Style.Font.Bold = true;
            this.lblObservaciones.Value = "OBSERVACIONES:";
            this.tbxObservaciones.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxObservaciones.Name = "tbxObservaciones";
            this.tbxObservaciones.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxObservaciones.Value = "= Parameters.Observaciones.Value";
            this.pnlObservaciones.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Parameters.Observaciones.Value Is Not Null And Len(Parameters.Observaciones.Value)>0, True, False)"));
            this.pnlObservaciones.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.lblObservaciones,
            this.tbxObservaciones});
            this.pnlObservaciones.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.45D));
            this.pnlObservaciones.Name = "pnlObservaciones";
            this.pnlObservaciones.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.7D));
            qRCodeEncoder1.ErrorCorrectionLevel = Telerik.Reporting.Barcodes.QRCode.ErrorCorrectionLevel.Q;
            this.bcdCodigoBidimensional.Encoder = qRCodeEncoder1;
            this.bcdCodigoBidimensional.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.1D), Telerik.Reporting.Drawing.Unit.Cm(1.25D));
            this.bcdCodigoBidimensional.Name = "bcdCodigoBidimensional";
            this.bcdCodigoBidimensional.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.4D), Telerik.Reporting.Drawing.Unit.Cm(3.4D));
            this.bcdCodigoBidimensional.Stretch = true;
            this.htxRfcProveedor.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.0D));
            this.htxRfcProveedor.Name = "htxRfcProveedor";
            this.htxRfcProveedor.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.htxRfcProveedor.Value = "<strong>RFC PROVEEDOR DE CERTIFICACIÓN: </strong>{ToUpper(Fields.TimbreFiscalDigital.RfcProvCertif)}";
            this.lblCadenaTFD.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblCadenaTFD.Name = "lblCadenaTFD";
            this.lblCadenaTFD.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblCadenaTFD.Style.Font.Bold = true;
            this.lblCadenaTFD.Value = "CADENA ORIGINAL DEL COMPLEMENTO DE CERTIFICACIÓN DIGITAL DEL SAT:";
            this.tbxCadenaTFD.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(0.7D));
            this.tbxCadenaTFD.Name = "tbxCadenaTFD";
            this.tbxCadenaTFD.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxCadenaTFD.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.tbxCadenaTFD.Value = "= Parameters.CadenaOriginalTFD.Value";
            this.lblSelloCFD.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(1.05D));
            this.lblSelloCFD.Name = "lblSelloCFD";
            this.lblSelloCFD.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblSelloCFD.Style.Font.Bold = true;
            this.lblSelloCFD.Value = "SELLO DIGITAL DEL CFDI:";
            this.tbxSelloCFD.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(1.4D));
            this.tbxSelloCFD.Name = "tbxSelloCFD";
            this.tbxSelloCFD.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxSelloCFD.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.tbxSelloCFD.Value = "= Fields.TimbreFiscalDigital.SelloCFD";
            this.lblSelloSAT.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(1.75D));
            this.lblSelloSAT.Name = "lblSelloSAT";
            this.lblSelloSAT.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblSelloSAT.Style.Font.Bold = true;
            this.lblSelloSAT.Value = "SELLO DEL SAT:";
            this.tbxSelloSAT.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(2.1D));
            this.tbxSelloSAT.Name = "tbxSelloSAT";
            this.tbxSelloSAT.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.tbxSelloSAT.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.tbxSelloSAT.Value = "= Fields.TimbreFiscalDigital.SelloSAT";
            this.pnlSellos.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Fields.TimbreFiscalDigital Is Not Null"));
            this.pnlSellos.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.htxRfcProveedor,
            this.lblCadenaTFD,
            this.tbxCadenaTFD,
            this.lblSelloCFD,
            this.tbxSelloCFD,
            this.lblSelloSAT,
            this.tbxSelloSAT});
            this.pnlSellos.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(4.75D));
            this.pnlSellos.Name = "pnlSellos";
            this.pnlSellos.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(2.45D));
            this.lblRepresentacionImpresa.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(7.3D));
            this.lblRepresentacionImpresa.Name = "lblRepresentacionImpresa";
            this.lblRepresentacionImpresa.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(0.35D));
            this.lblRepresentacionImpresa.Style.Font.Bold = true;
            this.lblRepresentacionImpresa.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.lblRepresentacionImpresa.Value = "ESTE DOCUMENTO ES UNA REPRESENTACIÓN IMPRESA DE UN CFDI";
            this.pnlBottom.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.tbxTotalLetras,
            this.pnlObservaciones,
            this.bcdCodigoBidimensional,
            this.pnlSellos,
            this.lblRepresentacionImpresa});
            this.pnlBottom.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0D), Telerik.Reporting.Drawing.Unit.Cm(24.8D));
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.6D), Telerik.Reporting.Drawing.Unit.Cm(7.65D));
            // Sections and report settings.
            this.detail.Height = Telerik.Reporting.Drawing.Unit.Cm(32.6D);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pbxLogo,
            this.tbxEncabezado,
            this.tblEmisor,
            this.tblRecepcion,
            this.tblDatos,
            this.pnlCertificacion,
            this.pnlCfdiRelacionados,
            this.pnlINE,
            this.pnlDatosHospedaje,
            this.lblConceptosHeader,
            this.tblConceptos,
            this.pnlSubtotales,
            this.pnlBottom});
            this.detail.Name = "detail";
            this.phdBorde.Height = Telerik.Reporting.Drawing.Unit.Cm(0.2D);
            this.phdBorde.Name = "phdBorde";
            this.DataSource = this.DSComprobante;
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.phdBorde,
            this.detail});
            this.Name = "ComprobanteMini";
            this.PageSettings.Landscape = false;
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Telerik.Reporting.Drawing.Unit.Cm(0.2D), Telerik.Reporting.Drawing.Unit.Cm(0.2D), Telerik.Reporting.Drawing.Unit.Cm(0.2D), Telerik.Reporting.Drawing.Unit.Cm(0.2D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            this.PageSettings.PaperSize = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(8.0D), Telerik.Reporting.Drawing.Unit.Cm(45.0D));
            reportParameter1.Name = "CadenaOriginalTFD";
            reportParameter2.Name = "Observaciones";
            reportParameter3.AvailableValues.DataSource = this.DSCfdiRelacionados;
            reportParameter3.AvailableValues.ValueMember = "= Count(Fields.TipoRelacion)";
            reportParameter3.Name = "CfdiRelacionadosCount";
            reportParameter3.Type = Telerik.Reporting.ReportParameterType.Integer;
            reportParameter3.Value = "= Count(Fields.TipoRelacion)";
            reportParameter4.AvailableValues.DataSource = this.DSINE;
            reportParameter4.AvailableValues.ValueMember = "= Count(Fields.Version)";
            reportParameter4.Name = "INECount";
            reportParameter4.Type = Telerik.Reporting.ReportParameterType.Integer;
            reportParameter4.Value = "= Count(Fields.Version)";
            reportParameter5.AvailableValues.DataSource = this.DSSimbologia;
            reportParameter5.AvailableValues.ValueMember = "= Count(Fields.Key)";
            reportParameter5.Name = "SimbologiaCount";
            reportParameter5.Type = Telerik.Reporting.ReportParameterType.Integer;
            reportParameter5.Value = "= Count(Fields.Key)";
            reportParameter6.AvailableValues.DataSource = this.DSAddendaNS;
            reportParameter6.AvailableValues.ValueMember = "= Iif(Count(Fields.FechaRegistro) > 0 AND Count(Fields.FechaSalida) > 0, True, False)";
            reportParameter6.Name = "AddendaNSHospedaje";
            reportParameter6.Type = Telerik.Reporting.ReportParameterType.Boolean;
            reportParameter6.Value = "= Iif(Count(Fields.FechaRegistro) > 0 AND Count(Fields.FechaSalida) > 0, True, False)";
            reportParameter7.AvailableValues.DataSource = this.DSAddendaNS;
            reportParameter7.AvailableValues.ValueMember = "= Iif(Count(Fields.PropinasYOtros) > 0 AND CDbl(First(Fields.PropinasYOtros)) > 0, True, False)";
            reportParameter7.Name = "AddendaNSPropina";
            reportParameter7.Type = Telerik.Reporting.ReportParameterType.Boolean;
            reportParameter7.Value = "= Iif(Count(Fields.PropinasYOtros) > 0 AND CDbl(First(Fields.PropinasYOtros)) > 0, True, False)";
            this.ReportParameters.Add(reportParameter1);
            this.ReportParameters.Add(reportParameter2);
            this.ReportParameters.Add(reportParameter3);
            this.ReportParameters.Add(reportParameter4);
            this.ReportParameters.Add(reportParameter5);
            this.ReportParameters.Add(reportParameter6);
            this.ReportParameters.Add(reportParameter7);
            this.Style.BackgroundColor = System.Drawing.Color.White;
            this.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(6.5D);
            this.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            styleRule1.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TextItemBase)),
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.HtmlTextBox))});
            styleRule1.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(1D);
            styleRule1.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(1D);
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule1});
            this.Width = Telerik.Reporting.Drawing.Unit.Cm(7.6D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
