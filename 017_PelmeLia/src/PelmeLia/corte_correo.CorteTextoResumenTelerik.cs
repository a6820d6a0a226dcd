/*
 * Builds the plain-text shift-closing summary and returns it as a string; a copy is also appended
 * to a local log file. The single method reads the supplied data sets and many instance fields of
 * the partial class that hold already-computed totals, percentages and counters. Sections are
 * written in a fixed order: company header, shift and cashier, cash balance, payment and tip
 * methods, sales by product and service type, invoiced totals, quick-sale types, check statistics,
 * folio ranges, courtesies and discounts. The instance fields must already hold the shift's
 * figures before this method is called; it also rewrites saldoini.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Net.Mail;
using System.Drawing.Imaging;

using ThoughtWorks.QRCode.Codec;

using ConexionDB;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using System.Net.Mime;

using iTextSharp.text;
using iTextSharp.text.pdf;

namespace PelmeLia
{
    public partial class corte_correo : InterFaceCorteSend
    {
        /// <summary>
        /// Uses only the first row of dsTurnos and of dsresumencorte, so both need at least one row
        /// or the indexers throw. Amounts are formatted with the current culture's currency format.
        /// </summary>
        private string CorteTextoResumenTelerik(Int32 decimales, string registrocontribuyente, DataRow[] dsEmpresa, DataSet dsTurnos, DataSet dsresumencorte, DataSet dspagos, DataRow[] drpagospropinas, DataSet dsimpuestos, DataSet dsRapido, DataSet dsSeriesFolios, decimal acumuladomesanterior, decimal acumuladomesact, DataSet dsAreaVenta, DataSet dsTopMeseros, DataSet dsTopProductos)
        {
            StringBuilder cadena = new StringBuilder();

            // The company header is written only when a company row was found.
            // registrocontribuyente is the label printed before the rfc value.
            if (dsEmpresa.Length > 0)
            {
                cadena.AppendLine(dsEmpresa[0]["nombre"].ToString());
                cadena.AppendLine(dsEmpresa[0]["razonsocial"].ToString());
                cadena.AppendLine(registrocontribuyente + ": " + dsEmpresa[0]["rfc"].ToString());
                cadena.AppendLine(dsEmpresa[0]["direccion"].ToString());
                cadena.AppendLine(dsEmpresa[0]["sucursal"].ToString());
            }

            cadena.AppendLine("");
            cadena.AppendLine("");
            cadena.AppendLine(txtFechaCorte);

            // txtidturno and txtFechaCorte are instance fields; the station and cashier come from
            // the first shift row.
            cadena.AppendLine("TURNO: " + txtidturno.ToString() + " CAJA - ESTACION: " + dsTurnos.Tables[0].Rows[0]["idestacion"].ToString());
            cadena.AppendLine("CAJERO: " + dsTurnos.Tables[0].Rows[0]["cajero"].ToString());
            cadena.AppendLine("========================================");
            cadena.AppendLine("CAJA");

            // Reassigns the saldoini field with the rounded value, so later reads of the field see
            // the rounded amount, not only this summary.
            saldoini = Math.Round(saldoini, decimales);
            cadena.AppendLine("+ EFECTIVO INICIAL:   " + Convert.ToDecimal(saldoini).ToString("C"));
            cadena.AppendLine("+ EFECTIVO:           " + string.Format("{0:c}", Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["efectivo"].ToString())));
            cadena.AppendLine("+ TARJETA:            " + string.Format("{0:c}", Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["tarjeta"].ToString())));
            cadena.AppendLine("+ VALES:              " + string.Format("{0:c}", Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["vales"].ToString())));
            cadena.AppendLine("+ OTROS:              " + string.Format("{0:c}", Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["otros"].ToString())));
            cadena.AppendLine("+ DEPOSITOS EFECTIVO: " + string.Format("{0:c}", Convert.ToDecimal(totalentradas.ToString())));
            cadena.AppendLine("- RETIROS EFECTIVO:   " + string.Format("{0:c}", Convert.ToDecimal(totalgastos.ToString())));
            cadena.AppendLine("+ PROPINAS PAGADAS:   " + string.Format("{0:c}", Convert.ToDecimal(totalpropinaspagadas)));
            cadena.AppendLine("                      ____________");
            // Final balance is opening cash plus cash, card, vouchers and other payments plus
            // deposits, minus withdrawals and minus tips paid. For example, 500 + 1000 + 800 + 0 +
            // 0 + 100 - 50 - 70 = 2280.
            cadena.AppendLine("= SALDO FINAL:        " + string.Format("{0:c}", saldoini + Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["efectivo"].ToString()) + Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["tarjeta"].ToString()) + Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["vales"].ToString()) + Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["otros"].ToString()) + totalentradas - totalgastos - totalpropinaspagadas));
            // Final cash uses the same formula without card, vouchers and other payments, so with
            // the figures above it is 500 + 1000 + 100 - 50 - 70 = 1480.
            cadena.AppendLine("  EFECTIVO FINAL:     " + string.Format("{0:c}", saldoini + Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["efectivo"].ToString()) + totalentradas - totalgastos - totalpropinaspagadas));
            cadena.AppendLine("");

            // The heading is printed whenever rows exist, even if every amount turns out to be
            // zero and no detail lines follow.
            if (dspagos.Tables[0].Rows.Count > 0)
            {
                cadena.AppendLine("FORMA DE PAGO VENTAS");
                cadena.AppendLine("");

                foreach (DataRow drv in dspagos.Tables[0].Rows)
                {
                    // Only positive amounts are listed. Zero or negative payment methods are
                    // skipped.
                    if (Convert.ToDecimal(drv["importe"].ToString()) > 0)
                    {
                        cadena.AppendLine(drv["descripcion"].ToString() + ": " + string.Format("{0:c}", Convert.ToDecimal(drv["importe"].ToString())));
                    }
                }

                cadena.AppendLine("");
            }

            // Tip methods follow the same rule: the heading is printed whenever the array is
            // non-empty, and a line is printed only for a positive propina.
            if (drpagospropinas.Length > 0)
            {
                cadena.AppendLine("FORMA DE PAGO PROPINA");
                cadena.AppendLine("");

                foreach (DataRow dr2 in drpagospropinas)
                {
                    if (Convert.ToDecimal(dr2["propina"].ToString()) > 0)
                    {
                        cadena.AppendLine(dr2["descripcion"].ToString() + ": " + string.Format("{0:c}", Convert.ToDecimal(dr2["propina"].ToString())));
                    }
                }

                cadena.AppendLine("");
            }

            cadena.AppendLine("========================================");
            cadena.AppendLine("VENTA (NO INCLUYE IMPUESTOS)");
            cadena.AppendLine("POR TIPO DE PRODUCTO");

            // Percentages and quantities are appended only when the shift total is above zero;
            // otherwise just the amounts are printed. Quantities are rounded to two decimals away
            // from zero, so 2.345 prints as 2.35.
            if (Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["total"].ToString()) > 0)
            {
                cadena.AppendLine("ALIMENTOS:    " + string.Format("{0:c}", alimentos) + alimentosporcentaje + " " + Math.Round(cantidadalimentos, 2, MidpointRounding.AwayFromZero).ToString());
                cadena.AppendLine("BEBIDAS:      " + string.Format("{0:c}", bebidas) + bebidasporcentaje + " " + Math.Round(cantidadbebidas, 2, MidpointRounding.AwayFromZero).ToString());
                cadena.AppendLine("OTROS:        " + string.Format("{0:c}", otros) + otrosporcentaje + " " + Math.Round(cantidadotros, 2, MidpointRounding.AwayFromZero).ToString() + "");
            }
            else
            {
                cadena.AppendLine("ALIMENTOS:    " + string.Format("{0:c}", alimentos));
                cadena.AppendLine("BEBIDAS:      " + string.Format("{0:c}", bebidas));
                cadena.AppendLine("OTROS:        " + string.Format("{0:c}", otros));
            }

            cadena.AppendLine("POR TIPO DE SERVICIO");

            // Uses the same total-above-zero test to decide whether service-type percentages are
            // shown.
            if (Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["total"].ToString()) > 0)
            {
                cadena.AppendLine("COMEDOR:      " + string.Format("{0:c}", ventacomedor) + " " + comedorporcentaje);
                cadena.AppendLine("DOMICILIO:    " + string.Format("{0:c}", ventadomicilio) + " " + domicilioporcentaje);
                cadena.AppendLine("RAPIDO:       " + string.Format("{0:c}", ventarapido) + " " + rapidoporcentaje);
            }
            else
            {
                cadena.AppendLine("COMEDOR:      " + string.Format("{0:c}", ventacomedor));
                cadena.AppendLine("DOMICILIO:    " + string.Format("{0:c}", ventadomicilio));
                cadena.AppendLine("RAPIDO:       " + string.Format("{0:c}", ventarapido));
            }

            cadena.AppendLine("              ____________");
            // These totals are printed exactly as held in the fields, with no rounding here,
            // unlike the check statistics below.
            cadena.AppendLine("SUBTOTAL:         " + string.Format("{0:c}", ventasindescuento));
            cadena.AppendLine("-DESCUENTOS:      " + string.Format("{0:c}", totaldescuentoycortesiasinimpuesto));
            cadena.AppendLine("VENTA NETA:       " + string.Format("{0:c}", subtotalcondescuento));
            cadena.AppendLine("");
            cadena.AppendLine("IMPUESTOS TOTAL:  " + string.Format("{0:c}", ivaimporte));
            cadena.AppendLine("              ____________");
            cadena.AppendLine("VENTA CON IMP.:   " + string.Format("{0:c}", totalventa));
            cadena.AppendLine("");

            // The invoiced block appears only when the mostrarventafacturadacorte flag is set.
            if (mostrarventafacturadacorte)
            {
                cadena.AppendLine("========================================");
                cadena.AppendLine("VENTA FACTURADA:      " + string.Format("{0:c}", ventafacturada));
                cadena.AppendLine("PROPINA FACTURADA:    " + string.Format("{0:c}", propinafacturada));
                cadena.AppendLine("                      ____________");
                cadena.AppendLine("FACTURADO:            " + string.Format("{0:c}", facturado));
            }

            cadena.AppendLine("");
            cadena.AppendLine("========================================");

            DataRow[] foundRowsRapido;

            // The filter is evaluated by DataTable.Select against a quoted literal. The loop below
            // re-checks each row as a decimal before printing it.
            foundRowsRapido = dsRapido.Tables[0].Select("total>'0'");

            // When no quick-sale row matches, the whole section is left out, including its closing
            // separator.
            if (foundRowsRapido.Length > 0)
            {
                cadena.AppendLine("VENTA RAPIDA POR TIPO");
                cadena.AppendLine("");

                foreach (DataRow dr2 in foundRowsRapido)
                {
                    if (Convert.ToDecimal(dr2["total"].ToString()) > 0)
                    {
                        cadena.AppendLine(dr2["tipoventa"].ToString() + ": " + string.Format("{0:c}", Convert.ToDecimal(dr2["total"].ToString())));
                    }
                }

                cadena.AppendLine("");
                cadena.AppendLine("");

                cadena.AppendLine("========================================");
            }

            cadena.AppendLine("CUENTAS NORMALES:     " + nchequesnormales.ToString());
            cadena.AppendLine("CUENTAS CANCELADAS:   " + totalcancelados.ToString());
            cadena.AppendLine("CUENTAS CON DESCUENTO:" + nchequesdescuento.ToString());
            cadena.AppendLine("CUENTAS CON CORTESIA: " + nchequescortesia.ToString());
            // Average check and average consumption are rounded to two decimals away from zero
            // before formatting, so 12.345 shows as 12.35.
            cadena.AppendLine("CUENTAS PROMEDIO:     " + string.Format("{0:c}", Math.Round(nchequepromedio, 2, MidpointRounding.AwayFromZero)));
            cadena.AppendLine("CONSUMO PROMEDIO:     " + string.Format("{0:c}", Math.Round(nconsumopromedio, 2, MidpointRounding.AwayFromZero)));
            cadena.AppendLine("COMENSALES:           " + dsresumencorte.Tables[0].Rows[0]["nopersonas"].ToString());
            cadena.AppendLine("PROPINAS:             " + string.Format("{0:c}", Math.Round(Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["propina"].ToString()), 2, MidpointRounding.AwayFromZero)));
            cadena.AppendLine("CARGOS:               " + string.Format("{0:c}", Math.Round(Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["cargo"].ToString()), 2, MidpointRounding.AwayFromZero)));
            cadena.AppendLine("DESCUENTO MONEDERO:   " + string.Format("{0:c}", Math.Round(Convert.ToDecimal(dsresumencorte.Tables[0].Rows[0]["descuentomonedero"].ToString()), 2, MidpointRounding.AwayFromZero)));

            // Prints one initial/final folio pair for each series row, so several series yield
            // several pairs.
            foreach (DataRow dr in dsSeriesFolios.Tables[0].Rows)
            {
                string seriesebcianormal = "";
                // A non-empty series gets a "SERIE " prefix. A blank series prints the folio with
                // no prefix.
                if (!String.IsNullOrEmpty(dr["serie"].ToString()))
                {
                    seriesebcianormal = "SERIE " + dr["serie"].ToString();
                }
                else
                {
                    seriesebcianormal = dr["serie"].ToString();
                }
                // The folio values are passed as strings, which ignore the currency format
                // specifier, so they print exactly as stored.
                cadena.AppendLine("FOLIO INICIAL:        " + seriesebcianormal + string.Format("{0:c}", dr["folioini"].ToString()));
                cadena.AppendLine("FOLIO FINAL:          " + seriesebcianormal + string.Format("{0:c}", dr["foliofin"].ToString()));
            }

            cadena.AppendLine("CORTESIA ALIMENTOS:   " + string.Format("{0:c}", Math.Round(cortesiaalimentos, 2, MidpointRounding.AwayFromZero)));
            cadena.AppendLine("CORTESIA BEBIDAS:     " + string.Format("{0:c}", Math.Round(cortesiabebidas, 2, MidpointRounding.AwayFromZero)));
            cadena.AppendLine("CORTESIA OTROS:       " + string.Format("{0:c}", Math.Round(cortesiaotros, 2, MidpointRounding.AwayFromZero)));
            cadena.AppendLine("                      ____________");
            // The total is rounded after summing the unrounded amounts, so it can differ from the
            // sum of the printed lines. For example, three amounts of 0.005 each print as 0.01,
            // giving 0.03, while their total 0.015 prints as 0.02.
            cadena.AppendLine("TOTAL CORTESIAS:      " + string.Format("{0:c}", Math.Round(cortesiaalimentos + cortesiabebidas + cortesiaotros, 2, MidpointRounding.AwayFromZero)));

            cadena.AppendLine("DESCUENTO ALIMENTOS:  " + string.Format("{0:c}", Math.Round(descuentoalimentos, 2, MidpointRounding.AwayFromZero)));
            cadena.AppendLine("DESCUENTO BEBIDAS:    " + string.Format("{0:c}", Math.Round(descuentobebidas, 2, MidpointRounding.AwayFromZero)));
            cadena.AppendLine("DESCUENTO OTROS:      " + string.Format("{0:c}", Math.Round(descuentootros, 2, MidpointRounding.AwayFromZero)));
            cadena.AppendLine("                      ____________");
            // Discount totals are rounded in the same way, after summing, so the same difference
            // of one cent can appear here.
            cadena.AppendLine("TOTAL DESCUENTOS:     " + string.Format("{0:c}", Math.Round(descuentoalimentos + descuentobebidas + descuentootros, 2, MidpointRounding.AwayFromZero)));

            // The log path is fixed. AppendAllText creates the file if it is missing, but throws
            // if the directory does not exist. That exception happens before the return, so the
            // caller gets no summary.
            string strPath = "C:\\renravel\\log_correos.txt";
            // Entries are appended with no trailing line break, so consecutive entries run
            // together. The date and time text follows the current culture.
            File.AppendAllText(strPath, DateTime.Now.ToShortDateString() + "-" + DateTime.Now.ToShortTimeString() + "Prebloques: " + cadena + " (GenerarPDF).");

            // The same text that was logged is returned to the caller to be used as the e-mail
            // summary.
            return cadena.ToString();
        }
    }
}
