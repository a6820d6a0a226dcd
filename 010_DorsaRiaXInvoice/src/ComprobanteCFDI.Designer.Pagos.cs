/*
 * Lays out payment panels, a related-documents table with even rows shaded gray, and totals.
 */
namespace DorsaRia.XInvoice
{
	#region Namespaces.



	#endregion

	/// <summary>
	/// Summary description for ComprobanteCFDI.
	/// </summary>
	public partial class ComprobanteCFDI : ReporteSAT
	{
		/// <summary>
		/// Builds the related-documents table, both payment panels and the totals area; empty or
		/// null fields hide their label pairs.
		/// </summary>
		private void InitializeComponentPart4()
		{
			Telerik.Reporting.TableGroup tableGroup4 = new Telerik.Reporting.TableGroup();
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
			Telerik.Reporting.Drawing.FormattingRule formattingRule14 = new Telerik.Reporting.Drawing.FormattingRule();
			Telerik.Reporting.Drawing.FormattingRule formattingRule15 = new Telerik.Reporting.Drawing.FormattingRule();
			Telerik.Reporting.Drawing.FormattingRule formattingRule16 = new Telerik.Reporting.Drawing.FormattingRule();
			Telerik.Reporting.Drawing.FormattingRule formattingRule17 = new Telerik.Reporting.Drawing.FormattingRule();
			Telerik.Reporting.Drawing.FormattingRule formattingRule18 = new Telerik.Reporting.Drawing.FormattingRule();
			Telerik.Reporting.TableGroup tableGroup18 = new Telerik.Reporting.TableGroup();
			Telerik.Reporting.TableGroup tableGroup19 = new Telerik.Reporting.TableGroup();
			Telerik.Reporting.TableGroup tableGroup20 = new Telerik.Reporting.TableGroup();
			Telerik.Reporting.TableGroup tableGroup21 = new Telerik.Reporting.TableGroup();
			Telerik.Reporting.TableGroup tableGroup22 = new Telerik.Reporting.TableGroup();
			Telerik.Reporting.Drawing.FormattingRule formattingRule19 = new Telerik.Reporting.Drawing.FormattingRule();
			this.tblDocRelacionado.Body.SetCellContent(0, 5, this.tbxPagosDoctoSerie);
			this.tblDocRelacionado.Body.SetCellContent(0, 6, this.tbxPagosDoctoFolio);
			this.tblDocRelacionado.Body.SetCellContent(0, 7, this.tbxPagosDoctoSaldoAnterior);
			this.tblDocRelacionado.Body.SetCellContent(0, 8, this.tbxPagosDoctoImportePagado);
			this.tblDocRelacionado.Body.SetCellContent(0, 9, this.tbxPagosDoctoSaldoInsoluto);
			this.tblDocRelacionado.Body.SetCellContent(0, 2, this.tbxPagosDoctoTipoCambio);
			this.tblDocRelacionado.Body.SetCellContent(0, 1, this.tbxPagosDoctoMoneda);
			tableGroup7.Name = "group12";
			tableGroup7.ReportItem = this.lblPagosUuidHeader;
			tableGroup8.Name = "group27";
			tableGroup8.ReportItem = this.lblPagosMonedaHeader;
			tableGroup9.Name = "group25";
			tableGroup9.ReportItem = this.lblPagosTipoCambioHeader;
			tableGroup10.Name = "group13";
			tableGroup10.ReportItem = this.lblPagosMetodoPagoHeader;
			tableGroup11.Name = "group16";
			tableGroup11.ReportItem = this.lblPagosNoParcHeader;
			tableGroup12.Name = "group26";
			tableGroup12.ReportItem = this.lblPagosSerieHeader;
			tableGroup13.Name = "group28";
			tableGroup13.ReportItem = this.lblPagosFolioHeader;
			tableGroup14.Name = "group30";
			tableGroup14.ReportItem = this.lblPagosSaldoAnteriorHeader;
			tableGroup15.Name = "group32";
			tableGroup15.ReportItem = this.lblPagosImportePagadoHeader;
			tableGroup16.Name = "group34";
			tableGroup16.ReportItem = this.lblPagosSaldoInsolutoHeader;
			tableGroup4.ChildGroups.Add(tableGroup7);
			tableGroup4.ChildGroups.Add(tableGroup8);
			tableGroup4.ChildGroups.Add(tableGroup9);
			tableGroup4.ChildGroups.Add(tableGroup10);
			tableGroup4.ChildGroups.Add(tableGroup11);
			tableGroup4.ChildGroups.Add(tableGroup12);
			tableGroup4.ChildGroups.Add(tableGroup13);
			tableGroup4.ChildGroups.Add(tableGroup14);
			tableGroup4.ChildGroups.Add(tableGroup15);
			tableGroup4.ChildGroups.Add(tableGroup16);
			tableGroup4.Name = "group";
			tableGroup4.ReportItem = this.lblDoctosRelacionados;
			this.tblDocRelacionado.ColumnGroups.Add(tableGroup4);
			this.tblDocRelacionado.ColumnHeadersPrintOnEveryPage = false;
			this.tblDocRelacionado.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.tbxPagosDoctoUuid,
            this.tbxPagosDoctoMoneda,
            this.tbxPagosDoctoTipoCambio,
            this.tbxPagosDoctoMetodoPago,
            this.tbxPagosDoctoNoParcialidad,
            this.tbxPagosDoctoSerie,
            this.tbxPagosDoctoFolio,
            this.tbxPagosDoctoSaldoAnterior,
            this.tbxPagosDoctoImportePagado,
            this.tbxPagosDoctoSaldoInsoluto,
            this.lblDoctosRelacionados,
            this.lblPagosUuidHeader,
            this.lblPagosMonedaHeader,
            this.lblPagosTipoCambioHeader,
            this.lblPagosMetodoPagoHeader,
            this.lblPagosNoParcHeader,
            this.lblPagosSerieHeader,
            this.lblPagosFolioHeader,
            this.lblPagosSaldoAnteriorHeader,
            this.lblPagosImportePagadoHeader,
            this.lblPagosSaldoInsolutoHeader});
			this.tblDocRelacionado.KeepTogether = false;
			this.tblDocRelacionado.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.10000000149011612D), Telerik.Reporting.Drawing.Unit.Cm(3.75D));
			this.tblDocRelacionado.Name = "tblDocRelacionado";
			tableGroup17.Name = "group6";
			tableGroup6.ChildGroups.Add(tableGroup17);
			tableGroup6.Groupings.Add(new Telerik.Reporting.Grouping(null));
			tableGroup6.Name = "detailTableGroup1";
			this.tblDocRelacionado.RowGroups.Add(tableGroup6);
			this.tblDocRelacionado.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(20.200000762939453D), Telerik.Reporting.Drawing.Unit.Cm(1.2999999523162842D));
			this.tblDocRelacionado.Style.BorderColor.Default = System.Drawing.Color.Silver;
			this.tblDocRelacionado.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
			this.tblDocRelacionado.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Pixel(1D);
			this.tblDocRelacionado.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(10D);
			formattingRule14.Filters.Add(new Telerik.Reporting.Filter("=RowNumber(\"tblDocRelacionado\")%2", Telerik.Reporting.FilterOperator.Equal, "=0"));
			formattingRule14.Style.BackgroundColor = System.Drawing.Color.LightGray;
			this.tbxPagosDoctoUuid.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule14});
			this.tbxPagosDoctoUuid.Name = "tbxPagosDoctoUuid";
			this.tbxPagosDoctoUuid.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.999999761581421D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
			this.tbxPagosDoctoUuid.Style.BorderColor.Bottom = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
			this.tbxPagosDoctoUuid.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
			this.tbxPagosDoctoUuid.Style.BorderWidth.Bottom = Telerik.Reporting.Drawing.Unit.Pixel(0.20000000298023224D);
			this.tbxPagosDoctoUuid.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
			this.tbxPagosDoctoUuid.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.tbxPagosDoctoUuid.StyleName = "";
			this.tbxPagosDoctoUuid.Value = "= Fields.IdDocumento";
			formattingRule15.Filters.Add(new Telerik.Reporting.Filter("=RowNumber(\"tblDocRelacionado\")%2", Telerik.Reporting.FilterOperator.Equal, "=0"));
			formattingRule15.Style.BackgroundColor = System.Drawing.Color.LightGray;
			this.tbxPagosDoctoMetodoPago.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule15});
			this.tbxPagosDoctoMetodoPago.Name = "tbxPagosDoctoMetodoPago";
			this.tbxPagosDoctoMetodoPago.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.75D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
			this.tbxPagosDoctoMetodoPago.Style.BorderColor.Bottom = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
			this.tbxPagosDoctoMetodoPago.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
			this.tbxPagosDoctoMetodoPago.Style.BorderWidth.Bottom = Telerik.Reporting.Drawing.Unit.Pixel(0.20000000298023224D);
			this.tbxPagosDoctoMetodoPago.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
			this.tbxPagosDoctoMetodoPago.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.tbxPagosDoctoMetodoPago.StyleName = "";
			this.tbxPagosDoctoMetodoPago.Value = "= DorsaRia.XInvoice.ReporteSAT.GetMetodoPago(Fields.MetodoDePagoDR)";
			formattingRule16.Filters.Add(new Telerik.Reporting.Filter("=RowNumber(\"tblDocRelacionado\")%2", Telerik.Reporting.FilterOperator.Equal, "=0"));
			formattingRule16.Style.BackgroundColor = System.Drawing.Color.LightGray;
			this.tbxPagosDoctoNoParcialidad.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule16});
			this.tbxPagosDoctoNoParcialidad.Name = "tbxPagosDoctoNoParcialidad";
			this.tbxPagosDoctoNoParcialidad.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.25D), Telerik.Reporting.Drawing.Unit.Cm(0.4999999701976776D));
			this.tbxPagosDoctoNoParcialidad.Style.BorderColor.Bottom = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
			this.tbxPagosDoctoNoParcialidad.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
			this.tbxPagosDoctoNoParcialidad.Style.BorderWidth.Bottom = Telerik.Reporting.Drawing.Unit.Pixel(0.20000000298023224D);
			this.tbxPagosDoctoNoParcialidad.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
			this.tbxPagosDoctoNoParcialidad.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.tbxPagosDoctoNoParcialidad.StyleName = "";
			this.tbxPagosDoctoNoParcialidad.Value = "= Iif(Fields.NumParcialidad > 0, Fields.NumParcialidad, \"\")";
			this.tbxPagosDoctoSerie.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule14});
			this.tbxPagosDoctoSerie.Name = "tbxPagosDoctoSerie";
			this.tbxPagosDoctoSerie.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.9999999403953552D), Telerik.Reporting.Drawing.Unit.Cm(0.4999999701976776D));
			this.tbxPagosDoctoSerie.Style.BorderColor.Bottom = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
			this.tbxPagosDoctoSerie.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
			this.tbxPagosDoctoSerie.Style.BorderWidth.Bottom = Telerik.Reporting.Drawing.Unit.Pixel(0.20000000298023224D);
			this.tbxPagosDoctoSerie.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
			this.tbxPagosDoctoSerie.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.tbxPagosDoctoSerie.StyleName = "";
			this.tbxPagosDoctoSerie.Value = "= Fields.Serie";
			this.tbxPagosDoctoFolio.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule14});
			this.tbxPagosDoctoFolio.Name = "tbxPagosDoctoFolio";
			this.tbxPagosDoctoFolio.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1D), Telerik.Reporting.Drawing.Unit.Cm(0.4999999701976776D));
			this.tbxPagosDoctoFolio.Style.BorderColor.Bottom = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
			this.tbxPagosDoctoFolio.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
			this.tbxPagosDoctoFolio.Style.BorderWidth.Bottom = Telerik.Reporting.Drawing.Unit.Pixel(0.20000000298023224D);
			this.tbxPagosDoctoFolio.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
			this.tbxPagosDoctoFolio.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.tbxPagosDoctoFolio.StyleName = "";
			this.tbxPagosDoctoFolio.Value = "= Fields.Folio";
			this.tbxPagosDoctoSaldoAnterior.CanGrow = false;
			this.tbxPagosDoctoSaldoAnterior.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule14});
			this.tbxPagosDoctoSaldoAnterior.Format = "{0:C2}";
			this.tbxPagosDoctoSaldoAnterior.Name = "tbxPagosDoctoSaldoAnterior";
			this.tbxPagosDoctoSaldoAnterior.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5500001907348633D), Telerik.Reporting.Drawing.Unit.Cm(0.4999999701976776D));
			this.tbxPagosDoctoSaldoAnterior.Style.BorderColor.Bottom = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
			this.tbxPagosDoctoSaldoAnterior.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
			this.tbxPagosDoctoSaldoAnterior.Style.BorderWidth.Bottom = Telerik.Reporting.Drawing.Unit.Pixel(0.20000000298023224D);
			this.tbxPagosDoctoSaldoAnterior.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
			this.tbxPagosDoctoSaldoAnterior.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.tbxPagosDoctoSaldoAnterior.StyleName = "";
			this.tbxPagosDoctoSaldoAnterior.Value = "= Fields.ImpSaldoAnt";
			this.tbxPagosDoctoImportePagado.CanGrow = false;
			this.tbxPagosDoctoImportePagado.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule14});
			this.tbxPagosDoctoImportePagado.Format = "{0:C2}";
			this.tbxPagosDoctoImportePagado.Name = "tbxPagosDoctoImportePagado";
			this.tbxPagosDoctoImportePagado.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.4999999701976776D));
			this.tbxPagosDoctoImportePagado.Style.BorderColor.Bottom = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
			this.tbxPagosDoctoImportePagado.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
			this.tbxPagosDoctoImportePagado.Style.BorderWidth.Bottom = Telerik.Reporting.Drawing.Unit.Pixel(0.20000000298023224D);
			this.tbxPagosDoctoImportePagado.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
			this.tbxPagosDoctoImportePagado.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.tbxPagosDoctoImportePagado.StyleName = "";
			this.tbxPagosDoctoImportePagado.Value = "= Fields.ImpPagado";
			this.tbxPagosDoctoSaldoInsoluto.CanGrow = false;
			this.tbxPagosDoctoSaldoInsoluto.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule14});
			this.tbxPagosDoctoSaldoInsoluto.Format = "{0:C2}";
			this.tbxPagosDoctoSaldoInsoluto.Name = "tbxPagosDoctoSaldoInsoluto";
			this.tbxPagosDoctoSaldoInsoluto.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.549999952316284D), Telerik.Reporting.Drawing.Unit.Cm(0.4999999701976776D));
			this.tbxPagosDoctoSaldoInsoluto.Style.BorderColor.Bottom = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
			this.tbxPagosDoctoSaldoInsoluto.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
			this.tbxPagosDoctoSaldoInsoluto.Style.BorderWidth.Bottom = Telerik.Reporting.Drawing.Unit.Pixel(0.20000000298023224D);
			this.tbxPagosDoctoSaldoInsoluto.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
			this.tbxPagosDoctoSaldoInsoluto.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.tbxPagosDoctoSaldoInsoluto.StyleName = "";
			this.tbxPagosDoctoSaldoInsoluto.Value = "= Fields.ImpSaldoInsoluto";
			formattingRule17.Filters.Add(new Telerik.Reporting.Filter("=RowNumber(\"tblDocRelacionado\")%2", Telerik.Reporting.FilterOperator.Equal, "=0"));
			formattingRule17.Style.BackgroundColor = System.Drawing.Color.LightGray;
			this.tbxPagosDoctoTipoCambio.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule17});
			this.tbxPagosDoctoTipoCambio.Name = "tbxPagosDoctoTipoCambio";
			this.tbxPagosDoctoTipoCambio.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.5D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
			this.tbxPagosDoctoTipoCambio.Style.BorderColor.Bottom = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
			this.tbxPagosDoctoTipoCambio.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
			this.tbxPagosDoctoTipoCambio.Style.BorderWidth.Bottom = Telerik.Reporting.Drawing.Unit.Pixel(0.20000000298023224D);
			this.tbxPagosDoctoTipoCambio.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
			this.tbxPagosDoctoTipoCambio.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.tbxPagosDoctoTipoCambio.StyleName = "";
			this.tbxPagosDoctoTipoCambio.Value = "= Iif(Fields.TipoCambioDR > 0, Fields.TipoCambioDR, \"\")";
			formattingRule18.Filters.Add(new Telerik.Reporting.Filter("=RowNumber(\"tblDocRelacionado\")%2", Telerik.Reporting.FilterOperator.Equal, "=0"));
			formattingRule18.Style.BackgroundColor = System.Drawing.Color.LightGray;
			this.tbxPagosDoctoMoneda.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule18});
			this.tbxPagosDoctoMoneda.Name = "tbxPagosDoctoMoneda";
			this.tbxPagosDoctoMoneda.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(0.9999999403953552D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
			this.tbxPagosDoctoMoneda.Style.BorderColor.Bottom = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
			this.tbxPagosDoctoMoneda.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
			this.tbxPagosDoctoMoneda.Style.BorderWidth.Bottom = Telerik.Reporting.Drawing.Unit.Pixel(0.20000000298023224D);
			this.tbxPagosDoctoMoneda.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
			this.tbxPagosDoctoMoneda.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.tbxPagosDoctoMoneda.StyleName = "";
			this.tbxPagosDoctoMoneda.Value = "= Iif(Len(IsNull(Fields.MonedaDR, \"\")) > 0, Fields.MonedaDR, \"\")";
			// 
			// pnlPagoIzq
			// 
			this.pnlPagoIzq.CanShrink = true;
			this.pnlPagoIzq.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.lblFechaPago,
            this.tbxFechaPago,
            this.lblMonedaP,
            this.tbxMonedaP,
            this.lblMonto,
            this.tbxMonto,
            this.lblRfcEmisorCtaOrd,
            this.tbxRfcEmisorCtaOrd,
            this.lblCtaOrdenante,
            this.tbxCtaOrdenante,
            this.lblCtaBeneficiario,
            this.tbxCtaBeneficiario,
            this.lblCertPago,
            this.tbxCertPago});
			this.pnlPagoIzq.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.10000000149011612D), Telerik.Reporting.Drawing.Unit.Cm(0.10000000149011612D));
			this.pnlPagoIzq.Name = "pnlPagoIzq";
			this.pnlPagoIzq.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(9.859999656677246D), Telerik.Reporting.Drawing.Unit.Cm(3.5999999046325684D));
			//
			// lblFechaPago
			//
			this.lblFechaPago.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
			this.lblFechaPago.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.0186105587072234E-07D), Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666D));
			this.lblFechaPago.Name = "lblFechaPago";
			this.lblFechaPago.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046448D));
			this.lblFechaPago.Style.Font.Bold = true;
			this.lblFechaPago.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.lblFechaPago.Value = "FECHA DE PAGO:";
			//
			// tbxFechaPago
			//
			this.tbxFechaPago.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.599900484085083D), Telerik.Reporting.Drawing.Unit.Cm(0D));
			this.tbxFechaPago.Name = "tbxFechaPago";
			this.tbxFechaPago.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.260000228881836D), Telerik.Reporting.Drawing.Unit.Cm(0.40000060200691223D));
			this.tbxFechaPago.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(10D);
			this.tbxFechaPago.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.tbxFechaPago.Value = "= Format(\"{0:dd/MM/yyyy HH:mm:ss}\", Fields.FechaPago)";
			//
			// lblMonedaP
			//
			this.lblMonedaP.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
			this.lblMonedaP.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.037221117414447E-07D), Telerik.Reporting.Drawing.Unit.Cm(0.4496915340423584D));
			this.lblMonedaP.Name = "lblMonedaP";
			this.lblMonedaP.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046448D));
			this.lblMonedaP.Style.Font.Bold = true;
			this.lblMonedaP.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.lblMonedaP.Value = "MONEDA:";
			//
			// tbxMonedaP
			//
			this.tbxMonedaP.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.599900484085083D), Telerik.Reporting.Drawing.Unit.Cm(0.44999998807907104D));
			this.tbxMonedaP.Name = "tbxMonedaP";
			this.tbxMonedaP.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.260000228881836D), Telerik.Reporting.Drawing.Unit.Cm(0.40000060200691223D));
			this.tbxMonedaP.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(10D);
			this.tbxMonedaP.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.tbxMonedaP.Value = "= Fields.MonedaP";
			//
			// lblMonto
			//
			this.lblMonto.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
			this.lblMonto.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.037221117414447E-07D), Telerik.Reporting.Drawing.Unit.Cm(0.8999999761581421D));
			this.lblMonto.Name = "lblMonto";
			this.lblMonto.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046448D));
			this.lblMonto.Style.Font.Bold = true;
			this.lblMonto.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.lblMonto.Value = "MONTO:";
			//
			// tbxMonto
			//
			this.tbxMonto.Format = "{0:C2}";
			this.tbxMonto.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.599900484085083D), Telerik.Reporting.Drawing.Unit.Cm(0.8999999761581421D));
			this.tbxMonto.Name = "tbxMonto";
			this.tbxMonto.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.260000228881836D), Telerik.Reporting.Drawing.Unit.Cm(0.40000060200691223D));
			this.tbxMonto.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(10D);
			this.tbxMonto.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.tbxMonto.Value = "= Fields.Monto";
			//
			// lblRfcEmisorCtaOrd
			//
			this.lblRfcEmisorCtaOrd.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
			this.lblRfcEmisorCtaOrd.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.RfcEmisorCtaOrd, \"\")) > 0"));
			this.lblRfcEmisorCtaOrd.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.037221117414447E-07D), Telerik.Reporting.Drawing.Unit.Cm(1.3499999046325684D));
			this.lblRfcEmisorCtaOrd.Name = "lblRfcEmisorCtaOrd";
			this.lblRfcEmisorCtaOrd.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046448D));
			this.lblRfcEmisorCtaOrd.Style.Font.Bold = true;
			this.lblRfcEmisorCtaOrd.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.lblRfcEmisorCtaOrd.Value = "RFC CUENTA ORIGEN:";
			//
			// tbxRfcEmisorCtaOrd
			//
			this.tbxRfcEmisorCtaOrd.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.RfcEmisorCtaOrd, \"\")) > 0"));
			this.tbxRfcEmisorCtaOrd.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.599900484085083D), Telerik.Reporting.Drawing.Unit.Cm(1.3499999046325684D));
			this.tbxRfcEmisorCtaOrd.Name = "tbxRfcEmisorCtaOrd";
			this.tbxRfcEmisorCtaOrd.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.260000228881836D), Telerik.Reporting.Drawing.Unit.Cm(0.40000060200691223D));
			this.tbxRfcEmisorCtaOrd.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(10D);
			this.tbxRfcEmisorCtaOrd.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.tbxRfcEmisorCtaOrd.Value = "= Fields.RfcEmisorCtaOrd";
			//
			// lblCtaOrdenante
			//
			this.lblCtaOrdenante.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
			this.lblCtaOrdenante.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.CtaOrdenante, \"\")) > 0"));
			this.lblCtaOrdenante.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.037221117414447E-07D), Telerik.Reporting.Drawing.Unit.Cm(1.7999999523162842D));
			this.lblCtaOrdenante.Name = "lblCtaOrdenante";
			this.lblCtaOrdenante.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046448D));
			this.lblCtaOrdenante.Style.Font.Bold = true;
			this.lblCtaOrdenante.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.lblCtaOrdenante.Value = "CUENTA ORDENANTE:";
			//
			// tbxCtaOrdenante
			//
			this.tbxCtaOrdenante.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.CtaOrdenante, \"\")) > 0"));
			this.tbxCtaOrdenante.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.599900484085083D), Telerik.Reporting.Drawing.Unit.Cm(1.7999999523162842D));
			this.tbxCtaOrdenante.Name = "tbxCtaOrdenante";
			this.tbxCtaOrdenante.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.260000228881836D), Telerik.Reporting.Drawing.Unit.Cm(0.40000060200691223D));
			this.tbxCtaOrdenante.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(10D);
			this.tbxCtaOrdenante.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.tbxCtaOrdenante.Value = "= Fields.CtaOrdenante";
			//
			// lblCtaBeneficiario
			//
			this.lblCtaBeneficiario.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
			this.lblCtaBeneficiario.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.CtaBeneficiario, \"\")) > 0"));
			this.lblCtaBeneficiario.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.037221117414447E-07D), Telerik.Reporting.Drawing.Unit.Cm(2.249999761581421D));
			this.lblCtaBeneficiario.Name = "lblCtaBeneficiario";
			this.lblCtaBeneficiario.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046448D));
			this.lblCtaBeneficiario.Style.Font.Bold = true;
			this.lblCtaBeneficiario.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.lblCtaBeneficiario.Value = "CUENTA BENEFICIARIO:";
			//
			// tbxCtaBeneficiario
			//
			this.tbxCtaBeneficiario.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.CtaBeneficiario, \"\")) > 0"));
			this.tbxCtaBeneficiario.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.599900484085083D), Telerik.Reporting.Drawing.Unit.Cm(2.249999761581421D));
			this.tbxCtaBeneficiario.Name = "tbxCtaBeneficiario";
			this.tbxCtaBeneficiario.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.260000228881836D), Telerik.Reporting.Drawing.Unit.Cm(0.40000060200691223D));
			this.tbxCtaBeneficiario.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(10D);
			this.tbxCtaBeneficiario.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.tbxCtaBeneficiario.Value = "= Fields.CtaBeneficiario";
			//
			// lblCertPago
			//
			this.lblCertPago.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
			this.lblCertPago.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.CertPago, \"\")) > 0"));
			this.lblCertPago.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.965782136423513E-05D), Telerik.Reporting.Drawing.Unit.Cm(2.700000047683716D));
			this.lblCertPago.Name = "lblCertPago";
			this.lblCertPago.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046448D));
			this.lblCertPago.Style.Font.Bold = true;
			this.lblCertPago.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.lblCertPago.Value = "CERTIFICADO PAGO:";
			//
			// tbxCertPago
			//
			this.tbxCertPago.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.CertPago, \"\")) > 0"));
			this.tbxCertPago.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.599949836730957D), Telerik.Reporting.Drawing.Unit.Cm(2.700000047683716D));
			this.tbxCertPago.Name = "tbxCertPago";
			this.tbxCertPago.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.260000228881836D), Telerik.Reporting.Drawing.Unit.Cm(0.8500000238418579D));
			this.tbxCertPago.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(10D);
			this.tbxCertPago.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
			this.tbxCertPago.Value = "= Fields.CertPago";
			// 
			// pnlPagoDer
			// 
			this.pnlPagoDer.CanShrink = true;
			this.pnlPagoDer.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.lblFormaDePagoP,
            this.tbxFormaDePagoP,
            this.lblTipoCambioP,
            this.tbxTipoCambioP,
            this.lblNumOperacion,
            this.tbxNumOperacion,
            this.lblNomBancoOrdExt,
            this.tbxNomBancoOrdExt,
            this.lblRfcEmisorCtaBen,
            this.tbxRfcEmisorCtaBen,
            this.lblTipoCadPago,
            this.tbxTipoCadPago,
            this.lblCadPago,
            this.tbxCadPago,
            this.lblSelloPago,
            this.tbxSelloPago});
			this.pnlPagoDer.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(10.4399995803833D), Telerik.Reporting.Drawing.Unit.Cm(0.10000000149011612D));
			this.pnlPagoDer.Name = "pnlPagoDer";
			this.pnlPagoDer.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(9.859999656677246D), Telerik.Reporting.Drawing.Unit.Cm(3.5999999046325684D));
			//
			// lblFormaDePagoP
			//
			this.lblFormaDePagoP.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
			this.lblFormaDePagoP.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666D), Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666D));
			this.lblFormaDePagoP.Name = "lblFormaDePagoP";
			this.lblFormaDePagoP.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046448D));
			this.lblFormaDePagoP.Style.Font.Bold = true;
			this.lblFormaDePagoP.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.lblFormaDePagoP.Value = "FORMA DE PAGO:";
			//
			// tbxFormaDePagoP
			//
			this.tbxFormaDePagoP.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.600099802017212D), Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666D));
			this.tbxFormaDePagoP.Name = "tbxFormaDePagoP";
			this.tbxFormaDePagoP.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.260000228881836D), Telerik.Reporting.Drawing.Unit.Cm(0.40000060200691223D));
			this.tbxFormaDePagoP.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(10D);
			this.tbxFormaDePagoP.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.tbxFormaDePagoP.Value = "= DorsaRia.XInvoice.ReporteSAT.GetFormaPago(Fields.FormaDePagoP)";
			//
			// lblTipoCambioP
			//
			this.lblTipoCambioP.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
			this.lblTipoCambioP.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Fields.TipoCambioP > 0"));
			this.lblTipoCambioP.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666D), Telerik.Reporting.Drawing.Unit.Cm(0.45020022988319397D));
			this.lblTipoCambioP.Name = "lblTipoCambioP";
			this.lblTipoCambioP.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046448D));
			this.lblTipoCambioP.Style.Font.Bold = true;
			this.lblTipoCambioP.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.lblTipoCambioP.Value = "TIPO DE CAMBIO:";
			//
			// tbxTipoCambioP
			//
			this.tbxTipoCambioP.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Fields.TipoCambioP > 0"));
			this.tbxTipoCambioP.Format = "{0:F4}";
			this.tbxTipoCambioP.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.600099802017212D), Telerik.Reporting.Drawing.Unit.Cm(0.4501000940799713D));
			this.tbxTipoCambioP.Name = "tbxTipoCambioP";
			this.tbxTipoCambioP.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.260000228881836D), Telerik.Reporting.Drawing.Unit.Cm(0.39979955554008484D));
			this.tbxTipoCambioP.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(10D);
			this.tbxTipoCambioP.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.tbxTipoCambioP.Value = "= Fields.TipoCambioP";
			//
			// lblNumOperacion
			//
			this.lblNumOperacion.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
			this.lblNumOperacion.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.NumOperacion, \"\")) > 0"));
			this.lblNumOperacion.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666D), Telerik.Reporting.Drawing.Unit.Cm(0.90010005235672D));
			this.lblNumOperacion.Name = "lblNumOperacion";
			this.lblNumOperacion.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046448D));
			this.lblNumOperacion.Style.Font.Bold = true;
			this.lblNumOperacion.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.lblNumOperacion.Value = "NÚMERO DE OPERACIÓN:";
			//
			// tbxNumOperacion
			//
			this.tbxNumOperacion.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.NumOperacion, \"\")) > 0"));
			this.tbxNumOperacion.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.600099802017212D), Telerik.Reporting.Drawing.Unit.Cm(0.90010005235672D));
			this.tbxNumOperacion.Name = "tbxNumOperacion";
			this.tbxNumOperacion.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.260000228881836D), Telerik.Reporting.Drawing.Unit.Cm(0.40000060200691223D));
			this.tbxNumOperacion.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(10D);
			this.tbxNumOperacion.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.tbxNumOperacion.Value = "= Fields.NumOperacion";
			//
			// lblNomBancoOrdExt
			//
			this.lblNomBancoOrdExt.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
			this.lblNomBancoOrdExt.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.NomBancoOrdExt, \"\")) > 0"));
			this.lblNomBancoOrdExt.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666D), Telerik.Reporting.Drawing.Unit.Cm(1.350100040435791D));
			this.lblNomBancoOrdExt.Name = "lblNomBancoOrdExt";
			this.lblNomBancoOrdExt.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046448D));
			this.lblNomBancoOrdExt.Style.Font.Bold = true;
			this.lblNomBancoOrdExt.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.lblNomBancoOrdExt.Value = "NOMBRE DEL BANCO:";
			//
			// tbxNomBancoOrdExt
			//
			this.tbxNomBancoOrdExt.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.NomBancoOrdExt, \"\")) > 0"));
			this.tbxNomBancoOrdExt.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.600099802017212D), Telerik.Reporting.Drawing.Unit.Cm(1.350100040435791D));
			this.tbxNomBancoOrdExt.Name = "tbxNomBancoOrdExt";
			this.tbxNomBancoOrdExt.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.260000228881836D), Telerik.Reporting.Drawing.Unit.Cm(0.39979955554008484D));
			this.tbxNomBancoOrdExt.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(10D);
			this.tbxNomBancoOrdExt.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.tbxNomBancoOrdExt.Value = "= Fields.NomBancoOrdExt";
			//
			// lblRfcEmisorCtaBen
			//
			this.lblRfcEmisorCtaBen.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
			this.lblRfcEmisorCtaBen.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.RfcEmisorCtaBen, \"\")) > 0"));
			this.lblRfcEmisorCtaBen.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666D), Telerik.Reporting.Drawing.Unit.Cm(1.8000999689102173D));
			this.lblRfcEmisorCtaBen.Name = "lblRfcEmisorCtaBen";
			this.lblRfcEmisorCtaBen.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046448D));
			this.lblRfcEmisorCtaBen.Style.Font.Bold = true;
			this.lblRfcEmisorCtaBen.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.lblRfcEmisorCtaBen.Value = "RFC CUENTA DESTINO:";
			//
			// tbxRfcEmisorCtaBen
			//
			this.tbxRfcEmisorCtaBen.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.RfcEmisorCtaBen, \"\")) > 0"));
			this.tbxRfcEmisorCtaBen.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.600099802017212D), Telerik.Reporting.Drawing.Unit.Cm(1.8000999689102173D));
			this.tbxRfcEmisorCtaBen.Name = "tbxRfcEmisorCtaBen";
			this.tbxRfcEmisorCtaBen.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.260000228881836D), Telerik.Reporting.Drawing.Unit.Cm(0.40000060200691223D));
			this.tbxRfcEmisorCtaBen.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(10D);
			this.tbxRfcEmisorCtaBen.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.tbxRfcEmisorCtaBen.Value = "= Fields.RfcEmisorCtaBen";
			//
			// lblTipoCadPago
			//
			this.lblTipoCadPago.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
			this.lblTipoCadPago.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.TipoCadPago, \"\")) > 0"));
			this.lblTipoCadPago.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666D), Telerik.Reporting.Drawing.Unit.Cm(2.2500998973846436D));
			this.lblTipoCadPago.Name = "lblTipoCadPago";
			this.lblTipoCadPago.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046448D));
			this.lblTipoCadPago.Style.Font.Bold = true;
			this.lblTipoCadPago.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.lblTipoCadPago.Value = "TIPO CADENA DE PAGO:";
			//
			// tbxTipoCadPago
			//
			this.tbxTipoCadPago.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.TipoCadPago, \"\")) > 0"));
			this.tbxTipoCadPago.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.600099802017212D), Telerik.Reporting.Drawing.Unit.Cm(2.2500998973846436D));
			this.tbxTipoCadPago.Name = "tbxTipoCadPago";
			this.tbxTipoCadPago.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.260000228881836D), Telerik.Reporting.Drawing.Unit.Cm(0.39979955554008484D));
			this.tbxTipoCadPago.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(10D);
			this.tbxTipoCadPago.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.tbxTipoCadPago.Value = "= Fields.TipoCadPago";
			//
			// lblCadPago
			//
			this.lblCadPago.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
			this.lblCadPago.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.CadPago, \"\")) > 0"));
			this.lblCadPago.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(-4.037221117414447E-07D), Telerik.Reporting.Drawing.Unit.Cm(2.700000047683716D));
			this.lblCadPago.Name = "lblCadPago";
			this.lblCadPago.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046448D));
			this.lblCadPago.Style.Font.Bold = true;
			this.lblCadPago.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.lblCadPago.Value = "CADENA DE PAGO:";
			//
			// tbxCadPago
			//
			this.tbxCadPago.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.CadPago, \"\")) > 0"));
			this.tbxCadPago.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.59999942779541D), Telerik.Reporting.Drawing.Unit.Cm(2.700000047683716D));
			this.tbxCadPago.Name = "tbxCadPago";
			this.tbxCadPago.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.260000228881836D), Telerik.Reporting.Drawing.Unit.Cm(0.39979955554008484D));
			this.tbxCadPago.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(10D);
			this.tbxCadPago.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
			this.tbxCadPago.Value = "= Fields.CadPago";
			//
			// lblSelloPago
			//
			this.lblSelloPago.Anchoring = Telerik.Reporting.AnchoringStyles.Left;
			this.lblSelloPago.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.SelloPago, \"\")) > 0"));
			this.lblSelloPago.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(-4.037221117414447E-07D), Telerik.Reporting.Drawing.Unit.Cm(3.1500000953674316D));
			this.lblSelloPago.Name = "lblSelloPago";
			this.lblSelloPago.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046448D));
			this.lblSelloPago.Style.Font.Bold = true;
			this.lblSelloPago.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.lblSelloPago.Value = "SELLO DIGITAL PAGO:";
			//
			// tbxSelloPago
			//
			this.tbxSelloPago.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Len(IsNull(Fields.SelloPago, \"\")) > 0"));
			this.tbxSelloPago.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.59999942779541D), Telerik.Reporting.Drawing.Unit.Cm(3.1500000953674316D));
			this.tbxSelloPago.Name = "tbxSelloPago";
			this.tbxSelloPago.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.260000228881836D), Telerik.Reporting.Drawing.Unit.Cm(0.39979955554008484D));
			this.tbxSelloPago.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(10D);
			this.tbxSelloPago.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
			this.tbxSelloPago.Value = "= Fields.SelloPago";
			// 
			// pnlDesglose
			// 
			this.pnlDesglose.Anchoring = Telerik.Reporting.AnchoringStyles.Left | Telerik.Reporting.AnchoringStyles.Right;
			this.pnlDesglose.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Fields.Total > 0"));
			this.pnlDesglose.CanShrink = true;
			this.pnlDesglose.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pnlAnotaciones,
            this.pnlSubtotales});
			this.pnlDesglose.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.30000001192092896D), Telerik.Reporting.Drawing.Unit.Cm(22.110000610351562D));
			this.pnlDesglose.Name = "pnlDesglose";
			this.pnlDesglose.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(20.39552116394043D), Telerik.Reporting.Drawing.Unit.Cm(6.400000095367432D));
			//
			// pnlAnotaciones
			//
			this.pnlAnotaciones.CanShrink = true;
			this.pnlAnotaciones.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.tblSimbologia,
            this.pnlObservaciones,
            this.tbxTotalLetras});
			this.pnlAnotaciones.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.25D));
			this.pnlAnotaciones.Name = "pnlAnotaciones";
			this.pnlAnotaciones.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(13.300000190734863D), Telerik.Reporting.Drawing.Unit.Cm(3.5D));
			//
			// tblSimbologia
			//
			this.tblSimbologia.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Parameters.SimbologiaCount.Value > 0, True, False)"));
			this.tblSimbologia.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2.5D)));
			this.tblSimbologia.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(9.000000953674316D)));
			this.tblSimbologia.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.5556248426437378D)));
			this.tblSimbologia.Body.SetCellContent(0, 0, this.tbxSimbologiaClave);
			this.tblSimbologia.Body.SetCellContent(0, 1, this.tbxSimbologiaDesc);
			tableGroup19.Name = "group12";
			tableGroup19.ReportItem = this.lblClaveHeader;
			tableGroup20.Name = "group13";
			tableGroup20.ReportItem = this.lblDescripcionHeader;
			tableGroup18.ChildGroups.Add(tableGroup19);
			tableGroup18.ChildGroups.Add(tableGroup20);
			tableGroup18.Name = "group";
			tableGroup18.ReportItem = this.lblSimbologia;
			this.tblSimbologia.ColumnGroups.Add(tableGroup18);
			this.tblSimbologia.ColumnHeadersPrintOnEveryPage = true;
			this.tblSimbologia.DataSource = this.DSSimbologia;
			this.tblSimbologia.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.tbxSimbologiaClave,
            this.tbxSimbologiaDesc,
            this.lblSimbologia,
            this.lblClaveHeader,
            this.lblDescripcionHeader});
			this.tblSimbologia.KeepTogether = true;
			this.tblSimbologia.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(9.971936378860846E-05D), Telerik.Reporting.Drawing.Unit.Cm(2.139611005783081D));
			this.tblSimbologia.Name = "tblSimbologia";
			tableGroup22.Name = "group6";
			tableGroup21.ChildGroups.Add(tableGroup22);
			tableGroup21.Groupings.Add(new Telerik.Reporting.Grouping(null));
			tableGroup21.Name = "detailTableGroup1";
			this.tblSimbologia.RowGroups.Add(tableGroup21);
			this.tblSimbologia.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(11.500000953674316D), Telerik.Reporting.Drawing.Unit.Cm(1.355624794960022D));
			this.tblSimbologia.Style.BorderColor.Default = System.Drawing.Color.Silver;
			this.tblSimbologia.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
			this.tblSimbologia.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Pixel(1D);
			this.tblSimbologia.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(10D);
			//
			// tbxSimbologiaClave
			//
			this.tbxSimbologiaClave.CanGrow = false;
			formattingRule19.Filters.Add(new Telerik.Reporting.Filter("=RowNumber(\"tblSimbologia\")%2", Telerik.Reporting.FilterOperator.Equal, "=0"));
			formattingRule19.Style.BackgroundColor = System.Drawing.Color.LightGray;
			this.tbxSimbologiaClave.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule19});
			this.tbxSimbologiaClave.Name = "tbxSimbologiaClave";
			this.tbxSimbologiaClave.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5D), Telerik.Reporting.Drawing.Unit.Cm(0.555624783039093D));
			this.tbxSimbologiaClave.Style.BorderColor.Bottom = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
			this.tbxSimbologiaClave.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
			this.tbxSimbologiaClave.Style.BorderWidth.Bottom = Telerik.Reporting.Drawing.Unit.Pixel(0.20000000298023224D);
			this.tbxSimbologiaClave.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(11D);
			this.tbxSimbologiaClave.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
			this.tbxSimbologiaClave.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.tbxSimbologiaClave.StyleName = "";
			this.tbxSimbologiaClave.Value = "= Fields.Key";
			//
			// tbxSimbologiaDesc
			//
			this.tbxSimbologiaDesc.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule19});
			this.tbxSimbologiaDesc.Name = "tbxSimbologiaDesc";
			this.tbxSimbologiaDesc.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(9D), Telerik.Reporting.Drawing.Unit.Cm(0.5556248426437378D));
			this.tbxSimbologiaDesc.Style.BorderColor.Bottom = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
			this.tbxSimbologiaDesc.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
			this.tbxSimbologiaDesc.Style.BorderWidth.Bottom = Telerik.Reporting.Drawing.Unit.Pixel(0.20000000298023224D);
			this.tbxSimbologiaDesc.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Pixel(11D);
			this.tbxSimbologiaDesc.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
			this.tbxSimbologiaDesc.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.tbxSimbologiaDesc.StyleName = "";
			this.tbxSimbologiaDesc.Value = "= Fields.Value";
			//
			// pnlObservaciones
			//
			this.pnlObservaciones.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Parameters.Observaciones.Value Is Not Null And Len(Parameters.Observaciones.Value)>0, True, False)"));
			this.pnlObservaciones.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.tbxObservaciones,
            this.lblObservaciones});
			this.pnlObservaciones.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(9.971936378860846E-05D), Telerik.Reporting.Drawing.Unit.Cm(0D));
			this.pnlObservaciones.Name = "pnlObservaciones";
			this.pnlObservaciones.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(13.299899101257324D), Telerik.Reporting.Drawing.Unit.Cm(1.0000001192092896D));
			//
			// tbxObservaciones
			//
			this.tbxObservaciones.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.7215144634246826D), Telerik.Reporting.Drawing.Unit.Cm(0D));
			this.tbxObservaciones.Name = "tbxObservaciones";
			this.tbxObservaciones.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10.578385353088379D), Telerik.Reporting.Drawing.Unit.Cm(0.799799382686615D));
			this.tbxObservaciones.Value = "= Parameters.Observaciones.Value";
			//
			// lblObservaciones
			//
			this.lblObservaciones.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0D));
			this.lblObservaciones.Name = "lblObservaciones";
			this.lblObservaciones.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.7200000286102295D), Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046448D));
			this.lblObservaciones.Style.Font.Bold = true;
			this.lblObservaciones.Value = "OBSERVACIONES:";
			//
			// tbxTotalLetras
			//
			this.tbxTotalLetras.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(1.0002007484436035D));
			this.tbxTotalLetras.Name = "tbxTotalLetras";
			this.tbxTotalLetras.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(13.299899101257324D), Telerik.Reporting.Drawing.Unit.Cm(0.7997992038726807D));
			this.tbxTotalLetras.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
			this.tbxTotalLetras.Style.Font.Bold = true;
			this.tbxTotalLetras.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(10D);
			this.tbxTotalLetras.Value = "SON: {DorsaRia.XInvoice.ReporteSAT.MonedaATexto(Fields.Total, Fields.Moneda)}";
			//
			// pnlSubtotales
			//
			this.pnlSubtotales.Anchoring = Telerik.Reporting.AnchoringStyles.Right;
			this.pnlSubtotales.CanShrink = true;
			this.pnlSubtotales.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.lblSubtotal,
            this.tbxSubtotal,
            this.tbxDescuento,
            this.lblDescuento,
            this.tbxTraslados,
            this.lblTraslados,
            this.tbxRetenciones,
            this.lblRetenciones,
            this.lstAddendaNS,
            this.lstImpuestosTrasladados,
            this.lstImpuestosRetenidos,
            this.lblTotal,
            this.tbxTotal,
            this.lstImpuestosLocales,
            this.lblLocales,
            this.tbxLocales});
			this.pnlSubtotales.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(13.594770431518555D), Telerik.Reporting.Drawing.Unit.Cm(0.25000250339508057D));
			this.pnlSubtotales.Name = "pnlSubtotales";
			this.pnlSubtotales.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.800652503967285D), Telerik.Reporting.Drawing.Unit.Cm(6.150000095367432D));
			this.pnlSubtotales.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
			this.pnlSubtotales.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0.10000000149011612D);
			this.pnlSubtotales.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0.10000000149011612D);
			this.pnlSubtotales.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Cm(0.10000000149011612D);
			this.pnlSubtotales.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Cm(0.10000000149011612D);
			//
			// lblSubtotal
			//
			this.lblSubtotal.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.10041376203298569D), Telerik.Reporting.Drawing.Unit.Cm(0.10010048002004623D));
			this.lblSubtotal.Name = "lblSubtotal";
			this.lblSubtotal.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.990000009536743D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
			this.lblSubtotal.Style.Font.Bold = true;
			this.lblSubtotal.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.lblSubtotal.Value = "SUBTOTAL";
			//
			// tbxSubtotal
			//
			this.tbxSubtotal.Format = "{0:C2}";
			this.tbxSubtotal.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(4.099999904632568D), Telerik.Reporting.Drawing.Unit.Cm(0.10000000149011612D));
			this.tbxSubtotal.Name = "tbxSubtotal";
			this.tbxSubtotal.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.5999999046325684D), Telerik.Reporting.Drawing.Unit.Cm(0.5D));
			this.tbxSubtotal.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
			this.tbxSubtotal.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
			this.tbxSubtotal.Value = "= Fields.Subtotal";
			this.tbxDescuento.Bindings.Add(new Telerik.Reporting.Binding("Visible", "= Iif(Fields.Descuento > 0, True, False)"));
			this.tbxDescuento.Format = "{0:C2}";
		}
	}
}
