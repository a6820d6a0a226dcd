/*
 * Lays out invoice tax totals, tip rows, the page footer and count-based report parameters.
 */
namespace DorsaRia.XInvoice
{
    /// <summary>
    /// Summary description for ComprobanteCFDI.
    /// </summary>
    public partial class ComprobanteCFDI : ReporteSAT
    {
        #region Designer generated code

        /// <summary>
        /// Each tax row hides itself when its total is null or not positive.
        /// </summary>
        private void InitializeComponentPart5()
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
            Telerik.Reporting.ReportParameter reportParameter1 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter2 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter3 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter4 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter5 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter6 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter7 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter8 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            this.tbxDescuento.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.0999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.60000002384185791D));
            this.tbxDescuento.Name = "tbxDescuento";
            this.tbxDescuento.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
            this.tbxDescuento.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.tbxDescuento.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.tbxDescuento.Value = "= Fields.Descuento";
            this.lblDescuento.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.Descuento > 0, True, False)"));
            this.lblDescuento.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.10331895202398301D), Telerik.Reporting.Drawing.Unit.Cm(0.60030084848403931D));
            this.lblDescuento.Name = "lblDescuento";
            this.lblDescuento.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.990000009536743D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
            this.lblDescuento.Style.Font.Bold = true;
            this.lblDescuento.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.lblDescuento.Value = "DESCUENTO";
            this.tbxTraslados.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.Impuestos Is Null Or Fields.Impuestos.TotalImpuestosTrasladados" +
                    " <= 0, False, True)"));
            this.tbxTraslados.Format = "{0:C2}";
            this.tbxTraslados.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.0999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(1.6100000143051147D));
            this.tbxTraslados.Name = "tbxTraslados";
            this.tbxTraslados.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
            this.tbxTraslados.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.tbxTraslados.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.tbxTraslados.Value = "= Fields.Impuestos.TotalImpuestosTrasladados";
            this.lblTraslados.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.Impuestos Is Null Or Fields.Impuestos.TotalImpuestosTrasladados" +
                    " <= 0, False, True)"));
            this.lblTraslados.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.10000000149011612D), Telerik.Reporting.Drawing.Unit.Cm(1.6100000143051147D));
            this.lblTraslados.Name = "lblTraslados";
            this.lblTraslados.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.990000009536743D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
            this.lblTraslados.Style.Font.Bold = true;
            this.lblTraslados.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.lblTraslados.Value = "IMPUESTOS TRASLADADOS";
            this.tbxRetenciones.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.Impuestos Is Null Or Fields.Impuestos.TotalImpuestosRetenidos <= " +
                    "0, False, True)"));
            this.tbxRetenciones.Format = "{0:C2}";
            this.tbxRetenciones.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.0999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(2.619999885559082D));
            this.tbxRetenciones.Name = "tbxRetenciones";
            this.tbxRetenciones.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
            this.tbxRetenciones.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.tbxRetenciones.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.tbxRetenciones.Value = "= Fields.Impuestos.TotalImpuestosRetenidos";
            this.lblRetenciones.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.Impuestos Is Null Or Fields.Impuestos.TotalImpuestosRetenidos <= " +
                    "0, False, True)"));
            this.lblRetenciones.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.10000000149011612D), Telerik.Reporting.Drawing.Unit.Cm(2.619999885559082D));
            this.lblRetenciones.Name = "lblRetenciones";
            this.lblRetenciones.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.990000009536743D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
            this.lblRetenciones.Style.Font.Bold = true;
            this.lblRetenciones.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.lblRetenciones.Value = "IMPUESTOS RETENIDOS";
            this.lstAddendaNS.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Parameters.AddendaNSPropina.Value"));
            this.lstAddendaNS.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(6.5999999046325684D)));
            this.lstAddendaNS.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.63999986648559570D)));
            this.lstAddendaNS.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.49999994039535522D)));
            this.lstAddendaNS.Body.SetCellContent(0, 0, this.pnlPropina);
            this.lstAddendaNS.Body.SetCellContent(1, 0, this.pnlImporte);
            tableGroup1.Name = "ColumnGroup";
            this.lstAddendaNS.ColumnGroups.Add(tableGroup1);
            this.lstAddendaNS.DataSource = this.DSAddendaNS;
            this.lstAddendaNS.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                        this.pnlPropina,
                        this.pnlImporte});
            this.lstAddendaNS.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.10321882367134094D), Telerik.Reporting.Drawing.Unit.Cm(4.9099006652832031D));
            this.lstAddendaNS.Name = "lstAddendaNS";
            tableGroup2.Name = "group10";
            tableGroup3.Name = "group11";
            tableGroup4.ChildGroups.Add(tableGroup2);
            tableGroup4.ChildGroups.Add(tableGroup3);
            tableGroup4.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup4.Name = "DetailGroup";
            this.lstAddendaNS.RowGroups.Add(tableGroup4);
            this.lstAddendaNS.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(1.1399998664855957D));
            this.pnlPropina.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                        this.lblAddendaPropina,
                        this.tbxAddendaPropina});
            this.pnlPropina.Name = "pnlPropina";
            this.pnlPropina.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.63999992609024048D));
            this.lblAddendaPropina.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.lblAddendaPropina.Name = "lblAddendaPropina";
            this.lblAddendaPropina.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.990000009536743D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
            this.lblAddendaPropina.Style.Font.Bold = true;
            this.lblAddendaPropina.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.lblAddendaPropina.Value = "PROPINA";
            this.tbxAddendaPropina.Format = "{0:C2}";
            this.tbxAddendaPropina.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.tbxAddendaPropina.Name = "tbxAddendaPropina";
            this.tbxAddendaPropina.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
            this.tbxAddendaPropina.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.tbxAddendaPropina.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.tbxAddendaPropina.Value = "= Fields.PropinasYOtros";
            this.pnlImporte.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                        this.lblAddendaImporte,
                        this.tbxAddendaImporte});
            this.pnlImporte.Name = "pnlImporte";
            this.pnlImporte.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.600148677825928D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
            this.pnlImporte.StyleName = "";
            this.lblAddendaImporte.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.lblAddendaImporte.Name = "lblAddendaImporte";
            this.lblAddendaImporte.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.990000009536743D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
            this.lblAddendaImporte.Style.Font.Bold = true;
            this.lblAddendaImporte.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(11D);
            this.lblAddendaImporte.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.lblAddendaImporte.Value = "TOTAL C/PROPINA";
            this.tbxAddendaImporte.Format = "{0:C2}";
            this.tbxAddendaImporte.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.tbxAddendaImporte.Name = "tbxAddendaImporte";
            this.tbxAddendaImporte.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
            this.tbxAddendaImporte.Style.Font.Bold = true;
            this.tbxAddendaImporte.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(11D);
            this.tbxAddendaImporte.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.tbxAddendaImporte.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.tbxAddendaImporte.Value = "= Fields.ImporteAPagar";
            this.lstImpuestosTrasladados.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.Impuestos Is Null, False, Iif(Count(Fields.Impuestos.Traslados)" +
                    " > 0, True, False))"));
            this.lstImpuestosTrasladados.Bindings.Add(new Telerik.Reporting.Binding("DataSource", "= ReportItem.DataObject.Impuestos.Traslados.Traslado"));
            this.lstImpuestosTrasladados.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(4D)));
            this.lstImpuestosTrasladados.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2.5999999046325684D)));
            this.lstImpuestosTrasladados.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.5D)));
            this.lstImpuestosTrasladados.Body.SetCellContent(0, 1, this.tbxTrasladoImporte);
            this.lstImpuestosTrasladados.Body.SetCellContent(0, 0, this.lblTrasladoDesc);
            tableGroup5.Name = "group9";
            tableGroup6.Name = "group8";
            this.lstImpuestosTrasladados.ColumnGroups.Add(tableGroup5);
            this.lstImpuestosTrasladados.ColumnGroups.Add(tableGroup6);
            this.lstImpuestosTrasladados.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                        this.lblTrasladoDesc,
                        this.tbxTrasladoImporte});
            this.lstImpuestosTrasladados.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.10000035166740417D), Telerik.Reporting.Drawing.Unit.Cm(1.1100000143051147D));
            this.lstImpuestosTrasladados.Name = "lstImpuestosTrasladados";
            tableGroup7.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup7.Name = "DetailGroup";
            this.lstImpuestosTrasladados.RowGroups.Add(tableGroup7);
            this.lstImpuestosTrasladados.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
            this.tbxTrasladoImporte.Format = "{0:C2}";
            this.tbxTrasladoImporte.Name = "tbxTrasladoImporte";
            this.tbxTrasladoImporte.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
            this.tbxTrasladoImporte.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.tbxTrasladoImporte.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.tbxTrasladoImporte.StyleName = "";
            this.tbxTrasladoImporte.Value = "= Fields.Importe";
            this.lblTrasladoDesc.Name = "lblTrasladoDesc";
            this.lblTrasladoDesc.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
            this.lblTrasladoDesc.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.lblTrasladoDesc.StyleName = "";
            this.lblTrasladoDesc.Value = "= DorsaRia.XInvoice.ReporteSAT.GetImpuesto(Fields.Impuesto) + \" \" + Fields.TipoFact" +
                "or + Iif(Fields.TipoFactor <> \"Exento\", Format(\" {0:P2}\", Fields.TasaOCuota), \"\"" +
                ")";
            this.lstImpuestosRetenidos.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.Impuestos Is Null, False, Iif(Count(Fields.Impuestos.Retencion" +
                    "es) > 0, True, False))"));
            this.lstImpuestosRetenidos.Bindings.Add(new Telerik.Reporting.Binding("DataSource", "= ReportItem.DataObject.Impuestos.Retenciones.Retencion"));
            this.lstImpuestosRetenidos.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(4D)));
            this.lstImpuestosRetenidos.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2.5999999046325684D)));
            this.lstImpuestosRetenidos.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.5D)));
            this.lstImpuestosRetenidos.Body.SetCellContent(0, 1, this.tbxRetencionImporte);
            this.lstImpuestosRetenidos.Body.SetCellContent(0, 0, this.lblRetencionDesc);
            tableGroup8.Name = "group9";
            tableGroup9.Name = "group8";
            this.lstImpuestosRetenidos.ColumnGroups.Add(tableGroup8);
            this.lstImpuestosRetenidos.ColumnGroups.Add(tableGroup9);
            this.lstImpuestosRetenidos.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                        this.lblRetencionDesc,
                        this.tbxRetencionImporte});
            this.lstImpuestosRetenidos.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.10000000149011612D), Telerik.Reporting.Drawing.Unit.Cm(2.119999885559082D));
            this.lstImpuestosRetenidos.Name = "lstImpuestosRetenidos";
            tableGroup10.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup10.Name = "DetailGroup";
            this.lstImpuestosRetenidos.RowGroups.Add(tableGroup10);
            this.lstImpuestosRetenidos.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
            this.tbxRetencionImporte.Format = "{0:C2}";
            this.tbxRetencionImporte.Name = "tbxRetencionImporte";
            this.tbxRetencionImporte.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
            this.tbxRetencionImporte.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.tbxRetencionImporte.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.tbxRetencionImporte.StyleName = "";
            this.tbxRetencionImporte.Value = "= Fields.Importe";
            this.lblRetencionDesc.Name = "lblRetencionDesc";
            this.lblRetencionDesc.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
            this.lblRetencionDesc.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.lblRetencionDesc.StyleName = "";
            this.lblRetencionDesc.Value = "= DorsaRia.XInvoice.ReporteSAT.GetImpuesto(Fields.Impuesto)";
            this.lblTotal.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.10010048002004623D), Telerik.Reporting.Drawing.Unit.Cm(4.2736487388610840D));
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.990000009536743D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
            this.lblTotal.Style.Font.Bold = true;
            this.lblTotal.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(11D);
            this.lblTotal.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.lblTotal.Value = "TOTAL";
            this.tbxTotal.Format = "{0:C2}";
            this.tbxTotal.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.0999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(4.269999980926514D));
            this.tbxTotal.Name = "tbxTotal";
            this.tbxTotal.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
            this.tbxTotal.Style.Font.Bold = true;
            this.tbxTotal.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(11D);
            this.tbxTotal.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.tbxTotal.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.tbxTotal.Value = "= Fields.Total";
            this.lstImpuestosLocales.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.ImpuestosLocales Is Null, False, Iif(Count(Fields.ImpuestosLocales" +
                    ".TrasladosLocales) > 0, True, False))"));
            this.lstImpuestosLocales.Bindings.Add(new Telerik.Reporting.Binding("DataSource", "= ReportItem.DataObject.ImpuestosLocales.TrasladosLocales"));
            this.lstImpuestosLocales.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(4D)));
            this.lstImpuestosLocales.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2.5999999046325684D)));
            this.lstImpuestosLocales.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.5D)));
            this.lstImpuestosLocales.Body.SetCellContent(0, 1, this.tbxLocalImporte);
            this.lstImpuestosLocales.Body.SetCellContent(0, 0, this.lblLocalDesc);
            tableGroup11.Name = "group9";
            tableGroup12.Name = "group8";
            this.lstImpuestosLocales.ColumnGroups.Add(tableGroup11);
            this.lstImpuestosLocales.ColumnGroups.Add(tableGroup12);
            this.lstImpuestosLocales.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                        this.lblLocalDesc,
                        this.tbxLocalImporte});
            this.lstImpuestosLocales.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.10000000149011612D), Telerik.Reporting.Drawing.Unit.Cm(3.140000104904175D));
            this.lstImpuestosLocales.Name = "lstImpuestosLocales";
            tableGroup13.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup13.Name = "DetailGroup";
            this.lstImpuestosLocales.RowGroups.Add(tableGroup13);
            this.lstImpuestosLocales.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
            this.tbxLocalImporte.Format = "{0:C2}";
            this.tbxLocalImporte.Name = "tbxLocalImporte";
            this.tbxLocalImporte.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
            this.tbxLocalImporte.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.tbxLocalImporte.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.tbxLocalImporte.StyleName = "";
            this.tbxLocalImporte.Value = "= Fields.Importe";
            this.lblLocalDesc.Name = "lblLocalDesc";
            this.lblLocalDesc.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
            this.lblLocalDesc.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.lblLocalDesc.StyleName = "";
            this.lblLocalDesc.Value = "= Fields.ImpLocTrasladado + Format(\" {0:P2}\", Fields.TasadeTraslado/100)";
            this.lblLocales.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.ImpuestosLocales Is Null Or Fields.ImpuestosLocales.TotaldeTraslad" +
                    "os <= 0, False, True)"));
            this.lblLocales.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.10000000149011612D), Telerik.Reporting.Drawing.Unit.Cm(3.640000104904175D));
            this.lblLocales.Name = "lblLocales";
            this.lblLocales.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.990000009536743D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
            this.lblLocales.Style.Font.Bold = true;
            this.lblLocales.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.lblLocales.Value = "IMPUESTOS LOCALES";
            this.tbxLocales.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.ImpuestosLocales Is Null Or Fields.ImpuestosLocales.TotaldeTraslad" +
                    "os <= 0, False, True)"));
            this.tbxLocales.Format = "{0:C2}";
            this.tbxLocales.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.0999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(3.640000104904175D));
            this.tbxLocales.Name = "tbxLocales";
            this.tbxLocales.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
            this.tbxLocales.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.tbxLocales.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.tbxLocales.Value = "= Fields.ImpuestosLocales.TotaldeTraslados";
            this.pftPie.Height = Telerik.Reporting.Drawing.Unit.Cm(0.80000191926956177D);
            this.pftPie.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                        this.lblHoja});
            this.pftPie.Name = "pftPie";
            this.lblHoja.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(15.680000305175781D), Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D));
            this.lblHoja.Name = "lblHoja";
            this.lblHoja.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(5.0200061798095703D), Telerik.Reporting.Drawing.Unit.Cm(0.39999818801879883D));
            this.lblHoja.Style.Font.Bold = true;
            this.lblHoja.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.lblHoja.Value = "Hoja {PageNumber} de {PageCount}";
            this.phdBorde.Height = Telerik.Reporting.Drawing.Unit.Cm(0.4000000059604645D);
            this.phdBorde.Name = "phdBorde";
            this.DataSource = this.DSComprobante;
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                        this.detail,
                        this.pftPie,
                        this.phdBorde});
            this.Name = "Comprobante";
            this.PageSettings.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.PageSettings.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.PageSettings.Landscape = false;
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D), Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D), Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D), Telerik.Reporting.Drawing.Unit.Cm(0.20000000298023224D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.Letter;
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
            reportParameter6.AvailableValues.ValueMember = "= Iif(Count(Fields.FechaRegistro) > 0 AND Count(Fields.FechaSalida) > 0, True, Fa" +
                "lse)";
            reportParameter6.Name = "AddendaNSHospedaje";
            reportParameter6.Type = Telerik.Reporting.ReportParameterType.Boolean;
            reportParameter6.Value = "= Iif(Count(Fields.FechaRegistro) > 0 AND Count(Fields.FechaSalida) > 0, True, Fa" +
                "lse)";
            reportParameter7.AvailableValues.DataSource = this.DSAddendaNS;
            reportParameter7.AvailableValues.ValueMember = "= Iif(Count(Fields.PropinasYOtros) > 0 AND CDbl(First(Fields.PropinasYOtros)) > 0" +
                ", True, False)";
            reportParameter7.Name = "AddendaNSPropina";
            reportParameter7.Type = Telerik.Reporting.ReportParameterType.Boolean;
            reportParameter7.Value = "= Iif(Count(Fields.PropinasYOtros) > 0 AND CDbl(First(Fields.PropinasYOtros)) > 0" +
                ", True, False)";
            reportParameter8.AvailableValues.DataSource = this.DSPagos;
            reportParameter8.AvailableValues.ValueMember = "= Count(Fields.FechaPago) > 0";
            reportParameter8.Name = "ComplementoPagos";
            reportParameter8.Type = Telerik.Reporting.ReportParameterType.Boolean;
            reportParameter8.Value = "= Count(Fields.FechaPago) > 0";
            this.ReportParameters.Add(reportParameter1);
            this.ReportParameters.Add(reportParameter2);
            this.ReportParameters.Add(reportParameter3);
            this.ReportParameters.Add(reportParameter4);
            this.ReportParameters.Add(reportParameter5);
            this.ReportParameters.Add(reportParameter6);
            this.ReportParameters.Add(reportParameter7);
            this.ReportParameters.Add(reportParameter8);
            this.Style.BackgroundColor = System.Drawing.Color.White;
            this.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.None;
            this.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(1D);
            this.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(10D);
            this.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            styleRule1.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
                        new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TextItemBase)),
                        new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.HtmlTextBox))});
            styleRule1.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule1.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
                        styleRule1});
            this.Width = Telerik.Reporting.Drawing.Unit.Cm(21D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }



		#endregion
    }
}
