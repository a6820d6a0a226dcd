/*
 * Sets positions, styles, data sources and binding expressions for the invoice's report items.
 */
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace DorsaRia.XInvoice {
    ///<summary>
    ///Summary description for ComprobanteCFDI.
    ///</summary>
    public partial class ComprobanteCFDI : ReporteSAT {
        /// <summary>
        /// Optional sections show only when their report-parameter Visible binding evaluates true.
        /// </summary>
        private void InitializeComponentPart3() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComprobanteCFDI));
            Telerik.Reporting.TableGroup tableGroup4 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup detailTableGroup = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group22 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup ColumnGroup = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup DetailGroup = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group15 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup ineHeaderGroup = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup ineDetailGroup = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group12 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group13 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group16 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup detailTableGroup1 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group6 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.Drawing.FormattingRule formattingRule2 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.TableGroup hospedajeHeaderGroup = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup hospedajeDetailGroup = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup emisorHeaderGroup = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group23 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group24 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup emisorReceptorDetailGroup = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup pagosHeaderGroup = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup pagosDetailGroup = new Telerik.Reporting.TableGroup();
            this.htxFolioFiscal.Anchoring = Telerik.Reporting.AnchoringStyles.Right;
            this.htxFolioFiscal.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(8.23552417755127d), Unit.Cm(3.0015621185302734d));
            this.htxFolioFiscal.Name = "htxFolioFiscal";
            this.htxFolioFiscal.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(12.464475631713867d), Unit.Cm(0.4000000059604645d));
            this.htxFolioFiscal.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.htxFolioFiscal.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.htxFolioFiscal.Value = "<span style=\"font-size: 11px\"><strong>FOLIO FISCAL: </strong></span><span style=\"font-" +
                "size: 12px\">{ToUpper(Fields.TimbreFiscalDigital.UUID)}</span>";
            this.pnlCfdiRelacionados.Anchoring = ((Telerik.Reporting.AnchoringStyles)((Telerik.Reporting.AnchoringStyles.Left | Telerik.Reporting.AnchoringStyles.Right)));
            this.pnlCfdiRelacionados.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Parameters.CfdiRelacionadosCount.Value > 0"));
            this.pnlCfdiRelacionados.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                        this.tblCfdiRelacionados});
            this.pnlCfdiRelacionados.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0.30000001192092896d), Unit.Cm(8.600000381469727d));
            this.pnlCfdiRelacionados.Name = "pnlCfdiRelacionados";
            this.pnlCfdiRelacionados.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(20.399999618530273d), Unit.Cm(1.25d));
            this.tblCfdiRelacionados.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(20.399999618530273d)));
            this.tblCfdiRelacionados.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.6000000238418579d)));
            this.tblCfdiRelacionados.Body.SetCellContent(0, 0, this.pnlCntCfdiRelacionados);
            tableGroup4.Name = "tableGroup4";
            tableGroup4.ReportItem = this.lblCfdiRelacionadosHeader;
            this.tblCfdiRelacionados.ColumnGroups.Add(tableGroup4);
            this.tblCfdiRelacionados.DataSource = this.DSCfdiRelacionados;
            this.tblCfdiRelacionados.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                        this.pnlCntCfdiRelacionados,
                        this.lblCfdiRelacionadosHeader});
            this.tblCfdiRelacionados.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0d), Unit.Cm(0.25d));
            this.tblCfdiRelacionados.Name = "tblCfdiRelacionados";
            group22.Name = "group22";
            detailTableGroup.ChildGroups.Add(group22);
            detailTableGroup.Groupings.Add(new Telerik.Reporting.Grouping(null));
            detailTableGroup.Name = "detailTableGroup";
            this.tblCfdiRelacionados.RowGroups.Add(detailTableGroup);
            this.tblCfdiRelacionados.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(20.399999618530273d), Unit.Cm(1d));
            this.tblCfdiRelacionados.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.tblCfdiRelacionados.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.pnlCntCfdiRelacionados.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                        this.tbxTipoRelacion,
                        this.lblTipoRelacion,
                        this.lblUUID,
                        this.lstUUID});
            this.pnlCntCfdiRelacionados.Name = "pnlCntCfdiRelacionados";
            this.pnlCntCfdiRelacionados.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(20.399999618530273d), Unit.Cm(0.6000000238418579d));
            this.pnlCntCfdiRelacionados.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.None;
            this.pnlCntCfdiRelacionados.Style.Padding.Bottom = Unit.Cm(0.10000000149011612d);
            this.pnlCntCfdiRelacionados.Style.Padding.Left = Unit.Cm(0.10000000149011612d);
            this.pnlCntCfdiRelacionados.Style.Padding.Right = Unit.Cm(0.10000000149011612d);
            this.pnlCntCfdiRelacionados.Style.Padding.Top = Unit.Cm(0.10000000149011612d);
            this.pnlCntCfdiRelacionados.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.pnlCntCfdiRelacionados.StyleName = "";
            this.tbxTipoRelacion.Angle = 0d;
            this.tbxTipoRelacion.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(2.8130011558532715d), Unit.Cm(0.10009966790676117d));
            this.tbxTipoRelacion.Name = "tbxTipoRelacion";
            this.tbxTipoRelacion.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(6.89938497543335d), Unit.Cm(0.39979955554008484d));
            this.tbxTipoRelacion.Style.Font.Size = Unit.Pixel(10d);
            this.tbxTipoRelacion.Value = "= DorsaRia.XInvoice.ReporteSAT.GetTipoRelacion(Fields.TipoRelacion)";
            this.lblTipoRelacion.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0.09833701699972153d), Unit.Cm(0.09989942610263824d));
            this.lblTipoRelacion.Name = "lblTipoRelacion";
            this.lblTipoRelacion.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(2.700000047683716d), Unit.Cm(0.4000000059604645d));
            this.lblTipoRelacion.Style.Font.Bold = true;
            this.lblTipoRelacion.Value = "TIPO RELACIÓN:";
            this.lblUUID.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(10.67990493774414d), Unit.Cm(0.10010048002004623d));
            this.lblUUID.Name = "lblUUID";
            this.lblUUID.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(2.700000047683716d), Unit.Cm(0.4000000059604645d));
            this.lblUUID.Style.Font.Bold = true;
            this.lblUUID.Value = "UUID:";
            this.lstUUID.Bindings.Add(new Telerik.Reporting.Binding("DataSource", "=ReportItem.DataObject.CfdiRelacionado"));
            this.lstUUID.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(6.900000095367432d)));
            this.lstUUID.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.3999999761581421d)));
            this.lstUUID.Body.SetCellContent(0, 0, this.tbxUUID);
            ColumnGroup.Name = "ColumnGroup";
            this.lstUUID.ColumnGroups.Add(ColumnGroup);
            this.lstUUID.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                        this.tbxUUID});
            this.lstUUID.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(13.380105018615723d), Unit.Cm(0.10010048002004623d));
            this.lstUUID.Name = "lstUUID";
            group15.Name = "group15";
            DetailGroup.ChildGroups.Add(group15);
            DetailGroup.Groupings.Add(new Telerik.Reporting.Grouping(null));
            DetailGroup.Name = "DetailGroup";
            this.lstUUID.RowGroups.Add(DetailGroup);
            this.lstUUID.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(6.900000095367432d), Unit.Cm(0.3999999761581421d));
            this.tbxUUID.Name = "tbxUUID";
            this.tbxUUID.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(6.900000095367432d), Unit.Cm(0.3999999761581421d));
            this.tbxUUID.StyleName = "";
            this.tbxUUID.Value = "= ToUpper(Fields.UUID)";
            this.pnlINE.Anchoring = ((Telerik.Reporting.AnchoringStyles)((Telerik.Reporting.AnchoringStyles.Left | Telerik.Reporting.AnchoringStyles.Right)));
            this.pnlINE.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Parameters.INECount.Value > 0"));
            this.pnlINE.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                        this.tblINE});
            this.pnlINE.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0.299999862909317d), Unit.Cm(9.850000381469727d));
            this.pnlINE.Name = "pnlINE";
            this.pnlINE.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(20.400653839111328d), Unit.Cm(2.1500000953674316d));
            this.tblINE.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(20.399999618530273d)));
            this.tblINE.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(1.5000001192092896d)));
            this.tblINE.Body.SetCellContent(0, 0, this.pnlCompINE);
            ineHeaderGroup.Name = "tableGroup4";
            ineHeaderGroup.ReportItem = this.lblCompINEHeader;
            this.tblINE.ColumnGroups.Add(ineHeaderGroup);
            this.tblINE.DataSource = this.DSINE;
            this.tblINE.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                        this.pnlCompINE,
                        this.lblCompINEHeader});
            this.tblINE.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0d), Unit.Cm(0.25010260939598083d));
            this.tblINE.Name = "tblINE";
            ineDetailGroup.Groupings.Add(new Telerik.Reporting.Grouping(null));
            ineDetailGroup.Name = "detailTableGroup";
            this.tblINE.RowGroups.Add(ineDetailGroup);
            this.tblINE.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(20.399999618530273d), Unit.Cm(1.9000000953674316d));
            this.tblINE.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.tblINE.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.pnlCompINE.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                        this.tbxTipoProceso,
                        this.lblINETipoProceso,
                        this.lblINETipoComite,
                        this.lblINEContabilidad,
                        this.tbxContabilidad,
                        this.tbxTipoComite,
                        this.tblCompINEEntidades});
            this.pnlCompINE.Name = "pnlCompINE";
            this.pnlCompINE.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(20.399999618530273d), Unit.Cm(1.5000001192092896d));
            this.pnlCompINE.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.None;
            this.pnlCompINE.Style.Padding.Bottom = Unit.Cm(0.10000000149011612d);
            this.pnlCompINE.Style.Padding.Left = Unit.Cm(0.10000000149011612d);
            this.pnlCompINE.Style.Padding.Right = Unit.Cm(0.10000000149011612d);
            this.pnlCompINE.Style.Padding.Top = Unit.Cm(0.10000000149011612d);
            this.pnlCompINE.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.pnlCompINE.StyleName = "";
            this.tbxTipoProceso.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
            this.tbxTipoProceso.Angle = 0d;
            this.tbxTipoProceso.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(2.800299882888794d), Unit.Cm(0.10010048002004623d));
            this.tbxTipoProceso.Name = "tbxTipoProceso";
            this.tbxTipoProceso.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(6.89938497543335d), Unit.Cm(0.39979955554008484d));
            this.tbxTipoProceso.Style.Font.Size = Unit.Pixel(10d);
            this.tbxTipoProceso.Value = "= Fields.TipoProceso";
            this.lblINETipoProceso.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0.10009986907243729d), Unit.Cm(0.10010048002004623d));
            this.lblINETipoProceso.Name = "lblINETipoProceso";
            this.lblINETipoProceso.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(2.700000047683716d), Unit.Cm(0.4000000059604645d));
            this.lblINETipoProceso.Style.Font.Bold = true;
            this.lblINETipoProceso.Value = "TIPO PROCESO:";
            this.lblINETipoComite.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.TipoComite Is Null, False, True)"));
            this.lblINETipoComite.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0.10009986907243729d), Unit.Cm(0.547083854675293d));
            this.lblINETipoComite.Name = "lblINETipoComite";
            this.lblINETipoComite.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(2.6982367038726807d), Unit.Cm(0.4000000059604645d));
            this.lblINETipoComite.Style.Font.Bold = true;
            this.lblINETipoComite.Value = "TIPO COMITÉ:";
            this.lblINEContabilidad.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.IdContabilidad > 0, True, False)"));
            this.lblINEContabilidad.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0.09978577494621277d), Unit.Cm(1.0002005100250244d));
            this.lblINEContabilidad.Name = "lblINEContabilidad";
            this.lblINEContabilidad.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(2.6985514163970947d), Unit.Cm(0.4000000059604645d));
            this.lblINEContabilidad.Style.Font.Bold = true;
            this.lblINEContabilidad.Value = "CONTABILIDAD:";
            this.tbxContabilidad.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
            this.tbxContabilidad.Angle = 0d;
            this.tbxContabilidad.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.IdContabilidad > 0, True, False)"));
            this.tbxContabilidad.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(2.798536539077759d), Unit.Cm(1.0002005100250244d));
            this.tbxContabilidad.Name = "tbxContabilidad";
            this.tbxContabilidad.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(6.89938497543335d), Unit.Cm(0.39979955554008484d));
            this.tbxContabilidad.Style.Font.Size = Unit.Pixel(10d);
            this.tbxContabilidad.Value = "= Fields.IdContabilidad";
            this.tbxTipoComite.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
            this.tbxTipoComite.Angle = 0d;
            this.tbxTipoComite.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.TipoComite Is Null, False, True)"));
            this.tbxTipoComite.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(2.798537254333496d), Unit.Cm(0.5472840666770935d));
            this.tbxTipoComite.Name = "tbxTipoComite";
            this.tbxTipoComite.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(6.89938497543335d), Unit.Cm(0.39979955554008484d));
            this.tbxTipoComite.Style.Font.Size = Unit.Pixel(10d);
            this.tbxTipoComite.Value = "= Fields.TipoComite";
            this.tblCompINEEntidades.Anchoring = Telerik.Reporting.AnchoringStyles.Top;
            this.tblCompINEEntidades.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.Entidad Is Null, False, Iif(Count(Fields.Entidad) > 0, True, False))"));
            this.tblCompINEEntidades.Bindings.Add(new Telerik.Reporting.Binding("DataSource", "= ReportItem.DataObject.Entidad"));
            this.tblCompINEEntidades.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2.1876981258392334d)));
            this.tblCompINEEntidades.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(3.5021040439605713d)));
            this.tblCompINEEntidades.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(4.3893585205078125d)));
            this.tblCompINEEntidades.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.5d)));
            this.tblCompINEEntidades.Body.SetCellContent(0, 0, this.tbxINEEntidadClave);
            this.tblCompINEEntidades.Body.SetCellContent(0, 1, this.tbxINEEntidadAmbito);
            this.tblCompINEEntidades.Body.SetCellContent(0, 2, this.tbxINEEntidadContabilidad);
            group12.Name = "group12";
            group12.ReportItem = this.lblINEClaveHeader;
            group13.Name = "group13";
            group13.ReportItem = this.lblINEAmbitoHeader;
            group16.Name = "group16";
            group16.ReportItem = this.lblINEContabilidadHeader;
            group.ChildGroups.Add(group12);
            group.ChildGroups.Add(group13);
            group.ChildGroups.Add(group16);
            group.Name = "group";
            group.ReportItem = this.lblEntidades;
            this.tblCompINEEntidades.ColumnGroups.Add(group);
            this.tblCompINEEntidades.ColumnHeadersPrintOnEveryPage = false;
            this.tblCompINEEntidades.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                        this.tbxINEEntidadClave,
                        this.tbxINEEntidadAmbito,
                        this.tbxINEEntidadContabilidad,
                        this.lblEntidades,
                        this.lblINEClaveHeader,
                        this.lblINEAmbitoHeader,
                        this.lblINEContabilidadHeader});
            this.tblCompINEEntidades.KeepTogether = false;
            this.tblCompINEEntidades.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(10.220000267028809d), Unit.Cm(0.10000000149011612d));
            this.tblCompINEEntidades.Name = "tblCompINEEntidades";
            group6.Name = "group6";
            detailTableGroup1.ChildGroups.Add(group6);
            detailTableGroup1.Groupings.Add(new Telerik.Reporting.Grouping(null));
            detailTableGroup1.Name = "detailTableGroup1";
            this.tblCompINEEntidades.RowGroups.Add(detailTableGroup1);
            this.tblCompINEEntidades.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(10.079160690307617d), Unit.Cm(1.2999999523162842d));
            this.tblCompINEEntidades.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.tblCompINEEntidades.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.tblCompINEEntidades.Style.BorderWidth.Default = Unit.Pixel(1d);
            this.tblCompINEEntidades.Style.Font.Size = Unit.Pixel(10d);
            this.tbxINEEntidadClave.CanGrow = false;
            formattingRule2.Filters.Add(new Telerik.Reporting.Filter("=RowNumber(\"tblCompINEEntidades\")%2", Telerik.Reporting.FilterOperator.Equal, "=0"));
            formattingRule2.Style.BackgroundColor = System.Drawing.Color.LightGray;
            this.tbxINEEntidadClave.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
                        formattingRule2});
            this.tbxINEEntidadClave.Name = "tbxINEEntidadClave";
            this.tbxINEEntidadClave.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(2.1876981258392334d), Unit.Cm(0.5d));
            this.tbxINEEntidadClave.Style.BorderColor.Bottom = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.tbxINEEntidadClave.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.tbxINEEntidadClave.Style.BorderWidth.Bottom = Unit.Pixel(0.20000000298023224d);
            this.tbxINEEntidadClave.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.tbxINEEntidadClave.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.tbxINEEntidadClave.StyleName = "";
            this.tbxINEEntidadClave.Value = "= Fields.ClaveEntidad";
            this.tbxINEEntidadAmbito.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
                        formattingRule2});
            this.tbxINEEntidadAmbito.Name = "tbxINEEntidadAmbito";
            this.tbxINEEntidadAmbito.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(3.5021040439605713d), Unit.Cm(0.5d));
            this.tbxINEEntidadAmbito.Style.BorderColor.Bottom = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.tbxINEEntidadAmbito.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.tbxINEEntidadAmbito.Style.BorderWidth.Bottom = Unit.Pixel(0.20000000298023224d);
            this.tbxINEEntidadAmbito.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.tbxINEEntidadAmbito.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.tbxINEEntidadAmbito.StyleName = "";
            this.tbxINEEntidadAmbito.Value = "= Fields.Ambito";
            this.tbxINEEntidadContabilidad.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
                        formattingRule2});
            this.tbxINEEntidadContabilidad.Name = "tbxINEEntidadContabilidad";
            this.tbxINEEntidadContabilidad.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(4.389359474182129d), Unit.Cm(0.5d));
            this.tbxINEEntidadContabilidad.Style.BorderColor.Bottom = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.tbxINEEntidadContabilidad.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.tbxINEEntidadContabilidad.Style.BorderWidth.Bottom = Unit.Pixel(0.20000000298023224d);
            this.tbxINEEntidadContabilidad.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.tbxINEEntidadContabilidad.StyleName = "";
            this.tbxINEEntidadContabilidad.Value = "= Fields.ListaContabilidad";
            this.pnlDatosHospedaje.Anchoring = ((Telerik.Reporting.AnchoringStyles)((Telerik.Reporting.AnchoringStyles.Left | Telerik.Reporting.AnchoringStyles.Right)));
            this.pnlDatosHospedaje.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Parameters.AddendaNSHospedaje.Value"));
            this.pnlDatosHospedaje.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                        this.tblDatosHospedaje});
            this.pnlDatosHospedaje.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0.299999862909317d), Unit.Cm(14.510000228881836d));
            this.pnlDatosHospedaje.Name = "pnlDatosHospedaje";
            this.pnlDatosHospedaje.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(20.399999618530273d), Unit.Cm(1.7000000476837158d));
            this.tblDatosHospedaje.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(20.399999618530273d)));
            this.tblDatosHospedaje.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(1.0499999523162842d)));
            this.tblDatosHospedaje.Body.SetCellContent(0, 0, this.pnlCntDatosHospedaje);
            hospedajeHeaderGroup.Name = "tableGroup4";
            hospedajeHeaderGroup.ReportItem = this.lblDatosHospedajeHeader;
            this.tblDatosHospedaje.ColumnGroups.Add(hospedajeHeaderGroup);
            this.tblDatosHospedaje.DataSource = this.DSAddendaNS;
            this.tblDatosHospedaje.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                        this.pnlCntDatosHospedaje,
                        this.lblDatosHospedajeHeader});
            this.tblDatosHospedaje.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(2.0186105587072234E-07d), Unit.Cm(0.25009939074516296d));
            this.tblDatosHospedaje.Name = "tblDatosHospedaje";
            hospedajeDetailGroup.Groupings.Add(new Telerik.Reporting.Grouping(null));
            hospedajeDetailGroup.Name = "detailTableGroup";
            this.tblDatosHospedaje.RowGroups.Add(hospedajeDetailGroup);
            this.tblDatosHospedaje.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(20.399999618530273d), Unit.Cm(1.4500000476837158d));
            this.tblDatosHospedaje.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.tblDatosHospedaje.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.pnlCntDatosHospedaje.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                        this.tbxReferencia,
                        this.tbxFechaSalida,
                        this.tbxHabitacion,
                        this.lblHabitacion,
                        this.tbxFechaRegistro,
                        this.lblReferencia,
                        this.lblFechaRegistro,
                        this.lblFechaSalida});
            this.pnlCntDatosHospedaje.Name = "pnlCntDatosHospedaje";
            this.pnlCntDatosHospedaje.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(20.399999618530273d), Unit.Cm(1.0499999523162842d));
            this.pnlCntDatosHospedaje.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.None;
            this.pnlCntDatosHospedaje.Style.Padding.Bottom = Unit.Cm(0.10000000149011612d);
            this.pnlCntDatosHospedaje.Style.Padding.Left = Unit.Cm(0.10000000149011612d);
            this.pnlCntDatosHospedaje.Style.Padding.Right = Unit.Cm(0.10000000149011612d);
            this.pnlCntDatosHospedaje.Style.Padding.Top = Unit.Cm(0.10000000149011612d);
            this.pnlCntDatosHospedaje.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.pnlCntDatosHospedaje.StyleName = "";
            this.tbxReferencia.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.Referencia, \"\")) > 0"));
            this.tbxReferencia.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(12.440199851989746d), Unit.Cm(0.10010048002004623d));
            this.tbxReferencia.Name = "tbxReferencia";
            this.tbxReferencia.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(7.863020896911621d), Unit.Cm(0.40000060200691223d));
            this.tbxReferencia.Style.Font.Size = Unit.Pixel(10d);
            this.tbxReferencia.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.tbxReferencia.Value = "= Fields.Referencia";
            this.tbxFechaSalida.Angle = 0d;
            this.tbxFechaSalida.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(3.200300455093384d), Unit.Cm(0.5496918559074402d));
            this.tbxFechaSalida.Name = "tbxFechaSalida";
            this.tbxFechaSalida.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(6.761375427246094d), Unit.Cm(0.40000060200691223d));
            this.tbxFechaSalida.Style.Font.Size = Unit.Pixel(10d);
            this.tbxFechaSalida.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.tbxFechaSalida.Value = "= Format(\"{0:dd/MM/yyyy}\", Fields.FechaSalida)";
            this.tbxHabitacion.Angle = 0d;
            this.tbxHabitacion.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Len(IsNull(Fields.Habitacion, \"\")) > 0, True, False)"));
            this.tbxHabitacion.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(12.440199851989746d), Unit.Cm(0.5500999093055725d));
            this.tbxHabitacion.Name = "tbxHabitacion";
            this.tbxHabitacion.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(7.863020896911621d), Unit.Cm(0.39979955554008484d));
            this.tbxHabitacion.Style.Font.Size = Unit.Pixel(10d);
            this.tbxHabitacion.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.tbxHabitacion.Value = "= Fields.Habitacion";
            this.lblHabitacion.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
            this.lblHabitacion.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Len(IsNull(Fields.Habitacion, \"\")) > 0, True, False)"));
            this.lblHabitacion.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(10.4399995803833d), Unit.Cm(0.5500999093055725d));
            this.lblHabitacion.Name = "lblHabitacion";
            this.lblHabitacion.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(2d), Unit.Cm(0.4000000059604645d));
            this.lblHabitacion.Style.Font.Bold = true;
            this.lblHabitacion.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.lblHabitacion.Value = "HABITACIÓN:";
            this.tbxFechaRegistro.Angle = 0d;
            this.tbxFechaRegistro.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(3.200300455093384d), Unit.Cm(0.10010048002004623d));
            this.tbxFechaRegistro.Name = "tbxFechaRegistro";
            this.tbxFechaRegistro.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(6.761044502258301d), Unit.Cm(0.40000060200691223d));
            this.tbxFechaRegistro.Style.Font.Size = Unit.Pixel(10d);
            this.tbxFechaRegistro.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.tbxFechaRegistro.Value = "= Format(\"{0:dd/MM/yyyy}\", Fields.FechaRegistro)";
            this.lblReferencia.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
            this.lblReferencia.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.Referencia, \"\")) > 0"));
            this.lblReferencia.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(10.4399995803833d), Unit.Cm(0.10000035166740417d));
            this.lblReferencia.Name = "lblReferencia";
            this.lblReferencia.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(2d), Unit.Cm(0.4000000059604645d));
            this.lblReferencia.Style.Font.Bold = true;
            this.lblReferencia.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.lblReferencia.Value = "REFERENCIA:";
            this.lblFechaRegistro.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
            this.lblFechaRegistro.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0.10009993612766266d), Unit.Cm(0.10010048002004623d));
            this.lblFechaRegistro.Name = "lblFechaRegistro";
            this.lblFechaRegistro.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(3.0999999046325684d), Unit.Cm(0.4000000059604645d));
            this.lblFechaRegistro.Style.Font.Bold = true;
            this.lblFechaRegistro.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.lblFechaRegistro.Value = "FECHA DE REGISTRO:";
            this.lblFechaSalida.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
            this.lblFechaSalida.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0.1001000702381134d), Unit.Cm(0.5496918559074402d));
            this.lblFechaSalida.Name = "lblFechaSalida";
            this.lblFechaSalida.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(3.0999999046325684d), Unit.Cm(0.4000000059604645d));
            this.lblFechaSalida.Style.Font.Bold = true;
            this.lblFechaSalida.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.lblFechaSalida.Value = "FECHA DE SALIDA:";
            this.pbxCancelado.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(3.890000104904175d), Unit.Cm(5d));
            this.pbxCancelado.MimeType = "image/png";
            this.pbxCancelado.Name = "pbxCancelado";
            this.pbxCancelado.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(13.219255447387695d), Unit.Cm(7.875813961029053d));
            this.pbxCancelado.Sizing = Telerik.Reporting.Drawing.ImageSizeMode.ScaleProportional;
            this.pbxCancelado.Style.BackgroundColor = System.Drawing.Color.Transparent;
            this.pbxCancelado.Style.Visible = false;
            this.pbxCancelado.Value = ((object)(resources.GetObject("pbxCancelado.Value")));
            this.tblEmisorReceptor.Anchoring = ((Telerik.Reporting.AnchoringStyles)((Telerik.Reporting.AnchoringStyles.Left | Telerik.Reporting.AnchoringStyles.Right)));
            this.tblEmisorReceptor.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(10d)));
            this.tblEmisorReceptor.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(0.3999999761581421d)));
            this.tblEmisorReceptor.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(10d)));
            this.tblEmisorReceptor.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(2.3958091735839844d)));
            this.tblEmisorReceptor.Body.SetCellContent(0, 0, this.pnlEmisor);
            this.tblEmisorReceptor.Body.SetCellContent(0, 1, this.spcCntEmisorReceptor);
            this.tblEmisorReceptor.Body.SetCellContent(0, 2, this.pnlReceptor);
            emisorHeaderGroup.Name = "tableGroup4";
            emisorHeaderGroup.ReportItem = this.lblEmisorHeader;
            group23.Name = "group23";
            group23.ReportItem = this.spcHeaderReceptorEmisor;
            group24.Name = "group24";
            group24.ReportItem = this.lblReceptorHeader;
            this.tblEmisorReceptor.ColumnGroups.Add(emisorHeaderGroup);
            this.tblEmisorReceptor.ColumnGroups.Add(group23);
            this.tblEmisorReceptor.ColumnGroups.Add(group24);
            this.tblEmisorReceptor.DataSource = this.DSComprobante;
            this.tblEmisorReceptor.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                        this.pnlEmisor,
                        this.spcCntEmisorReceptor,
                        this.pnlReceptor,
                        this.lblEmisorHeader,
                        this.spcHeaderReceptorEmisor,
                        this.lblReceptorHeader});
            this.tblEmisorReceptor.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0.30000004172325134d), Unit.Cm(3.6500000953674316d));
            this.tblEmisorReceptor.Name = "tblEmisorReceptor";
            emisorReceptorDetailGroup.Groupings.Add(new Telerik.Reporting.Grouping(null));
            emisorReceptorDetailGroup.Name = "detailTableGroup";
            this.tblEmisorReceptor.RowGroups.Add(emisorReceptorDetailGroup);
            this.tblEmisorReceptor.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(20.400001525878906d), Unit.Cm(2.8000001907348633d));
            this.pnlEmisor.Bindings.Add(new Telerik.Reporting.Binding("Height", "= \"0.05cm\""));
            this.pnlEmisor.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                        this.tbxEmisorNombre,
                        this.tbxEmisorRfc,
                        this.tbxEmisorRegimen,
                        this.lblNombre,
                        this.lblRfc,
                        this.lblRegimenFiscal});
            this.pnlEmisor.Name = "pnlEmisor";
            this.pnlEmisor.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(10.000000953674316d), Unit.Cm(2.3958091735839844d));
            this.pnlEmisor.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.pnlEmisor.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.pnlEmisor.Style.Padding.Bottom = Unit.Cm(0.10000000149011612d);
            this.pnlEmisor.Style.Padding.Left = Unit.Cm(0.10000000149011612d);
            this.pnlEmisor.Style.Padding.Right = Unit.Cm(0.10000000149011612d);
            this.pnlEmisor.Style.Padding.Top = Unit.Cm(0.10000000149011612d);
            this.pnlEmisor.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.pnlEmisor.StyleName = "";
            this.tbxEmisorNombre.Angle = 0d;
            this.tbxEmisorNombre.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.Emisor.Nombre, \"\")) > 0"));
            this.tbxEmisorNombre.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(2.800300121307373d), Unit.Cm(0.1001000702381134d));
            this.tbxEmisorNombre.Name = "tbxEmisorNombre";
            this.tbxEmisorNombre.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(7.099599838256836d), Unit.Cm(0.39979955554008484d));
            this.tbxEmisorNombre.Style.Font.Size = Unit.Pixel(10d);
            this.tbxEmisorNombre.Value = "= Fields.Emisor.Nombre";
            this.tbxEmisorRfc.Angle = 0d;
            this.tbxEmisorRfc.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(2.8003010749816895d), Unit.Cm(0.5470826029777527d));
            this.tbxEmisorRfc.Name = "tbxEmisorRfc";
            this.tbxEmisorRfc.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(7.0995988845825195d), Unit.Cm(0.40000060200691223d));
            this.tbxEmisorRfc.Style.Font.Size = Unit.Pixel(10d);
            this.tbxEmisorRfc.Value = "= ToUpper(Fields.Emisor.Rfc)";
            this.tbxEmisorRegimen.Angle = 0d;
            this.tbxEmisorRegimen.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(2.800300121307373d), Unit.Cm(0.9941664934158325d));
            this.tbxEmisorRegimen.Name = "tbxEmisorRegimen";
            this.tbxEmisorRegimen.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(7.099599361419678d), Unit.Cm(0.40000060200691223d));
            this.tbxEmisorRegimen.Style.Font.Size = Unit.Pixel(10d);
            this.tbxEmisorRegimen.Value = "= DorsaRia.XInvoice.ReporteSAT.GetRegimenFiscal(Fields.Emisor.RegimenFiscal)";
            this.lblNombre.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.Emisor.Nombre, \"\")) > 0"));
            this.lblNombre.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0.10009986907243729d), Unit.Cm(0.1001000702381134d));
            this.lblNombre.Name = "lblNombre";
            this.lblNombre.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(2.700000047683716d), Unit.Cm(0.4000000059604645d));
            this.lblNombre.Style.Font.Bold = true;
            this.lblNombre.Value = "NOMBRE:";
            this.lblRfc.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0.10009986907243729d), Unit.Cm(0.5470830202102661d));
            this.lblRfc.Name = "lblRfc";
            this.lblRfc.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(2.700000047683716d), Unit.Cm(0.4000000059604645d));
            this.lblRfc.Style.Font.Bold = true;
            this.lblRfc.Value = "RFC:";
            this.lblRegimenFiscal.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0.10009986907243729d), Unit.Cm(0.9941673278808594d));
            this.lblRegimenFiscal.Name = "lblRegimenFiscal";
            this.lblRegimenFiscal.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(2.700000047683716d), Unit.Cm(0.4000000059604645d));
            this.lblRegimenFiscal.Style.Font.Bold = true;
            this.lblRegimenFiscal.Value = "RÉGIMEN FISCAL:";
            this.spcCntEmisorReceptor.Bindings.Add(new Telerik.Reporting.Binding("Height", "= \"0.05cm\""));
            this.spcCntEmisorReceptor.Name = "spcCntEmisorReceptor";
            this.spcCntEmisorReceptor.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(0.4000000059604645d), Unit.Cm(2.3958091735839844d));
            this.spcCntEmisorReceptor.Style.Padding.Bottom = Unit.Cm(0.10000000149011612d);
            this.spcCntEmisorReceptor.Style.Padding.Left = Unit.Cm(0.10000000149011612d);
            this.spcCntEmisorReceptor.Style.Padding.Right = Unit.Cm(0.10000000149011612d);
            this.spcCntEmisorReceptor.Style.Padding.Top = Unit.Cm(0.10000000149011612d);
            this.spcCntEmisorReceptor.StyleName = "";
            this.pnlReceptor.Bindings.Add(new Telerik.Reporting.Binding("Height", "= \"0.05cm\""));
            this.pnlReceptor.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                        this.lblReceptorNombre,
                        this.tbxReceptorNombre,
                        this.lblReceptorRfc,
                        this.tbxReceptorRfc,
                        this.lblReceptorUso,
                        this.tbxReceptorUso,
                        this.lblResidenciaFiscal,
                        this.tbxResidenciaFiscal,
                        this.lblNumRegId,
                        this.tbxNumRegId});
            this.pnlReceptor.Name = "pnlReceptor";
            this.pnlReceptor.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(10.000000953674316d), Unit.Cm(2.3958091735839844d));
            this.pnlReceptor.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.pnlReceptor.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.pnlReceptor.Style.Padding.Bottom = Unit.Cm(0.10000000149011612d);
            this.pnlReceptor.Style.Padding.Left = Unit.Cm(0.10000000149011612d);
            this.pnlReceptor.Style.Padding.Right = Unit.Cm(0.10000000149011612d);
            this.pnlReceptor.Style.Padding.Top = Unit.Cm(0.10000000149011612d);
            this.pnlReceptor.StyleName = "";
            this.lblReceptorNombre.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.Receptor.Nombre, \"\")) > 0"));
            this.lblReceptorNombre.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0.10010088235139847d), Unit.Cm(0.10010048002004623d));
            this.lblReceptorNombre.Name = "lblReceptorNombre";
            this.lblReceptorNombre.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(2.700000047683716d), Unit.Cm(0.4000000059604645d));
            this.lblReceptorNombre.Style.Font.Bold = true;
            this.lblReceptorNombre.Value = "NOMBRE:";
            this.tbxReceptorNombre.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.Receptor.Nombre, \"\")) > 0"));
            this.tbxReceptorNombre.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(2.800001382827759d), Unit.Cm(0.10000035166740417d));
            this.tbxReceptorNombre.Name = "tbxReceptorNombre";
            this.tbxReceptorNombre.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(7.099999904632568d), Unit.Cm(0.4000000059604645d));
            this.tbxReceptorNombre.Style.Font.Size = Unit.Pixel(10d);
            this.tbxReceptorNombre.Value = "= Fields.Receptor.Nombre";
            this.lblReceptorRfc.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0.10010088235139847d), Unit.Cm(0.5498921275138855d));
            this.lblReceptorRfc.Name = "lblReceptorRfc";
            this.lblReceptorRfc.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(2.700000047683716d), Unit.Cm(0.4000000059604645d));
            this.lblReceptorRfc.Style.Font.Bold = true;
            this.lblReceptorRfc.Value = "RFC:";
            this.tbxReceptorRfc.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(2.800001382827759d), Unit.Cm(0.5499987006187439d));
            this.tbxReceptorRfc.Name = "tbxReceptorRfc";
            this.tbxReceptorRfc.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(7.099999904632568d), Unit.Cm(0.4000000059604645d));
            this.tbxReceptorRfc.Style.Font.Size = Unit.Pixel(10d);
            this.tbxReceptorRfc.Value = "= ToUpper(Fields.Receptor.Rfc)";
            this.lblReceptorUso.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0.10010088235139847d), Unit.Cm(0.9996837973594666d));
            this.lblReceptorUso.Name = "lblReceptorUso";
            this.lblReceptorUso.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(2.700000047683716d), Unit.Cm(0.4000000059604645d));
            this.lblReceptorUso.Style.Font.Bold = true;
            this.lblReceptorUso.Value = "USO CFDI:";
            this.tbxReceptorUso.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(2.800001382827759d), Unit.Cm(0.9900009036064148d));
            this.tbxReceptorUso.Name = "tbxReceptorUso";
            this.tbxReceptorUso.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(7.099999904632568d), Unit.Cm(0.4000000059604645d));
            this.tbxReceptorUso.Style.Font.Size = Unit.Pixel(10d);
            this.tbxReceptorUso.Value = "= DorsaRia.XInvoice.ReporteSAT.GetUsoCFDI(Fields.Receptor.UsoCFDI)";
            this.lblResidenciaFiscal.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.Receptor.ResidenciaFiscal, \"\")) > 0"));
            this.lblResidenciaFiscal.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0.10000116378068924d), Unit.Cm(1.4499986171722412d));
            this.lblResidenciaFiscal.Name = "lblResidenciaFiscal";
            this.lblResidenciaFiscal.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(2.700000047683716d), Unit.Cm(0.4000000059604645d));
            this.lblResidenciaFiscal.Style.Font.Bold = true;
            this.lblResidenciaFiscal.Style.Font.Size = Unit.Pixel(9d);
            this.lblResidenciaFiscal.Value = "RESIDENCIA FISCAL:";
            this.tbxResidenciaFiscal.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.Receptor.ResidenciaFiscal, \"\")) > 0"));
            this.tbxResidenciaFiscal.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(2.800001382827759d), Unit.Cm(1.4499986171722412d));
            this.tbxResidenciaFiscal.Name = "tbxResidenciaFiscal";
            this.tbxResidenciaFiscal.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(7.099999904632568d), Unit.Cm(0.4000000059604645d));
            this.tbxResidenciaFiscal.Style.Font.Size = Unit.Pixel(10d);
            this.tbxResidenciaFiscal.Value = "= DorsaRia.XInvoice.ReporteSAT.GetPais(Fields.Receptor.ResidenciaFiscal)";
            this.lblNumRegId.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.Receptor.NumRegIdTrib, \"\")) > 0"));
            this.lblNumRegId.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0.10000116378068924d), Unit.Cm(1.9000002145767212d));
            this.lblNumRegId.Name = "lblNumRegId";
            this.lblNumRegId.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(2.700000047683716d), Unit.Cm(0.4000000059604645d));
            this.lblNumRegId.Style.Font.Bold = true;
            this.lblNumRegId.Value = "NUM REG ID:";
            this.tbxNumRegId.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.Receptor.NumRegIdTrib, \"\")) > 0"));
            this.tbxNumRegId.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(2.800001382827759d), Unit.Cm(1.9000002145767212d));
            this.tbxNumRegId.Name = "tbxNumRegId";
            this.tbxNumRegId.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(7.099999904632568d), Unit.Cm(0.4000000059604645d));
            this.tbxNumRegId.Style.Font.Size = Unit.Pixel(10d);
            this.tbxNumRegId.Value = "= Fields.Receptor.NumRegIdTrib";
            this.pnlPagos.Anchoring = ((Telerik.Reporting.AnchoringStyles)((Telerik.Reporting.AnchoringStyles.Left | Telerik.Reporting.AnchoringStyles.Right)));
            this.pnlPagos.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Parameters.ComplementoPagos.Value"));
            this.pnlPagos.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                        this.tblPagos});
            this.pnlPagos.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0.30000001192092896d), Unit.Cm(16.209999084472656d));
            this.pnlPagos.Name = "pnlPagos";
            this.pnlPagos.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(20.399999618530273d), Unit.Cm(5.900000095367432d));
            this.tblPagos.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(20.399999618530273d)));
            this.tblPagos.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(5.25d)));
            this.tblPagos.Body.SetCellContent(0, 0, this.pnlCompPagos);
            pagosHeaderGroup.Name = "tableGroup4";
            pagosHeaderGroup.ReportItem = this.lblCompPagosHeader;
            this.tblPagos.ColumnGroups.Add(pagosHeaderGroup);
            this.tblPagos.DataSource = this.DSPagos;
            this.tblPagos.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                        this.pnlCompPagos,
                        this.lblCompPagosHeader});
            this.tblPagos.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(2.0186105587072234E-07d), Unit.Cm(0.25009939074516296d));
            this.tblPagos.Name = "tblPagos";
            pagosDetailGroup.Groupings.Add(new Telerik.Reporting.Grouping(null));
            pagosDetailGroup.Name = "detailTableGroup";
            this.tblPagos.RowGroups.Add(pagosDetailGroup);
            this.tblPagos.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(20.399999618530273d), Unit.Cm(5.650000095367432d));
            this.tblPagos.Style.BorderColor.Default = System.Drawing.Color.Silver;
            this.tblPagos.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.pnlCompPagos.CanShrink = true;
            this.pnlCompPagos.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
                        this.tblDocRelacionado,
                        this.pnlPagoIzq,
                        this.pnlPagoDer});
            this.pnlCompPagos.Name = "pnlCompPagos";
            this.pnlCompPagos.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(20.399999618530273d), Unit.Cm(5.25d));
            this.pnlCompPagos.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.None;
            this.pnlCompPagos.Style.Padding.Bottom = Unit.Cm(0.10000000149011612d);
            this.pnlCompPagos.Style.Padding.Left = Unit.Cm(0.10000000149011612d);
            this.pnlCompPagos.Style.Padding.Right = Unit.Cm(0.10000000149011612d);
            this.pnlCompPagos.Style.Padding.Top = Unit.Cm(0.10000000149011612d);
            this.pnlCompPagos.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.pnlCompPagos.StyleName = "";
            this.tblDocRelacionado.Anchoring = ((Telerik.Reporting.AnchoringStyles)((Telerik.Reporting.AnchoringStyles.Left | Telerik.Reporting.AnchoringStyles.Right)));
            this.tblDocRelacionado.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.DoctoRelacionado Is Null, False, Iif(Count(Fields.DoctoRelacionado) > 0" +
                        ", True, False))"));
            this.tblDocRelacionado.Bindings.Add(new Telerik.Reporting.Binding("DataSource", "= ReportItem.DataObject.DoctoRelacionado"));
            this.tblDocRelacionado.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(3.000000476837158d)));
            this.tblDocRelacionado.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(0.9999998211860657d)));
            this.tblDocRelacionado.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(1.500000238418579d)));
            this.tblDocRelacionado.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(3.749999523162842d)));
            this.tblDocRelacionado.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(1.2500004768371582d)));
            this.tblDocRelacionado.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(0.9999998211860657d)));
            this.tblDocRelacionado.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(0.9999998211860657d)));
            this.tblDocRelacionado.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2.549999713897705d)));
            this.tblDocRelacionado.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2.600001096725464d)));
            this.tblDocRelacionado.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2.549999713897705d)));
            this.tblDocRelacionado.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.5d)));
            this.tblDocRelacionado.Body.SetCellContent(0, 0, this.tbxPagosDoctoUuid);
            this.tblDocRelacionado.Body.SetCellContent(0, 3, this.tbxPagosDoctoMetodoPago);
            this.tblDocRelacionado.Body.SetCellContent(0, 4, this.tbxPagosDoctoNoParcialidad);
        }
    }
}
