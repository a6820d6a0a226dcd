/*
 * Fills the named parameters of a Telerik report with a shift's cash closing summary. The values
 * come from the datasets passed in and from totals already held in fields of this partial class,
 * so those fields must be computed before the method runs. Each section of the report is written
 * in a fixed order: business header, drawer balance, sales by category and service type, invoiced
 * sales, ticket statistics, folio range, and multi-line lists of quick-sale types, payment
 * methods, tips and areas. Top waiters and top products come last. Money is formatted with the
 * current culture's currency format.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Telerik.Reporting.Processing;
using ConexionDB;

namespace PelmeLia {
	public partial class corte_correo : InterFaceCorteSend {
        /// <summary>
        /// Writes every value as a report parameter and returns nothing; the caller renders or
        /// sends the same report object afterwards. Several datasets are read only at
        /// Tables[0].Rows[0], so dsTurnos and dsresumencorte must each hold at least one row, or
        /// indexing the row collection throws. Some parameters in the signature are not read here.
        /// Each list parameter is reset to an empty string before it is built, so calling this
        /// again on the same report does not pile text onto the previous run's lists.
        /// </summary>
        private void CorteResumenTelerik(int decimales, string registrocontribuyente, DataRow[] dsEmpresa, DataSet dsTurnos, DataSet dsresumencorte, DataSet dspagos, DataRow[] drpagospropinas, DataSet dsimpuestos, DataSet dsRapido, DataSet dsSeriesFolios, Telerik.Reporting.Report reporte, decimal acumuladomesanterior, decimal acumuladomesact, System.Data.DataSet dsAreaVenta, System.Data.DataSet dsTopMeseros, System.Data.DataSet dsTopProductos) {

            // With no business row, the five header parameters are not touched and keep whatever
            // value the report already had.
            if (dsEmpresa.Length > 0)
            {
                reporte.ReportParameters["Empresa"].Value = dsEmpresa[0]["nombre"].ToString();
                reporte.ReportParameters["RazonSocial"].Value = dsEmpresa[0]["razonsocial"].ToString();
                // The tax id line is the caller's label text, then a colon and a space, then the
                // rfc column, so the label can change without editing the report.
                reporte.ReportParameters["RFC"].Value = registrocontribuyente + ": " + dsEmpresa[0]["rfc"].ToString();
                reporte.ReportParameters["Direccion"].Value = dsEmpresa[0]["direccion"].ToString();
                reporte.ReportParameters["Sucursal"].Value = dsEmpresa[0]["sucursal"].ToString();
            }

            // The closing time and shift id come from fields of the class, not from dsTurnos, and
            // are passed as they are.
            reporte.ReportParameters["FechaHoraCorte"].Value = txtFechaCorte;
            reporte.ReportParameters["Caja"].Value = dsTurnos.Tables[0].Rows[0]["idestacion"].ToString();
            reporte.ReportParameters["IDTurno"].Value = txtidturno;
            reporte.ReportParameters["Cajero"].Value = dsTurnos.Tables[0].Rows[0]["cajero"].ToString();
            // This rounds the shared field in place, so later lines and any later reader of
            // saldoini see the rounded value. Math.Round here uses the default round-half-to-even
            // rule: with decimales = 2, 100.125 becomes 100.12, while the AwayFromZero calls
            // further down would give 100.13.
            saldoini = Math.Round(saldoini, decimales);
            // Unlike the drawer amounts around it, the opening float is stored as a decimal and
            // not as a currency string, so the report itself has to format it.
            reporte.ReportParameters["CajaFondoInicial"].Value = Convert.ToDecimal(saldoini);
            // Each drawer amount goes through ToString and then Convert.ToDecimal, which parses
            // with the current culture. A DBNull column becomes an empty string, and converting
            // that throws a FormatException.
            reporte.ReportParameters["CajaEfectivo"].Value = String.Format("{0:c}", Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["efectivo"].ToString()));
            reporte.ReportParameters["CajaTarjeta"].Value = String.Format("{0:c}", Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["tarjeta"].ToString()));
            reporte.ReportParameters["CajaVales"].Value = String.Format("{0:c}", Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["vales"].ToString()));
            reporte.ReportParameters["CajaOtros"].Value = String.Format("{0:c}", Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["otros"].ToString()));
            reporte.ReportParameters["CajaDepositosEfectivo"].Value = String.Format("{0:c}", Convert.ToDecimal(totalentradas.ToString()));
            reporte.ReportParameters["CajaRetirosEfectivo"].Value = String.Format("{0:c}", Convert.ToDecimal(totalgastos.ToString()));
            reporte.ReportParameters["CajaPropinasPagadas"].Value = String.Format("{0:c}", Convert.ToDecimal(totalpropinaspagadas));
            // The final balance is the opening float plus every payment kind, plus deposits, minus
            // withdrawals and tips paid out. For example, float 500, cash 1200, card 800, vouchers
            // 0, other 50, deposits 100, withdrawals 200 and tips paid 150 give
            // 500+1200+800+0+50+100-200-150 = 2300.
            decimal totalCorte = saldoini + Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["efectivo"].ToString()) + Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["tarjeta"].ToString()) + Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["vales"].ToString()) + Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["otros"].ToString()) + totalentradas - totalgastos - totalpropinaspagadas;
            reporte.ReportParameters["CajaSaldoFinal"].Value = String.Format("{0:c}", totalCorte);
            // Counts only what should be physically in the drawer, leaving out card, voucher and
            // other payments. With the same numbers this gives 500+1200+100-200-150 = 1450.
            reporte.ReportParameters["CajaEfectivoFinal"].Value = String.Format("{0:c}", saldoini + Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["efectivo"].ToString()) + totalentradas - totalgastos - totalpropinaspagadas);
            
            // The percentage and quantity text is shown only when the shift's total sales are
            // above zero. With no sales, the second line of each category is left blank.
            if (Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["total"].ToString()) > 0)
            {
                reporte.ReportParameters["VentaTPAlimentos"].Value = String.Format("{0:c}", alimentos);
                // The category quantity is rounded to two places away from zero, so 3.125 prints
                // as 3.13. It is appended after the percentage text with a single space between
                // them.
                reporte.ReportParameters["VentaTPAlimentosDos"].Value = alimentosporcentaje + " " + (Math.Round(cantidadalimentos, 2, MidpointRounding.AwayFromZero));
                reporte.ReportParameters["VentaTPBebidas"].Value = String.Format("{0:c}", bebidas);
                reporte.ReportParameters["VentaTPBebidasDos"].Value = bebidasporcentaje + " " + (Math.Round(cantidadbebidas, 2, MidpointRounding.AwayFromZero));
                reporte.ReportParameters["VentaTPOtros"].Value = String.Format("{0:c}", otros);
                reporte.ReportParameters["VentaTPOtrosDos"].Value = otrosporcentaje + " " + (Math.Round(cantidadotros, 2, MidpointRounding.AwayFromZero));
            }
            else
            {
                reporte.ReportParameters["VentaTPAlimentos"].Value = String.Format("{0:c}", alimentos);
                reporte.ReportParameters["VentaTPAlimentosDos"].Value = "";
                reporte.ReportParameters["VentaTPBebidas"].Value = String.Format("{0:c}", bebidas);
                reporte.ReportParameters["VentaTPBebidasDos"].Value = "";
                reporte.ReportParameters["VentaTPOtros"].Value = String.Format("{0:c}", otros);
                reporte.ReportParameters["VentaTPOtrosDos"].Value = "";
            }

            if (Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["total"].ToString()) > 0)
            {
                // When sales exist, each service type's amount is followed by a space and its
                // percentage text. The else branch shows only the amount.
                reporte.ReportParameters["VentaTSComedor"].Value = String.Format("{0:c}", ventacomedor) + " " + comedorporcentaje;
                reporte.ReportParameters["VentaTSDomicilio"].Value = String.Format("{0:c}", ventadomicilio) + " " + domicilioporcentaje;
                reporte.ReportParameters["VentaTSRapido"].Value = String.Format("{0:c}", ventarapido) + " " + rapidoporcentaje;
            }
            else
            {
                reporte.ReportParameters["VentaTSComedor"].Value = String.Format("{0:c}", ventacomedor);
                reporte.ReportParameters["VentaTSDomicilio"].Value = String.Format("{0:c}", ventadomicilio);
                reporte.ReportParameters["VentaTSRapido"].Value = String.Format("{0:c}", ventarapido);
            }
            // These five totals are taken from class fields exactly as they were computed
            // elsewhere; this method only formats them as currency.
            reporte.ReportParameters["VentaTSSubtotal"].Value = String.Format("{0:c}", ventasindescuento);
            reporte.ReportParameters["VentaTSDescuentos"].Value = String.Format("{0:c}", totaldescuentoycortesiasinimpuesto);
            reporte.ReportParameters["VentaTSVentaNeta"].Value = String.Format("{0:c}", subtotalcondescuento);
            reporte.ReportParameters["VentaTSImpuestoTotal"].Value = String.Format("{0:c}", ivaimporte);
            reporte.ReportParameters["VentaTSVentaConImpuesto"].Value = String.Format("{0:c}", totalventa);

            // When the flag is off, the invoiced-sales parameters are set to empty strings rather
            // than left as they were, so a value from an earlier run cannot show.
            if(mostrarventafacturadacorte){
                reporte.ReportParameters["Rpventafacturada"].Value = String.Format("{0:c}", ventafacturada);
                reporte.ReportParameters["Rppropinafacturada"].Value = String.Format("{0:c}", propinafacturada);
                reporte.ReportParameters["Rpfacturado"].Value = String.Format("{0:c}", facturado);
            }
            else{
                reporte.ReportParameters["Rpventafacturada"].Value = "";
                reporte.ReportParameters["Rppropinafacturada"].Value = "";
                reporte.ReportParameters["Rpfacturado"].Value = "";
            }

            
            // The ticket counts are written as plain integer text without currency formatting.
            reporte.ReportParameters["RepNormales"].Value = nchequesnormales.ToString();
            reporte.ReportParameters["RepCanceladas"].Value = totalcancelados.ToString();
            reporte.ReportParameters["RepConDescuento"].Value = nchequesdescuento.ToString();
            reporte.ReportParameters["RepConCortesia"].Value = nchequescortesia.ToString();
            // The average check and average ticket are rounded to cents away from zero before
            // formatting, so 45.675 shows as 45.68.
            reporte.ReportParameters["RepCuentaPromedio"].Value = String.Format("{0:c}", Math.Round(nchequepromedio, 2, MidpointRounding.AwayFromZero));
            reporte.ReportParameters["RepTicketPromedio"].Value = String.Format("{0:c}", Math.Round(nconsumopromedio, 2, MidpointRounding.AwayFromZero));
            // The diner count is copied as raw column text with no numeric conversion, so a DBNull
            // shows as blank instead of throwing.
            reporte.ReportParameters["RepNumComensales"].Value = dsresumencorte.Tables[0].Rows[0]["nopersonas"].ToString();
            reporte.ReportParameters["RepPropinas"].Value = String.Format("{0:c}", (Math.Round(Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["propina"].ToString()), 2, MidpointRounding.AwayFromZero)));
            reporte.ReportParameters["RepCargos"].Value = String.Format("{0:c}", (Math.Round(Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["cargo"].ToString()), 2, MidpointRounding.AwayFromZero)));
            reporte.ReportParameters["RepDescuentoMonedero"].Value = String.Format("{0:c}", (Math.Round(Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["descuentomonedero"].ToString()), 2, MidpointRounding.AwayFromZero)));
            String serie;
            // Each pass overwrites the same two folio parameters, so after the loop they hold the
            // last row of dsSeriesFolios. With no rows, they keep their earlier value.
            foreach (DataRow item in dsSeriesFolios.Tables[0].Rows)
            {
                serie = "";
                // A non-empty series gets the word SERIE in front of it. Otherwise the empty text
                // is used, and a DBNull series also turns into an empty string through ToString.
                if (!String.IsNullOrEmpty(item["serie"].ToString()))
                {
                    serie = "SERIE " + item["serie"].ToString();
                }
                else
                {
                    serie = item["serie"].ToString();
                }

                // The folio column is passed as a string, and a string takes no currency format,
                // so the text is appended unchanged with no separator. For example, series A with
                // folios 101 and 250 gives SERIE A101 and SERIE A250.
                reporte.ReportParameters["RepFolioInicial"].Value = serie + String.Format("{0:c}", item["folioini"].ToString());
                reporte.ReportParameters["RepFolioFinal"].Value =  serie + String.Format("{0:c}", item["foliofin"].ToString());
            }
            
            // Courtesies and discounts are each the sum of the food, drink and other fields,
            // rounded to cents away from zero.
            reporte.ReportParameters["RepCortesias"].Value = String.Format("{0:c}", (Math.Round(cortesiaalimentos + cortesiabebidas + cortesiaotros, 2, MidpointRounding.AwayFromZero)));
            reporte.ReportParameters["RepDescuentos"].Value = String.Format("{0:c}", (Math.Round(descuentoalimentos + descuentobebidas + descuentootros, 2, MidpointRounding.AwayFromZero)));

            // The parameter value is an object. Concatenating it with a string produces a string,
            // and starting from an empty string makes the first append begin from empty text.
            reporte.ReportParameters["DTipoRapidoVentas"].Value = "";
            // The DataTable.Select filter converts the quoted 0 to the type of the total column
            // before comparing. The loop below checks total > 0 again with a decimal conversion
            // before appending.
            DataRow[] drr = dsRapido.Tables[0].Select("total>'0'");
            if (drr.Length > 0)
            {

                foreach (DataRow item in drr)
                {
                    if (Convert.ToDecimal(item["total"].ToString()) > 0)
                    {
                        // Each entry is the sale type text followed directly by its currency
                        // amount, with no separator, and ends with a newline. The finished text
                        // therefore always ends in a newline.
                        reporte.ReportParameters["DTipoRapidoVentas"].Value = reporte.ReportParameters["DTipoRapidoVentas"].Value +
                               item["tipoventa"].ToString() + String.Format("{0:c}", Convert.ToDecimal(item["total"].ToString()))+ Environment.NewLine;
                    }
                }

            }


            reporte.ReportParameters["DFormasPagoVentas"].Value = "";
            // Only payment methods with an amount above zero are listed, one per line, using the
            // same description-then-amount layout.
            if (dspagos.Tables[0].Rows.Count > 0)
            {

                foreach (DataRow item in dspagos.Tables[0].Rows)
                {
                    if (Convert.ToDecimal(item["importe"].ToString()) > 0)
                    {
                        reporte.ReportParameters["DFormasPagoVentas"].Value = reporte.ReportParameters["DFormasPagoVentas"].Value +
                               item["descripcion"].ToString() + String.Format("{0:c}", Convert.ToDecimal(item["importe"].ToString())) + Environment.NewLine;
                    }
                }

            }
            // The tip list reads the propina column of the given rows rather than importe, so the
            // caller must pass rows that carry both descripcion and propina.
            reporte.ReportParameters["DFormasPagoPropinas"].Value = "";
            if (drpagospropinas.Length > 0)
            {

                foreach (DataRow item in drpagospropinas)
                {
                    if (Convert.ToDecimal(item["propina"].ToString()) > 0)
                    {
                        reporte.ReportParameters["DFormasPagoPropinas"].Value = reporte.ReportParameters["DFormasPagoPropinas"].Value +
                               item["descripcion"].ToString() + String.Format("{0:c}", Convert.ToDecimal(item["propina"].ToString())) + Environment.NewLine;
                    }
                }

            }

            // Sales by area follow the same pattern: positive amounts only, one line each, built
            // on an empty starting value.
            reporte.ReportParameters["DVentasPorArea"].Value = "";
            if (dsAreaVenta.Tables[0].Rows.Count > 0)
            {

                foreach (DataRow item in dsAreaVenta.Tables[0].Rows)
                {
                    if (Convert.ToDecimal(item["importe"].ToString()) > 0)
                    {
                        reporte.ReportParameters["DVentasPorArea"].Value = reporte.ReportParameters["DVentasPorArea"].Value +
                               item["descripcion"].ToString() + String.Format("{0:c}", Convert.ToDecimal(item["importe"].ToString())) + Environment.NewLine;
                    }
                }

            }


            //INICIALIZAMOS VALORES PARA CONCEPTOS
            reporte.ReportParameters["VentaTSVenta"].Value = "";
            reporte.ReportParameters["VentaTSImpuesto"].Value = "";

            // Rows are taken in the order dsTopMeseros returns them and are not sorted here, so
            // the query decides the ranking. Slot n is filled only when more than n rows exist.
            if (dsTopMeseros.Tables[0].Rows.Count > 0)
            {
                reporte.ReportParameters["TopMeseroUno"].Value = dsTopMeseros.Tables[0].Rows[0]["nombre"].ToString();
                // The direct cast needs the totalmesero column to hold a decimal. Any other
                // numeric type, or DBNull, throws InvalidCastException.
                reporte.ReportParameters["TopMeseroUnoMonto"].Value = ((decimal)dsTopMeseros.Tables[0].Rows[0]["totalmesero"]).ToString("C");
            }
            else
            {
                // An empty slot gets dashes and a fixed $0.00 literal. Real amounts use the
                // current culture's currency format, so the two can look different under a
                // non-dollar culture.
                reporte.ReportParameters["TopMeseroUno"].Value = "----------";
                reporte.ReportParameters["TopMeseroUnoMonto"].Value = "$0.00";
            }
            if (dsTopMeseros.Tables[0].Rows.Count > 1)
            {
                reporte.ReportParameters["TopMeseroDos"].Value = dsTopMeseros.Tables[0].Rows[1]["nombre"].ToString();
                reporte.ReportParameters["TopMeseroDosMonto"].Value = ((decimal)dsTopMeseros.Tables[0].Rows[1]["totalmesero"]).ToString("C");
            }
            else
            {
                reporte.ReportParameters["TopMeseroDos"].Value = "----------";
                reporte.ReportParameters["TopMeseroDosMonto"].Value = "$0.00";
            }
            if (dsTopMeseros.Tables[0].Rows.Count > 2)
            {
                reporte.ReportParameters["TopMeseroTres"].Value = dsTopMeseros.Tables[0].Rows[2]["nombre"].ToString();
                reporte.ReportParameters["TopMeseroTresMonto"].Value = ((decimal)dsTopMeseros.Tables[0].Rows[2]["totalmesero"]).ToString("C");
            }
            else
            {
                reporte.ReportParameters["TopMeseroTres"].Value = "----------";
                reporte.ReportParameters["TopMeseroTresMonto"].Value = "$0.00";
            }

            //*------------PRODUCTOS----------------------
            if (dsTopProductos.Tables[0].Rows.Count > 0)
            {
                // The quantity is rounded to two places with the default half-to-even rule and
                // written without currency formatting. The amount is rounded the same way before
                // ToString("C").
                reporte.ReportParameters["TopP1Cant"].Value = Math.Round( (decimal)dsTopProductos.Tables[0].Rows[0]["cantidadproducto"],2).ToString();
                reporte.ReportParameters["TopP1Prod"].Value = dsTopProductos.Tables[0].Rows[0]["descripcion"].ToString();
                reporte.ReportParameters["TopP1Monto"].Value = Math.Round((decimal)dsTopProductos.Tables[0].Rows[0]["totalproducto"], 2).ToString("C");
            }
            else
            {
                // An empty product slot shows quantity 0, dashes for the name and a fixed $0.00,
                // matching the waiter placeholders.
                reporte.ReportParameters["TopP1Cant"].Value = "0";
                reporte.ReportParameters["TopP1Prod"].Value = "----------";
                reporte.ReportParameters["TopP1Monto"].Value = "$0.00";
            }
            if (dsTopProductos.Tables[0].Rows.Count > 1)
            {
                reporte.ReportParameters["TopP2Cant"].Value = Math.Round((decimal)dsTopProductos.Tables[0].Rows[1]["cantidadproducto"],2).ToString();
                reporte.ReportParameters["TopP2Prod"].Value = dsTopProductos.Tables[0].Rows[1]["descripcion"].ToString();
                reporte.ReportParameters["TopP2Monto"].Value = Math.Round((decimal)dsTopProductos.Tables[0].Rows[1]["totalproducto"],2).ToString("C");
            }
            else
            {
                reporte.ReportParameters["TopP2Cant"].Value = "0";
                reporte.ReportParameters["TopP2Prod"].Value = "----------";
                reporte.ReportParameters["TopP2Monto"].Value = "$0.00";
            }
            if (dsTopProductos.Tables[0].Rows.Count > 2)
            {
                reporte.ReportParameters["TopP3Cant"].Value = Math.Round((decimal)dsTopProductos.Tables[0].Rows[2]["cantidadproducto"], 2).ToString();
                reporte.ReportParameters["TopP3Prod"].Value = dsTopProductos.Tables[0].Rows[2]["descripcion"].ToString();
                reporte.ReportParameters["TopP3Monto"].Value = Math.Round((decimal)dsTopProductos.Tables[0].Rows[2]["totalproducto"], 2).ToString("C");
            }
            else
            {
                reporte.ReportParameters["TopP3Cant"].Value = "0";
                reporte.ReportParameters["TopP3Prod"].Value = "----------";
                reporte.ReportParameters["TopP3Monto"].Value = "$0.00";
            }

            // Slots four to ten repeat the same rule: slot n reads row n-1 and is filled only when
            // the row count is greater than n-1. Any rows past the tenth are ignored.
            if (dsTopProductos.Tables[0].Rows.Count > 3)
            {
                reporte.ReportParameters["TopP4Cant"].Value = Math.Round((decimal)dsTopProductos.Tables[0].Rows[3]["cantidadproducto"], 2).ToString();
                reporte.ReportParameters["TopP4Prod"].Value = dsTopProductos.Tables[0].Rows[3]["descripcion"].ToString();
                reporte.ReportParameters["TopP4Monto"].Value = Math.Round((decimal)dsTopProductos.Tables[0].Rows[3]["totalproducto"], 2).ToString("C");
            }
            else
            {
                reporte.ReportParameters["TopP4Cant"].Value = "0";
                reporte.ReportParameters["TopP4Prod"].Value = "----------";
                reporte.ReportParameters["TopP4Monto"].Value = "$0.00";
            }
            if (dsTopProductos.Tables[0].Rows.Count > 4)
            {
                reporte.ReportParameters["TopP5Cant"].Value = Math.Round((decimal)dsTopProductos.Tables[0].Rows[4]["cantidadproducto"], 2).ToString();
                reporte.ReportParameters["TopP5Prod"].Value = dsTopProductos.Tables[0].Rows[4]["descripcion"].ToString();
                reporte.ReportParameters["TopP5Monto"].Value = Math.Round((decimal)dsTopProductos.Tables[0].Rows[4]["totalproducto"], 2).ToString("C");
            }
            else
            {
                reporte.ReportParameters["TopP5Cant"].Value = "0";
                reporte.ReportParameters["TopP5Prod"].Value = "----------";
                reporte.ReportParameters["TopP5Monto"].Value = "$0.00";
            }
            if (dsTopProductos.Tables[0].Rows.Count > 5)
            {
                reporte.ReportParameters["TopP6Cant"].Value = Math.Round((decimal)dsTopProductos.Tables[0].Rows[5]["cantidadproducto"], 2).ToString();
                reporte.ReportParameters["TopP6Prod"].Value = dsTopProductos.Tables[0].Rows[5]["descripcion"].ToString();
                reporte.ReportParameters["TopP6Monto"].Value = Math.Round((decimal)dsTopProductos.Tables[0].Rows[5]["totalproducto"], 2).ToString("C");
            }
            else
            {
                reporte.ReportParameters["TopP6Cant"].Value = "0";
                reporte.ReportParameters["TopP6Prod"].Value = "----------";
                reporte.ReportParameters["TopP6Monto"].Value = "$0.00";
            }

            if (dsTopProductos.Tables[0].Rows.Count > 6)
            {
                reporte.ReportParameters["TopP7Cant"].Value = Math.Round((decimal)dsTopProductos.Tables[0].Rows[6]["cantidadproducto"], 2).ToString();
                reporte.ReportParameters["TopP7Prod"].Value = dsTopProductos.Tables[0].Rows[6]["descripcion"].ToString();
                reporte.ReportParameters["TopP7Monto"].Value = Math.Round((decimal)dsTopProductos.Tables[0].Rows[6]["totalproducto"], 2).ToString("C");
            }
            else
            {
                reporte.ReportParameters["TopP7Cant"].Value = "0";
                reporte.ReportParameters["TopP7Prod"].Value = "----------";
                reporte.ReportParameters["TopP7Monto"].Value = "$0.00";
            }

            if (dsTopProductos.Tables[0].Rows.Count > 7)
            {
                reporte.ReportParameters["TopP8Cant"].Value = Math.Round((decimal)dsTopProductos.Tables[0].Rows[7]["cantidadproducto"], 2).ToString();
                reporte.ReportParameters["TopP8Prod"].Value = dsTopProductos.Tables[0].Rows[7]["descripcion"].ToString();
                reporte.ReportParameters["TopP8Monto"].Value = Math.Round((decimal)dsTopProductos.Tables[0].Rows[7]["totalproducto"], 2).ToString("C");
            }
            else
            {
                reporte.ReportParameters["TopP8Cant"].Value = "0";
                reporte.ReportParameters["TopP8Prod"].Value = "----------";
                reporte.ReportParameters["TopP8Monto"].Value = "$0.00";
            }
            if (dsTopProductos.Tables[0].Rows.Count > 8)
            {
                reporte.ReportParameters["TopP9Cant"].Value = Math.Round((decimal)dsTopProductos.Tables[0].Rows[8]["cantidadproducto"], 2).ToString();
                reporte.ReportParameters["TopP9Prod"].Value = dsTopProductos.Tables[0].Rows[8]["descripcion"].ToString();
                reporte.ReportParameters["TopP9Monto"].Value = Math.Round((decimal)dsTopProductos.Tables[0].Rows[8]["totalproducto"], 2).ToString("C");
            }
            else
            {
                reporte.ReportParameters["TopP9Cant"].Value = "0";
                reporte.ReportParameters["TopP9Prod"].Value = "----------";
                reporte.ReportParameters["TopP9Monto"].Value = "$0.00";
            }
            // The tenth slot is the last one filled; the report has no parameter for an eleventh
            // product.
            if (dsTopProductos.Tables[0].Rows.Count > 9)
            {
                reporte.ReportParameters["TopP10Cant"].Value = Math.Round((decimal)dsTopProductos.Tables[0].Rows[9]["cantidadproducto"], 2).ToString();
                reporte.ReportParameters["TopP10Prod"].Value = dsTopProductos.Tables[0].Rows[9]["descripcion"].ToString();
                reporte.ReportParameters["TopP10Monto"].Value = Math.Round((decimal)dsTopProductos.Tables[0].Rows[9]["totalproducto"], 2).ToString("C");
            }
            else
            {
                reporte.ReportParameters["TopP10Cant"].Value = "0";
                reporte.ReportParameters["TopP10Prod"].Value = "----------";
                reporte.ReportParameters["TopP10Monto"].Value = "$0.00";
            }

        
        }
	}
}
