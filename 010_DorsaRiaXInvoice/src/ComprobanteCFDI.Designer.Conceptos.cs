/*
 * Binds general data to Comprobante and line items to Concepto, with each item feeding its own
 * nested tax tables.
 */
namespace DorsaRia.XInvoice
{
    #region Using directives

    using System.Resources;
    using System.Text;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Drawing;

    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    #endregion

    public partial class ComprobanteCFDI : ReporteSAT
    {
        /// <summary>
        /// Tax groups whose field is null are hidden, and even-numbered item rows are shaded gray.
        /// </summary>
        private void InitializeComponentPart2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComprobanteCFDI));
            Telerik.Reporting.Barcodes.QRCodeEncoder qRCodeEncoder1 = new Telerik.Reporting.Barcodes.QRCodeEncoder();
            Telerik.Reporting.TableGroup tableGroup4 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup detailTableGroup = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group1 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group3 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup3 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group4 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group2 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group5 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup dtgImpuestos = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group6 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group7 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.Drawing.FormattingRule formattingRule5 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule6 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.TableGroup tableGroup1 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup5 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.Drawing.FormattingRule formattingRule7 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.TableGroup detailTableGroup2 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group29 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group31 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group33 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.Drawing.FormattingRule formattingRule = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule1 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Drawing.FormattingRule formattingRule2 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.TableGroup tableGroup2 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup7 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.Drawing.FormattingRule formattingRule8 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.TableGroup detailTableGroup3 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup6 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup9 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.Drawing.FormattingRule formattingRule9 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.TableGroup detailTableGroup4 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup8 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup11 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.Drawing.FormattingRule formattingRule10 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.TableGroup detailTableGroup5 = new Telerik.Reporting.TableGroup();
            this.tbxCadenaTFD.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.tbxCadenaTFD.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.tbxCadenaTFD.Value = "= Parameters.CadenaOriginalTFD.Value";
            this.pnlSellos.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.lblSelloCFD,
            this.tbxSelloCFD,
            this.lblSelloSAT,
            this.tbxSelloSAT,
            this.bcdCodigoBidimensional});
            this.pnlSellos.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(1.3999999761581421D));
            this.pnlSellos.Name = "pnlSellos";
            this.pnlSellos.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(20.399999618530273D), Telerik.Reporting.Drawing.Unit.Cm(3.5999999046325684D));
            this.pnlSellos.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            this.pnlSellos.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D);
            this.lblSelloCFD.CanGrow = false;
            this.lblSelloCFD.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.4000000953674316D), Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D));
            this.lblSelloCFD.Name = "lblSelloCFD";
            this.lblSelloCFD.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.7729291915893555D), Telerik.Reporting.Drawing.Unit.Cm(0.3996994197368622D));
            this.lblSelloCFD.Style.Font.Bold = true;
            this.lblSelloCFD.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.lblSelloCFD.Value = "SELLO DIGITAL DEL CFDI";
            this.tbxSelloCFD.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.400200366973877D), Telerik.Reporting.Drawing.Unit.Cm(0.60000002384185791D));
            this.tbxSelloCFD.Name = "tbxSelloCFD";
            this.tbxSelloCFD.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(16.799697875976563D), Telerik.Reporting.Drawing.Unit.Cm(0.79999798536300659D));
            this.tbxSelloCFD.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.tbxSelloCFD.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.tbxSelloCFD.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.tbxSelloCFD.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.tbxSelloCFD.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.tbxSelloCFD.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.tbxSelloCFD.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.tbxSelloCFD.Value = "= Fields.TimbreFiscalDigital.SelloCFD";
            this.lblSelloSAT.CanGrow = false;
            this.lblSelloSAT.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.4000000953674316D), Telerik.Reporting.Drawing.Unit.Cm(1.7000000476837158D));
            this.lblSelloSAT.Name = "lblSelloSAT";
            this.lblSelloSAT.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.772928714752197D), Telerik.Reporting.Drawing.Unit.Cm(0.39999979734420776D));
            this.lblSelloSAT.Style.Font.Bold = true;
            this.lblSelloSAT.Value = "SELLO DEL SAT";
            this.tbxSelloSAT.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.400200366973877D), Telerik.Reporting.Drawing.Unit.Cm(2.0999999046325684D));
            this.tbxSelloSAT.Name = "tbxSelloSAT";
            this.tbxSelloSAT.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(16.799697875976563D), Telerik.Reporting.Drawing.Unit.Cm(0.79999637603759766D));
            this.tbxSelloSAT.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.tbxSelloSAT.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.tbxSelloSAT.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.tbxSelloSAT.Style.Font.Bold = false;
            this.tbxSelloSAT.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.tbxSelloSAT.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.tbxSelloSAT.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.tbxSelloSAT.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.tbxSelloSAT.Value = "= Fields.TimbreFiscalDigital.SelloSAT";
            qRCodeEncoder1.ErrorCorrectionLevel = Telerik.Reporting.Barcodes.QRCode.ErrorCorrectionLevel.Q;
            this.bcdCodigoBidimensional.Encoder = qRCodeEncoder1;
            this.bcdCodigoBidimensional.Name = "bcdCodigoBidimensional";
            this.bcdCodigoBidimensional.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.4000000953674316D), Telerik.Reporting.Drawing.Unit.Cm(3.4000000953674316D));
            this.bcdCodigoBidimensional.Stretch = true;
            this.pbxPrevisualizacion.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.1999993324279785D), Telerik.Reporting.Drawing.Unit.Cm(2.5D));
            this.pbxPrevisualizacion.MimeType = "image/png";
            this.pbxPrevisualizacion.Name = "pbxPrevisualizacion";
            this.pbxPrevisualizacion.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(12D), Telerik.Reporting.Drawing.Unit.Cm(2D));
            this.pbxPrevisualizacion.Sizing = Telerik.Reporting.Drawing.ImageSizeMode.ScaleProportional;
            this.pbxPrevisualizacion.Style.BackgroundColor = System.Drawing.Color.Transparent;
            this.pbxPrevisualizacion.Style.Visible = false;
            this.pbxPrevisualizacion.Value = ((object)(resources.GetObject("pbxPrevisualizacion.Value")));
            this.lblRepresentacionImpresa.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.30000001192092896D), Telerik.Reporting.Drawing.Unit.Cm(34.049999237060547D));
            this.lblRepresentacionImpresa.Name = "lblRepresentacionImpresa";
            this.lblRepresentacionImpresa.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(11.252917289733887D), Telerik.Reporting.Drawing.Unit.Cm(0.39999979734420776D));
            this.lblRepresentacionImpresa.Style.Font.Bold = true;
            this.lblRepresentacionImpresa.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.lblRepresentacionImpresa.Value = "ESTE DOCUMENTO ES UNA REPRESENTACIÓN IMPRESA DE UN CFDI";
            this.lblEfectosFiscales.Anchoring = Telerik.Reporting.AnchoringStyles.Right;
            this.lblEfectosFiscales.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(15.680000305175781D), Telerik.Reporting.Drawing.Unit.Cm(34.049999237060547D));
            this.lblEfectosFiscales.Name = "lblEfectosFiscales";
            this.lblEfectosFiscales.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0155234336853027D), Telerik.Reporting.Drawing.Unit.Cm(0.39999818801879883D));
            this.lblEfectosFiscales.Style.Font.Bold = true;
            this.lblEfectosFiscales.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.lblEfectosFiscales.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.lblEfectosFiscales.Value = "EFECTOS FISCALES AL PAGO";
            this.tblDatos.Anchoring = Telerik.Reporting.AnchoringStyles.Left | Telerik.Reporting.AnchoringStyles.Right;
            this.tblDatos.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(20.399999618530273D)));
            this.tblDatos.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(1.5D)));
            this.tblDatos.Body.SetCellContent(0, 0, this.pnlDatosGnal);
            tableGroup4.Name = "tableGroup4";
            tableGroup4.ReportItem = this.lblDatosGralHeader;
            this.tblDatos.ColumnGroups.Add(tableGroup4);
            this.tblDatos.DataSource = this.DSComprobante;
            this.tblDatos.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pnlDatosGnal,
            this.lblDatosGralHeader});
            this.tblDatos.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.30000001192092896D), Telerik.Reporting.Drawing.Unit.Cm(6.6999998092651367D));
            this.tblDatos.Name = "tblDatos";
            detailTableGroup.Groupings.Add(new Telerik.Reporting.Grouping(null));
            detailTableGroup.Name = "detailTableGroup";
            this.tblDatos.RowGroups.Add(detailTableGroup);
            this.tblDatos.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(20.399999618530273D), Telerik.Reporting.Drawing.Unit.Cm(1.899999976158142D));
            this.tblDatos.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.tblDatos.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.pnlDatosGnal.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.tbxLugarExpedicion,
            this.tbxTipoCambio,
            this.tbxMoneda,
            this.tbxFormaPago,
            this.tbxMetodoPago,
            this.lblMetodoPago,
            this.tbxTipoComp,
            this.lblLugarExpedicion,
            this.lblTipoComp,
            this.lblFormaPago,
            this.lblMoneda,
            this.lblTipoCambio});
            this.pnlDatosGnal.Name = "pnlDatosGnal";
            this.pnlDatosGnal.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(20.399999618530273D), Telerik.Reporting.Drawing.Unit.Cm(1.5D));
            this.pnlDatosGnal.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.None;
            this.pnlDatosGnal.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.10000000149011612D);
            this.pnlDatosGnal.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0.10000000149011612D);
            this.pnlDatosGnal.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Cm(0.10000000149011612D);
            this.pnlDatosGnal.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Cm(0.10000000149011612D);
            this.pnlDatosGnal.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.pnlDatosGnal.StyleName = "";
            this.tbxLugarExpedicion.Angle = 0;
            this.tbxLugarExpedicion.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.1002001762390137D), Telerik.Reporting.Drawing.Unit.Cm(0.10010048002004623D));
            this.tbxLugarExpedicion.Name = "tbxLugarExpedicion";
            this.tbxLugarExpedicion.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.8580727577209473D), Telerik.Reporting.Drawing.Unit.Cm(0.40000060200691223D));
            this.tbxLugarExpedicion.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(10D);
            this.tbxLugarExpedicion.Value = "= Fields.LugarExpedicion";
            this.tbxTipoCambio.Angle = 0;
            this.tbxTipoCambio.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Fields.TipoCambio > 0"));
            this.tbxTipoCambio.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(13.538854598999023D), Telerik.Reporting.Drawing.Unit.Cm(1.0013446807861328D));
            this.tbxTipoCambio.Name = "tbxTipoCambio";
            this.tbxTipoCambio.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.7613739967346191D), Telerik.Reporting.Drawing.Unit.Cm(0.40000060200691223D));
            this.tbxTipoCambio.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(10D);
            this.tbxTipoCambio.Value = "= Fields.TipoCambio";
            this.tbxMoneda.Angle = 0;
            this.tbxMoneda.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(13.538854598999023D), Telerik.Reporting.Drawing.Unit.Cm(0.54989296197891235D));
            this.tbxMoneda.Name = "tbxMoneda";
            this.tbxMoneda.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.7613754272460938D), Telerik.Reporting.Drawing.Unit.Cm(0.40000060200691223D));
            this.tbxMoneda.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(10D);
            this.tbxMoneda.Value = "= DorsaRia.XInvoice.ReporteSAT.GetMoneda(Fields.Moneda)";
            this.tbxFormaPago.Angle = 0;
            this.tbxFormaPago.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.FormaPago, \"\")) > 0"));
            this.tbxFormaPago.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.1002001762390137D), Telerik.Reporting.Drawing.Unit.Cm(0.99968379735946655D));
            this.tbxFormaPago.Name = "tbxFormaPago";
            this.tbxFormaPago.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.8595132827758789D), Telerik.Reporting.Drawing.Unit.Cm(0.40000060200691223D));
            this.tbxFormaPago.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(10D);
            this.tbxFormaPago.Value = "= DorsaRia.XInvoice.ReporteSAT.GetFormaPago(Fields.FormaPago)";
            this.tbxMetodoPago.Angle = 0;
            this.tbxMetodoPago.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.MetodoPago, \"\")) > 0"));
            this.tbxMetodoPago.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.1002001762390137D), Telerik.Reporting.Drawing.Unit.Cm(0.54989212751388550D));
            this.tbxMetodoPago.Name = "tbxMetodoPago";
            this.tbxMetodoPago.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.8580727577209473D), Telerik.Reporting.Drawing.Unit.Cm(0.3997995555400848D));
            this.tbxMetodoPago.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(10D);
            this.tbxMetodoPago.Value = "= DorsaRia.XInvoice.ReporteSAT.GetMetodoPago(Fields.MetodoPago)";
            this.lblMetodoPago.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
            this.lblMetodoPago.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.MetodoPago, \"\")) > 0"));
            this.lblMetodoPago.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.098336815834045410D), Telerik.Reporting.Drawing.Unit.Cm(0.54989212751388550D));
            this.lblMetodoPago.Name = "lblMetodoPago";
            this.lblMetodoPago.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3D), Telerik.Reporting.Drawing.Unit.Cm(0.4000000059604645D));
            this.lblMetodoPago.Style.Font.Bold = true;
            this.lblMetodoPago.Value = "MÉTODO DE PAGO:";
            this.tbxTipoComp.Angle = 0;
            this.tbxTipoComp.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(13.538854598999023D), Telerik.Reporting.Drawing.Unit.Cm(0.10010048002004623D));
            this.tbxTipoComp.Name = "tbxTipoComp";
            this.tbxTipoComp.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.7610445022583008D), Telerik.Reporting.Drawing.Unit.Cm(0.40000060200691223D));
            this.tbxTipoComp.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(10D);
            this.tbxTipoComp.Value = "= DorsaRia.XInvoice.ReporteSAT.GetTipoDeComprobante(Fields.TipoDeComprobante)";
            this.lblLugarExpedicion.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
            this.lblLugarExpedicion.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.10000000149011612D), Telerik.Reporting.Drawing.Unit.Cm(0.10000000149011612D));
            this.lblLugarExpedicion.Name = "lblLugarExpedicion";
            this.lblLugarExpedicion.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3D), Telerik.Reporting.Drawing.Unit.Cm(0.4000000059604645D));
            this.lblLugarExpedicion.Style.Font.Bold = true;
            this.lblLugarExpedicion.Value = "LUGAR EXPEDICIÓN:";
            this.lblTipoComp.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
            this.lblTipoComp.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(10.438653945922852D), Telerik.Reporting.Drawing.Unit.Cm(0.10010048002004623D));
            this.lblTipoComp.Name = "lblTipoComp";
            this.lblTipoComp.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.0999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.4000000059604645D));
            this.lblTipoComp.Style.Font.Bold = true;
            this.lblTipoComp.Value = "TIPO COMPROBANTE:";
            this.lblFormaPago.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
            this.lblFormaPago.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.FormaPago, \"\")) > 0"));
            this.lblFormaPago.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.098336815834045410D), Telerik.Reporting.Drawing.Unit.Cm(0.99968379735946655D));
            this.lblFormaPago.Name = "lblFormaPago";
            this.lblFormaPago.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3D), Telerik.Reporting.Drawing.Unit.Cm(0.4000000059604645D));
            this.lblFormaPago.Style.Font.Bold = true;
            this.lblFormaPago.Value = "FORMA DE PAGO:";
            this.lblMoneda.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
            this.lblMoneda.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(10.438653945922852D), Telerik.Reporting.Drawing.Unit.Cm(0.54989296197891235D));
            this.lblMoneda.Name = "lblMoneda";
            this.lblMoneda.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.0999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.4000000059604645D));
            this.lblMoneda.Style.Font.Bold = true;
            this.lblMoneda.Value = "MONEDA:";
            this.lblTipoCambio.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
            this.lblTipoCambio.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Fields.TipoCambio > 0"));
            this.lblTipoCambio.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(10.438653945922852D), Telerik.Reporting.Drawing.Unit.Cm(1.0013446807861328D));
            this.lblTipoCambio.Name = "lblTipoCambio";
            this.lblTipoCambio.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.0999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.4000000059604645D));
            this.lblTipoCambio.Style.Font.Bold = true;
            this.lblTipoCambio.Value = "TIPO DE CAMBIO:";
            this.DSComprobante.DataSource = typeof(DorsaRia.XInvoice.CFDI.Comprobante);
            this.DSComprobante.Name = "DSComprobante";
            this.tblConceptos.Anchoring = Telerik.Reporting.AnchoringStyles.Left | Telerik.Reporting.AnchoringStyles.Right;
            this.tblConceptos.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(1.9165227413177490D)));
            this.tblConceptos.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2.0625045299530030D)));
            this.tblConceptos.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(1.0377151966094971D)));
            this.tblConceptos.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(1.9895149469375610D)));
            this.tblConceptos.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(6.9300003051757812D)));
            this.tblConceptos.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2.2000002861022949D)));
            this.tblConceptos.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2.0576000213623047D)));
            this.tblConceptos.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2.2067942619323730D)));
            this.tblConceptos.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.5569215416908264D)));
            this.tblConceptos.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(1.1999999284744263D)));
            this.tblConceptos.Body.SetCellContent(0, 4, this.tbxDescProd);
            this.tblConceptos.Body.SetCellContent(0, 2, this.tbxCantidadProd);
            this.tblConceptos.Body.SetCellContent(0, 5, this.tbxPrecioProd);
            this.tblConceptos.Body.SetCellContent(0, 7, this.tbxImporteProd);
            this.tblConceptos.Body.SetCellContent(0, 0, this.tbxClaveProd);
            this.tblConceptos.Body.SetCellContent(0, 1, this.tbxUnidadProd);
            this.tblConceptos.Body.SetCellContent(0, 6, this.tbxDescuentoProd);
            this.tblConceptos.Body.SetCellContent(0, 3, this.tbxNoIdProd);
            this.tblConceptos.Body.SetCellContent(1, 0, this.pnlConceptoImpuestos, 1, 8);
            group.Name = "group";
            group.ReportItem = this.lblClaveProd;
            group1.Name = "group1";
            group1.ReportItem = this.lblUnidadProd;
            tableGroup.Name = "tableGroup";
            tableGroup.ReportItem = this.tbxCantidad;
            group3.Name = "group3";
            group3.ReportItem = this.tbxNoIdent;
            tableGroup3.Name = "tableGroup3";
            tableGroup3.ReportItem = this.tbxDescripcion;
            group4.Name = "group4";
            group4.ReportItem = this.tbxPrecio;
            group2.Name = "group2";
            group2.ReportItem = this.tbxConceptoDesc;
            group5.Name = "group5";
            group5.ReportItem = this.tbxImporte;
            this.tblConceptos.ColumnGroups.Add(group);
            this.tblConceptos.ColumnGroups.Add(group1);
            this.tblConceptos.ColumnGroups.Add(tableGroup);
            this.tblConceptos.ColumnGroups.Add(group3);
            this.tblConceptos.ColumnGroups.Add(tableGroup3);
            this.tblConceptos.ColumnGroups.Add(group4);
            this.tblConceptos.ColumnGroups.Add(group2);
            this.tblConceptos.ColumnGroups.Add(group5);
            this.tblConceptos.ColumnHeadersPrintOnEveryPage = true;
            this.tblConceptos.DataSource = this.DSConceptos;
            this.tblConceptos.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.tbxClaveProd,
            this.tbxUnidadProd,
            this.tbxCantidadProd,
            this.tbxNoIdProd,
            this.tbxDescProd,
            this.tbxPrecioProd,
            this.tbxDescuentoProd,
            this.tbxImporteProd,
            this.pnlConceptoImpuestos,
            this.lblClaveProd,
            this.lblUnidadProd,
            this.tbxCantidad,
            this.tbxNoIdent,
            this.tbxDescripcion,
            this.tbxPrecio,
            this.tbxConceptoDesc,
            this.tbxImporte});
            this.tblConceptos.KeepTogether = false;
            this.tblConceptos.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.30000001192092896D), Telerik.Reporting.Drawing.Unit.Cm(12.25D));
            this.tblConceptos.Name = "tblConceptos";
            group6.Name = "group6";
            group7.Name = "group7";
            dtgImpuestos.ChildGroups.Add(group6);
            dtgImpuestos.ChildGroups.Add(group7);
            dtgImpuestos.Groupings.Add(new Telerik.Reporting.Grouping(null));
            dtgImpuestos.Name = "dtgImpuestos";
            this.tblConceptos.RowGroups.Add(dtgImpuestos);
            this.tblConceptos.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(20.400651931762695D), Telerik.Reporting.Drawing.Unit.Cm(2.2569215297698975D));
            this.tblConceptos.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.tblConceptos.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.tblConceptos.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.tblConceptos.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(10D);
            formattingRule5.Filters.Add(new Telerik.Reporting.Filter("=RowNumber(\"tblConceptos\")%2", Telerik.Reporting.FilterOperator.Equal, "=0"));
            formattingRule5.Style.BackgroundColor = System.Drawing.Color.LightGray;
            this.tbxDescProd.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule5});
            this.tbxDescProd.Name = "tbxDescProd";
            this.tbxDescProd.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.9300003051757812D), Telerik.Reporting.Drawing.Unit.Cm(0.5569215416908264D));
            this.tbxDescProd.Style.BorderColor.Default = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.tbxDescProd.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.tbxDescProd.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.tbxDescProd.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.tbxDescProd.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.tbxDescProd.Value = "= Fields.Descripcion";
            this.tbxCantidadProd.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule5});
            this.tbxCantidadProd.Format = "{0:N2}";
            this.tbxCantidadProd.Name = "tbxCantidadProd";
            this.tbxCantidadProd.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.0377151966094971D), Telerik.Reporting.Drawing.Unit.Cm(0.5569215416908264D));
            this.tbxCantidadProd.Style.BorderColor.Default = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.tbxCantidadProd.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.tbxCantidadProd.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.tbxCantidadProd.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.tbxCantidadProd.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.tbxCantidadProd.Value = "= Fields.Cantidad";
            this.tbxPrecioProd.CanGrow = false;
            this.tbxPrecioProd.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule5});
            this.tbxPrecioProd.Format = "{0:C2}";
            this.tbxPrecioProd.Name = "tbxPrecioProd";
            this.tbxPrecioProd.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.2000002861022949D), Telerik.Reporting.Drawing.Unit.Cm(0.5569215416908264D));
            this.tbxPrecioProd.Style.BorderColor.Default = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.tbxPrecioProd.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.tbxPrecioProd.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.tbxPrecioProd.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.tbxPrecioProd.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.tbxPrecioProd.StyleName = "";
            this.tbxPrecioProd.Value = "= Fields.ValorUnitario";
            this.tbxImporteProd.CanGrow = false;
            this.tbxImporteProd.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule5});
            this.tbxImporteProd.Format = "{0:C2}";
            this.tbxImporteProd.Name = "tbxImporteProd";
            this.tbxImporteProd.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.2067942619323730D), Telerik.Reporting.Drawing.Unit.Cm(0.5569215416908264D));
            this.tbxImporteProd.Style.BorderColor.Default = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.tbxImporteProd.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.tbxImporteProd.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.tbxImporteProd.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.tbxImporteProd.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.tbxImporteProd.StyleName = "";
            this.tbxImporteProd.Value = "= Fields.Importe";
            this.tbxClaveProd.CanGrow = false;
            this.tbxClaveProd.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule5});
            this.tbxClaveProd.Name = "tbxClaveProd";
            this.tbxClaveProd.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.9165227413177490D), Telerik.Reporting.Drawing.Unit.Cm(0.5569215416908264D));
            this.tbxClaveProd.Style.BorderColor.Default = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.tbxClaveProd.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.tbxClaveProd.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.tbxClaveProd.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.tbxClaveProd.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.tbxClaveProd.StyleName = "";
            this.tbxClaveProd.Value = "= Fields.ClaveProdServ";
            this.tbxUnidadProd.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule5});
            this.tbxUnidadProd.Name = "tbxUnidadProd";
            this.tbxUnidadProd.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.0625045299530030D), Telerik.Reporting.Drawing.Unit.Cm(0.5569215416908264D));
            this.tbxUnidadProd.Style.BorderColor.Default = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.tbxUnidadProd.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.tbxUnidadProd.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.tbxUnidadProd.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.tbxUnidadProd.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.tbxUnidadProd.StyleName = "";
            this.tbxUnidadProd.Value = "{Fields.ClaveUnidad}{IIf(Fields.Unidad = Null, \"\", \" - \" + Fields.Unidad)}";
            this.tbxDescuentoProd.CanGrow = false;
            this.tbxDescuentoProd.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule5});
            this.tbxDescuentoProd.Format = "{0:C2}";
            this.tbxDescuentoProd.Name = "tbxDescuentoProd";
            this.tbxDescuentoProd.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.0576000213623047D), Telerik.Reporting.Drawing.Unit.Cm(0.5569215416908264D));
            this.tbxDescuentoProd.Style.BorderColor.Default = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.tbxDescuentoProd.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.tbxDescuentoProd.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.tbxDescuentoProd.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.tbxDescuentoProd.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.tbxDescuentoProd.StyleName = "";
            this.tbxDescuentoProd.Value = "= Fields.Descuento";
            this.tbxNoIdProd.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule5});
            this.tbxNoIdProd.Name = "tbxNoIdProd";
            this.tbxNoIdProd.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.9895149469375610D), Telerik.Reporting.Drawing.Unit.Cm(0.5569215416908264D));
            this.tbxNoIdProd.Style.BorderColor.Default = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.tbxNoIdProd.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.tbxNoIdProd.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.tbxNoIdProd.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.tbxNoIdProd.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.tbxNoIdProd.StyleName = "";
            this.tbxNoIdProd.Value = "= Fields.NoIdentificacion";
            this.pnlConceptoImpuestos.Bindings.Add(new Telerik.Reporting.Binding("Visible", "=Iif(Count(Fields.Impuestos) > 0, True, False)"));
            formattingRule6.Filters.Add(new Telerik.Reporting.Filter("=RowNumber(\"tblConceptos\")%2", Telerik.Reporting.FilterOperator.Equal, "=0"));
            formattingRule6.Style.BackgroundColor = System.Drawing.Color.LightGray;
            this.pnlConceptoImpuestos.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule6});
            this.pnlConceptoImpuestos.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.tblConceptoImpuestos});
            this.pnlConceptoImpuestos.Name = "pnlConceptoImpuestos";
            this.pnlConceptoImpuestos.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(20.400651931762695D), Telerik.Reporting.Drawing.Unit.Cm(1.1999999284744263D));
            this.pnlConceptoImpuestos.StyleName = "";
            this.tblConceptoImpuestos.Bindings.Add(new Telerik.Reporting.Binding("DataSource", "=ReportItem.DataObject.Impuestos"));
            this.tblConceptoImpuestos.Bindings.Add(new Telerik.Reporting.Binding("Visible", "=Iif(Count(Fields.Impuestos) > 0, True, False)"));
            this.tblConceptoImpuestos.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(4.1999993324279785D)));
            this.tblConceptoImpuestos.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(6.1599998474121094D)));
            this.tblConceptoImpuestos.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.3999999463558197D)));
            this.tblConceptoImpuestos.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.3999999463558197D)));
            this.tblConceptoImpuestos.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.40000009536743164D)));
            this.tblConceptoImpuestos.Body.SetCellContent(0, 0, this.lblCImpTrasladadosHeader);
            this.tblConceptoImpuestos.Body.SetCellContent(1, 0, this.lblCImpRetenidosHeader);
            this.tblConceptoImpuestos.Body.SetCellContent(2, 0, this.lblCImpTLocalesHeader);
            this.tblConceptoImpuestos.Body.SetCellContent(0, 1, this.tblCImpuestosTrasladados);
            this.tblConceptoImpuestos.Body.SetCellContent(1, 1, this.tblCImpuestosRetenidos);
            this.tblConceptoImpuestos.Body.SetCellContent(2, 1, this.tblCImpuestosLocales);
            tableGroup1.Name = "tableGroup1";
            tableGroup5.Name = "tableGroup5";
            this.tblConceptoImpuestos.ColumnGroups.Add(tableGroup1);
            this.tblConceptoImpuestos.ColumnGroups.Add(tableGroup5);
            formattingRule7.Filters.Add(new Telerik.Reporting.Filter("=RowNumber(\"tblConceptos\")%2", Telerik.Reporting.FilterOperator.Equal, "=0"));
            formattingRule7.Style.BackgroundColor = System.Drawing.Color.LightGray;
            this.tblConceptoImpuestos.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule7});
            this.tblConceptoImpuestos.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.lblCImpTrasladadosHeader,
            this.tblCImpuestosTrasladados,
            this.lblCImpRetenidosHeader,
            this.tblCImpuestosRetenidos,
            this.lblCImpTLocalesHeader,
            this.tblCImpuestosLocales});
            this.tblConceptoImpuestos.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(7D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.tblConceptoImpuestos.Name = "tblConceptoImpuestos";
            group29.Name = "group29";
            group31.Name = "group31";
            group33.Name = "group33";
            detailTableGroup2.ChildGroups.Add(group29);
            detailTableGroup2.ChildGroups.Add(group31);
            detailTableGroup2.ChildGroups.Add(group33);
            detailTableGroup2.Groupings.Add(new Telerik.Reporting.Grouping(null));
            detailTableGroup2.Name = "detailTableGroup2";
            this.tblConceptoImpuestos.RowGroups.Add(detailTableGroup2);
            this.tblConceptoImpuestos.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10.359999656677246D), Telerik.Reporting.Drawing.Unit.Cm(1.2000000476837158D));
            this.tblConceptoImpuestos.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.tblConceptoImpuestos.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.tblConceptoImpuestos.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.tblConceptoImpuestos.Style.Visible = false;
            formattingRule.Filters.Add(new Telerik.Reporting.Filter("=Iif(Fields.Traslados Is Null, 0, 1)", Telerik.Reporting.FilterOperator.Equal, "=0"));
            formattingRule.Style.Visible = false;
            this.lblCImpTrasladadosHeader.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule});
            this.lblCImpTrasladadosHeader.Name = "lblCImpTrasladadosHeader";
            this.lblCImpTrasladadosHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.1999993324279785D), Telerik.Reporting.Drawing.Unit.Cm(0.40000003576278687D));
            this.lblCImpTrasladadosHeader.Style.BorderColor.Default = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.lblCImpTrasladadosHeader.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.lblCImpTrasladadosHeader.Style.Font.Bold = true;
            this.lblCImpTrasladadosHeader.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.019999999552965164D);
            this.lblCImpTrasladadosHeader.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Cm(0.019999999552965164D);
            this.lblCImpTrasladadosHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.lblCImpTrasladadosHeader.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.lblCImpTrasladadosHeader.Value = "IMPUESTOS TRASLADADOS";
            formattingRule1.Filters.Add(new Telerik.Reporting.Filter("=Iif(Fields.Retenciones Is Null, 0, 1)", Telerik.Reporting.FilterOperator.Equal, "=0"));
            formattingRule1.Style.Visible = false;
            this.lblCImpRetenidosHeader.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule1});
            this.lblCImpRetenidosHeader.Name = "lblCImpRetenidosHeader";
            this.lblCImpRetenidosHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.199999809265137D), Telerik.Reporting.Drawing.Unit.Cm(0.4000000059604645D));
            this.lblCImpRetenidosHeader.Style.BorderColor.Default = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.lblCImpRetenidosHeader.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.lblCImpRetenidosHeader.Style.Font.Bold = true;
            this.lblCImpRetenidosHeader.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.019999999552965164D);
            this.lblCImpRetenidosHeader.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Cm(0.019999999552965164D);
            this.lblCImpRetenidosHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.lblCImpRetenidosHeader.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.lblCImpRetenidosHeader.StyleName = "";
            this.lblCImpRetenidosHeader.Value = "IMPUESTOS RETENIDOS";
            formattingRule2.Filters.Add(new Telerik.Reporting.Filter("=Iif(Fields.ImpuestosLocales Is Null, 0, 1)", Telerik.Reporting.FilterOperator.Equal, "=0"));
            formattingRule2.Style.Visible = false;
            this.lblCImpTLocalesHeader.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule2});
            this.lblCImpTLocalesHeader.Name = "lblCImpTLocalesHeader";
            this.lblCImpTLocalesHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.199999809265137D), Telerik.Reporting.Drawing.Unit.Cm(0.40000006556510925D));
            this.lblCImpTLocalesHeader.Style.BorderColor.Default = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.lblCImpTLocalesHeader.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.lblCImpTLocalesHeader.Style.Font.Bold = true;
            this.lblCImpTLocalesHeader.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.019999999552965164D);
            this.lblCImpTLocalesHeader.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Cm(0.019999999552965164D);
            this.lblCImpTLocalesHeader.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.lblCImpTLocalesHeader.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.lblCImpTLocalesHeader.StyleName = "";
            this.lblCImpTLocalesHeader.Value = "IMPUESTOS LOCALES";
            this.tblCImpuestosTrasladados.Bindings.Add(new Telerik.Reporting.Binding("DataSource", "= ReportItem.DataObject.Traslados.Traslado"));
            this.tblCImpuestosTrasladados.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(4.0999999046325684D)));
            this.tblCImpuestosTrasladados.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2.0599999427795410D)));
            this.tblCImpuestosTrasladados.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.40000003576278687D)));
            this.tblCImpuestosTrasladados.Body.SetCellContent(0, 0, this.tbxCTrasladoDesc);
            this.tblCImpuestosTrasladados.Body.SetCellContent(0, 1, this.tbxCTrasladoImporte);
            tableGroup2.Name = "tableGroup2";
            tableGroup7.Name = "tableGroup7";
            this.tblCImpuestosTrasladados.ColumnGroups.Add(tableGroup2);
            this.tblCImpuestosTrasladados.ColumnGroups.Add(tableGroup7);
            this.tblCImpuestosTrasladados.ColumnHeadersPrintOnEveryPage = true;
            formattingRule8.Filters.Add(new Telerik.Reporting.Filter("=Iif(Fields.Traslados Is Null, 0, 1)", Telerik.Reporting.FilterOperator.Equal, "=0"));
            formattingRule8.Style.Visible = false;
            this.tblCImpuestosTrasladados.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule8});
            this.tblCImpuestosTrasladados.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.tbxCTrasladoDesc,
            this.tbxCTrasladoImporte});
            this.tblCImpuestosTrasladados.KeepTogether = false;
            this.tblCImpuestosTrasladados.Name = "tblCImpuestosTrasladados";
            detailTableGroup3.Groupings.Add(new Telerik.Reporting.Grouping(null));
            detailTableGroup3.Name = "detailTableGroup3";
            this.tblCImpuestosTrasladados.RowGroups.Add(detailTableGroup3);
            this.tblCImpuestosTrasladados.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.1599998474121094D), Telerik.Reporting.Drawing.Unit.Cm(0.40000003576278687D));
            this.tblCImpuestosTrasladados.Style.BorderColor.Default = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.tblCImpuestosTrasladados.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.tblCImpuestosTrasladados.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.019999999552965164D);
            this.tblCImpuestosTrasladados.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Cm(0.019999999552965164D);
            this.tblCImpuestosTrasladados.StyleName = "";
            this.tbxCTrasladoDesc.Name = "tbxCTrasladoDesc";
            this.tbxCTrasladoDesc.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.0999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.40000003576278687D));
            this.tbxCTrasladoDesc.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.tbxCTrasladoDesc.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.tbxCTrasladoDesc.Value = "= DorsaRia.XInvoice.ReporteSAT.GetImpuesto(Fields.Impuesto) + \" \" + Fields.TipoFact" +
                "or + Iif(Fields.TipoFactor <> \"Exento\", Format(\" {0:P2}\", Fields.TasaOCuota), \"\")";
            this.tbxCTrasladoImporte.CanGrow = false;
            this.tbxCTrasladoImporte.Format = "{0:C2}";
            this.tbxCTrasladoImporte.Multiline = false;
            this.tbxCTrasladoImporte.Name = "tbxCTrasladoImporte";
            this.tbxCTrasladoImporte.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.0599999427795410D), Telerik.Reporting.Drawing.Unit.Cm(0.40000003576278687D));
            this.tbxCTrasladoImporte.Value = "= Fields.Importe";
            this.tblCImpuestosRetenidos.Bindings.Add(new Telerik.Reporting.Binding("DataSource", "= ReportItem.DataObject.Retenciones.Retencion"));
            this.tblCImpuestosRetenidos.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(4.0999999046325684D)));
            this.tblCImpuestosRetenidos.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2.0599999427795410D)));
            this.tblCImpuestosRetenidos.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.4000000059604645D)));
            this.tblCImpuestosRetenidos.Body.SetCellContent(0, 0, this.tbxCRetencionDesc);
            this.tblCImpuestosRetenidos.Body.SetCellContent(0, 1, this.tbxCRetencionImporte);
            tableGroup6.Name = "tableGroup6";
            tableGroup9.Name = "tableGroup9";
            this.tblCImpuestosRetenidos.ColumnGroups.Add(tableGroup6);
            this.tblCImpuestosRetenidos.ColumnGroups.Add(tableGroup9);
            this.tblCImpuestosRetenidos.ColumnHeadersPrintOnEveryPage = true;
            formattingRule9.Filters.Add(new Telerik.Reporting.Filter("=Iif(Fields.Retenciones Is Null, 0, 1)", Telerik.Reporting.FilterOperator.Equal, "=0"));
            formattingRule9.Style.Visible = false;
            this.tblCImpuestosRetenidos.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule9});
            this.tblCImpuestosRetenidos.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.tbxCRetencionDesc,
            this.tbxCRetencionImporte});
            this.tblCImpuestosRetenidos.KeepTogether = false;
            this.tblCImpuestosRetenidos.Name = "tblCImpuestosRetenidos";
            detailTableGroup4.Groupings.Add(new Telerik.Reporting.Grouping(null));
            detailTableGroup4.Name = "detailTableGroup4";
            this.tblCImpuestosRetenidos.RowGroups.Add(detailTableGroup4);
            this.tblCImpuestosRetenidos.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.1599998474121094D), Telerik.Reporting.Drawing.Unit.Cm(0.4000000059604645D));
            this.tblCImpuestosRetenidos.Style.BorderColor.Default = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.tblCImpuestosRetenidos.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.tblCImpuestosRetenidos.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.019999999552965164D);
            this.tblCImpuestosRetenidos.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Cm(0.019999999552965164D);
            this.tblCImpuestosRetenidos.StyleName = "";
            this.tbxCRetencionDesc.Name = "tbxCRetencionDesc";
            this.tbxCRetencionDesc.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.0999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.4000000059604645D));
            this.tbxCRetencionDesc.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.tbxCRetencionDesc.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.tbxCRetencionDesc.Value = "= DorsaRia.XInvoice.ReporteSAT.GetImpuesto(Fields.Impuesto) + \" \" + Fields.TipoFact" +
                "or + Iif(Fields.TipoFactor <> \"Exento\", Format(\" {0:P2}\", Fields.TasaOCuota), \"\")";
            this.tbxCRetencionImporte.CanGrow = false;
            this.tbxCRetencionImporte.Format = "{0:C2}";
            this.tbxCRetencionImporte.Multiline = false;
            this.tbxCRetencionImporte.Name = "tbxCRetencionImporte";
            this.tbxCRetencionImporte.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.0599999427795410D), Telerik.Reporting.Drawing.Unit.Cm(0.4000000059604645D));
            this.tbxCRetencionImporte.Value = "= Fields.Importe";
            this.tblCImpuestosLocales.Bindings.Add(new Telerik.Reporting.Binding("DataSource", "= ReportItem.DataObject.ImpuestosLocales.TrasladosLocales"));
            this.tblCImpuestosLocales.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(4.0999999046325684D)));
            this.tblCImpuestosLocales.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2.0599999427795410D)));
            this.tblCImpuestosLocales.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.40000009536743164D)));
            this.tblCImpuestosLocales.Body.SetCellContent(0, 0, this.tbxCLocalDesc);
            this.tblCImpuestosLocales.Body.SetCellContent(0, 1, this.tbxCLocalImporte);
            tableGroup8.Name = "tableGroup8";
            tableGroup11.Name = "tableGroup11";
            this.tblCImpuestosLocales.ColumnGroups.Add(tableGroup8);
            this.tblCImpuestosLocales.ColumnGroups.Add(tableGroup11);
            this.tblCImpuestosLocales.ColumnHeadersPrintOnEveryPage = true;
            formattingRule10.Filters.Add(new Telerik.Reporting.Filter("=Iif(Fields.ImpuestosLocales Is Null, 0, 1)", Telerik.Reporting.FilterOperator.Equal, "=0"));
            formattingRule10.Style.Visible = false;
            this.tblCImpuestosLocales.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule10});
            this.tblCImpuestosLocales.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.tbxCLocalDesc,
            this.tbxCLocalImporte});
            this.tblCImpuestosLocales.KeepTogether = false;
            this.tblCImpuestosLocales.Name = "tblCImpuestosLocales";
            detailTableGroup5.Groupings.Add(new Telerik.Reporting.Grouping(null));
            detailTableGroup5.Name = "detailTableGroup5";
            this.tblCImpuestosLocales.RowGroups.Add(detailTableGroup5);
            this.tblCImpuestosLocales.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.1599998474121094D), Telerik.Reporting.Drawing.Unit.Cm(0.40000009536743164D));
            this.tblCImpuestosLocales.Style.BorderColor.Default = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.tblCImpuestosLocales.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.tblCImpuestosLocales.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.019999999552965164D);
            this.tblCImpuestosLocales.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Cm(0.019999999552965164D);
            this.tblCImpuestosLocales.StyleName = "";
            this.tbxCLocalDesc.Name = "tbxCLocalDesc";
            this.tbxCLocalDesc.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.0999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.40000009536743164D));
            this.tbxCLocalDesc.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.tbxCLocalDesc.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.tbxCLocalDesc.Value = "= Fields.ImpLocTrasladado + Format(\" {0:P2}\", Fields.TasadeTraslado/100)";
            this.tbxCLocalImporte.CanGrow = false;
            this.tbxCLocalImporte.Format = "{0:C2}";
            this.tbxCLocalImporte.Multiline = false;
            this.tbxCLocalImporte.Name = "tbxCLocalImporte";
            this.tbxCLocalImporte.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.0599999427795410D), Telerik.Reporting.Drawing.Unit.Cm(0.40000009536743164D));
            this.tbxCLocalImporte.Value = "= Fields.Importe";
            this.DSConceptos.DataSource = typeof(DorsaRia.XInvoice.CFDI.Concepto);
            this.DSConceptos.Name = "DSConceptos";
            this.htxSerieFolio.Anchoring = Telerik.Reporting.AnchoringStyles.Right;
            this.htxSerieFolio.Bindings.Add(new Telerik.Reporting.Binding("Visible", "=Iif(Fields.Folio Is Null, False, True)"));
            this.htxSerieFolio.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(16.195886611938477D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.htxSerieFolio.Name = "htxSerieFolio";
            this.htxSerieFolio.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4.4996385574340820D), Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579D));
            this.htxSerieFolio.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.htxSerieFolio.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.htxSerieFolio.Value = "<span style=\"font-size: 11px\"><strong>SERIE Y FOLIO: </strong>{IsNull(Fields.Serie," +
                " \"\")}{Fields.Folio}</span>";
        }
    }
}
