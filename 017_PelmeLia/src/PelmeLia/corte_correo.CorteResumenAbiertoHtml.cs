/*
 * Renders a cash-shift summary of unpaid checks as one HTML string by appending table rows to a
 * single text variable. It loads the unpaid checks for a company from tempcheques and sums them
 * with DataTable.Compute. It then queries item quantities per product group and stores the results
 * in class fields, which the markup later prints. Cancelled checks are zeroed in memory between
 * the filtered sums and the unfiltered ones, so that order matters. Tax lines come from
 * calculaivaservicio, which fills a small table before rendering. A separate helper releases a COM
 * object and forces a garbage collection.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Data;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Drawing.Printing;
using ThoughtWorks.QRCode.Codec;
using System.Drawing.Imaging;
using Telerik.Reporting;
using Telerik.Reporting.Processing;

namespace PelmeLia
{
    public partial class corte_correo: InterFaceCorteSend
    {
        //********************* CORTE X SOBRE CUENTAS ABIERTAS ***************

        //---CORTE CAJA RESUMIDO 
        #region "CorteCorreo"
        private string CorteResumenAbierto(ref ConexionDB.conectiondb conexion, int idturno, DataRow dsTurnos, DataRow[] dsEmpresa, string registrocontribuyente)
        {
            // The whole report is built as one string; every later step appends to texto, so the
            // order of statements is the order of rows in the output.
            string texto = "<html><head><title></title></head><body style='font-size: 10px;'>";

            // A single outer table holds the header rows and a two-cell row with the checks panel
            // on the left and the sales panel on the right.
            texto += "<table>";

            // The company header is written only when at least one company row was passed, and
            // only the first row is used; registrocontribuyente supplies the label printed before
            // the rfc value.
            if(dsEmpresa.Length >0)
            {
                texto = texto+"<tr><td  colspan='2'>" + dsEmpresa[0]["nombre"].ToString() + "</td></tr>";
                texto = texto + "<tr><td  colspan='2'>" + dsEmpresa[0]["razonsocial"].ToString() + "</td></tr>";
                texto = texto + "<tr><td  colspan='2'>" + registrocontribuyente + ": " + dsEmpresa[0]["rfc"].ToString() + "</td></tr>";
                texto = texto + "<tr><td  colspan='2'>" + dsEmpresa[0]["direccion"].ToString() + "</td></tr>";
                texto = texto + "<tr><td  colspan='2'>" + dsEmpresa[0]["sucursal"].ToString() + "</td></tr>";
            }

            // Empty colspan rows act as vertical spacers between header blocks.
            texto += "<tr><td colspan='2'></td></tr>";
            texto += "<tr><td colspan='2' align=\"center\">CORTE DE CAJA</td></tr>";
            // An open shift has a DBNull cierre, so it prints the opening date followed by " A "
            // and the current time; a closed shift prints "DEL:<opening date> AL <closing date>".
            texto += "<tr><td colspan='2' align=\"center\">DEL:" + ((System.DateTime)dsTurnos["apertura"]).ToShortDateString() + (dsTurnos["cierre"] != DBNull.Value ? " AL " + ((System.DateTime)dsTurnos["cierre"]).ToShortDateString() : " A " + System.DateTime.Now.ToShortTimeString()) + "</td></tr>";
            
            texto += "<tr><td colspan='2'></td></tr>";
            // idestacion and cajero come from the shift row; txtidturno is printed as the class
            // already holds it.
            texto = texto + "<tr><td colspan='2'>CAJA - ESTACION:" + dsTurnos["idestacion"].ToString() + "</td></tr>";
            texto = texto + "<tr><td colspan='2'>CAJERO:" + dsTurnos["cajero"].ToString() + "</td></tr>";
            texto = texto + "<tr><td colspan='2'>" + txtidturno + "</td></tr>";

            texto += "<tr><td colspan='2'></td></tr>";
            // Everything below this heading describes checks with pagado=0, whether or not they
            // are cancelled.
            texto += "<tr><td colspan='2'>INFORMACION DE CUENTAS ABIERTAS (NO PAGADAS)</td></tr>";

            

            // sql holds the main check query, and sql2 is reused for the three quantity queries;
            // ds keeps the check rows, while dsCantidad is overwritten by each quantity query.
            string sql;
            string sql2;
            DataSet ds;
            DataSet dsCantidad;
            DataRow dr;

            // The company id has single quotes doubled before it is embedded, so an id such as A'B
            // becomes A''B inside the literal; totalsinimpuestos is derived per row as subtotal
            // minus descuentoimporte, with ISNULL turning a null difference into 0.
            sql = @"SELECT tempcheques.*,totaldescuentoycortesia as totalimportedescuentos,isnull((subtotal-descuentoimporte),0) As totalsinimpuestos  FROM tempcheques WHERE idturno=" + idturno.ToString() + " AND CAST(pagado as int)=0 and idempresa='" + dsEmpresa[0]["idempresa"].ToString().Replace("'", "''") + "' order by numcheque";

            // seleccionasqlds returns a DataSet whose first table holds the rows; every later
            // calculation reads Tables[0].
            ds = conexion.seleccionasqlds(sql);
            // With no unpaid checks the whole summary is replaced by the single message in the
            // else branch.
            if (ds.Tables[0].Rows.Count > 0)
            {

                // These sums use the filter pagado=0 and cancelado=0, so cancelled checks are
                // excluded here even though they are still in the table. AwayFromZero rounding
                // turns 2.345 into 2.35, where the default banker's rounding would give 2.34.
                descuentobebidas = Math.Round(DecimalOCero(ds.Tables[0].Compute("sum(totaldescuentobebidas)", "pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                cortesiabebidas = Math.Round(DecimalOCero(ds.Tables[0].Compute("sum(totalcortesiabebidas)", "pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);

                descuentoalimentos = Math.Round(DecimalOCero(ds.Tables[0].Compute("sum(totaldescuentoalimentos)", "pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                cortesiaalimentos = Math.Round(DecimalOCero(ds.Tables[0].Compute("sum(totalcortesiaalimentos)", "pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);

                descuentootros = Math.Round(DecimalOCero(ds.Tables[0].Compute("sum(totaldescuentootros)", "pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                cortesiaotros = Math.Round(DecimalOCero(ds.Tables[0].Compute("sum(totalcortesiaotros)", "pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);

                // The combined discount-and-courtesy total is printed later as the "- DESCUENTOS"
                // line of the sales panel.
                totaldescuentoycortesiasinimpuesto = Math.Round(DecimalOCero(ds.Tables[0].Compute("sum(totaldescuentoycortesia)", "pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);

                // These are the category sales before discounts; the three amounts feed both the
                // product-type lines and the percentage base sumabebalimotros.
                alimentos = Math.Round(DecimalOCero(ds.Tables[0].Compute("sum(totalalimentossindescuentos)", "pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                bebidas = Math.Round(DecimalOCero(ds.Tables[0].Compute("sum(totalbebidassindescuentos)", "pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                otros = Math.Round(DecimalOCero(ds.Tables[0].Compute("sum(totalotrossindescuentos)", "pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                // sumabebalimotros is the denominator for the product-type percentages. For
                // example, 500 + 300 + 200 gives 1000, so food shows 50%.
                sumabebalimotros = Math.Round(alimentos + bebidas + otros, 2, MidpointRounding.AwayFromZero);


                // ivaimporte is the filtered tax sum printed as IMPUESTOS TOTAL, separate from the
                // per-rate lines that calculaivaservicio produces.
                ivaimporte = Math.Round(DecimalOCero(ds.Tables[0].Compute("sum(totalimpuesto1)", "pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);

                ventasindescuento = Math.Round(DecimalOCero(ds.Tables[0].Compute("sum(totalsindescuento)", "pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                // Subtotals and discount amounts are summed separately and subtracted before one
                // rounding, so the result is rounded once rather than per check.
                totalsinimpuestos = Math.Round(DecimalOCero(ds.Tables[0].Compute("sum(subtotal)", "pagado=0 and cancelado=0")) - DecimalOCero(ds.Tables[0].Compute("sum(descuentoimporte)", "pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                subtotalcondescuento = Math.Round(DecimalOCero(ds.Tables[0].Compute("sum(subtotalcondescuento)", "pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);

                // sumacantidad
                sql2 = "SELECT ISNULL(SUM(tempcheqdet.cantidad),0) as cantidad FROM productos INNER JOIN  tempcheqdet ON Productos.idproducto=tempcheqdet.idproducto INNER JOIN tempcheques ON tempcheques.folio = tempcheqdet.foliodet INNER JOIN grupos ON Grupos.idgrupo=Productos.idgrupo WHERE idturno=" + idturno.ToString() + " AND CAST(tempcheques.cancelado as int)=0 AND CAST(tempcheques.pagado as int)=0 AND tempcheques.idempresa='" + dsEmpresa[0]["idempresa"].ToString().Replace("'", "''") + "' AND grupos.clasificacion=1";
                // Each quantity query joins detail lines to products and groups, filters by the
                // idturno argument and one grupos.clasificacion value, and uses ISNULL(SUM, 0) so
                // a row with 0 comes back even when nothing matches. Value 1 feeds
                // cantidadbebidas, 2 feeds cantidadalimentos and 3 feeds cantidadotros.
                dsCantidad = conexion.seleccionasqlds(sql2);

                if (dsCantidad.Tables[0].Rows.Count > 0)
                {
                    // When the query returns no row, the field keeps whatever value it already
                    // had.
                    cantidadbebidas = System.Convert.ToDecimal(dsCantidad.Tables[0].Rows[0]["cantidad"]);
                }

                sql2 = "SELECT ISNULL(SUM(tempcheqdet.cantidad),0) as cantidad FROM productos INNER JOIN  tempcheqdet ON Productos.idproducto=tempcheqdet.idproducto INNER JOIN tempcheques ON tempcheques.folio = tempcheqdet.foliodet INNER JOIN grupos ON Grupos.idgrupo=Productos.idgrupo WHERE idturno=" + idturno.ToString() + " AND CAST(tempcheques.cancelado as int)=0 AND CAST(tempcheques.pagado as int)=0 AND tempcheques.idempresa='" + dsEmpresa[0]["idempresa"].ToString().Replace("'", "''") + "' AND grupos.clasificacion=2";
                dsCantidad = conexion.seleccionasqlds(sql2);

                if (dsCantidad.Tables[0].Rows.Count > 0)
                {
                    cantidadalimentos = System.Convert.ToDecimal(dsCantidad.Tables[0].Rows[0]["cantidad"]);
                }

                sql2 = "SELECT ISNULL(SUM(tempcheqdet.cantidad),0) as cantidad FROM productos INNER JOIN  tempcheqdet ON Productos.idproducto=tempcheqdet.idproducto INNER JOIN tempcheques ON tempcheques.folio = tempcheqdet.foliodet INNER JOIN grupos ON Grupos.idgrupo=Productos.idgrupo WHERE idturno=" + idturno.ToString() + " AND CAST(tempcheques.cancelado as int)=0 AND CAST(tempcheques.pagado as int)=0 AND tempcheques.idempresa='" + dsEmpresa[0]["idempresa"].ToString().Replace("'", "''") + "' AND grupos.clasificacion=3";
                dsCantidad = conexion.seleccionasqlds(sql2);

                if (dsCantidad.Tables[0].Rows.Count > 0)
                {
                    cantidadotros = System.Convert.ToDecimal(dsCantidad.Tables[0].Rows[0]["cantidad"]);
                }

                //---comedor
                if (ds.Tables[0].Select("tipodeservicio=1 and pagado=0 and cancelado=0").Length > 0)
                {
                    // The Select guard comes first because Compute returns DBNull when no row
                    // matches, and Convert.ToDecimal would then fail. When a service type has no
                    // rows, its sale field is left unchanged.
                    ventacomedor = Math.Round(System.Convert.ToDecimal(ds.Tables[0].Compute("sum(totalsindescuento)", "tipodeservicio=1 and pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                }
                //---domicilio
                if (ds.Tables[0].Select("tipodeservicio=2 and pagado=0 and cancelado=0").Length > 0)
                {
                    ventadomicilio = Math.Round(System.Convert.ToDecimal(ds.Tables[0].Compute("sum(totalsindescuento)", "tipodeservicio=2 and pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                }
                //---rapido
                if (ds.Tables[0].Select("tipodeservicio=3 and pagado=0 and cancelado=0").Length > 0)
                {
                    ventarapido = Math.Round(System.Convert.ToDecimal(ds.Tables[0].Compute("sum(totalsindescuento)", "tipodeservicio=3 and pagado=0 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                }
                // The three service sales add up to the base for their percentages. For example,
                // 600, 300 and 100 give 1000, so the percentages are 60, 30 and 10.
                sumaventatiposervicio = ventacomedor + ventadomicilio + ventarapido;
                // The greater-than-zero check prevents a division by zero; when the base is 0, the
                // percentage strings keep their previous values.
                if (sumaventatiposervicio > 0) { comedorporcentaje = "(" + Math.Round((ventacomedor / sumaventatiposervicio * 100), 2, MidpointRounding.AwayFromZero).ToString() + "%)"; }
                if (sumaventatiposervicio > 0) { domicilioporcentaje = "(" + Math.Round((ventadomicilio / sumaventatiposervicio * 100), 2, MidpointRounding.AwayFromZero).ToString() + "%)"; }
                if (sumaventatiposervicio > 0) { rapidoporcentaje = "(" + Math.Round((ventarapido / sumaventatiposervicio * 100), 2, MidpointRounding.AwayFromZero).ToString() + "%)"; }

                // The same guarded pattern applies to product types, wrapping each rounded
                // percentage in parentheses for display beside the amount.
                if (sumabebalimotros > 0) { bebidasporcentaje = "(" + Math.Round(((bebidas / sumabebalimotros) * 100), 2, MidpointRounding.AwayFromZero).ToString() + "%)"; }
                if (sumabebalimotros > 0) { alimentosporcentaje = "(" + Math.Round(((alimentos / sumabebalimotros) * 100), 2, MidpointRounding.AwayFromZero).ToString() + "%)"; }
                if (sumabebalimotros > 0) { otrosporcentaje = "(" + Math.Round(((otros / sumabebalimotros) * 100), 2, MidpointRounding.AwayFromZero).ToString() + "%)"; }
                
                // Cancelled checks are zeroed only in the in-memory table, and nothing here writes
                // the change back. This has to happen after the filtered sums and before the
                // unfiltered sums below. Those sums use an empty filter and would otherwise count
                // cancelled amounts, diners and tips. Zeroing descuento also keeps cancelled
                // checks out of the discount and courtesy counts.
                foreach (DataRow rs in ds.Tables[0].Rows)
                {
                    if (Convert.ToBoolean(rs["cancelado"]))
                    {
                        rs.BeginEdit();
                        rs["nopersonas"] = 0;
                        rs["total"] = 0;
                        rs["subtotal"] = 0;
                        rs["cargo"] = 0;
                        rs["tarjeta"] = 0;
                        rs["propina"] = 0;
                        rs["efectivo"] = 0;
                        rs["cambio"] = 0;
                        rs["otros"] = 0;
                        rs["vales"] = 0;
                        rs["descuento"] = 0;
                        rs["impresiones"] = 0;
                        rs["reabiertas"] = 0;
                        rs["idcliente"] = 0;
                        rs["totalimportedescuentos"] = 0;
                        rs.EndEdit();
                    }
                }

                // ds1 holds a single summary row. Columns.Add with only a name creates string
                // columns, so each total is stored as text and later read back through ToString
                // and Convert.ToDecimal.
                DataSet ds1 = new DataSet();
                ds1.Tables.Add();

                ds1.Tables[0].Columns.Add("minfolio");
                ds1.Tables[0].Columns.Add("maxfolio");
                ds1.Tables[0].Columns.Add("efectivo");
                ds1.Tables[0].Columns.Add("tarjeta");
                ds1.Tables[0].Columns.Add("vales");
                ds1.Tables[0].Columns.Add("total");
                ds1.Tables[0].Columns.Add("otros");
                ds1.Tables[0].Columns.Add("nopersonas");
                ds1.Tables[0].Columns.Add("propina");
                ds1.Tables[0].Columns.Add("cambio");
                ds1.Tables[0].Columns.Add("cargo");
                ds1.Tables[0].Columns.Add("descuentomonedero");

                dr = ds1.Tables[0].NewRow();
                // The folio range comes from every returned row, cancelled ones included, because
                // the min and max use no filter.
                dr["minfolio"] = System.Convert.ToInt32(ds.Tables[0].Compute("min(numcheque)", ""));
                dr["maxfolio"] = System.Convert.ToInt32(ds.Tables[0].Compute("max(numcheque)", ""));
                // In the ternary only the non-null branch adds efectivocxc; when the table sum is
                // DBNull, the stored value is 0 without the cxc amount. The tarjeta, vales and
                // otros columns follow the same rule with their own cxc fields.
                dr["efectivo"] = ds.Tables[0].Compute("sum(efectivo)", "") == System.DBNull.Value ? 0 : System.Convert.ToDecimal(ds.Tables[0].Compute("sum(efectivo)", "")) + efectivocxc;
                dr["tarjeta"] = ds.Tables[0].Compute("sum(tarjeta)", "") == System.DBNull.Value ? 0 : System.Convert.ToDecimal(ds.Tables[0].Compute("sum(tarjeta)", "")) + tarjetacxc;
                dr["vales"] = ds.Tables[0].Compute("sum(vales)", "") == System.DBNull.Value ? 0 : System.Convert.ToDecimal(ds.Tables[0].Compute("sum(vales)", "")) + valescxc;
                dr["total"] = ds.Tables[0].Compute("sum(total)", "") == System.DBNull.Value ? 0 : System.Convert.ToDecimal(ds.Tables[0].Compute("sum(total)", ""));
                dr["otros"] = ds.Tables[0].Compute("sum(otros)", "") == System.DBNull.Value ? 0 : System.Convert.ToDecimal(ds.Tables[0].Compute("sum(otros)", "")) + otroscxc;
                dr["nopersonas"] = ds.Tables[0].Compute("sum(nopersonas)", "") == System.DBNull.Value ? 0 : System.Convert.ToDecimal(ds.Tables[0].Compute("sum(nopersonas)", ""));
                dr["propina"] = ds.Tables[0].Compute("sum(propina)", "") == System.DBNull.Value ? 0 : System.Convert.ToDecimal(ds.Tables[0].Compute("sum(propina)", ""));
                dr["cambio"] = ds.Tables[0].Compute("sum(cambio)", "") == System.DBNull.Value ? 0 : System.Convert.ToDecimal(ds.Tables[0].Compute("sum(cambio)", ""));
                dr["cargo"] = ds.Tables[0].Compute("sum(cargo)", "") == System.DBNull.Value ? 0 : System.Convert.ToDecimal(ds.Tables[0].Compute("sum(cargo)", ""));
                dr["descuentomonedero"] = ds.Tables[0].Compute("sum(descuentomonedero)", "") == System.DBNull.Value ? 0 : System.Convert.ToDecimal(ds.Tables[0].Compute("sum(descuentomonedero)", ""));

                // totalcargos repeats the cargo sum into a class field, where other code of the
                // class can read it.
                totalcargos = ds.Tables[0].Compute("sum(cargo)", "") == System.DBNull.Value ? 0 : System.Convert.ToDecimal(ds.Tables[0].Compute("sum(cargo)", ""));

                // Because the column holds strings, a zero diner count is recognised by comparing
                // against the text "0"; it is then replaced with 1, so the printed COMENSALES
                // value is never 0.
                if (dr["nopersonas"].ToString() == "0")
                {
                    dr["nopersonas"] = 1;
                }
 
                ds1.Tables[0].Rows.Add(dr);

                // Tip and total are rounded to decimalespdv places rather than the 2 used
                // elsewhere, and totalventa is the figure shown as VENTA CON IMP.
                propinatotal = Math.Round(System.Convert.ToDecimal(ds.Tables[0].Compute("sum(propina)", "")), decimalespdv, MidpointRounding.AwayFromZero);
                totalventa = Math.Round(System.Convert.ToDecimal(ds.Tables[0].Compute("sum(total)", "")), decimalespdv, MidpointRounding.AwayFromZero);
                
                // A percentage strictly between 0 and 100 counts as a discount, and exactly 100
                // counts as a courtesy. For example, 15 is counted in the first group and 100 in
                // the second, while cancelled checks, now at 0, fall in neither.
                nchequesdescuento = System.Convert.ToDecimal(ds.Tables[0].Select("descuento>0 and descuento<100").Length);
                nchequescortesia = System.Convert.ToDecimal(ds.Tables[0].Select("descuento=100").Length);
                //******* IMPUESTOS**********
                DataSet dsivaimporte = new DataSet();
                // The tax table has untyped columns for the rate, the tax amount and the taxed
                // sale; calculaivaservicio receives it by reference together with the check rows
                // and the detail table name, and fills it.
                dsivaimporte.Tables.Add();
                dsivaimporte.Tables[0].Columns.Add("impuesto1");
                dsivaimporte.Tables[0].Columns.Add("importe");
                dsivaimporte.Tables[0].Columns.Add("venta");

                calculaivaservicio(ref conexion, ref dsivaimporte, ds, "tempcheqdet");
                //--------------fin impuestos
                texto = texto + "<tr><td  width='50%' cellspacing='20px;' valign='top'>";
                // The left panel lists counts and money items of the checks; its nested table is
                // closed before the right cell opens.
                texto += "<table style='border-width: 1px;border: solid; border-color: #000000;'><tr style='border-width: 1px;border: solid; border-color: #FF0000;'><td colspan='2' align=\"center\">CUENTAS</td></tr>";

                // The normal and cancelled counts, together with the average check and average
                // consumption further down, are printed from class fields as they stand.
                texto = texto + "<tr><td width='70%'>CUENTAS NORMALES:</td><td align=\"right\">" + nchequesnormales.ToString() + "</td></tr>";
                texto = texto + "<tr><td width='70%'>CUENTAS CANCELADOS:</td><td align=\"right\">" + (totalcancelados).ToString() + "</td></tr>";
                texto = texto + "<tr><td width='70%'>CUENTAS CON DESCUENTO:</td><td align=\"right\">" + nchequesdescuento.ToString() + "</td></tr>";
                texto = texto + "<tr><td width='70%'>CUENTAS CON CORTESIA:</td><td align=\"right\">" + nchequescortesia.ToString() + "</td></tr>";

                texto = texto + "<tr><td width='70%'>CUENTA PROMEDIO:</td><td align=\"right\">" + string.Format("{0:c}", Math.Round(nchequepromedio, 2, MidpointRounding.AwayFromZero)) + "</td></tr>";
                texto = texto + "<tr><td width='70%'>CONSUMO PROMEDIO:</td><td align=\"right\">" + string.Format("{0:c}", Math.Round(nconsumopromedio, 2, MidpointRounding.AwayFromZero)) + "</td></tr>";
                texto = texto + "<tr><td width='70%'>COMENSALES:</td><td align=\"right\">" + ds1.Tables[0].Rows[0]["nopersonas"].ToString() + "</td></tr>";
                // Tip, charge and wallet discount are read back from the string summary row,
                // converted to decimal, rounded to 2 places and formatted with the current
                // culture's currency format.
                texto = texto + "<tr><td width='70%'>PROPINAS:</td><td align=\"right\">" + string.Format("{0:c}", Math.Round(Convert.ToDecimal(ds1.Tables[0].Rows[0]["propina"].ToString())  , 2, MidpointRounding.AwayFromZero)) + "</td></tr>";
                texto = texto + "<tr><td width='70%'>CARGOS:</td><td align=\"right\">" + string.Format("{0:c}", Math.Round(Convert.ToDecimal(ds1.Tables[0].Rows[0]["cargo"].ToString()), 2, MidpointRounding.AwayFromZero))+ "</td></tr>";
                texto = texto + "<tr><td width='70%'>DESCUENTO MONEDERO:</td><td align=\"right\">" + string.Format("{0:c}", Math.Round(Convert.ToDecimal(ds1.Tables[0].Rows[0]["descuentomonedero"].ToString()), 2, MidpointRounding.AwayFromZero)) + "</td></tr>";
                texto += "<tr><td colspan='2'> </td></tr>";

                // Courtesies and discounts are each shown as one total, adding the food, beverage
                // and other amounts computed earlier.
                texto = texto + "<tr><td>CORTESIAS:</td><td align=\"right\">" + string.Format("{0:c}", Math.Round(Convert.ToDecimal(cortesiaalimentos + cortesiabebidas + cortesiaotros), 2, MidpointRounding.AwayFromZero)) + "</td></tr>";
                texto += "<tr><td colspan='2'> </td></tr>";

                texto = texto + "<tr><td>DESCUENTOS:</td><td align=\"right\">" + string.Format("{0:c}", Math.Round(Convert.ToDecimal(descuentoalimentos + descuentobebidas + descuentootros), 2, MidpointRounding.AwayFromZero)) + "</td></tr>";
                texto += "</table></td>";

                texto += "<td  width='50%' cellspacing='20px;' valign='top'>";
                // The right panel holds sales before tax by product type and by service type, then
                // the subtotal-to-total chain and the per-rate taxes.
                texto += "<table style='border-width: 1px;border: solid; border-color: #FF0000;'><tr ><td colspan='2' align=\"center\">VENTA (NO INCLUYE IMPUESTOS)</td></tr>";

                //---TIPO DE PRODUCTOS
                texto += "<tr style='border-width: 1px;border: solid; border-color: #FF0000;'><td colspan='2' align=\"center\">POR TIPO DE PRODUCTO</td></tr>";

                // Only when the summary total is positive does each product line also show its
                // percentage and rounded quantity; otherwise just the amounts appear.
                if(Convert.ToDecimal(ds1.Tables[0].Rows[0]["total"].ToString())>0)
                    { 
                    texto = texto + "<tr><td>ALIMENTOS:</td><td align=\"right\">" + string.Format("{0:c}", alimentos) +" " + alimentosporcentaje + " " + Math.Round(cantidadalimentos, 2, MidpointRounding.AwayFromZero) + "</td></tr>";
                    texto = texto + "<tr><td>BEBIDAS:</td><td align=\"right\">" + string.Format("{0:c}", bebidas) + " " + bebidasporcentaje + " " + Math.Round(cantidadbebidas, 2, MidpointRounding.AwayFromZero) + "</td></tr>";
                    texto = texto + "<tr><td>OTROS:</td><td align=\"right\">" + string.Format("{0:c}", otros) + " " + otrosporcentaje + " " + Math.Round(cantidadotros, 2, MidpointRounding.AwayFromZero) + "</td></tr>";
                    }
                    else
                    {
                    texto = texto + "<tr><td>ALIMENTOS:</td><td align=\"right\">" + string.Format("{0:c}", alimentos) + "</td></tr>";
                    texto = texto + "<tr><td>BEBIDAS:</td><td align=\"right\">" + string.Format("{0:c}", bebidas) + "</td></tr>";
                    texto = texto + "<tr><td>OTROS:</td><td align=\"right\">" + string.Format("{0:c}", otros) + "</td></tr>";
                
                }

                //---TIPO DE SERVICIOS
                texto += "<tr><td colspan='2'></td></tr>";
                texto += "<tr style='border-width: 1px;border: solid; border-color: #000000;'><td colspan='2' align=\"center\">POR TIPO DE SERVICIO</td></tr>";
                // The service-type block follows the same rule, adding percentages only when the
                // summary total is positive.
                if (Convert.ToDecimal(ds1.Tables[0].Rows[0]["total"].ToString()) > 0)
                {
                    texto = texto + "<tr><td>COMEDOR:</td><td align=\"right\">" + string.Format("{0:c}", ventacomedor) + " " + comedorporcentaje + "</td></tr>";
                    texto = texto + "<tr><td>DOMICILIO:</td><td align=\"right\">" + string.Format("{0:c}", ventadomicilio) + " " + domicilioporcentaje + "</td></tr>";
                    texto = texto + "<tr><td>RAPIDO:</td><td align=\"right\">" + string.Format("{0:c}", ventarapido) + " " + rapidoporcentaje + "</td></tr>";
                }
                else
                {
                    texto = texto + "<tr><td>COMEDOR:</td><td align=\"right\">" + string.Format("{0:c}", ventacomedor) + "</td></tr>";
                    texto = texto + "<tr><td>DOMICILIO:</td><td align=\"right\">" + string.Format("{0:c}", ventadomicilio) + "</td></tr>";
                    texto = texto + "<tr><td>RAPIDO:</td><td align=\"right\">" + string.Format("{0:c}", ventarapido)+ "</td></tr>";
                }
                //---TOTALES
                texto += "<tr><td></td><td align=\"right\">________________</td></tr>";
                // The subtotal is the sale before discounts; subtracting the combined discounts
                // and courtesies gives the net sale taken from the subtotalcondescuento sum.
                texto = texto + "<tr><td>  SUBTOTAL:</td><td align=\"right\">" + string.Format("{0:c}", ventasindescuento) + "</td></tr>";
                texto = texto + "<tr><td>- DESCUENTOS:</td><td align=\"right\">" + string.Format("{0:c}", totaldescuentoycortesiasinimpuesto) + "</td></tr>";
                texto = texto + "<tr><td>  VENTA NETA:</td><td align=\"right\">" + string.Format("{0:c}", subtotalcondescuento) + "</td></tr>";
                texto += "<tr><td></td><td align=\"right\">________________</td></tr>";
                // Each tax-rate row from calculaivaservicio produces a taxed-sale line and a tax
                // line; rates whose tax amount is 0 or less are skipped entirely.
                foreach (System.Data.DataRow row in dsivaimporte.Tables[0].Rows)
                {
                    if (Convert.ToDecimal(row["importe"].ToString()) > 0)
                    {
                        texto = texto + "<tr><td>VENTA " + Convert.ToDecimal(row["impuesto1"].ToString()) + "%:</td><td align=\"right\">" + string.Format("{0:c}", Convert.ToDecimal(row["venta"].ToString())) + "</td></tr>";
                        texto = texto + "<tr><td>IMPUESTO " + Convert.ToDecimal(row["impuesto1"].ToString()) + "%:</td><td align=\"right\">" + string.Format("{0:c}", Convert.ToDecimal(row["importe"].ToString()))+ "</td></tr>";
                    }
                    
                }
                // The total tax line always prints, even when no per-rate line was written.
                texto = texto + "<tr><td>IMPUESTOS TOTAL:</td><td align=\"right\">" + string.Format("{0:c}", ivaimporte) + "</td></tr>";
                texto += "<tr><td></td><td align=\"right\">________________</td></tr>";
                // The sales panel closes with the sale including tax, rounded to decimalespdv
                // places.
                texto = texto + "<tr><td>VENTA CON IMP.:</td><td align=\"right\">" + string.Format("{0:c}", totalventa) + "</td></tr>";

                texto += "</table>";
                texto += "</td></tr>";
                texto += "<tr><td></td></tr>";
                texto += "<tr><td></td></tr>";


                
            }
            else
            {
                // With no unpaid checks for the company, only this message with the current date
                // and time follows the header.
                texto = texto + "<tr><td colspan='2'>La sucursal aún no ha abierto ninguna cuenta al " + System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString() + "</td></tr>";
                texto += "<tr><td></td></tr>";
            }
            

            // The outer table and document are closed on both branches, so the caller always
            // receives complete HTML.
            texto +="</table></body></html>";

            return texto;
        }
        #endregion
        /// <summary>
        /// Releases a COM object through Marshal.ReleaseComObject and swallows any exception that
        /// call throws. The finally block forces a full garbage collection whether or not the
        /// release succeeds.
        /// </summary>
        private void releaseObject(object obj)
        {
            try
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject
                (obj);
                obj = null;
            }
            catch (Exception)
            {
                obj = null;
            }
            finally
            {
                GC.Collect();
            }
        }
    }
}
