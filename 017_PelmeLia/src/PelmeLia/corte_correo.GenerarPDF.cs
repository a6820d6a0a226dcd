/*
 * Builds the end-of-shift cash closing for one company and shift, and returns the paths of the
 * files it wrote, joined by semicolons. GenerarPDF opens the database from the INI path and reads
 * the company. For each matching shift it resets a large set of instance fields, fills them from
 * sales checks, cash movements, invoices and declared amounts, and builds small DataSets for the
 * summary, payment forms, taxes, folio ranges, fast service, waiter ranking and top products.
 * Those fields and DataSets go to CorteResumenTelerik or CorteTextoResumenTelerik, so every field
 * must be reset before each shift. A shift with no checks gets an HTML notice rendered to PDF, and
 * companies with no shift row share one notice PDF at the end.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;

namespace PelmeLia
{
    public partial class corte_correo : InterFaceCorteSend
    {
        /// <summary>
        /// Returns a semicolon-separated list of the files generated, or an empty string when
        /// nothing was written. idempresa selects the company and idTurno the shift. rutaini and
        /// encabezado open the connection, rutaini also supplies the report logo, and rutapdf is
        /// the output folder. A tipodocto of "1" produces a PDF report and any other value produces
        /// a text file. Any exception is caught, stored in Err and InnerErr and logged, and the
        /// paths gathered before the failure are still returned.
        /// </summary>
        public string GenerarPDF(int idTurno, string rutaini, string encabezado, int version, string idempresa, string rutapdf, string tipodocto)
        {
            // Every file written appends "path;" here. The trailing semicolon is cut off just
            // before returning, so "a.pdf;b.pdf;" becomes "a.pdf;b.pdf".
            string rutas = "";
            try
            {
                // A null company id becomes an empty string, and single quotes are doubled so the
                // value can sit inside a quoted SQL literal; for example AB'C becomes AB''C.
                string idempresasql = (idempresa ?? "").Replace("'", "''");
                // Collects companies that were found but have no row in turnos for this shift;
                // after the main loop they are listed together in one notice PDF. The columns are
                // added without a type, so both hold strings.
                DataSet dsempresasinfo = new DataSet();
                dsempresasinfo.Tables.Add();
                dsempresasinfo.Tables[0].Columns.Add("idempresa");
                dsempresasinfo.Tables[0].Columns.Add("nombre");

                // Everything below, the no-shift notice included, depends on abrebd returning
                // true. If it returns false the attempt is logged, no company is processed,
                // dsempresasinfo stays empty and the method returns an empty string.
                ConexionDB.conectiondb conexion = new ConexionDB.conectiondb();
                if (conexion.abrebd(rutaini, encabezado))
                {
                    // Called with the same connection before any sales query. Fields read further
                    // down, such as decimalespdv, vercambiomonex and vercambioclavemonex, are not
                    // assigned anywhere else in this method.
                    this.LeeConfiguracionCorte(ref conexion);
                    // Each milestone appends a line with a date and time prefix to the shared mail
                    // log, so a run that stops midway shows how far it got.
                    System.IO.File.AppendAllText(@"C:\renravel\log_correos.txt", DateTime.Now.ToShortDateString() + "-" + DateTime.Now.ToShortTimeString() + "Configuracion leida.\n");
                    // Loads every payment form in button-priority order, with importe and propina
                    // cast to zero money columns. These two columns are overwritten in memory with
                    // each shift's totals per form, so the table is loaded once per call and
                    // reused.
                    DataSet dsfp = conexion.seleccionasqlds("SELECT idformadepago,descripcion,tipodecambio,cast(0 as money) as importe,cast(0 as money) as propina FROM formasdepago ORDER BY prioridadboton");
                    // Filters by the escaped id, so only rows with exactly that idempresa are
                    // processed. An empty result is only logged.
                    DataSet dsempresas = conexion.seleccionasqlds("SELECT * FROM EMPRESAS WHERE idempresa='" + idempresasql + "' ORDER BY IDEMPRESA");
                    if (dsempresas.Tables[0].Rows.Count > 0)
                    {
                        System.IO.File.AppendAllText(@"C:\renravel\log_correos.txt", DateTime.Now.ToShortDateString() + "-" + DateTime.Now.ToShortTimeString() + "Se toman las empresas.\n");
                        // Each iteration reads its company's id and name, plus a quote-escaped
                        // copy of the id for the later queries.
                        for (int iid = 0; iid < dsempresas.Tables[0].Rows.Count; iid++)
                        {
                            string empresaid = dsempresas.Tables[0].Rows[iid]["idempresa"].ToString();
                            string empresanombre = dsempresas.Tables[0].Rows[iid]["nombre"].ToString();
                            string empresaidsql = empresaid.Replace("'", "''");
                            System.IO.File.AppendAllText(@"C:\renravel\log_correos.txt", DateTime.Now.ToShortDateString() + "-" + DateTime.Now.ToShortTimeString() + "Por cada empresa" + empresaid + ".\n");
                            // idTurno is an int, so it is concatenated without quotes. The company
                            // filter here uses the escaped idempresa argument.
                            DataSet dsturno = conexion.seleccionasqlds("SELECT * FROM turnos WHERE idempresa='" + idempresasql + "' AND idturno=" + idTurno);
                            // A shift row leads to the full closing, while no row sends the
                            // company into dsempresasinfo instead.
                            if (dsturno.Tables[0].Rows.Count > 0)
                            {
                                System.IO.File.AppendAllText(@"C:\renravel\log_correos.txt", DateTime.Now.ToShortDateString() + "-" + DateTime.Now.ToShortTimeString() + "Hay turnos.\n");
                                for (int turnoiid = 0; turnoiid < dsturno.Tables[0].Rows.Count; turnoiid++)
                                {
                                    // These fields are instance state read by the report builders,
                                    // so each shift starts from zero or from its default label.
                                    // Without this reset, a second shift or company would inherit
                                    // totals from the previous one. The "(0 %)" labels are what
                                    // the report shows when the matching total stays at zero.
                                    txtFechaCorte = "";
                                    archivocheques = "";
                                    archivocheqdet = "";
                                    archivochequespagos = "";
                                    txtidturno = "";
                                    firmacajero = "";
                                    ventasacumuladasmesanterior = 0;
                                    ventasacumuladasmesactual = 0;
                                    totalgastos  = 0;
                                    totalentradas  = 0;
                                    totalpropinaspagadas = 0;
                                    totalcancelados  = 0;
                                    ivaimporte = 0;
                                    ventacomedor = 0;
                                    ventadomicilio = 0;
                                    ventarapido = 0;
                                    sumaventatiposervicio = 0;
                                    bebidasporcentaje = "(0 %)";
                                    alimentosporcentaje = "(0 %)";
                                    otrosporcentaje = "(0 %)";
                                    comedorporcentaje = "(0 %)";
                                    domicilioporcentaje = "(0 %)";
                                    rapidoporcentaje = "(0 %)";
                                    descuentobebidas =0;
                                    cortesiabebidas =0;
                                    descuentoalimentos =0;
                                    cortesiaalimentos =0;
                                    descuentootros =0;
                                    cortesiaotros =0;
                                    totaldescuentoycortesiasinimpuesto =0;
                                    alimentos =0;
                                    bebidas =0;
                                    otros =0;
                                    sumabebalimotros =0;
                                    ventasindescuento =0;
                                    totalsinimpuestos =0;
                                    subtotalcondescuento =0;
                                    cantidadbebidas =0;
                                    cantidadalimentos =0;
                                    cantidadotros =0;
                                    efectivocxc =0;
                                    tarjetacxc =0;
                                    valescxc =0;
                                    otroscxc =0;
                                    totalcxc =0;
                                    totalcargos = 0;
                                    propinatotal =0;
                                    totalventa =0;
                                    nchequesdescuento =0;
                                    nchequescortesia =0;
                                    facturado =0;
                                    propinafacturada =0;
                                    ventafacturada =0;
                                    totalnofacturado =0;
                                    nchequesnormales =0;
                                    nchequepromedio =0;
                                    nconsumopromedio =0;
                                    descripcionmonex= string.Empty;
                                    cantidadmonex =0;
                                    strcantidadmonex= string.Empty;
                                    efectivodeclarado =0;
                                    tarjetadeclarado =0;
                                    valesdeclarado =0;
                                    creditodeclarado =0;
                                    fondo =0;
                                    cajadeclarada =0;
                                    diferenciacaja =0;
                                    cajasistema =0;
                                    cadenadetallegrupoformasdepago = string.Empty;
                                    cadenadetallegrupoformasdepagoimporte = string.Empty;
                                    totalpropinastarjeta = 0;
                                    saldoini = 0;
                                    minfoliofac = "";
                                    maxfoliofac = "";
                                    txtFechaCorte = "";

                                    // An open shift has a DBNull cierre, so the current time
                                    // stands in as its end.
                                    DateTime fi = Convert.ToDateTime(dsturno.Tables[0].Rows[turnoiid]["apertura"]);
                                    DateTime ff = (dsturno.Tables[0].Rows[turnoiid]["cierre"] == DBNull.Value ? DateTime.Now : (DateTime)dsturno.Tables[0].Rows[turnoiid]["cierre"]);
                                    // The fondo of this turnos row becomes saldoini. firmacajero
                                    // and txtidturno are text labels for the report.
                                    saldoini = Convert.ToDecimal(dsturno.Tables[0].Rows[turnoiid]["fondo"]);
                                    firmacajero = "CAJERO: " + dsturno.Tables[0].Rows[turnoiid]["cajero"].ToString();
                                    txtidturno = idTurno.ToString();
                                    // The station label is read from the first row of the shift
                                    // result.
                                    serietext = "CAJA - ESTACION: " + dsturno.Tables[0].Rows[0]["idestacion"].ToString();
                                    // Builds "DEL:" plus the opening date, then " A " plus the
                                    // current time for an open shift, or " AL " plus the closing
                                    // date for a closed one. Date and time formats follow the
                                    // current culture.
                                    txtFechaCorte = "DEL:" + ((DateTime)dsturno.Tables[0].Rows[turnoiid]["apertura"]).ToShortDateString() + (dsturno.Tables[0].Rows[turnoiid]["cierre"] == DBNull.Value ? " A " + DateTime.Now.ToShortTimeString() : " AL " + ((DateTime)dsturno.Tables[0].Rows[turnoiid]["cierre"]).ToShortDateString());


                                    System.IO.File.AppendAllText(@"C:\renravel\log_correos.txt", DateTime.Now.ToShortDateString() + "-" + DateTime.Now.ToShortTimeString() + "Se toman las empresas " + txtidturno + ".\n");
                                    // The company rows matching this id. drempresas[0] supplies
                                    // the id and name for the no-checks notice.
                                    DataRow[] drempresas = dsempresas.Tables[0].Select("idempresa='" + empresaid + "'");
                                    // Picks the source tables. An open shift reads tempcheques,
                                    // tempcheqdet and tempchequespagos, and a closed one reads
                                    // cheques, cheqdet and chequespagos. Every later check query
                                    // concatenates these names, so this choice must come before
                                    // any of them.
                                    if (dsturno.Tables[0].Rows[turnoiid]["cierre"] == DBNull.Value)
                                    {
                                        this.archivocheques = "tempcheques";
                                        this.archivocheqdet = "tempcheqdet";
                                        this.archivochequespagos = "tempchequespagos";
                                    }
                                    else
                                    {
                                        this.archivocheques = "cheques";
                                        this.archivocheqdet = "cheqdet";
                                        this.archivochequespagos = "chequespagos";
                                    }
                                    System.IO.File.AppendAllText(@"C:\renravel\log_correos.txt", DateTime.Now.ToShortDateString() + "-" + DateTime.Now.ToShortTimeString() + "El archivo base es: " + archivocheques + ".\n");

                                    // Expenses are tipo 1 movements that are neither cancelled nor
                                    // tip payments; a NULL cancelado or pagodepropina counts as
                                    // not set. ISNULL makes the sum 0 when no row matches, so the
                                    // single result row always converts.
                                    DataSet dsagasto = conexion.seleccionasqlds("select ISNULL(sum(importe),0) as importe from movtoscaja where idempresa='" + empresaidsql + "' and idturno=" + idTurno + " and (CAST(cancelado as int)=0 or cancelado is null) and (CAST(pagodepropina as int)=0 or pagodepropina is null) and tipo=1");

                                    // An aggregate without GROUP BY returns one row, so this check
                                    // only guards the index.
                                    if (dsagasto.Tables[0].Rows.Count > 0)
                                    {
                                                totalgastos = Convert.ToDecimal(dsagasto.Tables[0].Rows[0]["importe"]);
                                    }

                                    // Cash entries are tipo 2 movements that are not cancelled.
                                    DataSet dsaentrada= conexion.seleccionasqlds("SELECT ISNULL(sum(importe),0) as importe FROM movtoscaja WHERE idempresa='" + empresaidsql + "' and idturno=" + idTurno + " AND (CAST(cancelado as int)=0 or cancelado is null) and tipo=2");

                                    if (dsaentrada.Tables[0].Rows.Count > 0)
                                    {
                                                totalentradas = Convert.ToDecimal(dsaentrada.Tables[0].Rows[0]["importe"]);
                                    }
                                    // Tips paid out are tipo 1 movements with pagodepropina=1.
                                    // These are the rows the expense query leaves out, so no
                                    // movement is counted twice.
                                    DataSet dspropinas = conexion.seleccionasqlds("SELECT ISNULL(sum(importe),0) as importe FROM movtoscaja WHERE idempresa='" + empresaidsql + "' and idturno=" + idTurno + " AND (CAST(cancelado as int)=0 or cancelado is null) and CAST(pagodepropina as int)=1 and tipo=1");

                                    if (dspropinas.Tables[0].Rows.Count > 0)
                                    {
                                                totalpropinaspagadas = Convert.ToDecimal(dspropinas.Tables[0].Rows[0]["importe"]);
                                    }

                                    // Counts the cancelled checks of this shift in the chosen
                                    // check table. Only the row count is kept, in totalcancelados.
                                    System.Data.DataSet dscanceladas = conexion.seleccionasqlds("SELECT * from " + archivocheques + " where idturno=" + idTurno + " and CAST(cancelado as int)=1 and idempresa='" + empresaidsql + "'");
                                    
                                            totalcancelados = Convert.ToInt32(dscanceladas.Tables[0].Rows.Count);

                                    
                                    // Loads all checks of the shift, including cancelled and
                                    // unpaid ones, ordered by numcheque. totalimportedescuentos
                                    // copies totaldescuentoycortesia, and totalsinimpuestos is
                                    // subtotal minus descuentoimporte (0 when NULL). This table is
                                    // the base for all in-memory totals below and is changed
                                    // further down.
                                    DataSet dscheques = conexion.seleccionasqlds("SELECT " + archivocheques + ".*,totaldescuentoycortesia as totalimportedescuentos,isnull((subtotal-descuentoimporte),0) As totalsinimpuestos  FROM " + archivocheques + " WHERE idturno=" + idTurno.ToString() + " AND idempresa='" + empresaidsql + "' order by numcheque");

                                    // With no checks at all, the else branch writes the "no
                                    // accounts opened" notice instead of a report.
                                    if (dscheques.Tables[0].Rows.Count > 0)
                                    {
                                                System.IO.File.AppendAllText(@"C:\renravel\log_correos.txt", DateTime.Now.ToShortDateString() + "-" + DateTime.Now.ToShortTimeString() + "cuentas abiertas.\n");
                                                // Category discounts, courtesies, gross sales, tax
                                                // and subtotals are summed only over paid,
                                                // uncancelled checks. Each is rounded to 2 decimals
                                                // with midpoints away from zero, so 12.345 becomes
                                                // 12.35.
                                                if (dscheques.Tables[0].Select("pagado=1 and cancelado=0").Length > 0)
                                                {
                                                descuentobebidas = Math.Round(Convert.ToDecimal(dscheques.Tables[0].Compute("sum(totaldescuentobebidas)", "pagado=1 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                                                cortesiabebidas = Math.Round(Convert.ToDecimal(dscheques.Tables[0].Compute("sum(totalcortesiabebidas)", "pagado=1 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                                                descuentoalimentos = Math.Round(Convert.ToDecimal(dscheques.Tables[0].Compute("sum(totaldescuentoalimentos)", "pagado=1 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                                                cortesiaalimentos = Math.Round(Convert.ToDecimal(dscheques.Tables[0].Compute("sum(totalcortesiaalimentos)", "pagado=1 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                                                descuentootros = Math.Round(Convert.ToDecimal(dscheques.Tables[0].Compute("sum(totaldescuentootros)", "pagado=1 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                                                cortesiaotros = Math.Round(Convert.ToDecimal(dscheques.Tables[0].Compute("sum(totalcortesiaotros)", "pagado=1 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                                                totaldescuentoycortesiasinimpuesto = Math.Round(Convert.ToDecimal(dscheques.Tables[0].Compute("sum(totaldescuentoycortesia)", "pagado=1 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                                                alimentos = Math.Round(Convert.ToDecimal(dscheques.Tables[0].Compute("sum(totalalimentossindescuentos)", "pagado=1 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                                                bebidas = Math.Round(Convert.ToDecimal(dscheques.Tables[0].Compute("sum(totalbebidassindescuentos)", "pagado=1 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                                                otros = Math.Round(Convert.ToDecimal(dscheques.Tables[0].Compute("sum(totalotrossindescuentos)", "pagado=1 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                                                // The sum of the three rounded category totals is
                                                // the denominator for the category percentages.
                                                sumabebalimotros = Math.Round(alimentos + bebidas + otros, 2, MidpointRounding.AwayFromZero);
                                                ivaimporte = (Math.Round(Convert.ToDecimal(dscheques.Tables[0].Compute("sum(totalimpuesto1)", "pagado=1 and cancelado=0")), 2, MidpointRounding.AwayFromZero));
                                                ventasindescuento = Math.Round(Convert.ToDecimal(dscheques.Tables[0].Compute("sum(totalsindescuento)", "pagado=1 and cancelado=0")), 2, MidpointRounding.AwayFromZero);
                                                // Net before taxes is the subtotal sum minus the
                                                // discount sum over paid, uncancelled checks,
                                                // rounded once after the subtraction.
                                                totalsinimpuestos = (Math.Round(Convert.ToDecimal(dscheques.Tables[0].Compute("sum(subtotal)", "pagado=1 and cancelado=0")) - Convert.ToDecimal(dscheques.Tables[0].Compute("sum(descuentoimporte)", "pagado=1 and cancelado=0")), 2, MidpointRounding.AwayFromZero));
                                                subtotalcondescuento = (Math.Round(Convert.ToDecimal(dscheques.Tables[0].Compute("sum(subtotalcondescuento)", "pagado=1 and cancelado=0")), 2, MidpointRounding.AwayFromZero));
                                                }

                                                System.IO.File.AppendAllText(@"C:\renravel\log_correos.txt", DateTime.Now.ToShortDateString() + "-" + DateTime.Now.ToShortTimeString() + "cheques OK.\n");

                                                // Units sold per product group clasificacion: 1
                                                // feeds cantidadbebidas, 2 cantidadalimentos and 3
                                                // cantidadotros. Detail rows are joined to product,
                                                // check and group. Only cancelled checks are
                                                // excluded, so units on unpaid checks count too.
                                                DataSet dsbebidas = conexion.seleccionasqlds("SELECT ISNULL(SUM(" + archivocheqdet + ".cantidad),0) as cantidad FROM productos INNER JOIN " + archivocheqdet + " ON Productos.idproducto=" + archivocheqdet + ".idproducto INNER JOIN " + archivocheques + " ON " + archivocheques + ".folio = " + archivocheqdet + ".foliodet INNER JOIN grupos ON Grupos.idgrupo=Productos.idgrupo WHERE idturno=" + idTurno + " AND CAST(" + archivocheques + ".cancelado as int)=0 AND " + archivocheques + ".idempresa='" + empresaidsql + "' AND grupos.clasificacion=1");
                                                if (dsbebidas.Tables[0].Rows.Count > 0)
                                                {
                                                    cantidadbebidas = Convert.ToDecimal(dsbebidas.Tables[0].Rows[0]["cantidad"]);
                                                }
                                                //cantidad alimentos
                                                DataSet dsalimentos = conexion.seleccionasqlds("SELECT ISNULL(SUM(" + archivocheqdet + ".cantidad),0) as cantidad FROM productos INNER JOIN " + archivocheqdet + " ON Productos.idproducto=" + archivocheqdet + ".idproducto INNER JOIN " + archivocheques + " ON " + archivocheques + ".folio = " + archivocheqdet + ".foliodet INNER JOIN grupos ON Grupos.idgrupo=Productos.idgrupo WHERE idturno=" + idTurno + " AND CAST(" + archivocheques + ".cancelado as int)=0 AND " + archivocheques + ".idempresa='" + empresaidsql + "' AND grupos.clasificacion=2");
                                                if (dsalimentos.Tables[0].Rows.Count > 0)
                                                {
                                                    cantidadalimentos = Convert.ToDecimal(dsalimentos.Tables[0].Rows[0]["cantidad"]);
                                                }
                                                //cantidad otros
                                                DataSet dsotros = conexion.seleccionasqlds("SELECT ISNULL(SUM(" + archivocheqdet + ".cantidad),0) as cantidad FROM productos INNER JOIN " + archivocheqdet + " ON Productos.idproducto=" + archivocheqdet + ".idproducto INNER JOIN " + archivocheques + " ON " + archivocheques + ".folio = " + archivocheqdet + ".foliodet INNER JOIN grupos ON Grupos.idgrupo=Productos.idgrupo WHERE idturno=" + idTurno + " AND CAST(" + archivocheques + ".cancelado as int)=0 AND " + archivocheques + ".idempresa='" + empresaidsql + "' AND grupos.clasificacion=3");
                                                if (dsotros.Tables[0].Rows.Count > 0)
                                                {
                                                    cantidadotros = Convert.ToDecimal(dsotros.Tables[0].Rows[0]["cantidad"]);
                                                }

                                                // Compute over an empty selection returns DBNull.
                                                // Each service type is therefore summed only when at
                                                // least one paid, uncancelled check of that type
                                                // exists; otherwise its total stays at zero.
                                                if (dscheques.Tables[0].Select("tipodeservicio=1 and pagado=1 and cancelado=0").Length > 0)
                                                {
                                                    ventacomedor = (Math.Round(Convert.ToDecimal(dscheques.Tables[0].Compute("sum(totalsindescuento)", "tipodeservicio=1 and pagado=1 and cancelado=0")), 2, MidpointRounding.AwayFromZero));
                                                }

                                                if (dscheques.Tables[0].Select("tipodeservicio=2 and pagado=1 and cancelado=0").Length > 0)
                                                {
                                                    ventadomicilio = (Math.Round(Convert.ToDecimal(dscheques.Tables[0].Compute("sum(totalsindescuento)", "tipodeservicio=2 and pagado=1 and cancelado=0")), 2, MidpointRounding.AwayFromZero));
                                                }

                                                if (dscheques.Tables[0].Select("tipodeservicio=3 and pagado=1 and cancelado=0").Length > 0)
                                                {
                                                    ventarapido = (Math.Round(Convert.ToDecimal(dscheques.Tables[0].Compute("sum(totalsindescuento)", "tipodeservicio=3 and pagado=1 and cancelado=0")), 2, MidpointRounding.AwayFromZero));
                                                }

                                                // Denominator for the service-type percentages.
                                                // Checks with any other tipodeservicio are not part
                                                // of it.
                                                sumaventatiposervicio = ventacomedor + ventadomicilio + ventarapido;

                                                // Each percentage is the category's share of the
                                                // rounded sum, times 100, rounded to 2 decimals.
                                                // With bebidas 250, alimentos 700 and otros 50, the
                                                // sum is 1000 and the label reads "(25.00%)"; the
                                                // decimal separator follows the culture. A zero sum
                                                // keeps the "(0 %)" default and avoids dividing by
                                                // zero.
                                                if (sumabebalimotros > 0)
                                                    bebidasporcentaje = "(" + (Math.Round((bebidas / sumabebalimotros) * 100, 2, MidpointRounding.AwayFromZero)).ToString() + "%)";

                                                if (sumabebalimotros > 0)
                                                    alimentosporcentaje = "(" + (Math.Round((alimentos / sumabebalimotros) * 100, 2, MidpointRounding.AwayFromZero)).ToString() + "%)";

                                                if (sumabebalimotros > 0)
                                                    otrosporcentaje = "(" + (Math.Round((otros / sumabebalimotros) * 100, 2, MidpointRounding.AwayFromZero)).ToString() + "%)";

                                                // The same rule applies to service types: a comedor
                                                // total of 600 out of 800 gives "(75.00%)".
                                                if (sumaventatiposervicio > 0)
                                                    comedorporcentaje = "(" + (Math.Round((ventacomedor / sumaventatiposervicio) * 100, 2, MidpointRounding.AwayFromZero)).ToString() + "%)";

                                                if (sumaventatiposervicio > 0)
                                                    domicilioporcentaje = "(" + (Math.Round((ventadomicilio / sumaventatiposervicio) * 100, 2, MidpointRounding.AwayFromZero)).ToString() + "%)";

                                                if (sumaventatiposervicio > 0)
                                                    rapidoporcentaje = "(" + (Math.Round((ventarapido / sumaventatiposervicio) * 100, 2, MidpointRounding.AwayFromZero)).ToString() + "%)";

                                                // Right after this, dsares groups the total of paid,
                                                // uncancelled checks by restaurant area description
                                                // for the report.
                                                System.IO.File.AppendAllText(@"C:\renravel\log_correos.txt", DateTime.Now.ToShortDateString() + "-" + DateTime.Now.ToShortTimeString() + "Desglose de cheques OK.\n");

                                                /// Areas restaurant
                                                DataSet dsares = conexion.seleccionasqlds("SELECT areasrestaurant.descripcion,SUM(" + archivocheques + ".total) AS importe FROM " + archivocheques + " INNER  JOIN areasrestaurant ON areasrestaurant.idarearestaurant = " + archivocheques + ".idarearestaurant  WHERE idturno=" + idTurno + " AND CAST(pagado as int)=1 AND CAST(cancelado as int)=0 AND idempresa='" + empresaidsql + "' GROUP BY areasrestaurant.descripcion");
                                                // For every payment form, adds up the amount and the
                                                // tip paid with that form across the shift's
                                                // uncancelled checks. The totals are stored in the
                                                // form's importe and propina columns. Each check
                                                // costs two queries per form, so 6 forms and 50
                                                // checks mean 600 round trips. Only the cancelado
                                                // flag filters checks here.
                                                if (dsfp.Tables[0].Rows.Count > 0)
                                                {
                                                    foreach (DataRow drfp in dsfp.Tables[0].Rows)
                                                    {
                                                        decimal importearea = 0;
                                                        decimal propinaarea = 0;
                                                        foreach (DataRow drahora in dscheques.Tables[0].Rows)
                                                        {
                                                            // Cancelled checks are skipped by their flag. This
                                                            // runs before the loop below zeroes their amounts.
                                                            if (!Convert.ToBoolean(drahora["cancelado"]))
                                                            {
                                                                // The folio is concatenated as it comes from the
                                                                // row, and the form id is quote-escaped. ISNULL
                                                                // keeps the sum at 0 when the check has no payment
                                                                // with that form.
                                                                DataSet dscheqpagos = conexion.seleccionasqlds("SELECT ISNULL(SUM(importe),0) AS importe FROM " + archivochequespagos + " WHERE folio=" + drahora["folio"].ToString() + " AND idformadepago='" + drfp["idformadepago"].ToString().Replace("'", "''") + "'");
                                                                if (dscheqpagos.Tables[0].Rows.Count > 0)
                                                                {
                                                                    // Amounts accumulate across all checks for the
                                                                    // current form only; both accumulators restart at
                                                                    // zero for the next form.
                                                                    importearea += Convert.ToDecimal(dscheqpagos.Tables[0].Rows[0]["importe"]);
                                                                }
                                                                dscheqpagos = conexion.seleccionasqlds("SELECT ISNULL(SUM(propina),0) AS propina FROM " + archivochequespagos + " WHERE folio=" + drahora["folio"].ToString() + " AND idformadepago='" + drfp["idformadepago"].ToString().Replace("'", "''") + "'");
                                                                if (dscheqpagos.Tables[0].Rows.Count > 0)
                                                                {
                                                                    propinaarea += Convert.ToDecimal(dscheqpagos.Tables[0].Rows[0]["propina"]);
                                                                }
                                                            }

                                                        }
                                                        // The edit changes dsfp in memory only. These values
                                                        // feed drpropina, the foreign-currency amount and
                                                        // the report.
                                                        drfp.BeginEdit();
                                                        drfp["importe"] = importearea;
                                                        drfp["propina"] = propinaarea;
                                                        drfp.EndEdit();
                                                    }
                                                }

                                                System.IO.File.AppendAllText(@"C:\renravel\log_correos.txt", DateTime.Now.ToShortDateString() + "-" + DateTime.Now.ToShortTimeString() + "datos de ventas por area OK.\n");

                                                // These are taken after the form totals are filled,
                                                // so they hold the forms that received tips or
                                                // payments in this shift.
                                                DataRow[] drpropina = dsfp.Tables[0].Select("propina>0");
                                                DataRow[] drformapago = dsfp.Tables[0].Select("importe>0");

                                                // Cancelled checks stay in dscheques, but their
                                                // money, guests and counters are zeroed. The
                                                // unfiltered sums below then ignore them, while
                                                // numcheque and seriefolio keep them inside the
                                                // folio ranges. This must come after the filtered
                                                // Compute calls and the payment loop, which rely on
                                                // cancelado instead.
                                                foreach (DataRow dr in dscheques.Tables[0].Rows)
                                                {
                                                    if (Convert.ToBoolean(dr["cancelado"]))
                                                    {
                                                        dr.BeginEdit();
                                                        dr["nopersonas"] = 0;
                                                        dr["total"] = 0;
                                                        dr["subtotal"] = 0;
                                                        dr["cargo"] = 0;
                                                        dr["tarjeta"] = 0;
                                                        dr["propina"] = 0;
                                                        dr["efectivo"] = 0;
                                                        dr["cambio"] = 0;
                                                        dr["otros"] = 0;
                                                        dr["vales"] = 0;
                                                        dr["descuento"] = 0;
                                                        dr["impresiones"] = 0;
                                                        dr["reabiertas"] = 0;
                                                        dr["idcliente"] = 0;
                                                        dr["totalimportedescuentos"] = 0;
                                                        dr.EndEdit();
                                                    }
                                                }
                                                //asignar valores al reporte resumen 
                                                DataSet dsresumen = new DataSet();
                                                // A one-row summary table. Its columns have no type,
                                                // so every value is stored as a string and read back
                                                // with Convert.ToDecimal.
                                                dsresumen.Tables.Add();
                                                dsresumen.Tables[0].Columns.Add("minfolio");
                                                dsresumen.Tables[0].Columns.Add("maxfolio");
                                                dsresumen.Tables[0].Columns.Add("efectivo");
                                                dsresumen.Tables[0].Columns.Add("tarjeta");
                                                dsresumen.Tables[0].Columns.Add("vales");
                                                dsresumen.Tables[0].Columns.Add("total");
                                                dsresumen.Tables[0].Columns.Add("otros");
                                                dsresumen.Tables[0].Columns.Add("nopersonas");
                                                dsresumen.Tables[0].Columns.Add("propina");
                                                dsresumen.Tables[0].Columns.Add("cambio");
                                                dsresumen.Tables[0].Columns.Add("cargo");
                                                dsresumen.Tables[0].Columns.Add("descuentomonedero");
                                                DataRow drresumen = dsresumen.Tables[0].NewRow();
                                                // The folio range spans every check, cancelled ones
                                                // included: the minimum and maximum numcheque over
                                                // the whole table.
                                                drresumen["minfolio"] = Convert.ToInt32(dscheques.Tables[0].Compute("min(numcheque)", ""));
                                                drresumen["maxfolio"] = Convert.ToInt32(dscheques.Tables[0].Compute("max(numcheque)", ""));
                                                // By operator precedence, the matching cxc field is
                                                // added only in the non-null branch. This method
                                                // resets the cxc fields to zero for each shift. A
                                                // DBNull sum, which occurs when every value in the
                                                // column is NULL, is stored as 0.
                                                drresumen["efectivo"] = (dscheques.Tables[0].Compute("sum(efectivo)", "") == DBNull.Value ? 0 : Convert.ToDecimal(dscheques.Tables[0].Compute("sum(efectivo)", "")) + efectivocxc);
                                                drresumen["tarjeta"] = (dscheques.Tables[0].Compute("sum(tarjeta)", "") == DBNull.Value ? 0 : Convert.ToDecimal(dscheques.Tables[0].Compute("sum(tarjeta)", "")) + tarjetacxc);
                                                drresumen["vales"] = (dscheques.Tables[0].Compute("sum(vales)", "") == DBNull.Value ? 0 : Convert.ToDecimal(dscheques.Tables[0].Compute("sum(vales)", "")) + valescxc);
                                                drresumen["total"] = (dscheques.Tables[0].Compute("sum(total)", "") == DBNull.Value ? 0 : Convert.ToDecimal(dscheques.Tables[0].Compute("sum(total)", "")));
                                                drresumen["otros"] = (dscheques.Tables[0].Compute("sum(otros)", "") == DBNull.Value ? 0 : Convert.ToDecimal(dscheques.Tables[0].Compute("sum(otros)", "")) + otroscxc);
                                                drresumen["nopersonas"] = (dscheques.Tables[0].Compute("sum(nopersonas)", "") == DBNull.Value ? 0 : Convert.ToDecimal(dscheques.Tables[0].Compute("sum(nopersonas)", "")));
                                                drresumen["propina"] = (dscheques.Tables[0].Compute("sum(propina)", "") == DBNull.Value ? 0 : Convert.ToDecimal(dscheques.Tables[0].Compute("sum(propina)", "")));
                                                drresumen["cambio"] = (dscheques.Tables[0].Compute("sum(cambio)", "") == DBNull.Value ? 0 : Convert.ToDecimal(dscheques.Tables[0].Compute("sum(cambio)", "")));
                                                drresumen["cargo"] = (dscheques.Tables[0].Compute("sum(cargo)", "") == DBNull.Value ? 0 : Convert.ToDecimal(dscheques.Tables[0].Compute("sum(cargo)", "")));
                                                // totalcargos repeats the cargo sum as a decimal, so
                                                // it can enter the cash-difference formula.
                                                totalcargos = (dscheques.Tables[0].Compute("sum(cargo)", "") == DBNull.Value ? 0 : Convert.ToDecimal(dscheques.Tables[0].Compute("sum(cargo)", "")));
                                                drresumen["descuentomonedero"] = (dscheques.Tables[0].Compute("sum(descuentomonedero)", "") == DBNull.Value ? 0 : Convert.ToDecimal(dscheques.Tables[0].Compute("sum(descuentomonedero)", "")));
                                                // The column holds strings, so a zero guest count
                                                // compares as "0". It is replaced by 1 so the
                                                // per-person division below cannot divide by zero;
                                                // with a total of 1500 and no guests, the average
                                                // becomes 1500.
                                                if (drresumen["nopersonas"].ToString() == "0")
                                                {
                                                    drresumen["nopersonas"] = "1";
                                                }
                                                dsresumen.Tables[0].Rows.Add(drresumen);

                                                // Tip and sale totals over all rows (cancelled rows
                                                // are zero by now) are rounded to decimalespdv
                                                // places, not to 2 like the other figures.
                                                propinatotal = Math.Round(Convert.ToDecimal(dscheques.Tables[0].Compute("sum(propina)", "")), decimalespdv, MidpointRounding.AwayFromZero);
                                                totalventa = Math.Round(Convert.ToDecimal(dscheques.Tables[0].Compute("sum(total)", "")),decimalespdv, MidpointRounding.AwayFromZero);
                                                // A discount strictly between 0 and 100 counts as a
                                                // discounted check, and exactly 100 as a courtesy.
                                                // Cancelled checks now have descuento 0 and fall in
                                                // neither group.
                                                nchequesdescuento = Convert.ToDecimal(dscheques.Tables[0].Select("descuento>0 and descuento<100").Length);
                                                nchequescortesia = Convert.ToDecimal(dscheques.Tables[0].Select("descuento=100").Length);

                                                // CALCULOS DE ventas facturadas vs no facturadas//
                                                DataSet dsf = conexion.seleccionasqlds("SELECT ISNULL(SUM(TOTAL),0) AS TOTAL FROM facturas WHERE idturno=" + idTurno + "  AND CAST(cancelada as int)=0 and idempresa='" + empresaidsql + "'");
                                                // The invoiced total is the sum of uncancelled
                                                // invoices for this shift and company.
                                                if (dsf.Tables[0].Rows.Count > 0)
                                                {
                                                    facturado = Convert.ToDecimal(dsf.Tables[0].Rows[0]["total"]);
                                                }

                                                // Invoiced tips are summed only from uncancelled
                                                // invoices with propinafacturada set, so they can be
                                                // taken out of the invoiced amount.
                                                dsf = conexion.seleccionasqlds("SELECT ISNULL(SUM(propina),0) AS TOTAL FROM facturas WHERE  idturno=" + idTurno + "  AND CAST(cancelada as int)=0 and CAST(propinafacturada as int)=1 and idempresa='" + empresaidsql + "'");
                                                if (dsf.Tables[0].Rows.Count > 0)
                                                {
                                                    propinafacturada = Convert.ToDecimal(dsf.Tables[0].Rows[0]["total"]);
                                                }
                                                
                                                // Example: sales of 10000 and invoices of 3450 that
                                                // include 450 of tips give a ventafacturada of 3000
                                                // and a totalnofacturado of 7000.
                                                ventafacturada = facturado - propinafacturada;
                                                totalnofacturado = totalventa - ventafacturada;

                                                // nchequesnormales leaves out cancelled checks,
                                                // while the average check divides the summary total
                                                // by all rows, cancelled ones included: 6000 over 30
                                                // rows gives 200. The average consumption divides by
                                                // guests, which is at least 1.
                                                if (dscheques.Tables[0].Rows.Count > 0)
                                                {
                                                    nchequesnormales = (dscheques.Tables[0].Rows.Count - totalcancelados);
                                                    nchequepromedio = Convert.ToDecimal(dsresumen.Tables[0].Rows[0]["total"]) / (dscheques.Tables[0].Rows.Count);
                                                    nconsumopromedio = Convert.ToDecimal(dsresumen.Tables[0].Rows[0]["total"]) / Convert.ToDecimal(dsresumen.Tables[0].Rows[0]["nopersonas"]);
                                                }

                                                System.IO.File.AppendAllText(@"C:\renravel\log_correos.txt", DateTime.Now.ToShortDateString() + "-" + DateTime.Now.ToShortTimeString() + "datos resumen OK.\n");

                                                // Folio ranges per series, with one row for each
                                                // seriefolio found among paid or cancelled checks.
                                                DataSet dsfolios = new DataSet();
                                                dsfolios.Tables.Add();
                                                dsfolios.Tables[0].Columns.Add("serie");
                                                dsfolios.Tables[0].Columns.Add("folioini");
                                                dsfolios.Tables[0].Columns.Add("foliofin");

                                                //calcular los folios por serie
                                                DataSet dssfolios = conexion.seleccionasqlds("SELECT seriefolio FROM " + archivocheques + " WHERE idturno=" + idTurno + " AND (CAST(pagado as int)=1 or CAST(cancelado as int)=1) and idempresa='" + empresaidsql + "' group by seriefolio");
                                                foreach (DataRow drserie in dssfolios.Tables[0].Rows)
                                                {
                                                    // The minimum and maximum numcheque are computed
                                                    // over every check of that series in dscheques, so
                                                    // unpaid checks of the series widen the range too.
                                                    dsfolios.Tables[0].Rows.Add(new object[] { drserie["seriefolio"].ToString(), dscheques.Tables[0].Compute("min(numcheque)", "seriefolio='" + drserie["seriefolio"].ToString() + "'"), dscheques.Tables[0].Compute("max(numcheque)", "seriefolio='" + drserie["seriefolio"].ToString() + "'") });
                                                }

                                                System.IO.File.AppendAllText(@"C:\renravel\log_correos.txt", DateTime.Now.ToShortDateString() + "-" + DateTime.Now.ToShortTimeString() + "datos de folios OK.\n");

                                                // calcular tipo de cambio
                                                if (vercambiomonex)
                                                {
                                                    // The foreign-currency line is built only when
                                                    // vercambiomonex is on and a payment form key is
                                                    // set. The form's description labels the amount.
                                                    if (!string.IsNullOrEmpty(this.vercambioclavemonex))
                                                    {
                                                        DataSet ds = conexion.seleccionasqlds("SELECT descripcion FROM formasdepago WHERE idformadepago='" + this.vercambioclavemonex.Replace("'", "''") + "'");
                                                        if (ds.Tables[0].Rows.Count > 0)
                                                        {
                                                            this.descripcionmonex = ds.Tables[0].Rows[0]["descripcion"].ToString();
                                                            cantidadmonex = 0;
                                                            // cantidadmonex starts at zero and is passed by ref
                                                            // to both calculamonex calls, first with 1 and then
                                                            // with 2. After that, the form's own importe from
                                                            // dsfp is added.
                                                            calculamonex(1, ref conexion, idTurno, this.vercambioclavemonex, ref cantidadmonex);
                                                            calculamonex(2, ref conexion, idTurno,this.vercambioclavemonex, ref cantidadmonex);
                                                            // Looks up the dsfp row for the same form key, whose
                                                            // importe was filled in the payment loop above.
                                                            DataRow[] dratmp = dsfp.Tables[0].Select("idformadepago='" + this.vercambioclavemonex + "'");
                                                            if(dratmp.Length>0)
                                                            {
                                                                cantidadmonex = cantidadmonex + Convert.ToDecimal(dratmp[0]["importe"]);
                                                                // The label is set only for a positive amount,
                                                                // rounded to 2 decimals, as the description plus " :
                                                                // 125.50"; otherwise strcantidadmonex stays empty.
                                                                if (cantidadmonex > 0)
                                                                    this.strcantidadmonex = this.descripcionmonex + " : " + Math.Round(cantidadmonex, 2, MidpointRounding.AwayFromZero);
                                                            }
                                                        }
                                                    }
                                                }

                                                System.IO.File.AppendAllText(@"C:\renravel\log_correos.txt", DateTime.Now.ToShortDateString() + "-" + DateTime.Now.ToShortTimeString() + "datos tipo de cambio OK.\n");

                                                //calcular datos cajero
                                                DataSet dsd = conexion.seleccionasqlds("SELECT isnull(SUM(fondo),0) AS fondo,isnull(SUM(efectivo),0) AS efectivo,isnull(SUM(tarjeta),0) AS tarjeta,isnull(SUM(vales),0) AS vales,isnull(SUM(credito),0) AS credito FROM turnos WHERE idturno=" + idTurno + " and idempresa='" + empresaidsql + "'");

                                                // Declared amounts come from the turnos rows of this
                                                // shift and company. ISNULL makes a missing value
                                                // count as 0.
                                                if (dsd.Tables[0].Rows.Count > 0)
                                                {
                                                    efectivodeclarado = Convert.ToDecimal(dsd.Tables[0].Rows[0]["efectivo"]);
                                                    tarjetadeclarado = Convert.ToDecimal(dsd.Tables[0].Rows[0]["tarjeta"]);
                                                    valesdeclarado = Convert.ToDecimal(dsd.Tables[0].Rows[0]["vales"]);
                                                    creditodeclarado = Convert.ToDecimal(dsd.Tables[0].Rows[0]["credito"]);
                                                    fondo = Convert.ToDecimal(dsd.Tables[0].Rows[0]["fondo"]);

                                                    // cajadeclarada adds the four declared amounts: 9000
                                                    // cash, 1500 card, 300 vouchers and 200 credit give
                                                    // 11000.
                                                    cajadeclarada = Math.Round(efectivodeclarado + tarjetadeclarado + valesdeclarado + creditodeclarado, 2, MidpointRounding.AwayFromZero);
                                                    // diferenciacaja takes the collected payments from
                                                    // the summary (efectivo, tarjeta, vales, otros) and
                                                    // subtracts totalcxc, totalventa, totalcargos and
                                                    // propinatotal. With 11200 collected, sales of
                                                    // 10000, charges of 200 and tips of 1000, the
                                                    // difference is 0.
                                                    diferenciacaja = Math.Round(Convert.ToDecimal(dsresumen.Tables[0].Rows[0]["efectivo"]) + Convert.ToDecimal(dsresumen.Tables[0].Rows[0]["tarjeta"]) + Convert.ToDecimal(dsresumen.Tables[0].Rows[0]["vales"]) + Convert.ToDecimal(dsresumen.Tables[0].Rows[0]["otros"]) - (totalcxc + totalventa + totalcargos + propinatotal), 2, MidpointRounding.AwayFromZero);
                                                    // cajasistema is the opening float, plus entries,
                                                    // minus expenses and tips paid out, plus collected
                                                    // payments: 500 + 300 - 200 - 1000 + 11200 = 10800.
                                                    cajasistema = Math.Round(fondo + totalentradas - totalgastos - totalpropinaspagadas + (Convert.ToDecimal(dsresumen.Tables[0].Rows[0]["efectivo"]) + Convert.ToDecimal(dsresumen.Tables[0].Rows[0]["tarjeta"]) + Convert.ToDecimal(dsresumen.Tables[0].Rows[0]["vales"]) + Convert.ToDecimal(dsresumen.Tables[0].Rows[0]["otros"])), 2, MidpointRounding.AwayFromZero);
                                                }

                                                // ivaimporte already has 2 decimals from its
                                                // Compute, so this default-mode rounding leaves it
                                                // unchanged.
                                                ivaimporte = Math.Round(ivaimporte, 2);
                                                System.IO.File.AppendAllText(@"C:\renravel\log_correos.txt", DateTime.Now.ToShortDateString() + "-" + DateTime.Now.ToShortTimeString() + "datos declaracion cajero OK.\n");
                                                // sacar impuestos por cuenta
                                                dscheques.Tables[0].DefaultView.Sort = "seriefolio,numcheque";

                                                // The default-view sort just above is set before
                                                // dscheques is handed to calculaivaservicio. The tax
                                                // table's three columns have no type and hold
                                                // strings: rate, tax amount and sale.
                                                DataSet dsivaservicio = new DataSet();
                                                dsivaservicio.Tables.Add();
                                                dsivaservicio.Tables[0].Columns.Add("impuesto1");
                                                dsivaservicio.Tables[0].Columns.Add("importe");
                                                dsivaservicio.Tables[0].Columns.Add("venta");

                                                // calculaivaservicio receives the connection and the
                                                // tax table by ref, along with the check table and
                                                // the detail table name.
                                                calculaivaservicio(ref conexion, ref dsivaservicio, dscheques, archivocheqdet);

                                                System.IO.File.AppendAllText(@"C:\renravel\log_correos.txt", DateTime.Now.ToShortDateString() + "-" + DateTime.Now.ToShortTimeString() + "datos impuestos OK.\n");

                                                // The first and last invoice folios are shown only
                                                // when this shift has exactly one invoice series.
                                                // Series A with folios 101 to 130 gives A101 and
                                                // A130. With no series or several series, both
                                                // labels stay empty.
                                                DataSet dsfolfact = conexion.seleccionasqlds("SELECT serie FROM facturas WHERE idturno=" + idTurno + "  AND idempresa='" + empresaidsql + "' GROUP BY serie");
                                                if (dsfolfact.Tables[0].Rows.Count > 0 && dsfolfact.Tables[0].Rows.Count == 1)
                                                {
                                                    string serie = dsfolfact.Tables[0].Rows[0]["serie"].ToString();
                                                    dsfolfact = conexion.seleccionasqlds("SELECT MIN(folio) as folio FROM facturas WHERE idturno=" + idTurno + "  AND idempresa='" + empresaidsql + "'");
                                                    // The folio is appended directly after the series
                                                    // text, with no separator.
                                                    minfoliofac = serie + dsfolfact.Tables[0].Rows[0]["folio"].ToString();

                                                    dsfolfact = conexion.seleccionasqlds("SELECT MAX(folio) as folio FROM facturas WHERE idturno=" + idTurno + "  AND idempresa='" + empresaidsql + "'");
                                                    maxfoliofac = serie + dsfolfact.Tables[0].Rows[0]["folio"].ToString();
                                                }

                                                System.IO.File.AppendAllText(@"C:\renravel\log_correos.txt", DateTime.Now.ToShortDateString() + "-" + DateTime.Now.ToShortTimeString() + "datos series facturas OK.\n");

                                                // venta is a string column, so this filter compares
                                                // text. When exactly one row matches, every row of
                                                // the tax table is rewritten with the check-based
                                                // totals. venta becomes ventasindescuento minus
                                                // totaldescuentoycortesiasinimpuesto (11600 minus
                                                // 600 gives 11000), and importe becomes ivaimporte.
                                                if (dsivaservicio.Tables[0].Select("venta>'0'").Length == 1)
                                                {
                                                    foreach (DataRow drtmp in dsivaservicio.Tables[0].Rows)
                                                    {
                                                        drtmp.BeginEdit();
                                                        drtmp["venta"] = (ventasindescuento - totaldescuentoycortesiasinimpuesto);
                                                        drtmp["importe"] = ivaimporte;
                                                        drtmp.EndEdit();
                                                    }
                                                }

                                                //resumen servicio rapido
                                                DataSet dsrapido = calcularapidoservicios(ref conexion, archivocheques, idTurno, empresaid);

                                                // dsrapido, just above, comes from
                                                // calcularapidoservicios for this check table, shift
                                                // and company. This loop adds the 2-decimal rounded
                                                // tip of every payment form that received tips;
                                                // 120.455 and 80.10 give 200.56.
                                                foreach (DataRow drcalc in drpropina)
                                                {
                                                    totalpropinastarjeta = totalpropinastarjeta + Math.Round(Convert.ToDecimal(drcalc["propina"]), 2, MidpointRounding.AwayFromZero);
                                                }
                                                System.IO.File.AppendAllText(@"C:\renravel\log_correos.txt", DateTime.Now.ToShortDateString() + "-" + DateTime.Now.ToShortTimeString() + "datos servicio rapido OK.\n");
                                                // The top three waiters by summed check total on
                                                // uncancelled checks. Grouping by id and name keeps
                                                // two waiters with the same name apart.
                                                DataSet dsranking = conexion.seleccionasqlds("select top 3 meseros.nombre,sum(total) as [totalmesero] from " + archivocheques + " inner join meseros on meseros.idmesero=" + archivocheques + ".idmesero  WHERE " + archivocheques + ".idempresa='" + empresaidsql + "'  AND idturno=" + idTurno + " AND CAST(" + archivocheques + ".cancelado as int)=0 group by " + archivocheques + ".idmesero,meseros.nombre order by [totalmesero] DESC");
                                                // The top ten products by quantity sold on
                                                // uncancelled checks. totalproducto is the sum of
                                                // the detail precio column.
                                                DataSet dsproductos = conexion.seleccionasqlds("select top 10 productos.descripcion,sum(" + archivocheqdet + ".cantidad) as [cantidadproducto],sum(" + archivocheqdet + ".precio) as [totalproducto] from " + archivocheqdet + "  inner join " + archivocheques + " on " + archivocheques + ".folio=" + archivocheqdet + ".foliodet inner join productos on productos.idproducto=" + archivocheqdet + ".idproducto  where " + archivocheques + ".idempresa='" + empresaidsql + "' AND " + archivocheques + ".idturno=" + idTurno + " and " + archivocheques + ".cancelado=0  group by " + archivocheqdet + ".idproducto,productos.descripcion order by [cantidadproducto] DESC");
                                                System.IO.File.AppendAllText(@"C:\renravel\log_correos.txt", DateTime.Now.ToShortDateString() + "-" + DateTime.Now.ToShortTimeString() + "datos meseros prodc OK.\n");
                                                System.IO.File.AppendAllText(@"C:\renravel\log_correos.txt", DateTime.Now.ToShortDateString() + "-" + DateTime.Now.ToShortTimeString() + "Se valida el tipo de corte " + tipodocto + " .\n");
                                                // A tipodocto of "1" selects the Telerik PDF report,
                                                // and any other value selects the plain-text
                                                // summary.
                                                if (tipodocto == "1")
                                                {
                                                    MonitorCorte.Reportes.rptUsuarios objrpt = new MonitorCorte.Reportes.rptUsuarios();
                                                    if (tipodocto == "1")
                                                    {
                                                        // The logo path is read from the General section,
                                                        // key Logocorte, of the same INI file used to open
                                                        // the database.
                                                        IniFile inif = new IniFile(rutaini);
                                                        string rutalogo = inif.IniReadValue("General", "Logocorte");
                                                        objrpt.RutaLogo = rutalogo;
                                                    }

                                                    // The report receives the company rows, the shift
                                                    // rows, all helper DataSets and the instance fields
                                                    // set above. The two monthly accumulated sales
                                                    // fields are passed as they stand after the
                                                    // per-shift reset.
                                                    CorteResumenTelerik(2, registrocontribuyente, drempresas, dsturno, dsresumen, dsfp, drpropina, dsivaservicio, dsrapido, dsfolios, objrpt, ventasacumuladasmesanterior, ventasacumuladasmesactual, dsares, dsranking, dsproductos);
                                                    // The output name combines shift and company, such
                                                    // as rutapdf\corte_caja_Turno_57_Empresa_01.pdf. An
                                                    // existing file with that name is deleted first, so
                                                    // a rerun replaces the previous closing.
                                                    string rutagrax = rutapdf+  "\\corte_caja_Turno_" + idTurno + "_Empresa_" + empresaid + ".pdf";
                                                    if (System.IO.File.Exists(rutagrax))
                                                        System.IO.File.Delete(rutagrax);

                                                    // The finished report object is exported as PDF to
                                                    // that path, and the path is then added to the
                                                    // result list.
                                                    MonitorCorte.Reportes.ExportarH.ExportarAPDFRuta(objrpt, rutagrax);
                                                    
                                                    rutas = rutas +rutagrax+ ";";
                                                }
                                                else
                                                {
                                                    // The text version takes the same inputs without the
                                                    // report object and returns the whole content as a
                                                    // string, which is also written to the mail log.
                                                    string contenido = CorteTextoResumenTelerik(2, registrocontribuyente, drempresas, dsturno, dsresumen, dsfp, drpropina, dsivaservicio, dsrapido, dsfolios, ventasacumuladasmesanterior, ventasacumuladasmesactual, dsares, dsranking, dsproductos);
                                                    System.IO.File.AppendAllText(@"C:\renravel\log_correos.txt", DateTime.Now.ToShortDateString() + "-" + DateTime.Now.ToShortTimeString() + "Cpntenido generada: " + contenido + " (GenerarPDF).");
                                                    // The same naming rule applies with a .txt
                                                    // extension, and an older file is deleted before
                                                    // writing.
                                                    string rutagrax = rutapdf + "\\corte_caja_Turno_" + idTurno + "_Empresa_" + empresaid + ".txt";
                                                    System.IO.File.AppendAllText(@"C:\renravel\log_correos.txt", DateTime.Now.ToShortDateString() + "-" + DateTime.Now.ToShortTimeString() + "Ruta generada: " + rutagrax + " (GenerarPDF).");
                                                    if (System.IO.File.Exists(rutagrax))
                                                        System.IO.File.Delete(rutagrax);
                                                    
                                                    // StreamWriter writes UTF-8 by default, and the
                                                    // using block disposes it even if Write throws.
                                                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(rutagrax))
                                                    {
                                                        sw.Write(contenido);
                                                        sw.Close();
                                                    }

                                                    rutas = rutas + rutagrax + ";";
                                                }
                                                
                                    }
                                    else
                                    {
                                        // A shift with no checks still produces a file: a small
                                        // HTML table saying the company has not opened accounts.
                                        // It is rendered to a PDF under the name a full closing
                                        // would use, so callers get one file per company and
                                        // shift.
                                        System.IO.File.AppendAllText(@"C:\renravel\log_correos.txt", DateTime.Now.ToShortDateString() + "-" + DateTime.Now.ToShortTimeString() + "No hay cuentas abiertas.\n");
                                        string contenido = "<html><head><title></title></head><body style='font-size: 10px;'>";
                                        contenido = contenido + "<table>";
                                        contenido = contenido + "<tr><td></td></tr>";
                                        contenido = contenido + "<tr><td>La empresa " + drempresas[0]["idempresa"].ToString() + " " + drempresas[0]["nombre"] +" no ha aperturado cuentas.</td></tr>";
                                        contenido = contenido + "<tr><td></td></tr></table></body></html>";
                                        string rutagrax = rutapdf + "\\corte_caja_Turno_" + idTurno + "_Empresa_" + drempresas[0]["idempresa"] + ".pdf";
                                        // HTMLtoPDF writes the notice to rutagrax, which is then
                                        // added to the returned list.
                                        HTMLtoPDF(contenido, rutagrax);
                                        rutas = rutas + rutagrax + ";";
                                    }
                                }
                            }
                            else
                            {
                                // With no shift row, the company is remembered for the combined
                                // notice instead of getting its own file.
                                DataRow dritmp = dsempresasinfo.Tables[0].NewRow();
                                dritmp["idempresa"] = empresaid;
                                dritmp["nombre"] = empresanombre;
                                dsempresasinfo.Tables[0].Rows.Add(dritmp);
                            }
                        }
                    }
                    else
                        System.IO.File.AppendAllText(@"C:\renravel\log_correos.txt", DateTime.Now.ToShortDateString() + "-" + DateTime.Now.ToShortTimeString() + "No se encontro información de la empresa enviada (GenerarPDF).");

                    // The connection is closed only after all companies and shifts have been
                    // processed.
                    conexion.cerrarsql();
                }
                else
                    System.IO.File.AppendAllText(@"C:\renravel\log_correos.txt", DateTime.Now.ToShortDateString() + "-" + DateTime.Now.ToShortTimeString() + "No se aperturo la conexion con la base de datos (GenerarPDF).");

                // One PDF lists every company without a shift, stamped with the current date and
                // time. Its name uses a double underscore and no company id, such as
                // corte_caja__57_Empresas_sin_informacion.pdf.
                if (dsempresasinfo.Tables[0].Rows.Count > 0)
                {
                    string contenido = "<html><head><title></title></head><body style='font-size: 10px;'>";
                    contenido = contenido + "<table>";
                    contenido = contenido + "<tr><td></td></tr>";
                    contenido = contenido + "<tr><td>Las siguientes empresas no han aperturado turno al " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + ", por lo que no se cuenta con información de ventas.</td></tr>";
                    for (int dc = 0; dc < dsempresasinfo.Tables[0].Rows.Count; dc++)
                    {
                        string empsinid = dsempresasinfo.Tables[0].Rows[dc]["idempresa"].ToString();
                        string empsinnom = dsempresasinfo.Tables[0].Rows[dc]["nombre"].ToString();
                        contenido = contenido + "<tr><td>" + empsinid + " " + empsinnom + "</td></tr>";
                    }

                    contenido = contenido + "<tr><td></td></tr></table></body></html>";
                    string rutagrax = rutapdf + "\\corte_caja__" + idTurno + "_Empresas_sin_informacion.pdf";
                    HTMLtoPDF(contenido, rutagrax);
                    rutas = rutas + rutagrax + ";";
                }
            }
            catch (Exception ex)
            {
                // An exception stops all remaining shifts and companies. The message, and the
                // inner message if there is one, stay on the instance for the caller, and the
                // exception is written to the closing error log.
                this.Err = ex.Message;
                if (ex.InnerException != null)
                    this.InnerErr = ex.InnerException.Message;

                ExceptionHandler exh = new ExceptionHandler(@"C:\renravel\ErroresCorte.log");
                exh.LogException(ex, false, true);
            }

            // Drops the trailing separator. An empty or blank list is returned unchanged.
            if (rutas.Trim().Length > 0)
                rutas = rutas.Substring(0, rutas.Trim().Length - 1);

            return rutas;
        }
    }
}
