/*
 * Builds three figures for the shift-closing summary: quick-service sales per type,
 * foreign-currency change given back, and tax plus taxed sales per tax rate. Every query goes
 * through the shared conexion object. calcularapidoservicios returns a new one-table DataSet.
 * calculamonex and calculaivaservicio instead add into values the caller passes by ref. So the
 * caller must set cantidadmonex to its starting value and give dsimpuestos a first table whose
 * first three columns are impuesto1, importe and venta. EscapaSql doubles single quotes in text
 * values before they are placed inside query strings.
 */
using System;
using System.Data;

namespace PelmeLia
{
    public partial class corte_correo : InterFaceCorteSend
    {
        /// <summary>
        /// Tipos de preparación.-<br />
        ///  1: Restaurante en el Lugar<br />
        ///  2: Restaurante Drive Thru<br />
        ///  3: Restaurante para llevar<br />
        /// </summary>
        DataSet calcularapidoservicios(ref ConexionDB.conectiondb conexion, string archivocheques, int idTurno, string claveempresa)
        {
            string txttipoapidoaqui;
            string txttipoapiorapidoaqui;
            string txttipoapiorapidollevar;
            DataSet queryr = new DataSet();
            // The result table has two untyped columns, tipoventa for the label and total, and
            // gets one row per quick-service type in the order 1, 2, 3.
            queryr.Tables.Add();
            queryr.Tables[0].Columns.Add("tipoventa");
            queryr.Tables[0].Columns.Add("total");
            txttipoapidoaqui = "";
            txttipoapiorapidoaqui = "";
            txttipoapiorapidollevar = "";
            // Only the first row of parametros is read. If it has no rows, the labels stay empty,
            // but all three total rows are still added.
            DataSet tiposdeservicio = conexion.seleccionasqlds("SELECT nombreconsumiraqui,nombredrivethru,nombreparallevar FROM parametros");
            if (tiposdeservicio.Tables[0].Rows.Count > 0)
            {
                txttipoapidoaqui = tiposdeservicio.Tables[0].Rows[0]["nombreconsumiraqui"].ToString();
                txttipoapiorapidoaqui = tiposdeservicio.Tables[0].Rows[0]["nombredrivethru"].ToString();
                txttipoapiorapidollevar = tiposdeservicio.Tables[0].Rows[0]["nombreparallevar"].ToString();
            }
            // xi is also the tipoventarapida code matched in the query, so the switch must map
            // labels to codes as the summary lists them: 1 eat in, 2 drive-through, anything else
            // take away.
            for (int xi = 1; xi <= 3; xi++)
            {
                string nombretipoordentemp;
                switch (xi)
                {
                    case 1:
                        nombretipoordentemp = txttipoapidoaqui;
                        break;
                    case 2:
                        nombretipoordentemp = txttipoapiorapidoaqui;
                        break;
                    default:
                        nombretipoordentemp = txttipoapiorapidollevar;
                        break;
                }
                DataSet querys;
                // Sums totalsindescuento over non-cancelled tickets with tipodeservicio 3 for this
                // shift and company. isnull turns an empty sum into 0, so Rows[0] holds a number
                // even when a type has no tickets.
                querys = conexion.seleccionasqlds("SELECT isnull(SUM(totalsindescuento),0) AS TOTAL FROM " + archivocheques + " WHERE " + "tipodeservicio=3 AND tipoventarapida=" + xi + " AND " + "cancelado=0 AND idturno=" + idTurno + " AND " + "idempresa='" + EscapaSql(claveempresa) + "'");
                // Rounds half away from zero to two decimals, e.g. 10.125 becomes 10.13, where the
                // default Math.Round would give 10.12.
                queryr.Tables[0].Rows.Add(nombretipoordentemp, System.Math.Round(System.Convert.ToDecimal(querys.Tables[0].Rows[0]["TOTAL"]), 2, System.MidpointRounding.AwayFromZero));
            }
            return queryr;
        }

        /// <summary>
        /// Adds to cantidadmonex the change of each qualifying ticket, divided by the exchange rate
        /// of its foreign-currency payment. tipoarchivo 1 reads tempcheques and tempchequespagos,
        /// and 2 reads cheques and chequespagos.
        /// </summary>
        private void calculamonex(int tipoarchivo, ref ConexionDB.conectiondb conexion, int idturno, string vercambioclavemonex, ref decimal cantidadmonex)
        {
            string str = "";
            string tablapagos = "";
            DataSet dscheques;
            decimal cambio;
            string foliostring;
            DataSet dspagos;
            decimal tipodecambiocan;
            switch (tipoarchivo)
            {
                case 1:
                    str = "tempcheques";
                    tablapagos = "tempchequespagos";
                    break;
                case 2:
                    str = "cheques";
                    tablapagos = "chequespagos";
                    break;
            }
            // Only paid, non-cancelled tickets of the shift that gave change reach the loop. With
            // none, cantidadmonex is left as it was.
            dscheques = conexion.seleccionasqlds("SELECT * FROM " + str + " WHERE idturno=" + idturno + " AND " + "CAST(pagado as int)=1 and CAST(cancelado as int)=0 AND cambio > 0");
            if (dscheques.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow drcheques in dscheques.Tables[0].Rows)
                {
                    cambio = (decimal)(drcheques["cambio"]);
                    // The folio goes through Int32 and back to text, so it is written into the
                    // payment queries as a plain integer.
                    foliostring = System.Convert.ToInt32(drcheques["folio"]).ToString();
                    // The ticket needs a positive payment in the chosen form vercambioclavemonex,
                    // at a rate other than 1, with formasdepago.tipo 1. Only the rate of the first
                    // matching row is used.
                    dspagos = conexion.seleccionasqlds("SELECT * FROM " + tablapagos + " inner JOIN formasdepago ON " + tablapagos + ".idformadepago=formasdepago.idformadepago WHERE importe > 0 AND " + tablapagos + ".tipodecambio <> 1 AND formasdepago.tipo=1 and formasdepago.idformadepago='" + EscapaSql(vercambioclavemonex) + "' AND folio=" + foliostring);
                    if (dspagos.Tables[0].Rows.Count > 0)
                    {
                        tipodecambiocan = (decimal)(dspagos.Tables[0].Rows[0]["tipodecambio"]);
                        // The same folio must also have a positive tipo 1 payment at rate 1, or
                        // its change is not counted. dspagos is reused for this second check.
                        dspagos = conexion.seleccionasqlds("SELECT * FROM " + tablapagos + " inner JOIN formasdepago ON " + tablapagos + ".idformadepago=formasdepago.idformadepago WHERE importe > 0 AND " + tablapagos + ".tipodecambio = 1 AND formasdepago.tipo=1 AND folio=" + foliostring);
                        if (dspagos.Tables[0].Rows.Count > 0)
                        {
                            // Example: change 40 with tipodecambiocan 20 adds 2. Nothing here
                            // resets cantidadmonex, so totals build up across tickets and across
                            // calls.
                            cantidadmonex = cantidadmonex + cambio / tipodecambiocan;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Doubles each single quote so the value fits inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil. A null input returns null.
        /// </summary>
        private static string EscapaSql(string valor)
        {
            return valor == null ? null : valor.Replace("'", "''");
        }

        /// <summary>
        /// For each non-cancelled ticket, reads its detail lines by distinct impuesto1 rate. Per
        /// rate, it adds to dsimpuestos the tax amount and the pre-tax sales after the line
        /// discount and the ticket discount.
        /// </summary>
        void calculaivaservicio(ref ConexionDB.conectiondb conexion, ref DataSet dsimpuestos, DataSet dscheques, string temparchivocheqdet)
        {
            try
            {
                // The tickets are filtered in memory from the DataSet the caller already loaded;
                // no ticket query is run here.
                DataRow[] drcheques = dscheques.Tables[0].Select("cancelado=0");
                foreach (DataRow DrChequeActual in drcheques)
                {
                    System.IO.File.AppendAllText("C:\\renravel\\log_correos.txt", System.DateTime.Now.ToShortDateString() + "-" + System.DateTime.Now.ToShortTimeString() + "Existen datos no cancelados calculaivaservicio.\n");
                    decimal descuentob;
                    descuentob = System.Convert.ToDecimal(DrChequeActual["descuento"]);
                    int foliodet = Int32.Parse(DrChequeActual["folio"] + "");
                    System.IO.File.AppendAllText(System.AppDomain.CurrentDomain.BaseDirectory + "Log_querys.log", "SELECT * FROM " + temparchivocheqdet + " WHERE foliodet=" + foliodet);
                    // The ticket's lines are loaded once and reused below to total pre-tax sales
                    // per rate in memory, while the tax itself is summed by the database.
                    DataSet dscheqdetlocall = conexion.seleccionasqlds("SELECT * FROM " + temparchivocheqdet + " WHERE foliodet=" + foliodet);
                    // foliodet is already an int, so this only tests that the folio is positive.
                    // Otherwise the ticket is skipped and a message is logged.
                    if (Int32.Parse(foliodet + "") > 0)
                    {
                        System.IO.File.AppendAllText("C:\\renravel\\log_correos.txt", System.DateTime.Now.ToShortDateString() + "-" + System.DateTime.Now.ToShortTimeString() + "Existen datospara el folio: " + foliodet + " calculaivaservicio.\n");
                        System.IO.File.AppendAllText(System.AppDomain.CurrentDomain.BaseDirectory + "Log_querys.log", "SELECT impuesto1 FROM " + temparchivocheqdet + " WHERE foliodet=" + foliodet + " group by impuesto1");
                        // Returns one row per distinct rate on the ticket, so each rate is handled
                        // once per ticket.
                        DataSet dsaux = conexion.seleccionasqlds("SELECT impuesto1 FROM " + temparchivocheqdet + " WHERE foliodet=" + foliodet + " group by impuesto1");
                        foreach (DataRow DrImpuestosFolio in dsaux.Tables[0].Rows)
                        {
                            decimal imp1 = System.Convert.ToDecimal(DrImpuestosFolio["impuesto1"].ToString());
                            // Turns the rate into a gross-up factor, e.g. impuesto1 16 gives 1.16.
                            // Line prices are treated as tax-included.
                            decimal impuestodec = 1 + imp1 / 100;
                            System.IO.File.AppendAllText("C:\\renravel\\log_correos.txt", System.DateTime.Now.ToShortDateString() + "-" + System.DateTime.Now.ToShortTimeString() + "por cada impuesto calculaivaservicio.\n");
                            string apisfinal = "";
                            // A zero ticket discount is written as 0.00. Any other value is
                            // formatted with maskValores under en-US, so the SQL text uses a
                            // decimal point.
                            if (descuentob == 0)
                            {
                                apisfinal = "0.00";
                            }
                            else
                            {
                                apisfinal = descuentob.ToString(maskValores, System.Globalization.CultureInfo.GetCultureInfo("en-US"));
                            }
                            // Appends the same query text that runs below to Log_querys.log in the
                            // application folder.
                            System.IO.File.AppendAllText(System.AppDomain.CurrentDomain.BaseDirectory + "Log_querys.log", "select isnull(sum((((precio*cantidad)-((precio*cantidad)*(descuento/100))) - (((precio*cantidad)-((precio*cantidad)*(descuento/100)))/" + impuestodec.ToString(maskValores, System.Globalization.CultureInfo.GetCultureInfo("en-US")) + ")) - ((((precio*cantidad)-((precio*cantidad)*(descuento/100))) - (((precio*cantidad)-((precio*cantidad)*(descuento/100)))/" + impuestodec.ToString(maskValores, System.Globalization.CultureInfo.GetCultureInfo("en-US")) + "))*(" + apisfinal + "/100))),0) as impuestoparcial " + "from " + temparchivocheqdet + " where " + "foliodet=" + foliodet + " and " + "impuesto1=" + imp1.ToString(maskValores, System.Globalization.CultureInfo.GetCultureInfo("en-US")));
                            ConexionDB.conectiondb impuestospor = conexion;
                            // For each line, g is precio*cantidad less its line discount percent.
                            // The tax part g - g/impuestodec is then reduced by the ticket
                            // discount percent. Example: precio 116, cantidad 1, rate 16, no
                            // discounts gives 116 - 100 = 16.
                            DataSet dsifolio = impuestospor.seleccionasqlds("select isnull(sum((((precio*cantidad)-((precio*cantidad)*(descuento/100))) - (((precio*cantidad)-((precio*cantidad)*(descuento/100)))/" + impuestodec.ToString(maskValores, System.Globalization.CultureInfo.GetCultureInfo("en-US")) + ")) - ((((precio*cantidad)-((precio*cantidad)*(descuento/100))) - (((precio*cantidad)-((precio*cantidad)*(descuento/100)))/" + impuestodec.ToString(maskValores, System.Globalization.CultureInfo.GetCultureInfo("en-US")) + "))*(" + apisfinal + "/100))),0) as impuestoparcial " + "from " + temparchivocheqdet + " where " + "foliodet=" + foliodet + " and " + "impuesto1=" + imp1.ToString(maskValores, System.Globalization.CultureInfo.GetCultureInfo("en-US")));
                            if (dsifolio.Tables[0].Rows.Count > 0)
                            {
                                System.IO.File.AppendAllText("C:\\renravel\\log_correos.txt", System.DateTime.Now.ToShortDateString() + "-" + System.DateTime.Now.ToShortTimeString() + "por cada detalle calculaivaservicio.\n");
                                // Tax for this rate on this ticket, rounded to cents once over the
                                // whole sum.
                                decimal iparc = System.Math.Round(System.Convert.ToDecimal(dsifolio.Tables[0].Rows[0]["impuestoparcial"]), 2, System.MidpointRounding.AwayFromZero);
                                // Picks the same lines in memory, with the rate formatted as in
                                // the SQL.
                                DataRow[] drdetalles = dscheqdetlocall.Tables[0].Select("foliodet" + "=" + foliodet + " and " + "impuesto1" + "=" + imp1.ToString(maskValores, System.Globalization.CultureInfo.GetCultureInfo("en-US")));
                                decimal vendetes;
                                vendetes = 0;
                                foreach (DataRow Drdetalle in drdetalles)
                                {
                                    // Per line: price over the factor, less the line discount,
                                    // less the ticket discount, times quantity, then rounded to
                                    // cents before adding. Example: precio 116, rate 16, line
                                    // discount 10, ticket discount 5, cantidad 2 gives 100, 90,
                                    // 85.5, 171.00.
                                    decimal miprecio = System.Convert.ToDecimal(Drdetalle["precio"]) / impuestodec;
                                    miprecio -= miprecio * (System.Convert.ToDecimal(Drdetalle["descuento"]) / 100);
                                    miprecio -= miprecio * (descuentob / 100);
                                    miprecio *= System.Convert.ToDecimal(Drdetalle["cantidad"]);
                                    vendetes = vendetes + System.Math.Round(miprecio, 2, System.MidpointRounding.AwayFromZero);
                                }
                                System.IO.File.AppendAllText("C:\\renravel\\log_correos.txt", System.DateTime.Now.ToShortDateString() + "-" + System.DateTime.Now.ToShortTimeString() + "Se agrupan los impuestos calculaivaservicio.\n");
                                DataRow[] drimpuestosactuales = dsimpuestos.Tables[0].Select("impuesto1=" + imp1.ToString(System.Globalization.CultureInfo.InvariantCulture));
                                // When a row for this rate exists, every row whose impuesto1
                                // equals imp1 gets this ticket's tax and sales added.
                                if (drimpuestosactuales.Length > 0)
                                {
                                    foreach (DataRow Drimpuestoactual in dsimpuestos.Tables[0].Rows)
                                    {
                                        if (Convert.ToDecimal(Drimpuestoactual["impuesto1"]) == imp1)
                                        {
                                            Drimpuestoactual.BeginEdit();
                                            Drimpuestoactual["importe"] = Convert.ToDecimal(Drimpuestoactual["importe"]) + iparc;
                                            Drimpuestoactual["venta"] = Convert.ToDecimal(Drimpuestoactual["venta"]) + vendetes;
                                            Drimpuestoactual.EndEdit();
                                        }
                                    }
                                }
                                else
                                {
                                    // A new rate is added by position as rate, tax, sales, which
                                    // relies on the column order of dsimpuestos.
                                    dsimpuestos.Tables[0].Rows.Add(new object[] { imp1, iparc, vendetes });
                                }
                            }
                            else
                            {
                                System.IO.File.AppendAllText("C:\\renravel\\log_correos.txt", System.DateTime.Now.ToShortDateString() + "-" + System.DateTime.Now.ToShortTimeString() + "No existe informacion detalles para el folio calculaivaservicio.\n");
                            }
                        }
                    }
                    else
                    {
                        System.IO.File.AppendAllText("C:\\renravel\\log_correos.txt", System.DateTime.Now.ToShortDateString() + "-" + System.DateTime.Now.ToShortTimeString() + "No existe informacion del folio calculaivaservicio.\n");
                    }
                }
            }
            catch (System.Exception e)
            {
                // Any exception ends the whole loop and only its message is logged. Rows already
                // updated in dsimpuestos keep their added amounts.
                System.IO.File.AppendAllText("C:\\renravel\\log_correos.txt", System.DateTime.Now.ToShortDateString() + "-" + System.DateTime.Now.ToShortTimeString() + "Calculo de IVA:  " + e.Message + ".");
            }
        }
    }
}
