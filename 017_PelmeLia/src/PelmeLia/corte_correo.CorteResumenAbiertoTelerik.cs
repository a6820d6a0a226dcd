/*
 * Fills a Telerik report's parameters with a summary of a shift whose checks are still open. The
 * header comes from the first company row and the shift row. Check totals are computed in memory
 * from the dsCheques table, mostly restricted to unpaid, uncanceled checks. Item quantities per
 * product classification come from three SQL queries run through conexion. The method then zeroes
 * canceled checks in place and builds a one-row totals table from every remaining check. Many
 * results are kept in instance fields shared with the rest of the partial class, and several
 * report fields are set from fields this method reads but never assigns.
 */
using System;
using System.Data;
using System.IO.Ports;
using System.Windows.Forms;
using ConexionDB;
using System.Web;
using System.Net.Mail;
using Telerik.Reporting.Processing;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Telerik.Reporting;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;



namespace PelmeLia
{
    public partial class corte_correo : InterFaceCorteSend
    {
        private static decimal DecimalOCero(object suma)
        {
            return suma is DBNull ? 0 : Convert.ToDecimal(suma);
        }

        /// <summary>
        /// Writes only into reporte.ReportParameters and into instance fields; it returns nothing.
        /// dsCheques is edited in place: canceled rows are zeroed, so the caller's DataSet sees
        /// those changes afterwards. conexion is used for the three quantity queries and is passed
        /// on to calculaivaservicio. Only the first row of dsEmpresa is read. From dsTurnos it
        /// reads the columns apertura, cierre, idestacion and cajero.
        /// </summary>
        private void CorteResumenAbierto(ref conectiondb conexion, int idturno, DataRow dsTurnos, DataRow[] dsEmpresa, string registrocontribuyente, Report reporte, DataSet dsCheques, DataSet dsTopMeseros, DataSet dsTopProductos)
        {

            // With no company row, the five header parameters are left untouched rather than
            // blanked.
            if (dsEmpresa.Length > 0)
            {
                reporte.ReportParameters["Empresa"].Value = dsEmpresa[0]["nombre"].ToString();
                reporte.ReportParameters["RazonSocial"].Value = dsEmpresa[0]["razonsocial"].ToString();
                // The label passed in registrocontribuyente goes before the tax id with ": "
                // between them, so a label "L" and an id "X1" print as "L: X1".
                reporte.ReportParameters["RFC"].Value = registrocontribuyente + ": " + dsEmpresa[0]["rfc"].ToString();
                reporte.ReportParameters["Direccion"].Value = dsEmpresa[0]["direccion"].ToString();
                reporte.ReportParameters["Sucursal"].Value = dsEmpresa[0]["sucursal"].ToString();
            }

            // Parámetros y datos del reporte
            reporte.ReportParameters["FechaHoraCorte"].Value = "DEL:" + Convert.ToDateTime(dsTurnos["apertura"]).ToShortDateString() + (dsTurnos["cierre"] == DBNull.Value ? " A " + DateTime.Now.ToShortTimeString() : " AL " + Convert.ToDateTime(dsTurnos["cierre"]).ToShortDateString());
            // Caja shows the station id of the shift row.
            reporte.ReportParameters["Caja"].Value = dsTurnos["idestacion"].ToString();
            // The shift number printed comes from the field txtidturno, while the idturno
            // parameter is used only in the SQL filters below.
            reporte.ReportParameters["IDTurno"].Value = txtidturno;
            reporte.ReportParameters["Cajero"].Value = dsTurnos["cajero"].ToString();

            // Everything below runs only when dsCheques has at least one row; with an empty table
            // only the header and date parameters are set. The filtered sums that follow pass
            // Compute's result to DecimalOCero, and Compute returns DBNull when no row matches.
            // So a shift without unpaid, uncanceled checks gives 0 for them.
            if (dsCheques.Tables[0].Rows.Count > 0)
            {

                //BEBIDAS



                descuentobebidas = Math.Round(DecimalOCero(dsCheques.Tables[0].Compute("sum(totaldescuentobebidas)", "pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                // Each category total is summed over unpaid, uncanceled checks only and rounded to
                // two places with midpoint away from zero, so 12.345 becomes 12.35.
                cortesiabebidas = Math.Round(DecimalOCero(dsCheques.Tables[0].Compute("sum(totalcortesiabebidas)", "pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);

                //ALIMENTOS
                descuentoalimentos = Math.Round(DecimalOCero(dsCheques.Tables[0].Compute("sum(totaldescuentoalimentos)", "pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                cortesiaalimentos = Math.Round(DecimalOCero(dsCheques.Tables[0].Compute("sum(totalcortesiaalimentos)", "pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);

                //OTROS
                descuentootros = Math.Round(DecimalOCero(dsCheques.Tables[0].Compute("sum(totaldescuentootros)", "pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                cortesiaotros = Math.Round(DecimalOCero(dsCheques.Tables[0].Compute("sum(totalcortesiaotros)", "pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);

                // Combined discount and courtesy amount for the open checks, used later as
                // VentaTSDescuentos.
                totaldescuentoycortesiasinimpuesto = Math.Round(DecimalOCero(dsCheques.Tables[0].Compute("sum(totaldescuentoycortesia)", "pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                alimentos = Math.Round(DecimalOCero(dsCheques.Tables[0].Compute("sum(totalalimentossindescuentos)", "pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                bebidas = Math.Round(DecimalOCero(dsCheques.Tables[0].Compute("sum(totalbebidassindescuentos)", "pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                otros = Math.Round(DecimalOCero(dsCheques.Tables[0].Compute("sum(totalotrossindescuentos)", "pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                // The category total is built from the three already-rounded category sums. It is
                // the base for the category percentages below.
                sumabebalimotros = Math.Round(alimentos + bebidas + otros, 2, MidpointRounding.AwayFromZero);
                ivaimporte = Math.Round(DecimalOCero(dsCheques.Tables[0].Compute("sum(totalimpuesto1)", "pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                ventasindescuento = Math.Round(DecimalOCero(dsCheques.Tables[0].Compute("sum(totalsindescuento)", "pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);

                // Subtracts the summed discount amounts from the summed subtotals before rounding
                // once. For example, 1000.004 minus 50.001 gives 950.003, which prints as 950.00.
                totalsinimpuestos = Math.Round(DecimalOCero(dsCheques.Tables[0].Compute("sum(subtotal)", "pagado=0 and cancelado=0")) - DecimalOCero(dsCheques.Tables[0].Compute("sum(descuentoimporte)", "pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);

                // Net sale after discounts, shown later as VentaTSVentaNeta.
                subtotalcondescuento = Math.Round(DecimalOCero(dsCheques.Tables[0].Compute("sum(subtotalcondescuento)", "pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                // Counts units sold in classification 1 for this shift, joining detail lines to
                // their check, product and group. Only checks with cancelado and pagado both 0 are
                // included. ISNULL makes the query return 0 instead of NULL when nothing matches,
                // so the single row always converts.
                DataSet dsa = conexion.seleccionasqlds("SELECT ISNULL(SUM(tempcheqdet.cantidad),0) as cantidad FROM productos INNER JOIN  tempcheqdet ON Productos.idproducto=tempcheqdet.idproducto INNER JOIN tempcheques ON tempcheques.folio = tempcheqdet.foliodet INNER JOIN grupos ON Grupos.idgrupo=Productos.idgrupo WHERE idturno=" + idturno + " AND CAST(tempcheques.cancelado as int)=0 AND CAST(tempcheques.pagado as int)=0 AND grupos.clasificacion=1");
                if (dsa.Tables[0].Rows.Count > 0)
                {
                    // Classification 1 quantities go to cantidadbebidas.
                    cantidadbebidas = Convert.ToDecimal(dsa.Tables[0].Rows[0]["cantidad"]);
                }

                // Same query as above, but for classification 2, whose quantity goes to
                // cantidadalimentos.
                dsa = conexion.seleccionasqlds("SELECT ISNULL(SUM(tempcheqdet.cantidad),0) as cantidad FROM productos INNER JOIN  tempcheqdet ON Productos.idproducto=tempcheqdet.idproducto INNER JOIN tempcheques ON tempcheques.folio = tempcheqdet.foliodet INNER JOIN grupos ON Grupos.idgrupo=Productos.idgrupo WHERE idturno=" + idturno + " AND CAST(tempcheques.cancelado as int)=0 AND CAST(tempcheques.pagado as int)=0 AND grupos.clasificacion=2");
                if (dsa.Tables[0].Rows.Count > 0)
                {
                    cantidadalimentos = Convert.ToDecimal(dsa.Tables[0].Rows[0]["cantidad"]);
                }

                // Same query again for classification 3, whose quantity goes to cantidadotros.
                dsa = conexion.seleccionasqlds("SELECT ISNULL(SUM(tempcheqdet.cantidad),0) as cantidad FROM productos INNER JOIN  tempcheqdet ON Productos.idproducto=tempcheqdet.idproducto INNER JOIN tempcheques ON tempcheques.folio = tempcheqdet.foliodet INNER JOIN grupos ON Grupos.idgrupo=Productos.idgrupo WHERE idturno=" + idturno + " AND CAST(tempcheques.cancelado as int)=0 AND CAST(tempcheques.pagado as int)=0 AND grupos.clasificacion=3");
                if (dsa.Tables[0].Rows.Count > 0)
                {
                    cantidadotros = Convert.ToDecimal(dsa.Tables[0].Rows[0]["cantidad"]);
                }

                // Checking Select first avoids handing a DBNull sum to Convert.ToDecimal when no
                // open check has this service type. In that case ventacomedor keeps whatever value
                // the field already held.
                if (dsCheques.Tables[0].Select("tipodeservicio=1 and pagado=0 and cancelado=0").Length > 0)
                {
                    ventacomedor = Math.Round(Convert.ToDecimal(dsCheques.Tables[0].Compute("sum(totalsindescuento)", "tipodeservicio=1 and pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);

                }

                // Service type 2 feeds ventadomicilio, with the same guard and the same kept-value
                // behaviour when absent.
                if (dsCheques.Tables[0].Select("tipodeservicio=2 and pagado=0 and cancelado=0").Length > 0)
                {
                    ventadomicilio = Math.Round(Convert.ToDecimal(dsCheques.Tables[0].Compute("sum(totalsindescuento)", "tipodeservicio=2 and pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                }

                // Service type 3 feeds ventarapido, with the same guard.
                if (dsCheques.Tables[0].Select("tipodeservicio=3 and pagado=0 and cancelado=0").Length > 0)
                {
                    ventarapido = Math.Round(Convert.ToDecimal(dsCheques.Tables[0].Compute("sum(totalsindescuento)", "tipodeservicio=3 and pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                }
                // Each part is already rounded to two places, so the sum needs no further
                // rounding.
                sumaventatiposervicio = ventacomedor + ventadomicilio + ventarapido;

                // The guard prevents division by zero. When the sum is zero the percentage string
                // is not assigned and keeps its previous value. For comedor 100, domicilio 200 and
                // rapido 0, the sum is 300, giving comedor "(33.33%)".
                if (sumaventatiposervicio > 0)
                {
                    comedorporcentaje = "(" + Math.Round(((ventacomedor / sumaventatiposervicio) * 100), 2, MidpointRounding.AwayFromZero).ToString() + "%)";
                }

                if (sumaventatiposervicio > 0)
                {
                    // With the same figures, 200 / 300 * 100 = 66.666… rounds to 66.67, so
                    // domicilio shows "(66.67%)".
                    domicilioporcentaje = "(" + Math.Round(((ventadomicilio / sumaventatiposervicio) * 100), 2, MidpointRounding.AwayFromZero).ToString() + "%)";
                }

                if (sumaventatiposervicio > 0)
                {
                    // Rapido with 0 sales shows a zero percentage whenever the service-type sum is
                    // positive.
                    rapidoporcentaje = "(" + Math.Round(((ventarapido / sumaventatiposervicio) * 100), 2, MidpointRounding.AwayFromZero).ToString() + "%)";
                }

                // Category shares use the same pattern over sumabebalimotros. For bebidas 50,
                // alimentos 100 and otros 0, the sum is 150, so bebidas is 33.33 and alimentos is
                // 66.67.
                if (sumabebalimotros > 0)
                {
                    bebidasporcentaje = "(" + Math.Round(((bebidas / sumabebalimotros) * 100), 2, MidpointRounding.AwayFromZero).ToString() + "%)";
                }
                // Skipped when all categories are zero, which leaves alimentosporcentaje
                // unchanged.
                if (sumabebalimotros > 0)
                {
                    alimentosporcentaje = "(" + Math.Round(((alimentos / sumabebalimotros) * 100), 2, MidpointRounding.AwayFromZero).ToString() + "%)";
                }
                // Skipped when all categories are zero, which leaves otrosporcentaje unchanged.
                if (sumabebalimotros > 0)
                {
                    otrosporcentaje = "(" + Math.Round(((otros / sumabebalimotros) * 100), 2, MidpointRounding.AwayFromZero).ToString() + "%)";
                }

                //RECORRE LOS CHEQUES PARA DEJAR EL TOTAL EN CERO SI ESTAM CANCELADO
                foreach (DataRow row in dsCheques.Tables[0].Rows)
                {
                    // This runs after the filtered sums above, which already exclude canceled
                    // checks, and before the unfiltered sums below. The zeroed columns therefore
                    // contribute nothing from canceled checks. numcheque and descuentomonedero are
                    // not zeroed, so canceled checks still count toward the folio range and the
                    // wallet-discount sum. Because descuento is zeroed, canceled checks also fall
                    // into neither the discount count nor the courtesy count. Convert.ToBoolean
                    // needs cancelado to be non-null.
                    if (Convert.ToBoolean(row["cancelado"]))
                    {
                        // BeginEdit and EndEdit group the fifteen assignments into one edit of the
                        // row.
                        row.BeginEdit();
                        row["nopersonas"] = 0;
                        row["total"] = 0;
                        row["subtotal"] = 0;
                        row["cargo"] = 0;
                        row["tarjeta"] = 0;
                        row["propina"] = 0;
                        row["efectivo"] = 0;
                        row["cambio"] = 0;
                        row["otros"] = 0;
                        row["vales"] = 0;
                        row["descuento"] = 0;
                        row["impresiones"] = 0;
                        row["reabiertas"] = 0;
                        row["idcliente"] = 0;
                        row["totalimportedescuentos"] = 0;
                        row.EndEdit();
                    }
                }


                // Builds a one-row table of totals over every check in dsCheques, paid or not. The
                // columns are added without a type, so they are string columns and each assigned
                // value is stored as text. Later reads therefore call ToString and
                // Convert.ToDecimal.
                DataSet dsNuevo = new DataSet();
                dsNuevo.Tables.Add();
                dsNuevo.Tables[0].Columns.Add("minfolio");
                dsNuevo.Tables[0].Columns.Add("maxfolio");
                dsNuevo.Tables[0].Columns.Add("efectivo");
                dsNuevo.Tables[0].Columns.Add("tarjeta");
                dsNuevo.Tables[0].Columns.Add("vales");
                dsNuevo.Tables[0].Columns.Add("total");
                dsNuevo.Tables[0].Columns.Add("otros");
                dsNuevo.Tables[0].Columns.Add("nopersonas");
                dsNuevo.Tables[0].Columns.Add("propina");
                dsNuevo.Tables[0].Columns.Add("cambio");
                dsNuevo.Tables[0].Columns.Add("cargo");
                dsNuevo.Tables[0].Columns.Add("descuentomonedero");

                var row2 = dsNuevo.Tables[0].NewRow();
                // The folio range has no filter, so it spans all checks including canceled ones.
                row2["minfolio"] = Convert.ToInt32(dsCheques.Tables[0].Compute("min(numcheque)", ""));
                row2["maxfolio"] = Convert.ToInt32(dsCheques.Tables[0].Compute("max(numcheque)", ""));
                // The conditional binds the addition to its second branch only. A sum of 500 with
                // efectivocxc 20 stores 520, but a DBNull sum stores 0 and efectivocxc is not
                // added.
                row2["efectivo"] = (dsCheques.Tables[0].Compute("sum(efectivo)", "") is DBNull ? 0 : Convert.ToDecimal(dsCheques.Tables[0].Compute("sum(efectivo)", "")) + efectivocxc);
                // Same pattern as efectivo, using tarjetacxc.
                row2["tarjeta"] = (dsCheques.Tables[0].Compute("sum(tarjeta)", "") is DBNull ? 0 : Convert.ToDecimal(dsCheques.Tables[0].Compute("sum(tarjeta)", "")) + tarjetacxc);
                // Same pattern, using valescxc.
                row2["vales"] = (dsCheques.Tables[0].Compute("sum(vales)", "") is DBNull ? 0 : Convert.ToDecimal(dsCheques.Tables[0].Compute("sum(vales)", "")) + valescxc);
                // The total, diners, tips, change, charges and wallet discount have no cxc amount
                // added.
                row2["total"] = (dsCheques.Tables[0].Compute("sum(total)", "") is DBNull ? 0 : Convert.ToDecimal(dsCheques.Tables[0].Compute("sum(total)", "")));
                row2["otros"] = (dsCheques.Tables[0].Compute("sum(otros)", "") is DBNull ? 0 : Convert.ToDecimal(dsCheques.Tables[0].Compute("sum(otros)", "")) + otroscxc);
                row2["nopersonas"] = (dsCheques.Tables[0].Compute("sum(nopersonas)", "") is DBNull ? 0 : Convert.ToDecimal(dsCheques.Tables[0].Compute("sum(nopersonas)", "")));
                row2["propina"] = (dsCheques.Tables[0].Compute("sum(propina)", "") is DBNull ? 0 : Convert.ToDecimal(dsCheques.Tables[0].Compute("sum(propina)", "")));
                row2["cambio"] = (dsCheques.Tables[0].Compute("sum(cambio)", "") is DBNull ? 0 : Convert.ToDecimal(dsCheques.Tables[0].Compute("sum(cambio)", "")));
                row2["cargo"] = (dsCheques.Tables[0].Compute("sum(cargo)", "") is DBNull ? 0 : Convert.ToDecimal(dsCheques.Tables[0].Compute("sum(cargo)", "")));
                row2["descuentomonedero"] = (dsCheques.Tables[0].Compute("sum(descuentomonedero)", "") is DBNull ? 0 : Convert.ToDecimal(dsCheques.Tables[0].Compute("sum(descuentomonedero)", "")));

                // Keeps the charge sum as a decimal field in addition to the text copy stored in
                // row2.
                totalcargos = (dsCheques.Tables[0].Compute("sum(cargo)", "") is DBNull ? 0 : Convert.ToDecimal(dsCheques.Tables[0].Compute("sum(cargo)", "")));

                // The comparison works on text because the column is a string column. Zero diners
                // is replaced by 1, so RepNumComensales never prints 0 when the sum formats as
                // "0".
                if (row2["nopersonas"].ToString() == "0")
                {
                    row2["nopersonas"] = 1;
                }

                // The row must be added before the Rows[0] reads further down.
                dsNuevo.Tables[0].Rows.Add(row2);

                // These two are rounded to decimalespdv places rather than to two. propinatotal
                // sums over all rows, with canceled rows already zeroed; totalventa sums over
                // unpaid, uncanceled checks only.
                propinatotal = Math.Round(Convert.ToDecimal(dsCheques.Tables[0].Compute("sum(propina)", "")), decimalespdv, MidpointRounding.AwayFromZero);
                totalventa = Math.Round(DecimalOCero(dsCheques.Tables[0].Compute("sum(total)", "pagado=0 and cancelado=0")), decimalespdv, MidpointRounding.AwayFromZero);
                // A check with a discount strictly between 0 and 100 counts as discounted; exactly
                // 100 counts as a courtesy. A discount of 25 is counted here, and 100 is counted
                // on the next line.
                nchequesdescuento = Convert.ToDecimal(dsCheques.Tables[0].Select("descuento>0 and descuento<100").Length);
                nchequescortesia = Convert.ToDecimal(dsCheques.Tables[0].Select("descuento=100").Length);


                // Prepares an empty three-column table that calculaivaservicio receives by
                // reference. It is called together with dsCheques and the detail table name
                // "tempcheqdet".
                DataSet dsImp = new DataSet();
                dsImp.Tables.Add();
                dsImp.Tables[0].Columns.Add("impuesto1");
                dsImp.Tables[0].Columns.Add("importe");
                dsImp.Tables[0].Columns.Add("venta");
                calculaivaservicio(ref conexion, ref dsImp, dsCheques, "tempcheqdet");


                // nchequesnormales, totalcancelados, nchequepromedio and nconsumopromedio are not
                // assigned in this method, so their values must already be in the fields when it
                // runs.
                reporte.ReportParameters["RepNormales"].Value = nchequesnormales.ToString();
                reporte.ReportParameters["RepCanceladas"].Value = totalcancelados.ToString();
                reporte.ReportParameters["RepConDescuento"].Value = nchequesdescuento.ToString();
                reporte.ReportParameters["RepConCortesia"].Value = nchequescortesia.ToString();
                // Currency text uses the "c" format of the current culture, after midpoint-away
                // rounding to two places.
                reporte.ReportParameters["RepCuentaPromedio"].Value = String.Format("{0:c}", Math.Round(nchequepromedio, 2, MidpointRounding.AwayFromZero));
                reporte.ReportParameters["RepTicketPromedio"].Value = String.Format("{0:c}", Math.Round(nconsumopromedio, 2, MidpointRounding.AwayFromZero));
                // Values read back from dsNuevo are text, so they are reparsed with
                // Convert.ToDecimal under the same culture used to write them.
                reporte.ReportParameters["RepNumComensales"].Value = dsNuevo.Tables[0].Rows[0]["nopersonas"].ToString();
                reporte.ReportParameters["RepPropinas"].Value = String.Format("{0:c}", Math.Round(Convert.ToDecimal(dsNuevo.Tables[0].Rows[0]["propina"].ToString()), 2, MidpointRounding.AwayFromZero));
                reporte.ReportParameters["RepCargos"].Value = String.Format("{0:c}", Math.Round(Convert.ToDecimal(dsNuevo.Tables[0].Rows[0]["cargo"].ToString()), 2, MidpointRounding.AwayFromZero));
                reporte.ReportParameters["RepDescuentoMonedero"].Value = String.Format("{0:c}", Math.Round(Convert.ToDecimal(dsNuevo.Tables[0].Rows[0]["descuentomonedero"].ToString()), 2, MidpointRounding.AwayFromZero));
                // Courtesies and discounts shown here are the per-category sums from the unpaid,
                // uncanceled checks, added together.
                reporte.ReportParameters["RepCortesias"].Value = String.Format("{0:c}", Math.Round(cortesiaalimentos + cortesiabebidas + cortesiaotros, 2, MidpointRounding.AwayFromZero));
                reporte.ReportParameters["RepDescuentos"].Value = String.Format("{0:c}", Math.Round(descuentoalimentos + descuentobebidas + descuentootros, 2, MidpointRounding.AwayFromZero));

                //TIPO MENU ALIMENTOS
                if (Convert.ToDecimal(dsNuevo.Tables[0].Rows[0]["total"].ToString()) > 0)
                {
                    // With a positive overall total, the second line pairs the category share with
                    // the unit count, for example "(66.67%) 12".
                    reporte.ReportParameters["VentaTPAlimentos"].Value = String.Format("{0:c}", alimentos);
                    reporte.ReportParameters["VentaTPAlimentosDos"].Value = alimentosporcentaje + " " + Math.Round(cantidadalimentos, 2, MidpointRounding.AwayFromZero);
                    reporte.ReportParameters["VentaTPBebidas"].Value = String.Format("{0:c}", bebidas);
                    reporte.ReportParameters["VentaTPBebidasDos"].Value = bebidasporcentaje + " " + Math.Round(cantidadbebidas, 2, MidpointRounding.AwayFromZero);
                    reporte.ReportParameters["VentaTPOtros"].Value = String.Format("{0:c}", otros);
                    reporte.ReportParameters["VentaTPOtrosDos"].Value = otrosporcentaje + " " + Math.Round(cantidadotros, 2, MidpointRounding.AwayFromZero);
                }
                else
                {
                    // When the overall total is not positive, the category amounts still print but
                    // the percentage and quantity lines are blank.
                    reporte.ReportParameters["VentaTPAlimentos"].Value = String.Format("{0:c}", alimentos);
                    reporte.ReportParameters["VentaTPAlimentosDos"].Value = "";
                    reporte.ReportParameters["VentaTPBebidas"].Value = String.Format("{0:c}", bebidas);
                    reporte.ReportParameters["VentaTPBebidasDos"].Value = "";
                    reporte.ReportParameters["VentaTPOtros"].Value = String.Format("{0:c}", otros);
                    reporte.ReportParameters["VentaTPOtrosDos"].Value = "";
                }

                //TIPO MENU SERVICIO
                if (Convert.ToDecimal(dsNuevo.Tables[0].Rows[0]["total"].ToString()) > 0)
                {
                    // Service amounts get their percentage appended, so comedor might read as its
                    // currency amount followed by "(33.33%)".
                    reporte.ReportParameters["VentaTSComedor"].Value = String.Format("{0:c}", ventacomedor) + " " + comedorporcentaje;
                    reporte.ReportParameters["VentaTSDomicilio"].Value = String.Format("{0:c}", ventadomicilio) + " " + domicilioporcentaje;
                    reporte.ReportParameters["VentaTSRapido"].Value = String.Format("{0:c}", ventarapido) + " " + rapidoporcentaje;
                }
                else
                {
                    // Without a positive total, only the currency amounts print.
                    reporte.ReportParameters["VentaTSComedor"].Value = String.Format("{0:c}", ventacomedor);
                    reporte.ReportParameters["VentaTSDomicilio"].Value = String.Format("{0:c}", ventadomicilio);
                    reporte.ReportParameters["VentaTSRapido"].Value = String.Format("{0:c}", ventarapido);
                }



                // All five values come from unpaid, uncanceled checks only.
                reporte.ReportParameters["VentaTSSubtotal"].Value = String.Format("{0:c}", ventasindescuento);
                reporte.ReportParameters["VentaTSDescuentos"].Value = String.Format("{0:c}", totaldescuentoycortesiasinimpuesto);
                reporte.ReportParameters["VentaTSVentaNeta"].Value = String.Format("{0:c}", subtotalcondescuento);
                reporte.ReportParameters["VentaTSImpuestoTotal"].Value = String.Format("{0:c}", ivaimporte);
                reporte.ReportParameters["VentaTSVentaConImpuesto"].Value = String.Format("{0:c}", totalventa);

                // The cash-box section is set to empty strings, so those report fields print blank
                // in this summary.
                reporte.ReportParameters["CajaFondoInicial"].Value = "";
                reporte.ReportParameters["CajaEfectivo"].Value = "";
                reporte.ReportParameters["CajaTarjeta"].Value = "";
                reporte.ReportParameters["CajaVales"].Value = "";
                reporte.ReportParameters["CajaOtros"].Value = "";
                reporte.ReportParameters["CajaDepositosEfectivo"].Value = "";
                reporte.ReportParameters["CajaRetirosEfectivo"].Value = "";
                reporte.ReportParameters["CajaPropinasPagadas"].Value = "";
                reporte.ReportParameters["CajaSaldoFinal"].Value = "";
                reporte.ReportParameters["CajaEfectivoFinal"].Value = "";



                // The invoicing fields are also left blank.
                reporte.ReportParameters["Rpventafacturada"].Value = "";
                reporte.ReportParameters["Rppropinafacturada"].Value = "";
                reporte.ReportParameters["Rpfacturado"].Value = "";

                // Folio fields are blanked even though a folio range was computed in dsNuevo.
                reporte.ReportParameters["RepFolioInicial"].Value = "";
                reporte.ReportParameters["RepFolioFinal"].Value = "";


                // The detail sections and the plain sale and tax fields print empty.
                reporte.ReportParameters["DTipoRapidoVentas"].Value = "";
                reporte.ReportParameters["DFormasPagoVentas"].Value = "";
                reporte.ReportParameters["DFormasPagoPropinas"].Value = "";
                reporte.ReportParameters["DVentasPorArea"].Value = "";

                reporte.ReportParameters["VentaTSVenta"].Value = "";
                reporte.ReportParameters["VentaTSImpuesto"].Value = "";



                // Top waiters are taken in the row order of dsTopMeseros, and only the first three
                // rows are read. The (decimal) cast needs totalmesero to be a decimal column; any
                // other type fails the unbox.
                if (dsTopMeseros.Tables[0].Rows.Count > 0)
                {
                    reporte.ReportParameters["TopMeseroUno"].Value = dsTopMeseros.Tables[0].Rows[0]["nombre"].ToString();
                    // "C" formats with the current culture's currency.
                    reporte.ReportParameters["TopMeseroUnoMonto"].Value = ((decimal)dsTopMeseros.Tables[0].Rows[0]["totalmesero"]).ToString("C");
                }
                else
                {
                    // With no waiter row, a dash line and the fixed literal "$0.00" are shown,
                    // which does not follow the culture format.
                    reporte.ReportParameters["TopMeseroUno"].Value = "----------";
                    reporte.ReportParameters["TopMeseroUnoMonto"].Value = "$0.00";

                }

                // The second waiter slot is filled only when at least two rows exist; otherwise
                // the same placeholders are used.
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

                // The third slot needs at least three rows.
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


                // Up to ten products are shown, in the row order of dsTopProductos. Each slot
                // falls back to "0", dashes and "$0.00" when its row is absent.
                if (dsTopProductos.Tables[0].Rows.Count > 0)
                {
                    // Math.Round(decimal, 2) with no mode rounds half to even, unlike the
                    // away-from-zero rounding used elsewhere, so 2.345 becomes 2.34. The casts
                    // require cantidadproducto and totalproducto to be decimal columns.
                    reporte.ReportParameters["TopP1Cant"].Value = Math.Round((decimal)dsTopProductos.Tables[0].Rows[0]["cantidadproducto"], 2).ToString();
                    reporte.ReportParameters["TopP1Prod"].Value = dsTopProductos.Tables[0].Rows[0]["descripcion"].ToString();
                    reporte.ReportParameters["TopP1Monto"].Value = Math.Round((decimal)dsTopProductos.Tables[0].Rows[0]["totalproducto"], 2).ToString("C");
                }
                else
                {
                    // The placeholder for the first product slot when dsTopProductos is empty.
                    reporte.ReportParameters["TopP1Cant"].Value = "0";
                    reporte.ReportParameters["TopP1Prod"].Value = "----------";
                    reporte.ReportParameters["TopP1Monto"].Value = "$0.00";

                }

                // The second slot reads Rows[1] and is filled only when at least two rows exist.
                if (dsTopProductos.Tables[0].Rows.Count > 1)
                {
                    reporte.ReportParameters["TopP2Cant"].Value = Math.Round((decimal)dsTopProductos.Tables[0].Rows[1]["cantidadproducto"], 2).ToString();
                    reporte.ReportParameters["TopP2Prod"].Value = dsTopProductos.Tables[0].Rows[1]["descripcion"].ToString();
                    reporte.ReportParameters["TopP2Monto"].Value = Math.Round((decimal)dsTopProductos.Tables[0].Rows[1]["totalproducto"], 2).ToString("C");
                }
                else
                {
                    reporte.ReportParameters["TopP2Cant"].Value = "0";
                    reporte.ReportParameters["TopP2Prod"].Value = "----------";
                    reporte.ReportParameters["TopP2Monto"].Value = "$0.00";
                }


                // The third slot reads Rows[2].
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


                // The fourth slot reads Rows[3].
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


                // The fifth slot reads Rows[4].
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


                // The sixth slot reads Rows[5].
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


                // The seventh slot reads Rows[6].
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


                // The eighth slot reads Rows[7].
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


                // The ninth slot reads Rows[8].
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


                // The tenth and last slot reads Rows[9]. Any rows beyond the tenth are ignored.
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
}
