/*
 * Turns one cashier shift's figures into an HTML summary, and can render any such HTML into a PDF
 * file on disk. CorteResumen builds the page by string concatenation, taking some data from its
 * DataSet and DataRow parameters and the rest from members of this class, which must already hold
 * the shift's totals before it runs. The page is one outer two-column table: the first row holds
 * the cash box and the check statistics, and the second holds sales and taxes beside payment
 * methods. HTMLtoPDF is separate; it takes the returned string and a path, and writes the result
 * through iTextSharp's HTML parser.
 */
using System;
using System.Data;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.html.simpleparser;
namespace PelmeLia
{
	public partial class corte_correo	: InterFaceCorteSend
	{
        /// <summary>
        /// Returns the whole page as one string. Every DataSet is read through its first table, and
        /// dsTurnos and dsresumencorte through their first row only, so either having no rows
        /// throws before anything is returned. Amount columns go through ToString and
        /// Convert.ToDecimal under the current culture, so a DBNull value (which becomes an empty
        /// string) raises a FormatException. Currency cells use {0:c}, which also follows the
        /// current culture.
        /// </summary>
        private string CorteResumen(int decimales,string registrocontribuyente,DataRow[] dsEmpresa,DataSet dsTurnos,DataSet dsresumencorte,DataSet dspagos,DataRow[] drpagospropinas,DataSet dscxc, DataSet dsGruposformasdepago,DataSet dsimpuestos,DataSet dsRapido,DataSet dsSeriesFolios)
        {
            string resultado = "<html><head><title></title></head><body style='font-size: 10px;'>";
            resultado =resultado+ "<table>";
           
            // The company header block is skipped entirely when no company row was passed, and the
            // title lines still follow.
            if (dsEmpresa.Length > 0)
            {
                resultado += "<tr><td  colspan='2'>" + dsEmpresa[0]["nombre"].ToString() + "</td></tr>";
                resultado += "<tr><td  colspan='2'>" + dsEmpresa[0]["razonsocial"].ToString() + "</td></tr>";
                resultado += "<tr><td  colspan='2'>" + registrocontribuyente + ": " + dsEmpresa[0]["rfc"].ToString() + "</td></tr>";
                resultado += "<tr><td  colspan='2'>" + dsEmpresa[0]["direccion"].ToString() + "</td></tr>";
                resultado += "<tr><td  colspan='2'>" + dsEmpresa[0]["sucursal"].ToString() + "</td></tr>";
            }
            resultado += "<tr><td colspan='2'></td></tr>";
            resultado += "<tr><td colspan='2' align=\"center\">CORTE DE CAJA</td></tr>";
            // Date range of the shift: an open shift (cierre is DBNull) prints the opening date
            // plus " A " and the current time only. A closed shift prints " AL " and the closing
            // date, e.g. "DEL:01/03 AL 02/03".
            resultado += "<tr><td colspan='2' align=\"center\">DEL:" + System.Convert.ToDateTime(dsTurnos.Tables[0].Rows[0]["apertura"]).ToShortDateString() + (((dsTurnos.Tables[0].Rows[0]["cierre"] == DBNull.Value) ? " A " + System.DateTime.Now.ToShortTimeString() : " AL " + System.Convert.ToDateTime(dsTurnos.Tables[0].Rows[0]["cierre"]).ToShortDateString())) + "</td></tr>";
            resultado += "<tr><td colspan='2'></td></tr>";
            resultado += "<tr><td colspan='2'>CAJA - ESTACION:" + dsTurnos.Tables[0].Rows[0]["idestacion"].ToString() + "</td></tr>";
            resultado += "<tr><td colspan='2'>CAJERO:" + dsTurnos.Tables[0].Rows[0]["cajero"].ToString() + "</td></tr>";
            resultado += "<tr><td colspan='2'>" + txtidturno + "</td></tr>";
            resultado += "<tr><td colspan='2'></td></tr>";

            // Opens the left cell of the first outer row; the CAJA table goes here, and the
            // CUENTAS table goes in the right cell opened further down.
            resultado += "<tr><td width='50%' cellspacing='20px;' valign='top'>";
            resultado += "<table style='border-width: 1px;border: solid; border-color: #000000;'><tr style='border-width: 1px;border: solid; border-color: #FF0000;'><td colspan='2' align=\"center\">CAJA</td></tr>";
            // The rounding is written back into the member itself, so both final balances below
            // and any later reader of saldoini see the rounded value. This line is printed with no
            // currency format, unlike the other amounts.
            saldoini = System.Math.Round(saldoini, decimales);
            resultado = resultado + "<tr ><td width='70%'>+ FONDO INICIAL:</td><td align=\"right\">" + System.Convert.ToDecimal(saldoini) + "</td></tr>";

            resultado = resultado + "<tr ><td width='70%'>+ EFECTIVO:</td><td align=\"right\">" + string.Format("{0:c}", System.Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["efectivo"].ToString())) + "</td></tr>";
            resultado = resultado + "<tr ><td width='70%'>+ TARJETA:</td><td align=\"right\">" + string.Format("{0:c}", System.Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["tarjeta"].ToString())) + "</td></tr>";
            resultado = resultado + "<tr ><td width='70%'>+ VALES:</td><td align=\"right\">" + string.Format("{0:c}", System.Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["vales"].ToString())) + "</td></tr>";
            resultado = resultado + "<tr><td width='70%'>+ OTROS:</td><td align=\"right\">" + string.Format("{0:c}", System.Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["otros"].ToString())) + "</td></tr>";

            // Deposits, withdrawals and paid tips come from class members rather than from the
            // result set, so they must already be totalled for this shift.
            resultado = resultado + "<tr ><td width='70%'>+ DEPOSITOS EFECTIVO:</td><td align=\"right\">" + string.Format("{0:c}", System.Convert.ToDecimal(totalentradas.ToString())) + "</td></tr>";
            resultado = resultado + "<tr ><td width='70%'>- RETIROS EFECTIVO:</td><td align=\"right\">" + string.Format("{0:c}", System.Convert.ToDecimal(totalgastos.ToString())) + "</td></tr>";
            resultado = resultado + "<tr><td width='70%'>- PROPINAS PAGADAS:</td><td align=\"right\">" + string.Format("{0:c}", System.Convert.ToDecimal(totalpropinaspagadas)) + "</td></tr>";
            resultado += "<tr><td width='70%'></td><td align=\"right\">_________________</td></tr>";
            // Final balance adds every payment type: opening cash 500 + cash 1000 + card 300 +
            // vouchers 50 + other 0 + deposits 200 - withdrawals 100 - tips paid 80 = 1870.
            resultado = resultado + "<tr><td width='70%'>= SALDO FINAL:</td><td align=\"right\">" + string.Format("{0:c}", System.Convert.ToDecimal(saldoini + System.Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["efectivo"].ToString()) + System.Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["tarjeta"].ToString()) + System.Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["vales"].ToString()) + System.Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["otros"].ToString())+totalentradas-totalgastos-totalpropinaspagadas)) + "</td></tr>";
            // Cash on hand counts only the cash inflow. With the same numbers: 500 + 1000 + 200 -
            // 100 - 80 = 1520, so card, voucher and other payments are left out.
            resultado = resultado + "<tr ><td  width='70%'>  EFECTIVO FINAL:</td><td align=\"right\">" + string.Format("{0:c}", System.Convert.ToDecimal(saldoini + System.Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["efectivo"].ToString())+totalentradas-totalgastos-totalpropinaspagadas)) + "</td></tr></table>";
            // Closes the CAJA table and its cell, and opens the right-hand cell of the same outer
            // row.
            resultado += "</td><td width='50%' cellspacing='10px;' valign='top'>";
            resultado += "<table style='border-width: 1px;border: solid; border-color: #000000;'><tr style='border-width: 1px;border: solid; border-color: #FF0000;'><td colspan='2' align=\"center\">CUENTAS</td></tr>";
            resultado = resultado + "<tr><td width='70%'>CUENTAS NORMALES:</td><td align=\"right\">" + nchequesnormales.ToString() + "</td></tr>";
            resultado = resultado + "<tr><td width='70%'>CUENTAS CANCELADOS:</td><td align=\"right\">" + totalcancelados.ToString() + "</td></tr>";
            resultado = resultado + "<tr><td width='70%'>CUENTAS CON DESCUENTO:</td><td align=\"right\">" + nchequesdescuento.ToString() + "</td></tr>";
            resultado = resultado + "<tr><td width='70%'>CUENTAS CON CORTESIA:</td><td align=\"right\">" + nchequescortesia.ToString() + "</td></tr>";
            // Averages are rounded to two places with midpoint away from zero, so 152.345 prints
            // as 152.35 rather than the banker's 152.34.
            resultado = resultado + "<tr><td width='70%'>CUENTA PROMEDIO:</td><td align=\"right\">" + string.Format("{0:c}", System.Math.Round(nchequepromedio, 2, MidpointRounding.AwayFromZero)) + "</td></tr>";
            resultado = resultado + "<tr><td width='70%'>CONSUMO PROMEDIO:</td><td align=\"right\">" + string.Format("{0:c}", System.Math.Round(nconsumopromedio, 2, MidpointRounding.AwayFromZero)) + "</td></tr>";
            resultado = resultado + "<tr><td width='70%'>COMENSALES:</td><td align=\"right\">" + dsresumencorte.Tables[0].Rows[0]["nopersonas"].ToString() + "</td></tr>";
            resultado = resultado + "<tr><td width='70%'>PROPINAS:</td><td align=\"right\">" + string.Format("{0:c}", System.Math.Round(System.Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["propina"].ToString()), 2, MidpointRounding.AwayFromZero)) + "</td></tr>";
            resultado = resultado + "<tr><td width='70%'>CARGOS:</td><td align=\"right\">" + string.Format("{0:c}", System.Math.Round(System.Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["cargo"].ToString()), 2, MidpointRounding.AwayFromZero)) + "</td></tr>";
            resultado = resultado + "<tr><td width='70%'>DESCUENTO MONEDERO:</td><td align=\"right\">" + string.Format("{0:c}", System.Math.Round(System.Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["descuentomonedero"].ToString()), 2, MidpointRounding.AwayFromZero)) + "</td></tr>";
            // One pair of starting and ending folio rows for each series row. An empty series
            // prints the label without the "SERIE" prefix, e.g. "FOLIO INICIAL :".
            foreach (System.Data.DataRow dr90 in dsSeriesFolios.Tables[0].Rows)
            {
                string serie = "";
                if (!string.IsNullOrEmpty(dr90["serie"].ToString()))
                {
                    serie = "SERIE " + dr90["serie"].ToString();
                }
                else
                {
                    serie = dr90["serie"].ToString();
                }
                // The folios are passed as strings, and {0:c} has no effect on a non-formattable
                // string, so they print exactly as stored.
                resultado = resultado + "<tr><td width='70%'>FOLIO INICIAL " + serie + ":</td><td align=\"right\">" + string.Format("{0:c}", dr90["folioini"].ToString()) + "</td></tr>";
                resultado = resultado + "<tr><td width='70%'>FOLIO FINAL " + serie + ":</td><td align=\"right\">" + string.Format("{0:c}", dr90["foliofin"].ToString()) + "</td></tr>";
            }
            resultado += "<tr><td colspan='2'> </td></tr>";
            // Courtesies and discounts are each the sum of the food, drink and other members,
            // rounded to two places in the same way as the averages.
            resultado = resultado + "<tr><td>CORTESIAS:</td><td align=\"right\">" + string.Format("{0:c}",System.Math.Round(cortesiaalimentos+cortesiabebidas+cortesiaotros,2,MidpointRounding.AwayFromZero)) + "</td></tr>";
		    resultado+="<tr><td colspan='2'> </td></tr>";
		    resultado=resultado+"<tr><td>DESCUENTOS:</td><td align=\"right\">"+ string.Format("{0:c}",System.Math.Round(descuentoalimentos+descuentobebidas+descuentootros,2,MidpointRounding.AwayFromZero))+"</td></tr>";
            resultado += "</table></td></tr>";
            resultado += "<tr><td colspan='2'>&nbsp;</td></tr>";

            // Second outer row: the sales table on the left, and payment methods on the right.
            resultado += "<tr><td width='50%' cellspacing='20px;' valign='top'>";
            resultado += "<table style='border-width: 1px;border: solid; border-color: #FF0000;'><tr ><td colspan='2' align=\"center\">VENTA (NO INCLUYE IMPUESTOS)</td></tr>";
            
            resultado += "<tr style='border-width: 1px;border: solid; border-color: #FF0000;'><td colspan='2' align=\"center\">POR TIPO DE PRODUCTO</td></tr>";
            // Percentages and quantities are shown only when the shift total is positive. On a
            // zero total only the bare amounts print, so strings that were never computed do not
            // appear.
            if (System.Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["total"].ToString()) > 0)
            {
                 resultado = resultado + "<tr><td>ALIMENTOS:</td><td align=\"right\">" + string.Format("{0:c}", alimentos) + " " + alimentosporcentaje + " " + System.Math.Round(cantidadalimentos, 2, MidpointRounding.AwayFromZero) + "</td></tr>";
                resultado = resultado + "<tr><td>BEBIDAS:</td><td align=\"right\">" + string.Format("{0:c}", bebidas) + " " + bebidasporcentaje + " " + System.Math.Round(cantidadbebidas, 2, MidpointRounding.AwayFromZero) + "</td></tr>";
                resultado = resultado + "<tr><td>OTROS:</td><td align=\"right\">" + string.Format("{0:c}", otros) + " " + otrosporcentaje + " " + System.Math.Round(cantidadotros, 2, MidpointRounding.AwayFromZero) + "</td></tr>";

            }
            else
            {
                resultado = resultado + "<tr><td>ALIMENTOS:</td><td align=\"right\">" + string.Format("{0:c}", alimentos) + "</td></tr>";
                resultado = resultado + "<tr><td>BEBIDAS:</td><td align=\"right\">" + string.Format("{0:c}", bebidas) + "</td></tr>";
                resultado = resultado + "<tr><td>OTROS:</td><td align=\"right\">" + string.Format("{0:c}", otros) + "</td></tr>";
            }
            resultado += "<tr><td colspan='2'></td></tr>";
            resultado += "<tr style='border-width: 1px;border: solid; border-color: #000000;'><td colspan='2' align=\"center\">POR TIPO DE SERVICIO</td></tr>";
            // Same positive-total test as above, applied to the dine-in, delivery and quick-sale
            // split.
            if (System.Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["total"].ToString()) > 0)
            {

                resultado = resultado + "<tr><td>COMEDOR:</td><td align=\"right\">" + string.Format("{0:c}", ventacomedor) + " " + comedorporcentaje + "</td></tr>";
                resultado = resultado + "<tr><td>DOMICILIO:</td><td align=\"right\">" + string.Format("{0:c}", ventadomicilio) + " " + domicilioporcentaje + "</td></tr>";
                resultado = resultado + "<tr><td>RAPIDO:</td><td align=\"right\">" + string.Format("{0:c}", ventarapido) + " " + rapidoporcentaje + "</td></tr>";
            }
            else
            {
                resultado = resultado + "<tr><td>COMEDOR:</td><td align=\"right\">" + string.Format("{0:c}", ventacomedor) + "</td></tr>";
                resultado = resultado + "<tr><td>DOMICILIO:</td><td align=\"right\">" + string.Format("{0:c}", ventadomicilio) + "</td></tr>";
                resultado = resultado + "<tr><td>RAPIDO:</td><td align=\"right\">" + string.Format("{0:c}", ventarapido) + "</td></tr>";

            }
            resultado+="<tr><td></td><td align=\"right\">________________</td></tr>";
            // Gross sales, then the pre-tax discounts and courtesies, then net sales. All three
            // are read as already computed, and none is recomputed here.
            resultado = resultado + "<tr><td>  SUBTOTAL:</td><td align=\"right\">" + string.Format("{0:c}", ventasindescuento) + "</td></tr>";
            resultado = resultado + "<tr><td>- DESCUENTOS:</td><td align=\"right\">" + string.Format("{0:c}", totaldescuentoycortesiasinimpuesto) + "</td></tr>";
            resultado = resultado + "<tr><td>  VENTA NETA:</td><td align=\"right\">" + string.Format("{0:c}", subtotalcondescuento) + "</td></tr>";
            resultado += "<tr><td></td><td align=\"right\">________________</td></tr>";
            // One base-and-tax pair of rows per tax rate, printed only when that rate collected a
            // positive tax amount. Zero-rate or unused rates are omitted, while the overall tax
            // total below always prints.
            foreach (System.Data.DataRow dimpuesto in dsimpuestos.Tables[0].Rows)
            {
                if (System.Convert.ToDecimal(dimpuesto["importe"].ToString()) > 0)
                {
                    // The rate is printed as a decimal followed by "%", e.g. "VENTA 16%:" for a
                    // rate row holding 16.
                    resultado = resultado + "<tr><td>VENTA " + System.Convert.ToDecimal(dimpuesto["impuesto1"].ToString()) + "%:</td><td align=\"right\">" + string.Format("{0:c}", System.Convert.ToDecimal(dimpuesto["venta"].ToString())) + "</td></tr>";
                    resultado = resultado + "<tr><td>IMPUESTO " + System.Convert.ToDecimal(dimpuesto["impuesto1"].ToString()) + "%:</td><td align=\"right\">" + string.Format("{0:c}", System.Convert.ToDecimal(dimpuesto["importe"].ToString())) + "</td></tr>";
                }
            }
            resultado = resultado + "<tr><td>IMPUESTOS TOTAL:</td><td align=\"right\">" + string.Format("{0:c}", ivaimporte) + "</td></tr>";
            resultado += "<tr><td></td><td align=\"right\">________________</td></tr>";
            resultado = resultado + "<tr><td>VENTA CON IMP.:</td><td align=\"right\">"+string.Format("{0:c}",totalventa)+"</td></tr>";
            // The whole invoiced block (invoiced sales, invoiced tips, their total and the invoice
            // folios) appears only when this flag is set.
            if (mostrarventafacturadacorte)
            {
                resultado+="<tr><td colspan='2'></td></tr>";
            resultado=resultado+"<tr><td>VENTA FACTURADA:</td><td align=\"right\">"+string.Format("{0:c}",ventafacturada)+"</td></tr>";
		    resultado=resultado+"<tr><td>PROPINA FACTURADA:</td><td align=\"right\">"+string.Format("{0:c}",propinafacturada)+"</td></tr>";
            resultado += "<tr><td></td><td align=\"right\">________________</td></tr>";
		    resultado=resultado+"<tr><td>FACTURADO:</td><td align=\"right\">"+string.Format("{0:c}",facturado)+"</td></tr>";
            // The starting invoice folio row is written only when a starting folio exists.
            if (!string.IsNullOrEmpty(minfoliofac))
            {
                resultado = resultado + "<tr><td>FOLIO INICIAL FACTURA:</td><td align=\"right\">" + string.Format("{0:c}", minfoliofac) + "</td></tr>";
            }
            if (!string.IsNullOrEmpty(maxfoliofac))
            {
                resultado = resultado + "<tr><td>FOLIO FINAL FACTURA:</td><td align=\"right\">" + string.Format("{0:c}", maxfoliofac) + "</td></tr>";
            }
		    
            }
            // The DataTable filter keeps quick-sale rows whose total is above zero. The loop then
            // tests each row again before printing it. The section header is written only when the
            // filter returns at least one row.
            DataRow[] filterslrapido = dsRapido.Tables[0].Select("total>'0'");
            if (filterslrapido.Length > 0)
            {
                resultado += "<tr><td colspan='2'></td></tr>";
                resultado += "<tr style='border-width: 1px;border: solid; border-color: #000000;'><td colspan='2' align=\"center\">VENTA RAPIDA POR TIPO</td></tr>";
                foreach (System.Data.DataRow drrapido in filterslrapido)
                {
                    if (System.Convert.ToDecimal(drrapido["total"].ToString()) > 0)
                    {
                        resultado = resultado + "<tr><td>" + drrapido["tipoventa"].ToString() + ":</td><td align=\"right\">" + string.Format("{0:c}", System.Convert.ToDecimal(drrapido["total"].ToString())) + "</td></tr>";
                    }
                }

            }
            // Closes the sales table and its cell. It then opens the right-hand cell of the second
            // outer row, which holds all the payment-method sections in one plain table.
            resultado += "</table></td><td width='50%' cellspacing='20px;' valign='top'><table>";
            // Each payment section below follows the same rule: a header when the source has rows,
            // then one line per row with a positive amount. So a header can stand alone when every
            // amount is zero or negative.
            if (dspagos.Tables[0].Rows.Count > 0)
            {
                resultado += "<tr style='border-width: 1px;border: solid; border-color: #000000;'><td colspan='2'  align=\"center\">FORMA DE PAGO VENTAS</td></tr>";
                foreach (System.Data.DataRow drpagos in dspagos.Tables[0].Rows)
                {
                    if (System.Convert.ToDecimal(drpagos["importe"].ToString()) > 0)
                    {
                        resultado = resultado + "<tr><td>" + drpagos["descripcion"].ToString() + "</td><td align=\"right\">" + string.Format("{0:c}", System.Convert.ToDecimal(drpagos["importe"].ToString())) + "</td></tr>";
                    }
                }
            }
            // Tip payments come in as an array of rows and use the "propina" column instead of
            // "importe".
            if (drpagospropinas.Length > 0)
            {
                resultado += "<tr style='border-width: 1px;border: solid; border-color: #000000;'><td colspan='2' align=\"center\">FORMA DE PAGO PROPINA</td></tr>";
                foreach (System.Data.DataRow drpagospropinasc in drpagospropinas)
                {
                    if (System.Convert.ToDecimal(drpagospropinasc["propina"].ToString()) > 0)
                    {
                        resultado = resultado + "<tr><td>" + drpagospropinasc["descripcion"].ToString() + "</td><td align=\"right\">" + string.Format("{0:c}", System.Convert.ToDecimal(drpagospropinasc["propina"].ToString())) + "</td></tr>";
                    }
                }
            }
            // Payments collected on accounts receivable, listed by description.
            if (dscxc.Tables[0].Rows.Count > 0)
            {
                resultado += "<tr style='border-width: 1px;border: solid; border-color: #000000;'><td colspan='2'  align=\"center\">FORMA DE PAGO CUENTAS POR COBRAR</td></tr>";
                foreach (System.Data.DataRow drcxcpagos in dscxc.Tables[0].Rows)
                {
                    if (System.Convert.ToDecimal(drcxcpagos["importe"].ToString()) > 0)
                    { 
                    resultado = resultado + "<tr><td>" + drcxcpagos["descripcion"].ToString() + "</td><td align=\"right\">" + string.Format("{0:c}", System.Convert.ToDecimal(drcxcpagos["importe"].ToString())) + "</td></tr>";
                    }
                }
            }
            // Payments summed by grouping, as supplied in the grouped payment set.
            if (dsGruposformasdepago.Tables[0].Rows.Count > 0)
            {
                resultado += "<tr style='border-width: 1px;border: solid; border-color: #FF0000;'><td colspan='2'  align=\"center\">FORMA DE PAGO POR AGRUPADOR</td></tr>";
                foreach (System.Data.DataRow dragrupadosformasdepagos in dsGruposformasdepago.Tables[0].Rows)
                {
                    if (System.Convert.ToDecimal(dragrupadosformasdepagos["importe"].ToString()) > 0)
                    {
                        resultado = resultado + "<tr><td>" + dragrupadosformasdepagos["descripcion"].ToString() + "</td><td align=\"right\">" + string.Format("{0:c}", System.Convert.ToDecimal(dragrupadosformasdepagos["importe"].ToString())) + "</td></tr>";
                    }
                }
            }
            // Closes the payment table, its cell and the second outer row. The empty rows that
            // follow only pad the bottom before the outer table and document are closed.
            resultado += "</table></td></tr>";
            resultado += "<tr><td></td></tr>";
            resultado += "<tr><td></td></tr>";
            resultado += "<tr><td></td></tr>";
            resultado += "</table></body></html>";
            return resultado;
        }
        /// <summary>
        /// Writes the HTML as a letter-size PDF with 10-point margins at PATH. FileMode.Create
        /// replaces any existing file there.
        /// </summary>
        private void HTMLtoPDF(string htmlText, string PATH)
        {
            Document document = new Document(PageSize.Letter, 10f, 10f, 10f, 10f);
            // The stylesheet sets a small normal font and makes every TABLE 90% wide and centred
            // with 10px spacing, whatever widths the HTML itself asks for.
            StyleSheet style = new StyleSheet();
            style.LoadStyle("normal", "font-size", "8px");
            style.LoadTagStyle("TABLE", "width", "90%");
            style.LoadTagStyle("TABLE", "align", "center");
            style.LoadTagStyle("TABLE", "cellpadding", "0");
            style.LoadTagStyle("TABLE", "cellspacing", "10px");
            // Binding the writer to the document must happen before Open; after that, added
            // elements are written to the file stream.
            iTextSharp.text.pdf.PdfWriter.GetInstance(document, new FileStream(PATH, FileMode.Create));
            document.Open();
            // HtmlWorker parses the markup into iTextSharp elements with the stylesheet applied,
            // and each element is added in order.
            var parsedHtmlElements = HtmlWorker.ParseToList(new StringReader(htmlText), style);
            foreach (var htmlElement in parsedHtmlElements)
            {
                document.Add(htmlElement);
            }
            // Closing the document finishes the PDF structure; until this runs, the file on disk
            // is not a complete PDF.
            document.Close();
        }
	}
}
