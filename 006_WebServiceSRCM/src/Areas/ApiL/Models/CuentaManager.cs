/*
 * Reads and changes a restaurant's open accounts, their checks, tables and waiter shifts directly
 * in SQL Server through ADO.NET. Each public method opens its own connection from the shared
 * static connection string and returns a status code, flag, string list or data object instead of
 * throwing. Accounts are rows in cuentas keyed by clavemesa and are tied to unpaid tempcheques
 * rows through cuentas.foliocuenta and tempcheques.mesa, while mesas rows carry an
 * estatus_ocupacion value that the opening, printing, reopening and moving steps rewrite. Several
 * statements add columns such as estacion_imprimir only when the version setting holds one of
 * three listed values. Shift handling runs in order: AbrirTurnoxMesero numbers a new turnos row
 * from parametros.ultimoturno, and CerrarTurnoxMesero copies the shift's paid or cancelled checks
 * and their child rows into the permanent tables in one transaction, remaps their folios, then
 * deletes the temporary rows.
 */
using CadConexion;
using MonitorAndroid;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Web.Script.Serialization;
using WebServiceSRCM.Areas.ApiCuentas.Models;
using WebServiceSRCM.Areas.ApiMetodos;

namespace WebServiceSRCM.Areas.ApiL.Models
{
    /// <summary>
    /// Instances hold only the l field and the version text read when the object is built, so every
    /// call is independent and callers share nothing but the static connection string.
    /// </summary>
    public class CuentaManager
    {
        Logs l = new Logs();
        /// <summary>
        /// Read once per instance from the softrestaurant app setting and compared with three fixed
        /// values in several methods; a missing setting leaves it null, and each of those Equals
        /// calls then throws NullReferenceException.
        /// </summary>
        string versionSR = ConfigurationManager.AppSettings["softrestaurant"];
        /// <summary>
        /// Static initializers run in textual order, so cc must stay above cadenaConexion, which is
        /// read from it. Both are built once per application domain from the fixed database name
        /// and the "ruta" setting, so a changed setting takes effect only after a restart.
        /// </summary>
        public static Cadena cc = new Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
        private static String cadenaConexion = cc.getConnectionString();

        /// <summary>
        /// Método para imprimir o reimprimir cuenta
        /// </summary>
        /// <param name="det">La informacion de la cuenta, es decir, descuento, subotal, impuesto, etc.</param>
        /// <returns>devuelve un bool indicando si se imprimio o no</returns>
        public Boolean ImprimirCuenta(Cuenta det)
        {
            // Flags one account for printing and reports success. The det.imprimir flag picks one
            // of two UPDATE statements, and both run on a single command and transaction opened
            // here.
            SqlConnection con = new SqlConnection(cadenaConexion);
            con.Open();
            int respuesta = 1;
            SqlCommand comando = con.CreateCommand();
            // The transaction starts before any statement so that, in the second branch, the
            // cuentas flag and the table status change commit together or roll back together.
            SqlTransaction transaccion = (SqlTransaction)con.BeginTransaction();
            comando.Connection = con;
            comando.Transaction = transaccion;
            string idmesa = "";
            string numcheque = "";

            // A null idmesa and the literal "mesanula" both end as an empty string, which later
            // skips the table update; any other value is used as the table key.
            if (det.idmesa != null)
            {
                if (!det.idmesa.Equals("mesanula"))
                {
                    idmesa = det.idmesa;
                }
            }

            // The parameters are attached once and reused by every statement on this command.
            // SqlClient sends parameters that the SQL text never names without complaint, so
            // @clavemesero and @idmesa may stay when a query does not use them.
            comando.Parameters.Add("@idmesa", SqlDbType.NVarChar).Value = idmesa;
            comando.Parameters.Add("@clavemesero", SqlDbType.NVarChar).Value = det.clavemesero;
            comando.Parameters.Add("@clavemesa", SqlDbType.NVarChar).Value = det.clavemesa;

            string ExtraQuery = "";
            // Only the three listed version values add estacion_imprimir to the UPDATE. For any
            // other value the column is left unchanged and det.estacion_imprimir is ignored. The
            // leading comma in ExtraQuery lets it be spliced after the SET list.
            if (versionSR.Equals("SOFTRESTAURANT9.0PRO") || versionSR.Equals("SOFTRESTAURANT9.5PRO") || versionSR.Equals("SOFTRESTAURANT10"))
            {
                comando.Parameters.Add("@estacion", SqlDbType.NVarChar).Value = det.estacion_imprimir;
                ExtraQuery = " ,estacion_imprimir=@estacion ";
            }

            // The two branches differ in the procesado value written (3 here, 0 in the other
            // branch), in whether the table status may change, and in whether a bitacora entry is
            // written.
            if (det.imprimir)//imprimir
            {
                try
                {
                    numcheque = det.clavemesa;
                    String query0 = "update cuentas set imprimir=1, procesado =3 " + ExtraQuery + " where clavemesa=@clavemesa ";
                    comando.CommandText = query0;
                    comando.ExecuteNonQuery();

                    string usuario = det.clavemesero;

                    // Commit comes before the ActualizarBitacora call, so the log entry is only
                    // attempted once the flag is stored. An exception from that call still lands
                    // in the catch below, where Rollback on the finished transaction throws and is
                    // caught by the inner handler.
                    transaccion.Commit();

                    string det1 = "Cuenta: " + numcheque;
                    string tipoevento = "Tablet - Reimpresión de cuenta";
                    ActualizarBitacora.actualizaBitacora(usuario, tipoevento, det1, "", "1");
                }
                catch (Exception ex)
                {
                    l.GuardaLog("Imprimir Cuenta", ex.Message);
                    try
                    {
                        transaccion.Rollback();
                        respuesta = 0;
                    }
                    catch (Exception ex2)
                    {
                        l.GuardaLog("Rollback Imprimir Cuenta", ex2.Message);
                    }
                }
            }
            else//reimprimir
            {
                try
                {

                    // Sets imprimir to 1 with procesado 0, keyed only by clavemesa, so every
                    // cuentas row with that key is changed.
                    String query0 = "update cuentas set imprimir=1, procesado = 0 " + ExtraQuery + " where clavemesa=@clavemesa ";
                    comando.CommandText = query0;
                    comando.ExecuteNonQuery();
                    //si es sobre mesa o sobre area de mesa y hay otras cuentas
                    if (!idmesa.Equals(""))
                    {
                        // The table gets status 3 only when exactly one cuentas row points at it.
                        // With two accounts on table M3 the subquery counts 2, the WHERE fails and
                        // the table keeps its current status.
                        String query1 = "update mesas set estatus_ocupacion=3 where idmesa=@idmesa and 1=(SELECT COUNT(*) FROM cuentas WHERE idmesa =@idmesa) ";
                        comando.CommandText = query1;
                        comando.ExecuteNonQuery();
                    }
                    transaccion.Commit();

                }
                catch (Exception ex)
                {
                    l.GuardaLog("Reimprimir cuenta", ex.Message);
                    try
                    {
                        transaccion.Rollback();
                        respuesta = 0;
                    }
                    catch (Exception ex2)
                    {
                        l.GuardaLog("Rollback Reimprimir", ex2.Message);
                    }
                }
            }
            con.Close();
            // respuesta is cleared only inside the rollback handlers, so false is returned only
            // after a failed statement whose rollback ran.
            return respuesta == 1 ? true : false;
        }

        /// <summary>
        /// Método para reabrir cuenta
        /// </summary>
        /// <param name="c">Los datos de la cuenta</param>
        /// <returns>devuelve un entero indicando el resultado (2 si el turno no se ha abierto, 1 satisfactorio, 0 error)</returns>
        public int ReabrirCuenta(Cuenta c)
        {
            // Codes follow the summary: 1 reopened, 2 no open shift, 0 when the update failed.
            // result stays 0 unless the commit completes.
            int result = 0;
            long folio = 0;
            string var_serie = "";

            // The open-shift check receives the account key. A value of 0 or less skips every
            // database change below and returns 2.
            if (MetodosGenerales.VerificaTurnoAbierto(cadenaConexion, c.clavemesa) > 0)
            {
                SqlConnection con = new SqlConnection(cadenaConexion);
                con.Open();

                SqlCommand comando = con.CreateCommand();
                SqlTransaction transaccion = (SqlTransaction)con.BeginTransaction();
                comando.Connection = con;
                comando.Transaction = transaccion;

                // Only a printed, unpaid and uncancelled check of the account is read. Its values
                // feed only the log text written after a successful reopen, and stay 0 and empty
                // when no row matches. GetInt64 needs bigint columns; another type throws here,
                // outside any try.
                comando.CommandText = "SELECT folio,seriefolio,numcheque FROM tempcheques WHERE mesa = @clavemesa AND pagado = 0 AND cancelado = 0 AND impreso = 1";
                comando.Parameters.Add("@clavemesa", SqlDbType.NVarChar).Value = c.clavemesa;
                SqlDataReader dr = comando.ExecuteReader();
                if (dr.HasRows && dr.Read())
                {
                    folio = dr.GetInt64(0);
                    var_serie = dr.GetString(1);
                    folio = dr.GetInt64(2);
                }
                // The reader must be closed before the same command runs the UPDATE, because a
                // connection without multiple active result sets allows one open reader at a time.
                dr.Close();

                string idmesa = "";
                if (c.idmesa != null)
                {
                    if (!c.idmesa.Equals("mesanula"))
                    {
                        idmesa = c.idmesa;
                    }
                }

                // @clavemesa was already attached for the SELECT and is reused by the UPDATE, so
                // only the table and waiter parameters are added now.
                comando.Parameters.Add("@idmesa", SqlDbType.NVarChar).Value = idmesa;
                comando.Parameters.Add("@clavemesero", SqlDbType.NVarChar).Value = c.clavemesero;
                try
                {
                    // Clears imprimir and sets procesado to 2 for every cuentas row with this key,
                    // undoing the flag that the printing paths set to 1.
                    String query0 = "update cuentas set imprimir = 0, procesado=2 where clavemesa=@clavemesa ";
                    comando.CommandText = query0;
                    comando.ExecuteNonQuery();

                    //si es sobre mesa o sobre area de mesa y hay otras cuentas
                    if (!idmesa.Equals(""))
                    {
                        // Unlike the reprint path, the table goes to status 1 without checking how
                        // many accounts share it.
                        String query1 = "update mesas set estatus_ocupacion=1 where idmesa=@idmesa";
                        comando.CommandText = query1;
                        comando.ExecuteNonQuery();
                    }

                    transaccion.Commit();
                    result = 1;
                }
                catch (Exception ex)
                {
                    l.GuardaLog("Reabrir cuenta", ex.Message);
                    try
                    {
                        transaccion.Rollback();
                    }
                    catch (Exception ex2)
                    {
                        l.GuardaLog("Rollback Reabrir cuenta", ex2.Message);
                    }
                }

                con.Close();
            }
            else
            {
                result = 2; //El turno del mesero no se ha abierto
            }
            // The bitacora entry requires result 1, so a missing shift or failed update leaves no
            // record. The user comes from c.usuariopago and the station from the web server's
            // machine name, and the folio text joins the series read above with the number read
            // after it.
            if (result == 1)
            {
                ActualizarBitacora.actualizaBitacora(c.usuariopago, "Tablet - Cuenta reabierta", "Cuenta: " + c.clavemesa + " Folio: " + var_serie + folio.ToString(), System.Environment.MachineName, "1");
            }
            return result;
        }

        /// <summary>
        /// Metodo para aplicar descuento general a la cuenta
        /// </summary>
        /// <param name="c">Los datos de la cuenta</param>
        /// <returns>devuelve un bool indicando si se aplico el descuento o no</returns>
        public Boolean AplicarDescuentoGral(Cuenta c)
        {
            // Stores a general discount on the account in one UPDATE that also sets procesado to
            // 4. It returns false only when that UPDATE threw, and it writes a bitacora entry in
            // every case.
            SqlConnection con = new SqlConnection(cadenaConexion);
            con.Open();
            int respuesta = 1;

            SqlCommand comando = con.CreateCommand();
            SqlTransaction transaccion = (SqlTransaction)con.BeginTransaction();

            String usuario1 = "";
            String clavemesa1 = "";
            // The percentage arrives in c.clavearea and the amount in c.estacion, as text parsed
            // with the invariant culture before the try. "12.5" gives 12.5, but a comma is read as
            // a thousands separator, so "12,5" gives 125. Null or non-numeric text throws out of
            // the method.
            double var_descuento = double.Parse(c.clavearea, System.Globalization.CultureInfo.InvariantCulture);
            double var_descuetoimporte = double.Parse(c.estacion, System.Globalization.CultureInfo.InvariantCulture);

            comando.Connection = con;
            comando.Transaction = transaccion;

            comando.Parameters.Add("@clavemesa", SqlDbType.NVarChar).Value = c.clavemesa;
            // Both values go out as SqlDbType.Money, so the database keeps four decimal places of
            // each.
            comando.Parameters.Add("@descuento", SqlDbType.Money).Value = var_descuento;
            comando.Parameters.Add("@descuentoimporte", SqlDbType.Money).Value = var_descuetoimporte;
            // Null text fields become empty strings because a parameter whose Value is null is not
            // sent at all, and the UPDATE would then fail for the missing parameter.
            if (c.comentariodescuento == null) { c.comentariodescuento = ""; }
            comando.Parameters.Add("@comentariodescuento", SqlDbType.VarChar).Value = c.comentariodescuento;
            if (c.idtipodescuento == null) { c.idtipodescuento = ""; }
            if (c.idtipodescuento == null) { c.idtipodescuento = ""; }
            comando.Parameters.Add("@idtipodescuento", SqlDbType.VarChar).Value = c.idtipodescuento;
            if (c.usuariodescuento == null) { c.usuariodescuento = ""; }
            // Keeps at most 15 characters, so a 17-character user id is cut to its first 15 both
            // in the UPDATE and in the log entry.
            if (c.usuariodescuento.Length > 15) { c.usuariodescuento = c.usuariodescuento.Substring(0, 15); }
            comando.Parameters.Add("@usuariodescuento", SqlDbType.VarChar).Value = c.usuariodescuento;
            usuario1 = c.usuariodescuento;
            clavemesa1 = c.clavemesa;

            try
            {
                // Keyed only by clavemesa; every matching cuentas row gets the same discount
                // values.
                String query0 = "update cuentas set descuento = @descuento, descuentoimporte=@descuentoimporte,comentariodescuento=@comentariodescuento,idtipodescuento=@idtipodescuento,usuariodescuento=@usuariodescuento, procesado = 4 where clavemesa=@clavemesa";
                comando.CommandText = query0;
                comando.ExecuteNonQuery();

                transaccion.Commit();
            }
            catch (Exception ex)
            {
                respuesta = 0;
                l.GuardaLog("Descuento Gral", ex.Message);
                try
                {
                    transaccion.Rollback();
                }
                catch (Exception ex2)
                {
                    l.GuardaLog("Descuento Gral", ex2.Message);
                }
            }

            // The log entry below is written whatever the UPDATE's outcome. It shows the
            // percentage formatted with the current culture, followed by the fixed text ".0000.".
            con.Close();
            string tipoevento = "Tablet - Descuento general";
            string det = "Cuenta: " + clavemesa1 + ", Importe: " + var_descuento.ToString() + ".0000.";
            ActualizarBitacora.actualizaBitacora(usuario1, tipoevento, det, "", "1");

            if (respuesta != 1) { return false; }
            else { return true; }
        }

        /// <summary>
        /// Metodo para aplicar un pago a la cuenta
        /// </summary>
        /// <param name="c">Los datos del pago</param>
        /// <returns>devuelve un bool indicando si se aplico el pago o no</returns>
        public Boolean AplicarPago(Cuenta c)
        {
            // Stores the payment split and tip on the account in one UPDATE and returns whether it
            // ran. The amounts are parsed first, then bound as Money parameters together with the
            // optional station column.
            SqlConnection con = new SqlConnection(cadenaConexion);
            con.Open();
            int respuesta = 1;
            SqlCommand comando = con.CreateCommand();
            SqlTransaction transaccion;
            // procesado is 9 when the client asks for a consumption note and 5 otherwise; the
            // UPDATE writes whichever value was chosen.
            int procesado = c.imprimenotadeconsumo == true ? 9 : 5;
            transaccion = (SqlTransaction)con.BeginTransaction();

            // All eight amounts are required and parsed with the invariant culture before the try.
            // A null string throws ArgumentNullException and "abc" throws FormatException, both
            // leaving the method, while "1,250.50" is accepted as 1250.50 because thousands
            // separators are allowed.
            decimal var_cantidadsr = decimal.Parse(c.cantidadsr, System.Globalization.CultureInfo.InvariantCulture);
            decimal var_cambio = decimal.Parse(c.cambio, System.Globalization.CultureInfo.InvariantCulture);
            decimal var_propina = decimal.Parse(c.propina, System.Globalization.CultureInfo.InvariantCulture);
            decimal var_efectivo = decimal.Parse(c.efectivo, System.Globalization.CultureInfo.InvariantCulture);
            decimal var_tarjeta = decimal.Parse(c.tarjeta, System.Globalization.CultureInfo.InvariantCulture);
            decimal var_vales = decimal.Parse(c.vales, System.Globalization.CultureInfo.InvariantCulture);
            decimal var_otros = decimal.Parse(c.otros, System.Globalization.CultureInfo.InvariantCulture);
            decimal var_propinatarjeta = decimal.Parse(c.propinatarjeta, System.Globalization.CultureInfo.InvariantCulture);

            comando.Connection = con;
            comando.Transaction = transaccion;

            comando.Parameters.Add("@clavemesa", SqlDbType.NVarChar).Value = c.clavemesa;
            // Null text fields are replaced by empty strings so that every named parameter is
            // actually sent with the command.
            if (c.formadepago == null) { c.formadepago = ""; }
            comando.Parameters.Add("@formadepago", SqlDbType.VarChar).Value = c.formadepago;
            comando.Parameters.Add("@cantidad", SqlDbType.Money).Value = var_cantidadsr;
            comando.Parameters.Add("@cambio", SqlDbType.Money).Value = var_cambio;
            comando.Parameters.Add("@propina", SqlDbType.Money).Value = var_propina;
            comando.Parameters.Add("@efectivo", SqlDbType.Money).Value = var_efectivo;
            comando.Parameters.Add("@tarjeta", SqlDbType.Money).Value = var_tarjeta;
            comando.Parameters.Add("@vales", SqlDbType.Money).Value = var_vales;
            comando.Parameters.Add("@otros", SqlDbType.Money).Value = var_otros;
            comando.Parameters.Add("@propinatarjeta", SqlDbType.Money).Value = var_propinatarjeta;
            comando.Parameters.Add("@procesado", SqlDbType.Int).Value = procesado;

            // Reads the same setting as versionSR. The three matching values add
            // estacion_imprimir, which defaults to the web server's machine name when the client
            // sends no station.
            string softrestaurant = ConfigurationManager.AppSettings["softrestaurant"];
            string ExtraQuery = "";
            if (softrestaurant.Equals("SOFTRESTAURANT9.0PRO") || softrestaurant.Equals("SOFTRESTAURANT9.5PRO") || softrestaurant.Equals("SOFTRESTAURANT10"))
            {
                if (c.estacion == null) { c.estacion = Environment.MachineName; }
                comando.Parameters.Add("@estacion_imprimir", SqlDbType.VarChar).Value = c.estacion;
                ExtraQuery = " ,estacion_imprimir=@estacion_imprimir ";
            }
            if (c.usuariopago == null) { c.usuariopago = ""; }
            comando.Parameters.Add("@usuariopago", SqlDbType.VarChar).Value = c.usuariopago;
            // The card number arriving in numerotar is written to the numerocuenta column.
            if (c.numerotar == null) { c.numerotar = "";  }
            comando.Parameters.Add("@numerocuenta", SqlDbType.VarChar).Value = c.numerotar;

            try
            {
                // ExtraQuery starts with a comma and ends with a space, and the last fragment
                // begins with "where", so the pieces join into valid SQL with or without the
                // station column.
                String query0 = "update cuentas set formadepago = @formadepago, cantidad=@cantidad,cambio=@cambio,propina=@propina, procesado = @procesado, ";
                query0 += " efectivo = @efectivo, tarjeta = @tarjeta, vales = @vales, otros=@otros, propinatarjeta = @propinatarjeta ";
                query0 += ",usuariopago=@usuariopago, numerocuenta=@numerocuenta " + ExtraQuery;
                query0 += "where clavemesa=@clavemesa";
                comando.CommandText = query0;

                comando.ExecuteNonQuery();
                transaccion.Commit();

            }
            catch (Exception ex)
            {
                l.GuardaLog("Aplicar Pago", ex.Message);
                try
                {
                    transaccion.Rollback();
                    respuesta = 0;
                }
                catch (Exception ex2)
                {
                    l.GuardaLog("Rollback Aplicar Pago", ex2.Message);
                }
            }
            con.Close();
            return (respuesta == 1 ? true : false);
        }

        /// <summary>
        /// Método para verificar si una cuenta esta abierta
        /// </summary>
        /// <param name="id">numero del mesero que abre la cuenta</param>
        /// <param name="c">ID de la cuenta</param>
        /// <param name="mesa">ID de la mesa</param>
        /// <param name="estacion">estacion que abre la cuenta</param>
        /// <param name="idarea">id del area</param>
        /// <param name="numper">numero de personas</param>
        /// <returns>devuelve un entero indicando el resultado</returns>
        public int VerificaCuenta(string id, string c, string mesa, string estacion, string idarea, string numper, int sistema, int iddispositivo, long idpropiedad, string habitacion, string apellido)
        {
            // Opens a new account after a chain of gates, each of which can return early. The
            // codes are 5 when the station's folio series has no folios row, 4 when the required
            // process is not running, 2 when the key, table or a pending check is taken, 1 after
            // the insert, and 0 on any exception.
            string softrestaurant = ConfigurationManager.AppSettings["softrestaurant"];
            string debug = ConfigurationManager.AppSettings["debug"];
            SqlConnection con = new SqlConnection(cadenaConexion);
            con.Open();
            int res = 0; ;

            try
            {

                // The configuracion flag is cast straight to bool, so a NULL value or an empty
                // table throws here and the catch turns that into 0.
                SqlCommand comando = new SqlCommand("SELECT usarcomandas FROM configuracion", con);
                bool usarcomanda = (bool)comando.ExecuteScalar();
                if (!usarcomanda)//no se usan comandas
                {
                    // Without comandas, the station's folio series must exist in folios. A station
                    // with no seriefolio, or with no estaciones row, is looked up as the empty
                    // series, and zero matching rows returns 5 before anything is written.
                    string var_estacion = estacion;
                    comando = new SqlCommand("SELECT TOP 1 isnull(seriefolio,'')as seriefolio FROM  estaciones WHERE idestacion=@idestacion", con);
                    comando.Parameters.Add("@idestacion", SqlDbType.NVarChar).Value = var_estacion ?? "";
                    string serie = (string)comando.ExecuteScalar();
                    comando = new SqlCommand("SELECT COUNT (*) FROM folios WHERE serie=@serie", con);
                    comando.Parameters.Add("@serie", SqlDbType.NVarChar).Value = serie ?? "";
                    int registros = (int)comando.ExecuteScalar();
                    if (registros == 0)
                    {
                        con.Close();
                        return 5;
                    }
                }

                
                SqlCommand cmd = con.CreateCommand();
                
                // Probes the system catalogs for the enlaceotraestacion column in parametros3, so
                // a database without that column skips the link check instead of failing on an
                // unknown column.
                cmd.CommandText = "IF Exists(select * from syscolumns as sc INNER JOIN sysobjects as so on sc.id=so.id and sc.name='enlaceotraestacion' and so.name='parametros3')"
                    + " "
                    + " SELECT 1 "
                    + " ELSE "
                    + " SELECT 0 ";

                int existecampoenlacesr = (int)cmd.ExecuteScalar();

                if (existecampoenlacesr == 1)
                {
                    comando = new SqlCommand("SELECT enlaceotraestacion FROM parametros3", con);
                    bool enlaceactivo = (bool)comando.ExecuteScalar();
                    
                    // When the link flag is off, a process must be running on the web server: with
                    // debug "true" it is the second named process, with debug "false" the first.
                    // Any other debug value, or a missing setting, passes without a check. For
                    // example, debug "false" and no process with the first name returns 4.
                    if (!enlaceactivo)
                    {
                        Process[] processAdroid = Process.GetProcessesByName("softrestpocketandroid");
                        if (String.Equals(debug, "true"))
                        {
                            Process[] processVFP = Process.GetProcessesByName("vfp9");
                            if (processVFP.Length == 0)
                            {
                                con.Close();
                                return 4;
                            }
                        }
                        if (processAdroid.Length == 0 && String.Equals(debug, "false"))
                        {
                            con.Close();
                            return 4;
                        }
                    }
                }

                // The literal "null" marks a call with no table. For the three versions, when
                // parametros2 allows opening from the table map and an mesas row with idmesa equal
                // to the key c has status 0, mesa becomes c; otherwise it stays "null".
                if (mesa.Equals("null"))
                {
                    if (softrestaurant.Equals("SOFTRESTAURANT9.0PRO") || softrestaurant.Equals("SOFTRESTAURANT9.5PRO") || softrestaurant.Equals("SOFTRESTAURANT10"))
                    {
                        comando = new SqlCommand("SELECT TOP 1 CASE WHEN (SELECT TOP 1 abrircuentamapamesas from parametros2) = 1 THEN (SELECT count(*) from mesas where idmesa =@c and estatus_ocupacion = 0) ELSE 0 END FROM parametros2", con);
                        comando.Parameters.Add("@c", SqlDbType.NVarChar).Value = c ?? "";
                        
                        mesa = (int)comando.ExecuteScalar() > 0 ? c : "null";
                    }
                }
                int variable;
                // With a table, a cuentas row with either the same key or the same table blocks
                // the opening. For example, key A12 on table M4 is refused when another account
                // already sits on M4.
                if (!mesa.Equals("null"))
                {
                    comando = new SqlCommand("SELECT COUNT(*) FROM cuentas WHERE clavemesa=@c or idmesa = @mesa", con);
                    comando.Parameters.Add("@c", SqlDbType.NVarChar).Value = c ?? "";
                    comando.Parameters.Add("@mesa", SqlDbType.NVarChar).Value = mesa;
                    variable = (int)comando.ExecuteScalar();
                }
                else
                {
                    comando = new SqlCommand("SELECT COUNT(*) FROM cuentas WHERE clavemesa=@c", con);
                    comando.Parameters.Add("@c", SqlDbType.NVarChar).Value = c ?? "";
                    variable = (int)comando.ExecuteScalar();
                    comando = new SqlCommand("SELECT COUNT(*) FROM mesas WHERE idmesa = @c and estatus_ocupacion=0", con);
                    comando.Parameters.Add("@c", SqlDbType.NVarChar).Value = c ?? "";
                    mesa = (int)comando.ExecuteScalar() > 0 ? c : "";
                }

                // Pending checks are matched by the account key, so a key whose unpaid,
                // uncancelled check still exists blocks a new account under that name even when
                // cuentas has no row.
                comando = new SqlCommand("SELECT COUNT(*)  FROM tempcheques WHERE mesa=@c and pagado=0 AND cancelado = 0", con);
                comando.Parameters.Add("@c", SqlDbType.NVarChar).Value = c ?? "";
                int cont = (int)comando.ExecuteScalar();

                // Both counts must be zero; any existing account or pending check gives 2 and
                // nothing is inserted.
                if (variable == 0 && cont == 0)
                {
                    String query = "", query2;
                    // The three listed versions also store sistema_envio and iddispositivo. The
                    // other statements leave those columns out while still binding their
                    // parameters, which SqlClient accepts.
                    if (softrestaurant.Equals("SOFTRESTAURANT9.0PRO") || softrestaurant.Equals("SOFTRESTAURANT9.5PRO") || softrestaurant.Equals("SOFTRESTAURANT10"))
                    {
                        if (mesa.Equals("null"))
                        {
                            query = "INSERT INTO cuentas (clavemesero, clavemesa,editado,imprimir,numeropersonas,estacion,clavearea,procesado, fecha, sistema_envio, iddispositivo,idpropiedad,habitacion,apellido) VALUES (@clavemesero,@clavemesa,1,0,@numper,@estacion,@idarea,0, @fecha, @sistema, @iddispositivo,@idpropiedad,@habitacion,@apellido)";
                        }
                        else
                        {
                            query = "INSERT INTO cuentas (clavemesero, clavemesa,idmesa,editado,imprimir,numeropersonas,estacion,clavearea,procesado, fecha, sistema_envio, iddispositivo,idpropiedad,habitacion,apellido) VALUES (@clavemesero,@clavemesa,@idmesa,1,0,@numper,@estacion,@idarea,0, @fecha, @sistema, @iddispositivo,@idpropiedad,@habitacion,@apellido)";
                        }
                    }
                    else
                    {
                        if (mesa.Equals("null"))
                        {
                            query = "INSERT INTO cuentas (clavemesero, clavemesa,editado,imprimir,numeropersonas,estacion,clavearea,procesado, fecha,idpropiedad,habitacion,apellido) VALUES (@clavemesero,@clavemesa,1,0,@numper,@estacion,@idarea,0, @fecha,@idpropiedad,@habitacion,@apellido)";
                        }
                        else
                        {
                            query = "INSERT INTO cuentas (clavemesero, clavemesa,idmesa,editado,imprimir,numeropersonas,estacion,clavearea,procesado, fecha,idpropiedad,habitacion,apellido) VALUES (@clavemesero,@clavemesa,@idmesa,1,0,@numper,@estacion,@idarea,0, @fecha,@idpropiedad,@habitacion,@apellido)";
                        }
                    }
                    // fecha is taken from the web server's local clock, not from the database
                    // server.
                    DateTime fecha = DateTime.Now;
                    SqlCommand cmd1 = new SqlCommand(query, con);
                    cmd1.Parameters.Add("@clavemesero", SqlDbType.NVarChar).Value = id;
                    cmd1.Parameters.Add("@clavemesa", SqlDbType.NVarChar).Value = c;
                    cmd1.Parameters.Add("@idmesa", SqlDbType.NVarChar).Value = mesa;
                    cmd1.Parameters.Add("@estacion", SqlDbType.NVarChar).Value = estacion;
                    cmd1.Parameters.Add("@idarea", SqlDbType.NVarChar).Value = idarea;
                    // numper arrives as text and is converted to decimal when the command
                    // executes. Text that is not a number throws at that point, and the method
                    // returns 0.
                    cmd1.Parameters.Add("@numper", SqlDbType.Decimal).Value = numper;
                    cmd1.Parameters.Add("@fecha", SqlDbType.DateTime).Value = fecha;
                    cmd1.Parameters.Add("@sistema", SqlDbType.Int).Value = sistema;
                    cmd1.Parameters.Add("@iddispositivo", SqlDbType.Int).Value = iddispositivo;
                    cmd1.Parameters.Add("@idpropiedad", SqlDbType.Int).Value = idpropiedad;
                    cmd1.Parameters.Add("@habitacion", SqlDbType.VarChar).Value = habitacion;
                    cmd1.Parameters.Add("@apellido", SqlDbType.VarChar).Value = apellido;




                    // The insert and the table update are separate statements without a
                    // transaction, so a failure in the second leaves the new account in place
                    // while res stays 0.
                    cmd1.ExecuteNonQuery();

                    // Marks the table with status 1, the value ReabrirCuenta also writes. An empty
                    // mesa matches no row, so nothing changes.
                    query2 = "update mesas set estatus_ocupacion=1 where idmesa=@clavemesa ";
                    SqlCommand cmd2 = new SqlCommand(query2, con);
                    cmd2.Parameters.Add("@clavemesa", SqlDbType.NVarChar).Value = mesa;
                    cmd2.ExecuteNonQuery();

                    res = 1;
                }
                else
                {
                    res = 2;
                }

            }
            catch (Exception ex)
            {

                // Any exception, including a failed cast or conversion above, leaves res at its
                // initial 0.
                l.GuardaLog("Verificar Cuenta", ex.Message);
            }
            con.Close();
            return res;
        }
        /// <summary>
        /// Replaces the payment lines of one account. cp.clavemesa carries a JSON array of
        /// CuentaPago items, not a key. The result is 1 when at least one line was stored, 2
        /// without an open shift, and 0 otherwise.
        /// </summary>
        public int InsertarCuentasPagos(CuentaPago cp)
        {

            SqlConnection cn = new SqlConnection(cadenaConexion);
            int result = 0;
            string chaserializada = cp.clavemesa;
            String referencia = cp.referencia;
            // The open-shift check is made with cp.referencia, not with the account key used by
            // ReabrirCuenta.
            if (MetodosGenerales.VerificaTurnoAbierto(cadenaConexion, referencia) > 0)
            {
                cn.Open();
                List<CuentaPago> mylist = new List<CuentaPago>();
                JavaScriptSerializer deserializer = new JavaScriptSerializer();
                // JavaScriptSerializer maps the JSON array onto CuentaPago objects by property
                // name. An empty array skips the loop, so an open shift with no lines still
                // returns 0.
                List<CuentaPago> oDevices = deserializer.Deserialize<List<CuentaPago>>(chaserializada);

                // a records whether the first item has been handled; the folio found for that item
                // is reused by every later item.
                int a = 0;
                int folio = 0;
                foreach (CuentaPago f in oDevices)
                {
                    SqlCommand cmd2 = cn.CreateCommand();

                    // Each item gets its own transaction on the shared connection, so a failing
                    // item loses only its own statements while earlier items stay committed.
                    SqlTransaction transaccion = (SqlTransaction)cn.BeginTransaction();
                    cmd2.Connection = cn;
                    cmd2.Transaction = transaccion;

                    try
                    {
                        string clavemesa = f.clavemesa;
                        // Only the first item reads foliocuenta through its own clavemesa and
                        // deletes every cuentaspagos row with that folio. Sending the full list
                        // again therefore replaces earlier lines instead of adding to them. When
                        // no cuentas row matches, folio stays 0.
                        if (a == 0)
                        {
                            string query2 = "SELECT foliocuenta FROM cuentas WHERE clavemesa=@clavemesacuenta";
                            cmd2.CommandText = query2;
                            cmd2.Parameters.Add("@clavemesacuenta", SqlDbType.VarChar).Value = clavemesa ?? "";

                            SqlDataReader reader2 = cmd2.ExecuteReader(CommandBehavior.SingleResult);
                            while (reader2.Read())
                            {
                                // foliocuenta is read as decimal and narrowed to int; if several
                                // rows match, the last one read wins.
                                folio = (int) reader2.GetDecimal(0);
                            }
                            reader2.Close();
                            //Eliminar
                            query2 = "DELETE FROM cuentaspagos WHERE folio=" + folio;
                            cmd2.CommandText = query2;
                            cmd2.ExecuteNonQuery();
                            a++;
                        }
                        // The folio, payment form, amounts and reference are bound as parameters;
                        // null form and reference become empty strings so that every parameter is
                        // sent.
                        cmd2.Parameters.Add("@folio", SqlDbType.BigInt).Value = folio;
                        if (f.idformapago == null) { f.idformapago = ""; }
                        cmd2.Parameters.Add("@idformapago", SqlDbType.VarChar).Value = f.idformapago;
                        cmd2.Parameters.Add("@importe", SqlDbType.Money).Value = f.importe;
                        cmd2.Parameters.Add("@propina", SqlDbType.Money).Value = f.propina;
                        cmd2.Parameters.Add("@tipodecambio", SqlDbType.Money).Value = f.tipodecambio;
                        if (f.referencia == null) { f.referencia = ""; }
                        cmd2.Parameters.Add("@referencia", SqlDbType.VarChar).Value = f.referencia;
                        string query = "INSERT INTO CuentasPagos (folio, idformadepago, importe,propina, tipodecambio,referencia) "
                        + "VALUES (@folio,@idformapago, @importe,@propina, @tipodecambio, @referencia)";
                        cmd2.CommandText = query;

                        cmd2.ExecuteNonQuery();
                        transaccion.Commit();
                        // Set after each successful commit, so a single stored line is enough for
                        // the method to report 1.
                        result = 1;
                    }
                    catch (Exception ex)
                    {
                        l.GuardaLog("Inserta Cuentas Pagos", ex.Message);
                        try
                        {
                            transaccion.Rollback();
                        }
                        catch (Exception ex2)
                        {
                            l.GuardaLog("Rollback Inserta Cuentas Pagos", ex2.Message);
                        }
                    }
                }
                cn.Close();
            }
            else
            {
                result = 2; //El turno del mesero no se ha abierto
            }
            return result;
        }

        /// <summary>
        /// Método que devuelve una lista con las cuentas existentes
        /// </summary>
        /// <param name="id">el id del mesero (son 2: (1)Para las cuentas abiertas y (2)Para las cuentas que se han impreso)</param>
        /// <returns>devuelve una lista con los datos de las cuentas (tipo Cuenta2)</returns>
        public List<Cuenta2> ObtenerCuenta2(String id)
        {
            Boolean TerminalSmart = false;
            Boolean tieneTurnoAbierto = false;
            // devuelvetipo decides the query: 3 lists every account joined to its own check, 1
            // lists the caller's accounts, and 0 or any other value returns an empty list without
            // running a query.
            int tipo = devuelvetipo(id); List<Cuenta2> mylist = new List<Cuenta2>();
            if (tipo == 0)
            {
                return mylist;
            }
            //Generar una conexión
            SqlConnection cn = new SqlConnection(cadenaConexion);
            cn.Open();

            string sqlSentence1 = null;
            SqlCommand cmd = cn.CreateCommand();
            SqlDataReader reader = null;
            if (tipo == 1)
            {
                // Tipo 1 filters by the waiter id; like tipo 3, each account joins its own check.
                cmd.Parameters.Add("@id", SqlDbType.NVarChar).Value = id;

                // The ISNULL defaults keep the typed Get calls below from meeting NULL. A NULL
                // cierre is replaced by the text '1/1/1', and the reading loop compares the value
                // with Convert.ToDateTime("1/1/1") to report such rows with an empty cierre.
                sqlSentence1 = "SELECT clavemesa,numeropersonas,clavearea,"
                    + "isnull(c.total,0) as total,imprimir,isnull(idmesa,'') as idmesa,"
                    + "isnull(c.descuento, 0) as descuento, isnull(c.subtotal, 0) as subtotal, "
                    + "isnull(c.totalimpuesto1, 0) as totalimpuesto1, isnull(c.descuentoimporte, 0) as descuentoimporte, "
                    + "isnull(c.idtipodescuento, '') as idtipodescuento,isnull(c.propinaincluida, 0) as propinaincluida,"
                    + "isnull(c.cargo, 0) as cargo, orden, T.fecha, isnull(T.cierre,'1/1/1') as cierre, isnull(numcheque, 0) as numcheque,"
                    +"clavemesero, c.estacion, T.salerestaurantid "
                    + " FROM cuentas as c inner join tempcheques as T on c.clavemesero = T.idmesero and c.foliocuenta = T.folio WHERE clavemesero = @id";
            }
            else if (tipo == 3)
            {
                sqlSentence1 = "SELECT clavemesa,numeropersonas,clavearea,"
                    + "isnull(c.total,0) as total,imprimir,isnull(idmesa,'') as idmesa,"
                    + "isnull(c.descuento, 0) as descuento, isnull(c.subtotal, 0) as subtotal, "
                    + "isnull(c.totalimpuesto1, 0) as totalimpuesto1, isnull(c.descuentoimporte, 0) as descuentoimporte, "
                    + "isnull(c.idtipodescuento, '') as idtipodescuento,isnull(c.propinaincluida, 0) as propinaincluida,"
                    + "isnull(c.cargo, 0) as cargo, orden, T.fecha, isnull(T.cierre,'1/1/1') as cierre, isnull(numcheque, 0) as numcheque,"
                    + "clavemesero, c.estacion, T.salerestaurantid"
                    + " FROM cuentas as c inner join tempcheques as T on c.clavemesero = T.idmesero and c.foliocuenta = T.folio";
            }
            if (sqlSentence1 != null)
            {
                // Only for the version-10 value, two calls fill tienetxm and tieneturnoabierto on
                // every row. The call with an empty argument decides whether the call with the
                // waiter id is made; for other versions both flags stay false.
                if (versionSR.Equals("SOFTRESTAURANT10"))
                {
                    TerminalSmart = MG.VerificaTurnoXMesero("");
                    if (TerminalSmart)
                    {
                        tieneTurnoAbierto = MG.VerificaTurnoXMesero(id);
                    }
                }
                cmd.Connection = cn;
                try
                {
                    // The SQL text reaches cmd only through this call. No statement here assigns
                    // sqlSentence1 to CommandText, so the reader runs whatever command text the
                    // call leaves behind.
                    MetodosGenerales.EjecutarComandoSR10(cmd, sqlSentence1, versionSR);
                    reader = cmd.ExecuteReader(CommandBehavior.SingleResult);
                    while (reader.Read())
                    {
                        Cuenta2 myitem = new Cuenta2();
                        // Set to the caller's id first and overwritten later from column 17, so
                        // under tipo 3 each row carries its own waiter.
                        myitem.clavemesero = id;
                        myitem.clavemesa = reader.GetString(0);
                        // numeropersonas and orden are decimal columns cast to int, which drops
                        // any fraction, so 2.9 becomes 2.
                        myitem.numeropersonas = (int)reader.GetDecimal(1);
                        myitem.clavearea = reader.GetString(2).Trim();
                        myitem.total = reader.GetDecimal(3);
                        myitem.impreso = reader.GetBoolean(4);
                        if (reader.GetString(5).Trim().Equals(""))
                        {
                            myitem.idmesa = "";
                        }
                        else
                        {
                            myitem.idmesa = reader.GetString(5).Trim();
                        }
                        myitem.descuento = reader.GetDecimal(6);

                        myitem.subtotal = reader.GetDecimal(7);
                        myitem.totalimpuesto1 = reader.GetDecimal(8);
                        myitem.descuentoimporte = reader.GetDecimal(9);
                        myitem.idtipodescuento = reader.GetString(10);
                        myitem.propinaincluida = reader.GetDecimal(11);
                        myitem.cargo = reader.GetDecimal(12);
                        myitem.orden = (int)reader.GetDecimal(13);
                        DateTime var_fecha = reader.GetDateTime(14);
                        myitem.fecha = var_fecha.ToString();
                        // Matching the sentinel yields an empty cierre string; any other date is
                        // formatted with the current culture.
                        DateTime var_cierre = reader.GetDateTime(15);
                        DateTime var_var = Convert.ToDateTime("1/1/1");
                        string var_cier = "";
                        if (!var_cierre.Equals(var_var))
                        {
                            var_cier = var_cierre.ToString();
                        }
                        myitem.cierre = var_cier;
                        // numcheque must be bigint in the database, and it is narrowed to int for
                        // Cuenta2.
                        myitem.numcheque = (int)reader.GetInt64(16);
                        myitem.clavemesero = reader.GetString(17);
                        myitem.estacion = reader.GetString(18);
                        myitem.tienetxm = TerminalSmart;
                        myitem.tieneturnoabierto = tieneTurnoAbierto;
                        myitem.salerestaurantid = reader.GetString(19);
                        mylist.Add(myitem);
                    }
                    reader.Close();
                    cmd.ExecuteNonQuery();

                }
                catch (Exception ex)
                {
                    // Rows read before the error remain in mylist, so a partial list can be
                    // returned; the reader is closed only if it is still open.
                    l.GuardaLog("Obtener Cuenta 2", ex.Message);

                    if (reader != null && !reader.IsClosed)
                    {
                        reader.Close();
                    }
                }
            }
            cn.Close();
            return mylist;
        }

        /// <summary>
        /// Método que devuelve una lista con las cuentas pagadas
        /// </summary>
        /// <param name="id">el id del mesero</param>
        /// <returns>devuelve una lista con los datos de las cuentas (tipo Cuenta)</returns>
        public List<Cuenta> obtenerCuentasPagadas(String id)
        {
            // Lists the waiter's printed and paid checks from tempcheques. For each one it adds a
            // flag saying whether any of its tempchequespagos rows has a reference starting with
            // the fixed Smart prefix.
            Cuenta myitem = null;
            List<Cuenta> mylist = new List<Cuenta>();
            //Generar una conexión
            SqlConnection cn = new SqlConnection(cadenaConexion);
            cn.Open();
            SqlCommand cmd = cn.CreateCommand();
            // The transaction wraps only reads, so committing or rolling it back changes no data.
            SqlTransaction transaction = (SqlTransaction)cn.BeginTransaction();

            cmd.Connection = cn;
            cmd.Transaction = transaction;

            try
            {
                cmd.Parameters.Add("@id", SqlDbType.NVarChar).Value = id;
                // IIF needs SQL Server 2012 or later. The EXISTS test runs per check folio, and
                // the result is cast to bit so that GetBoolean can read it.
                String query = "select mesa,idarearestaurant,total,orden, fecha, cierre, numcheque,propina, "
                    + "IIF(EXISTS(select * from tempchequespagos where folio = tempcheques.folio and referencia is not null and referencia like 'Referencia Smart:%'), cast(1 as bit), cast(0 as bit)) as pagares"
                    + " from tempcheques where idmesero = @id and impreso = 1 and pagado = 1";

                // As in ObtenerCuenta2, the query text reaches cmd only through
                // EjecutarComandoSR10, since nothing here assigns it to CommandText.
                MetodosGenerales.EjecutarComandoSR10(cmd, query, versionSR);

                SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleResult);
                while (reader.Read())
                {
                    //Hacer nuevo objeto
                    myitem = new Cuenta();
                    myitem.clavemesa = reader.GetString(0);
                    myitem.clavearea = reader.GetString(1);
                    myitem.total = reader.GetDecimal(2);
                    myitem.orden = (int)reader.GetDecimal(3);
                    DateTime var_fecha = reader.GetDateTime(4);
                    myitem.fechaapertura = var_fecha.ToString();
                    DateTime var_cierre = reader.GetDateTime(5);
                    DateTime var_var = Convert.ToDateTime("1/1/1");
                    string var_cier = "";
                    if (!var_cierre.Equals(var_var))
                    {
                        var_cier = var_cierre.ToString();
                    }
                    myitem.cierre = var_cier;
                    myitem.numcheque = reader.GetInt64(6);
                    // The tip text always uses a dot as decimal separator: a culture that formats
                    // 12.50 as "12,50" still yields "12.50". The default decimal format adds no
                    // thousands separators, so only the decimal comma is replaced.
                    myitem.propina = reader.GetDecimal(7).ToString().Replace(",", ".");
                    myitem.tienepagare = reader.GetBoolean(8);
                    //Añadir a la lista
                    mylist.Add(myitem);
                }
                reader.Close();
                cmd.ExecuteNonQuery();
                transaction.Commit();

            }
            catch (Exception ex)
            {
                l.GuardaLog("Obtener Cuentas Pagadas", ex.Message);
                try
                {
                    transaction.Rollback();
                }
                catch (Exception ex2)
                {
                    l.GuardaLog("Rollback Obtener Cuentas Pagadas", ex2.Message);
                }
            }
            cn.Close();
            // Returns the rows read before any error, or an empty list.
            return mylist;
        }

        /// <summary>
        /// Returns 3 whenever configuracion.comanderopuedevermesas is set, whoever the waiter is.
        /// Otherwise it returns the waiter's meseros.tipo with NULL read as 1, and 0 when no waiter
        /// row exists or any step throws. GetInt32 requires tipo to be an int column.
        /// </summary>
        private int devuelvetipo(string id)
        {
            int tipo = 0;
            using (SqlConnection cn = new SqlConnection(cadenaConexion))
            {
                try
                {
                    cn.Open();

                    SqlCommand cmd = cn.CreateCommand();
                    cmd.Connection = cn;
                    cmd.CommandText = "SELECT ISNULL (comanderopuedevermesas,0) FROM configuracion";
                    SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleResult);
                    if (reader.HasRows && reader.Read() && reader.GetBoolean(0))
                    {
                        return 3;
                    }
                    reader.Close();

                    cmd.CommandText = "SELECT TOP 1 ISNULL (tipo,1) FROM meseros WHERE idmesero=@id";
                    cmd.Parameters.Add("@id", SqlDbType.VarChar).Value = id;
                    reader = cmd.ExecuteReader(CommandBehavior.SingleResult);
                    if (reader.HasRows && reader.Read())
                    {
                        tipo = reader.GetInt32(0);
                    }
                    else
                    {
                        tipo = 0;
                    }
                    reader.Close();
                }
                catch (Exception ex)
                {
                    l.GuardaLog("Devuelve tipo", ex.Message);
                }
            }
            return tipo;
        }

        /// <summary>
        /// Metodo para consultar si hay mesas para abrir cuentas
        /// </summary>
        /// <returns>Devuelve 1 si hay mesas; 3 si no hay mesas</returns>
        public int ConsultaMesas()
        {
            // Returns 1 when mesas has at least one row, 3 when it is empty, and 0 when the count
            // itself failed.
            int result = 0;

            //Generar una conexión
            SqlConnection cn = new SqlConnection(cadenaConexion);
            cn.Open();

            SqlCommand cmd = cn.CreateCommand();
            cmd.Connection = cn;
            try
            {
                string query = "SELECT COUNT(*) FROM mesas";
                cmd.CommandText = query;
                int mesas = (int)cmd.ExecuteScalar();
                if (mesas > 0)
                {
                    result = 1;
                }
                else
                {
                    result = 3;
                }

            }
            catch (Exception ex)
            {
                l.GuardaLog("Consulta Mesas", ex.Message);
            }
            cn.Close();
            return result;
        }

        /// <summary>
        /// The last entry of the returned list is a status. With stored print data it returns
        /// [data, "3"] and changes nothing. Otherwise, after flagging the account, it returns "1"
        /// when a cuentas row was flagged, "2" when no row has that key, and "0" on an exception.
        /// </summary>
        public List<string> imprimeBluetooth(string idcuenta, string idmesa)
        {
            List<string> lstcuenta = new List<string>();

            // DatosImpresionCuenta returns datosimpresion only for an account already flagged with
            // imprimir 1. The first call therefore flags the account, and a later call returns the
            // data once that column has been filled.
            var datosImpresionTicket = DatosImpresionCuenta(idcuenta);
            if (datosImpresionTicket != null && !datosImpresionTicket.Equals(""))
            {
                lstcuenta.Add(datosImpresionTicket);
                lstcuenta.Add("3");
                return lstcuenta;
            }

            SqlConnection cn = new SqlConnection(cadenaConexion);
            cn.Open();
            SqlCommand cmd = cn.CreateCommand();
            cmd.Connection = cn;
            try
            {
                // procesado 6 keeps this request apart from the values 3 and 0 that ImprimirCuenta
                // writes.
                string consulta = "UPDATE cuentas SET imprimir = 1, procesado = 6" +
                                    " WHERE clavemesa = @idcuenta";
                cmd.CommandText = consulta;
                cmd.Parameters.Add("@idcuenta", SqlDbType.VarChar).Value = idcuenta;


                if (cmd.ExecuteNonQuery() > 0)
                {
                    // Same rule as the reprint path: skip a null, empty or "mesanula" table, and
                    // change the status only when exactly one account uses it. Zero affected rows,
                    // whether the table is missing or shared, only adds a log entry and still
                    // returns "1".
                    if (idmesa != null && !idmesa.Equals("") && !idmesa.Equals("mesanula"))//si es sobre mesa o sobre area de mesa y hay otras cuentas
                    {
                        cmd.CommandText = "UPDATE mesas SET estatus_ocupacion = 3 " +
                                            "where idmesa=@idmesa and (SELECT COUNT(*) FROM cuentas WHERE idmesa =@idmesa)= 1";
                        cmd.Parameters.Add("@idmesa", SqlDbType.VarChar).Value = idmesa;

                        if (cmd.ExecuteNonQuery() == 0)
                        {
                            l.GuardaLog("imprime Bluetooth", "No se encontró la mesa: " + idmesa);
                        }
                    }

                    lstcuenta.Add("1");
                }
                else
                {
                    lstcuenta.Add("2");
                }
            }
            catch (Exception ex)
            {
                lstcuenta.Add("0");
                l.GuardaLog("imprime Bluetooth", ex.Message);
            }

            cn.Close();
            return lstcuenta;
        }

        /// <summary>
        /// Flags the account the same way as imprimeBluetooth but never looks for stored print
        /// data. It adds "3" after flagging, "0" on an exception, and returns an empty list when no
        /// account has the key.
        /// </summary>
        public List<string> imprimeBluetoothSmartPos(string idcuenta, string idmesa)
        {
            List<string> lstcuenta = new List<string>();
            lstcuenta.Clear();

            SqlConnection cn = new SqlConnection(cadenaConexion);
            cn.Open();
            SqlCommand cmd = cn.CreateCommand();
            cmd.Connection = cn;
            try
            {
                string consulta = "UPDATE cuentas SET imprimir = 1, procesado = 6" +
                                    " WHERE clavemesa = @idcuenta";
                cmd.CommandText = consulta;
                cmd.Parameters.Add("@idcuenta", SqlDbType.VarChar).Value = idcuenta;


                if (cmd.ExecuteNonQuery() > 0)
                {
                    if (idmesa != null && !idmesa.Equals("") && !idmesa.Equals("mesanula"))//si es sobre mesa o sobre area de mesa y hay otras cuentas
                    {
                        cmd.CommandText = "UPDATE mesas SET estatus_ocupacion = 3 " +
                                            "where idmesa=@idmesa and (SELECT COUNT(*) FROM cuentas WHERE idmesa =@idmesa)= 1";
                        cmd.Parameters.Add("@idmesa", SqlDbType.VarChar).Value = idmesa;

                        if (cmd.ExecuteNonQuery() == 0)
                        {
                            l.GuardaLog("imprime Bluetooth", "No se encontró la mesa: " + idmesa);
                        }
                    }

                    lstcuenta.Add("3");
                }
            }
            catch (Exception ex)
            {
                lstcuenta.Add("0");
                l.GuardaLog("imprime Bluetooth", ex.Message);
            }

            cn.Close();
            return lstcuenta;
        }

        /// <summary>
        /// The stored consumption-note data comes from the newest printed tempcheques row for the
        /// key. If present it is returned as [data, "3"]. Otherwise every tempcheques row with that
        /// mesa gets imprimenotabluetooth 1, and the status is "1", "2" when no row matched, or "0"
        /// on error.
        /// </summary>
        public List<string> imprimeBluetoothNotaConsumo(string idcuenta)
        {
            List<string> lstcuenta = new List<string>();
            lstcuenta.Clear();

            var datosImpresionNotaConsumo = DatosImpresionNotaDeConsumo(idcuenta);
            if (datosImpresionNotaConsumo != null && !datosImpresionNotaConsumo.Equals(""))
            {
                lstcuenta.Add(datosImpresionNotaConsumo);
                lstcuenta.Add("3");
                return lstcuenta;
            }

            SqlConnection cn = new SqlConnection(cadenaConexion);
            cn.Open();
            SqlCommand cmd = cn.CreateCommand();
            cmd.Connection = cn;
            try
            {
                cmd.Parameters.Add("@idcuenta", SqlDbType.VarChar).Value = idcuenta;

                string consulta = "UPDATE tempcheques SET imprimenotabluetooth = 1" +
                                    " WHERE mesa = @idcuenta";
                cmd.CommandText = consulta;

                if (cmd.ExecuteNonQuery() > 0)
                {
                    lstcuenta.Add("1");
                }
                else
                {
                    lstcuenta.Add("2");
                }
            }
            catch (Exception ex)
            {
                lstcuenta.Add("0");
                l.GuardaLog("imprime Bluetooth Nota de consumo", ex.Message);
            }

            cn.Close();
            return lstcuenta;
        }

        /// <summary>
        /// Deletes an account's working rows once its check is settled, returning 1 when all three
        /// deletes ran, 2 when no account matches, and 0 at the first exception. There is no
        /// transaction, so each delete commits on its own and an error keeps the deletes already done.
        /// </summary>
        public int FinalizaCuentas(string idcuenta)
        {
            int res = 0;
            long folio = -1;
            //Generar una conexión
            SqlConnection cn = new SqlConnection(cadenaConexion);
            cn.Open();
            SqlCommand cmd = cn.CreateCommand();
            cmd.Connection = cn;
            try
            {
                // foliocuenta is read as decimal, cast to int and stored in a long. With no
                // matching account the folio stays -1: nothing is deleted and 2 is returned.
                cmd.Parameters.Add("@idcuenta", SqlDbType.VarChar).Value = idcuenta;
                string query = "SELECT foliocuenta FROM cuentas WHERE clavemesa=@idcuenta";
                cmd.CommandText = query;

                SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleResult);
                while (reader.Read())
                {
                    folio = (int)reader.GetDecimal(0);
                }
                reader.Close();
                if (folio < 0) { cn.Close(); return 2; }
                cmd.Parameters.Add("@folio", SqlDbType.BigInt).Value = folio;

                // detallescuentas is matched by the check's mesa, looked up in tempcheques. This
                // method never deletes from tempcheques, so the subquery still finds the key after
                // cuentas is emptied.
                String query3 = "DELETE from detallescuentas WHERE clavemesa = (SELECT mesa from tempcheques where folio = " + folio + ")";
                cmd.CommandText = query3;
                cmd.ExecuteNonQuery();

                String query1 = "DELETE from cuentas WHERE foliocuenta = " + folio;
                cmd.CommandText = query1;
                cmd.ExecuteNonQuery();

                String query2 = "DELETE from cuentaspagos WHERE folio = " + folio;
                cmd.CommandText = query2;
                cmd.ExecuteNonQuery();

                res = 1;
            }
            catch (Exception ex)
            {
                res = 0;
                l.GuardaLog("Error al eliminar cuentas y detalles cuentas al pagar cuenta", ex.Message);
            }
            cn.Close();
            return res;
        }

        /// <summary>
        /// Returns datosimpresion of the account only while imprimir is 1. It returns an empty
        /// string when no row matches, when the row is not flagged, or when the read throws, for
        /// instance on a NULL column.
        /// </summary>
        public string DatosImpresionCuenta(String idcuenta)
        {
            string datosImpresionTicket = "";

            //Generar una conexión
            SqlConnection cn = new SqlConnection(cadenaConexion);
            cn.Open();

            SqlCommand cmd = cn.CreateCommand();
            cmd.Connection = cn;
            try
            {
                string query = "SELECT TOP 1 datosimpresion FROM cuentas WHERE clavemesa = @idcuenta AND imprimir = 1";
                cmd.CommandText = query;

                cmd.Parameters.Add("@idcuenta", SqlDbType.VarChar).Value = idcuenta;

                SqlDataReader dr = cmd.ExecuteReader();
                if (dr.HasRows && dr.Read())
                {
                    datosImpresionTicket = dr.GetString(0);
                }
                dr.Close();
            }
            catch (Exception ex)
            {
                l.GuardaLog("Datos impresion cuenta", ex.Message);
            }
            cn.Close();
            return datosImpresionTicket;
        }

        /// <summary>
        /// Returns datosimpresionnotaconsumo of the newest printed check for the key, ordered by
        /// fecha, paid or not. The empty-string rules are the same as in DatosImpresionCuenta.
        /// </summary>
        public string DatosImpresionNotaDeConsumo(String idcuenta)
        {
            string datosImpresionNotaConsumo = "";

            //Generar una conexión
            SqlConnection cn = new SqlConnection(cadenaConexion);
            cn.Open();

            SqlCommand cmd = cn.CreateCommand();
            cmd.Connection = cn;
            try
            {
                string query = "SELECT TOP 1 datosimpresionnotaconsumo FROM tempcheques WHERE mesa = @idcuenta AND impreso = 1 order by fecha desc";
                cmd.CommandText = query;

                cmd.Parameters.Add("@idcuenta", SqlDbType.VarChar).Value = idcuenta;

                SqlDataReader dr = cmd.ExecuteReader();
                if (dr.HasRows && dr.Read())
                {
                    datosImpresionNotaConsumo = dr.GetString(0);
                }
                dr.Close();
            }
            catch (Exception ex)
            {
                l.GuardaLog("Datos impresion nota de consumo.", ex.Message);
            }
            cn.Close();
            return datosImpresionNotaConsumo;
        }

        /// <summary>
        /// Gathers the self-invoicing data for an unpaid check: folio number and unique code from
        /// tempcheques, base URL, system id, validity and custom URL from the web-service
        /// configuration, and the QR print flag from the format assigned to the web server's
        /// station.
        /// </summary>
        public Autofactura UrlAutofacturaQR(string idcuenta)
        {
            string urlFacturacion = "";
            string urlbase = "";
            string numcheque = "";
            string num_af_unico = "";
            string carpeta = "Facturacion/MenuCliente/";

            Autofactura autoFactura = new Autofactura();

            //Generar una conexión
            SqlConnection cn = new SqlConnection(cadenaConexion);
            cn.Open();

            SqlCommand cmd = cn.CreateCommand();
            cmd.Connection = cn;
            try
            {
                // With several unpaid rows for the key only the first one read is used. No row
                // leaves folio and code empty, which later prevents the URL from being built.
                string query = "select numcheque,codigo_unico_af from tempcheques where mesa=@idcuenta and pagado=0";
                cmd.CommandText = query;

                cmd.Parameters.Add("@idcuenta", SqlDbType.VarChar).Value = idcuenta;

                SqlDataReader dr = cmd.ExecuteReader();
                if (dr.HasRows && dr.Read())
                {
                    numcheque = dr.GetInt64(0).ToString().Trim();
                    num_af_unico = dr.GetString(1).Trim();
                }
                dr.Close();

                int idsistemaenvio = 0;
                int vigencia = 0;
                string url = "";
                
                // The comma join is a cross join, and the first row supplies WSUrl, WSIDSistema,
                // the validity value and the custom URL.
                string query1 = "select WSUrl,WSIDSistema,configuracion_vigencia,configuracion_url_personalizada from ws_cloud,configuracion_ws";
                cmd.CommandText = query1;

                SqlDataReader dr1 = cmd.ExecuteReader();
                if (dr1.HasRows && dr1.Read())
                {
                    urlbase = dr1.GetString(0);
                    idsistemaenvio = dr1.GetInt32(1);
                    vigencia = dr1.GetInt32(2);
                    url = dr1.GetString(3);
                }
                dr1.Close();
                // The URL is built only when the system id is positive and a unique code exists.
                // Base B, system 7, check 1520 and code K give B +
                // "Facturacion/MenuCliente/7?Folio=1520&CodigoUnico=K". WSUrl must end in a slash,
                // because the folder is appended directly.
                if (idsistemaenvio > 0 && !string.IsNullOrEmpty(num_af_unico))
                {
                    urlFacturacion = urlbase + carpeta + idsistemaenvio.ToString() + "?Folio=" + numcheque + "&CodigoUnico=" + num_af_unico;
                }

                // The station is the web server's machine name, not the tablet's. No matching
                // estaciones row leaves formato empty, so the format query is skipped and
                // imprimirQR stays false.
                string estacion = Environment.MachineName;
                string formato = "";
                // Parameters accumulate on the same command; their names differ, and each query
                // ignores the ones it does not reference.
                cmd.Parameters.Add("@estacion", SqlDbType.VarChar).Value = estacion;
                string query2 = "select idformatomovil from estaciones where idestacion=@estacion";
                cmd.CommandText = query2;

                SqlDataReader dr2 = cmd.ExecuteReader();
                if (dr2.HasRows && dr2.Read())
                {
                    formato = dr2.GetString(0);
                }
                dr2.Close();

                bool imprimirQR = false;

                if (!string.IsNullOrEmpty(formato))
                {
                    cmd.Parameters.Add("@idformatomovil", SqlDbType.VarChar).Value = formato;
                    string query3 = "select AF_imprimirQR from formatos where idformato=@idformatomovil";
                    cmd.CommandText = query3;

                    SqlDataReader dr3 = cmd.ExecuteReader();
                    if (dr3.HasRows && dr3.Read())
                    {
                        imprimirQR = dr3.GetBoolean(0);
                    }
                    dr3.Close();
                }

                autoFactura.folio = numcheque;
                // urlbase on the result comes from the custom URL column, while WSUrl is used only
                // inside urlFacturacion.
                autoFactura.urlbase = url;
                autoFactura.vigencia = vigencia;
                autoFactura.codigo_unico_af = num_af_unico;
                autoFactura.urlFacturacion = urlFacturacion;
                autoFactura.imprimirQR = imprimirQR;
            }
            catch (Exception ex)
            {
                // All fields are assigned together after the last query, so any exception returns
                // an Autofactura with default values only.
                l.GuardaLog("Url autofactura no disponible", ex.Message);
            }
            cn.Close();
            return autoFactura;
        }

        /// <summary>
        /// Moves an unprinted, unpaid account to a new key or a new table, running each statement
        /// separately with no transaction. It returns "OK", "EC002" when the source has no such
        /// check, "EC003" when the new key already has an unpaid check, and "EC001" on any
        /// exception, including a null idmesa.
        /// </summary>
        public string CambiarMesa(string usuario, string cuentaOrigen, string cuentaNueva,string idDispositivo,string idmesa)
        {
            //Generar una conexión
            using (SqlConnection con = new SqlConnection(cadenaConexion))
            {
                try
                {
                    con.Open();
                    SqlCommand comando = con.CreateCommand();
                    comando.Connection = con;
                    comando.Parameters.Add("@idcuenta", SqlDbType.VarChar).Value = cuentaOrigen;
                    // The new key is uppercased before both the existence check and the rename, so
                    // "m8" and "M8" both become "M8".
                    comando.Parameters.Add("@idcuentaNuevo", SqlDbType.VarChar).Value = cuentaNueva.ToUpper();

                    comando.CommandText = "SELECT COUNT(*) FROM tempcheques WHERE mesa = @idcuentaNuevo AND pagado = 0";
                    object varidcuenta = comando.ExecuteScalar();

                    if (varidcuenta == null || (int)varidcuenta == 0)//nueva mesa no existe
                    {
                        // Only a check that is neither paid nor printed may move; TOP 1 takes the
                        // first such folio the server returns.
                        comando.CommandText = "SELECT TOP 1 folio FROM tempcheques WHERE mesa = @idcuenta AND pagado = 0 AND impreso = 0";
                        object varfolio = comando.ExecuteScalar();

                        if (varfolio != null)//cuenta existe y no esta impresa
                        {
                            comando.Parameters.Add("@folio", SqlDbType.BigInt).Value = varfolio;

                            //cambio de mesa
                            if (!idmesa.Equals("cuentaSinMesa"))
                            {
                                comando.Parameters.Add("@idmesaDestino", SqlDbType.VarChar).Value = idmesa;

                                // The origin table is read before cuentas.idmesa is overwritten
                                // below, because the later steps need it to free that table.
                                comando.CommandText = "SELECT ISNULL(idmesa,'')idmesa FROM cuentas WHERE foliocuenta=@folio";
                                string idmesaorigen = "";
                                SqlDataReader r = comando.ExecuteReader();
                                if(r.HasRows && r.Read())
                                {
                                    idmesaorigen = r.GetString(0);
                                }
                                r.Close();
                                
                                //cambiar area
                                string idarea = "";
                                // The area follows the destination table. A table with no mesas
                                // row gives an empty area, which is still written to both
                                // tempcheques and cuentas.
                                comando.CommandText = "SELECT idarearestaurant FROM mesas WHERE idmesa=@idmesaDestino";
                                r = comando.ExecuteReader();
                                if (r.HasRows && r.Read())
                                {
                                    idarea = r.GetString(0);
                                }
                                r.Close();
                                comando.Parameters.Add("@idareaDestino", SqlDbType.VarChar).Value = idarea;
                                comando.CommandText = "UPDATE tempcheques SET idarearestaurant=@idareaDestino WHERE folio=@folio";
                                comando.ExecuteNonQuery();
                                comando.CommandText = "UPDATE cuentas SET clavearea=@idareaDestino WHERE foliocuenta=@folio";
                                comando.ExecuteNonQuery();

                                // The destination table is set to status 1, the value
                                // VerificaCuenta writes on opening, before cuentas is pointed at
                                // it.
                                comando.CommandText = "UPDATE mesas SET estatus_ocupacion=1 WHERE idmesa=@idmesaDestino";
                                comando.ExecuteNonQuery();
                                comando.CommandText = "UPDATE cuentas SET idmesa=@idmesaDestino WHERE foliocuenta=@folio";
                                comando.ExecuteNonQuery();


                                // The key is renamed to the destination table id only when it
                                // equalled the origin table id or the account had no table. Key M5
                                // on table M5 moved to M8 becomes M8, while key BARRA1 on M5 keeps
                                // its name and only its idmesa changes.
                                if (cuentaOrigen.Equals(idmesaorigen) || idmesaorigen.Equals(""))
                                {
                                    //Actualiza las mesas
                                    comando.CommandText = "UPDATE cuentas SET clavemesa=@idmesaDestino WHERE foliocuenta=@folio";
                                    comando.ExecuteNonQuery();

                                    comando.CommandText = "UPDATE tempcheques SET mesa=@idmesaDestino WHERE folio=@folio";
                                    comando.ExecuteNonQuery();
                                    //actualiza tabla detallesCuentas
                                    comando.CommandText = "UPDATE detallescuentas SET clavemesa = @idmesaDestino WHERE clavemesa = @idcuenta";
                                    comando.ExecuteNonQuery();
                                }

                                //actualiza mesasasignadas
                                if (!idmesaorigen.Equals(""))
                                {
                                    comando.Parameters.Add("@idmesaOrigen", SqlDbType.VarChar).Value = idmesaorigen;
                                    comando.CommandText = "UPDATE mesas SET estatus_ocupacion=0 WHERE idmesa = @idmesaOrigen";
                                    comando.ExecuteNonQuery();

                                    comando.CommandText = "UPDATE mesasasignadas SET idmesa=@idmesaDestino WHERE folio=@folio AND activo=1";
                                    comando.ExecuteNonQuery();
                                }
                                else
                                {
                                    comando.CommandText = "INSERT INTO mesasasignadas (idmesa,folio,activo)VALUES(@idmesaDestino,@folio,1)";
                                    comando.ExecuteNonQuery();
                                }
                            }
                            else
                            {
                                //actualiza tablas
                                comando.CommandText = "UPDATE tempcheques SET mesa = @idcuentaNuevo WHERE folio =@folio ";
                                comando.ExecuteNonQuery();

                                comando.CommandText = "UPDATE cuentas SET clavemesa = @idcuentaNuevo WHERE foliocuenta = @folio";
                                comando.ExecuteNonQuery();
                                //actualiza detallesCuentas
                                comando.CommandText = "UPDATE detallescuentas SET clavemesa = @idcuentaNuevo WHERE clavemesa = @idcuenta";
                                comando.ExecuteNonQuery();
                            }
                            

                            // The bitacora entry is written only after a completed move. If it
                            // throws, the method returns "EC001" although the updates above remain
                            // stored.
                            ActualizarBitacora.actualizaBitacora(usuario, "Tablet - Cambio de mesa", "Mesa anterior: " + cuentaOrigen + " Nueva Mesa: " + cuentaNueva, Environment.MachineName, "1");

                            return "OK";
                        }
                        else
                        {
                            return "EC002";
                        }
                    }
                    else
                    {
                        return "EC003";
                    }
                }
                catch (Exception ex)
                {
                    l.GuardaLog("Cambio de mesa", ex.Message);
                }
            }
            return "EC001";
        }

        /// <summary>
        /// Gives an unprinted, unpaid check to another waiter. It returns "EC004" for an unknown
        /// waiter, "EC002" when no such check exists, "OK" after both updates, and "EC001" on any
        /// exception. The two updates run without a transaction.
        /// </summary>
        public string CambiarMesero(string idcuenta, string idmeseroNuevo)
        {
            //Generar una conexión
            using (SqlConnection con = new SqlConnection(cadenaConexion))
            {
                try
                {
                    con.Open();
                    SqlCommand comando = con.CreateCommand();
                    comando.Connection = con;
                    comando.Parameters.Add("@idmesero", SqlDbType.VarChar).Value = idmeseroNuevo;
                    comando.CommandText = "SELECT COUNT(*) FROM meseros WHERE idmesero = @idmesero";
                    object exists = comando.ExecuteScalar();
                    if (exists != null && (int)exists > 0) //Existe
                    {
                        comando.Parameters.Add("@idcuenta", SqlDbType.VarChar).Value = idcuenta;
                        comando.CommandText = "SELECT TOP 1 folio FROM tempcheques WHERE mesa = @idcuenta AND pagado = 0 AND impreso = 0";
                        object varfolio = comando.ExecuteScalar();
                        if (varfolio != null)//cuenta existe y no esta impresa
                        {
                            // The folio object from ExecuteScalar is bound as BigInt and shared by
                            // both updates, so tempcheques and cuentas change the same check.
                            comando.Parameters.Add("@folio", SqlDbType.BigInt).Value = varfolio;
                            comando.CommandText = "UPDATE tempcheques SET idmesero = @idmesero WHERE folio = @folio ";
                            comando.ExecuteNonQuery();
                            comando.CommandText = "UPDATE cuentas SET clavemesero = @idmesero WHERE foliocuenta = @folio";
                            comando.ExecuteNonQuery();
                            return "OK";
                        }
                        else
                        {
                            return "EC002";
                        }
                    }
                    else
                    {
                        return "EC004";
                    }
                }
                catch (Exception ex)
                {
                    l.GuardaLog("Cambio de mesero", ex.Message);
                }
            }
            return "EC001";
        }

        /// <summary>
        /// Sums the unpaid check's lines by service code, following product, group and
        /// servicecodes. It returns an empty list when the key has no unpaid check or a query
        /// throws.
        /// </summary>
        public List<Servicecode> consultaCuentaPorServicecode(string idcuenta)
        {
            List<Servicecode> lstSC = new List<Servicecode>();
            using (SqlConnection con = new SqlConnection(cadenaConexion))
            {
                try
                {
                    con.Open();

                    long var_folio = 0;

                    SqlCommand cmd = con.CreateCommand();

                    cmd.Connection = con;
                    cmd.Parameters.Add("@idcuenta", SqlDbType.VarChar).Value = idcuenta;
                   
                    string query = "SELECT folio from tempcheques where mesa=@idcuenta and pagado=0";
                    cmd.CommandText = query;

                    SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleResult);
                    if (reader.Read())
                    {
                        // A NULL folio reads as 0, which, like a missing row, skips the grouping
                        // query.
                        var_folio = reader.IsDBNull(0) ? 0 : reader.GetInt64(0);
                    }
                    reader.Close();
                    if (var_folio > 0)
                    {
                        cmd.Parameters.Add("@foliodet", SqlDbType.BigInt).Value = var_folio;
                        // Each line adds price less its percent discount, times quantity. Price
                        // 100, discount 10 and quantity 2 give (100 - 10) * 2 = 180. Lines whose
                        // group has no matching service code drop out of the inner joins, and
                        // porcentaje is always the constant 0.
                        query = "Select s.servicecode, Sum((td.precio-(td.precio*(td.descuento/100))) * td.cantidad) as importe, 0.0000 as porcentaje " +
                                "from tempcheqdet  As td inner join productos as p on p.idproducto=td.idproducto  " +
                                "inner join grupos as g on g.idgrupo=p.idgrupo  inner join servicecodes as s on s.servicecode=g.servicecode where foliodet=@foliodet " +
                                "group by s.servicecode";
                        cmd.CommandText = query;
                        SqlDataReader reader2 = cmd.ExecuteReader(CommandBehavior.SingleResult);
                        if (reader2.HasRows)
                        {
                            while (reader2.Read())
                            {
                                Servicecode svc = new Servicecode();
                                svc.servicecode = reader2.IsDBNull(0) ? "" : reader2.GetString(0);
                                svc.importe = reader2.IsDBNull(1) ? 0 : reader2.GetDecimal(1);
                                svc.porcentaje = reader2.IsDBNull(2) ? 0 : reader2.GetDecimal(2);
                                lstSC.Add(svc);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    l.GuardaLog("Consulta Cuenta", ex.Message);
                }
            }
            return lstSC;
        }

        /// <summary>
        /// Método que devuelve los datos de una cuenta
        /// </summary>
        /// <param name="idcuenta">ID de la cuenta</param>
        /// <returns>devuelve una objeto con todos los datos de la cuenta(tipo Cuenta)</returns>
        public Cuenta2 consultaCuenta(string idcuenta)
        {
            // Returns null when the key matches no account or any step throws, so callers must
            // check for null.
            Cuenta2 myitem = null;
            using (SqlConnection cn = new SqlConnection(cadenaConexion))
            {
                try
                {
                    cn.Open();

                    SqlCommand cmd = cn.CreateCommand();
                    cmd.Connection = cn;
                    cmd.Parameters.Add("@idcuenta", SqlDbType.VarChar).Value = idcuenta;

                    // The configuracion flag is cast to Boolean. ISNULL turns NULL into 0, but an
                    // empty configuracion table makes ExecuteScalar return null, the cast throws,
                    // and the method returns null.
                    string query = "SELECT TOP 1 ISNULL(propinaincluida,0)propinaincluida FROM configuracion";
                    cmd.CommandText = query;
                    Boolean verpropinaincluida = (Boolean)cmd.ExecuteScalar();

                    // Both queries are the same apart from aliases written with AS. Only the
                    // version-10 value passes through EjecutarComandoSR10; the other branch
                    // assigns CommandText directly.
                    if (!versionSR.Equals("SOFTRESTAURANT10"))
                    {
                        query = "SELECT clavemesa,numeropersonas,clavearea,c.total,imprimir,isnull(idmesa,'')idmesa,isnull(c.descuento, 0)descuento, "
                    + "isnull(c.subtotal, 0)subtotal, isnull(c.totalimpuesto1, 0)totalimpuesto1,isnull(c.descuentoimporte, 0)descuentoimporte, "
                    + "isnull(c.idtipodescuento, '')idtipodescuento,isnull(c.propinaincluida, 0)propinaincluida,isnull(c.cargo, 0)cargo, "
                    + "orden, T.fecha, isnull(T.cierre,'1/1/1')cierre, isnull(numcheque, 0)numcheque,"
                        + "clavemesero, (select count(*) FROM detallescuentas where clavemesa = @idcuenta) as cantidadproductos, folio, c.estacion "
                    + "FROM cuentas as c inner join tempcheques as T on c.clavemesero = T.idmesero and c.foliocuenta = T.folio WHERE clavemesa = @idcuenta";
                        cmd.CommandText = query;
                    }
                    else
                    {
                        query = "SELECT clavemesa,numeropersonas,clavearea,c.total,imprimir,isnull(idmesa,'') as idmesa,isnull(c.descuento, 0) as descuento, "
                    + "isnull(c.subtotal, 0) as subtotal, isnull(c.totalimpuesto1, 0) as totalimpuesto1,isnull(c.descuentoimporte, 0) as descuentoimporte, "
                    + "isnull(c.idtipodescuento, '') as idtipodescuento,isnull(c.propinaincluida, 0) as propinaincluida,isnull(c.cargo, 0) as cargo, "
                    + "orden, T.fecha, isnull(T.cierre,'1/1/1') as cierre, isnull(numcheque, 0) as numcheque,"
                        + "clavemesero, (select count(*) FROM detallescuentas where clavemesa = @idcuenta) as cantidadproductos, folio, c.estacion "
                    + "FROM cuentas as c inner join tempcheques as T on c.clavemesero = T.idmesero and c.foliocuenta = T.folio WHERE clavemesa = @idcuenta";
                        MetodosGenerales.EjecutarComandoSR10(cmd, query, versionSR);
                    }

                    SqlDataReader reader = cmd.ExecuteReader();
                    // If several rows match, each one replaces myitem, so the last row read is
                    // returned.
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            myitem = new Cuenta2();
                            myitem.clavemesa = reader.IsDBNull(0) ? "" : reader.GetString(0);
                            myitem.numeropersonas = reader.IsDBNull(1) ? 0 : (int)reader.GetDecimal(1);
                            myitem.clavearea = reader.IsDBNull(2) ? "" : reader.GetString(2).Trim();
                            myitem.total = reader.IsDBNull(3) ? 0 : reader.GetDecimal(3);
                            myitem.impreso = reader.IsDBNull(4) ? false : reader.GetBoolean(4);

                            // Column 5 is wrapped in isnull in the query, so GetString never meets
                            // NULL here and a blank table id becomes the empty string.
                            if (reader.GetString(5).Trim().Equals(""))
                            {
                                myitem.idmesa = "";
                            }
                            else
                            {
                                myitem.idmesa = reader.GetString(5).Trim();
                            }
                            myitem.descuento = reader.IsDBNull(6) ? 0 : reader.GetDecimal(6);

                            myitem.subtotal = reader.IsDBNull(7) ? 0 : reader.GetDecimal(7);
                            myitem.totalimpuesto1 = reader.IsDBNull(8) ? 0 : reader.GetDecimal(8);
                            myitem.descuentoimporte = reader.IsDBNull(9) ? 0 : reader.GetDecimal(9);
                            myitem.idtipodescuento = reader.IsDBNull(10) ? "" : reader.GetString(10);
                            myitem.propinaincluida = reader.IsDBNull(11) ? 0 : reader.GetDecimal(11);
                            myitem.cargo = reader.IsDBNull(12) ? 0 : reader.GetDecimal(12);
                            myitem.orden = reader.IsDBNull(13) ? 0 : (int)reader.GetDecimal(13);
                            DateTime var_fecha = reader.IsDBNull(14) ? DateTime.Now : reader.GetDateTime(14);
                            myitem.fecha = var_fecha.ToString().Equals("") ? DateTime.Now.ToString() : var_fecha.ToString();
                            DateTime var_cierre = reader.IsDBNull(15) ? DateTime.Now : reader.GetDateTime(15);
                            DateTime var_var = Convert.ToDateTime("1/1/1");
                            string var_cier = "";
                            if (!var_cierre.Equals(var_var))
                            {
                                var_cier = var_cierre.ToString();
                            }
                            myitem.cierre = var_cier;
                            myitem.numcheque = reader.IsDBNull(16) ? 0 : (int)reader.GetInt64(16);
                            myitem.clavemesero = reader.IsDBNull(17) ? "" : reader.GetString(17);

                            // enlaceActivo is filled from verificarProceso for the first named
                            // process, checked once per row read.
                            myitem.enlaceActivo = new ValidaProceso().verificarProceso("softrestpocketandroid");

                            myitem.cantidadproductos = reader.IsDBNull(18) ? 0 : reader.GetInt32(18);
                            // folio is read without a NULL check and must be bigint; it is also
                            // the key for the tip query below.
                            myitem.folio = reader.GetInt64(19);
                            myitem.estacion = reader.IsDBNull(20) ? "" : reader.GetString(20);
                        }
                        reader.Close();

                        // An included tip is computed only when the account is printed, the
                        // configuration enables it and the stored tip is 0.
                        // ROUND(subtotal/100*porcentajepropina, 2) gives 35.00 for subtotal 350 at
                        // 10 percent, and 0 when no percentage is configured.
                        if (myitem.impreso && verpropinaincluida && myitem.propinaincluida == 0)
                        {
                            cmd.Parameters.Add("@folio", SqlDbType.Int).Value = myitem.folio;
                            if (!versionSR.Equals("SOFTRESTAURANT10"))
                            {
                                query = "select ROUND((subtotal/100)*isnull((SELECT top 1 porcentajepropina FROM configuracion),0),2) as propinaincluida1 from tempcheques where folio = @folio";
                                cmd.CommandText = query;
                            }
                            else
                            {
                                query = "select ROUND((subtotal/100)*isnull((SELECT top 1 porcentajepropina FROM configuracion),0),2) as propinaincluida1 from tempcheques where folio = " + myitem.folio.ToString();
                                MetodosGenerales.EjecutarComandoSR10(cmd, query, versionSR);
                            }

                            myitem.propinaincluida = (decimal)cmd.ExecuteScalar();
                        }
                    }
                    reader.Close();
                }
                catch (Exception ex)
                {
                    l.GuardaLog("Consulta Cuenta", ex.Message);
                }
            }
            return myitem;
        }

        /// <summary>
        /// Returns 1 when no account has the key, 2 when another waiter owns it, 3 when the same
        /// waiter owns it unprinted, 4 when it is printed, and 0 on error.
        /// </summary>
        public int validaCuentaDisponible(string idcuenta, string idmesero, string idmesa, string personas, string idarea, string estacion, bool abrircuenta)
        {
            int res = 0;
            using (SqlConnection cn = new SqlConnection(cadenaConexion))
            {
                try
                {
                    cn.Open();

                    SqlCommand cmd = cn.CreateCommand();
                    cmd.Connection = cn;
                    cmd.Parameters.Add("@idcuenta", SqlDbType.VarChar).Value = idcuenta;
                    cmd.CommandText = "SELECT TOP 1 clavemesero,imprimir FROM cuentas WHERE clavemesa = @idcuenta";
                    SqlDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows)
                    {
                        if (reader.Read())
                        {
                            string clavemesero_bd = reader.GetString(0);
                            bool imprimir = reader.GetBoolean(1);
                            if (clavemesero_bd.Equals(idmesero))
                            {
                                res = imprimir ? 4 : 3; //mismo mesero - impresa:sin impresion
                            }
                            else
                            {
                                res = 2; //otro mesero
                            }
                        }
                    }
                    else
                    {
                        res = 1;
                    }
                    reader.Close();
                }
                catch (Exception ex)
                {
                    l.GuardaLog("Consulta Cuenta", ex.Message);
                }
            }

            // With a free key and abrircuenta set, VerificaCuenta opens it with system 3, device
            // -1, property 0 and empty room and surname. Its 1 is mapped to 5 so callers can tell
            // "opened" from "free"; other codes pass through.
            if (res == 1 & abrircuenta)
            {
                res = VerificaCuenta(idmesero, idcuenta, idmesa, estacion, idarea, personas, 3, -1, 0, "", "");
                res = res == 1 ? 5 : res;
            }

            return res;
        }

        /// <summary>
        /// Opens a shift for a waiter who has none, returning 1 when the turnos row was inserted
        /// and 0 when the waiter is unknown, already has a shift or a step throws. The statements
        /// run separately with no transaction.
        /// </summary>
        public int AbrirTurnoxMesero(string idmesero, double montoapertura, string estacion)
        {
            bool turnoabierto = false;
            int res = 0;
            using (SqlConnection cn = new SqlConnection(cadenaConexion))
            {
                try
                {
                    cn.Open();

                    SqlCommand cmd = cn.CreateCommand();
                    cmd.Connection = cn;

                    cmd.Parameters.Add("@idmeseroapertura", SqlDbType.VarChar).Value = idmesero;
                    
                    cmd.CommandText = "select turnoabierto from meseros where idmesero=@idmeseroapertura";
                    SqlDataReader reader = cmd.ExecuteReader();
                    // No meseros row returns 0 at once; the using block disposes the connection
                    // and its reader.
                    if (reader.HasRows)
                    {
                        if (reader.Read())
                        {
                            turnoabierto = reader.IsDBNull(0) ? false : reader.GetBoolean(0);
                        }
                    }
                    else
                    {
                        return 0; //mesero no existe
                    }
                    reader.Close();

                    if (!turnoabierto)
                    {
                        // The new shift id is parametros.ultimoturno plus one. With ultimoturno 41
                        // the shift becomes 42, and the UPDATE below stores 42 so the next opening
                        // gets 43.
                        long turno = ObtenerIdTurnoMesero(idmesero, true); //Añade 1 para generar un nuevo turno
                        // Only the first element of the company data is used, as idempresa.
                        string[] var_empresa = JuntarDividirCuentas.consultaDatosEmpresa(estacion,false);
                        cmd.Parameters.Add("@idturno", SqlDbType.Int).Value = turno;
                        // The opening amount is a double bound as Decimal and stored as the
                        // shift's fondo; cajero is stored as an empty string.
                        cmd.Parameters.Add("@monto", SqlDbType.Decimal).Value = montoapertura;
                        cmd.Parameters.Add("@estacion", SqlDbType.VarChar).Value = estacion;
                        cmd.Parameters.Add("@apertura", SqlDbType.DateTime).Value = DateTime.Now;
                        cmd.Parameters.Add("@idempresa", SqlDbType.VarChar).Value = var_empresa[0];

                        cmd.CommandText = "INSERT INTO turnos (idturno,fondo,apertura,idestacion,cajero,idempresa,idmesero) " +
                            "VALUES (@idturno,@monto,@apertura,@estacion,'',@idempresa,@idmeseroapertura)";
                        cmd.ExecuteNonQuery();

                        string query2 = "UPDATE meseros SET turnoabierto=1 WHERE idmesero=@idmeseroapertura";
                        cmd.CommandText = query2;
                        cmd.ExecuteNonQuery();

                        // The UPDATE has no WHERE, so every parametros row takes the new id.
                        string query3 = "UPDATE parametros SET ultimoturno=@idturno";
                        cmd.CommandText = query3;
                        cmd.ExecuteNonQuery();
                        
                        res = 1;
                    }
                }
                catch (Exception ex)
                {
                    l.GuardaLog("Error al abrir turnoxmesero", ex.Message);
                }
            }
            return res;
        }

        /// <summary>
        /// Closes a waiter's open shift by archiving its paid or cancelled checks. The codes are 0
        /// when no open shift exists, 1 when closed, 2 or 3 when blocked by pending accounts
        /// depending on tipocuentabierta, and 4 when a step threw and the transaction was rolled
        /// back.
        /// </summary>
        public int CerrarTurnoxMesero(string idmesero, double efectivo, double tarjeta, double vales, double credito)
        {
            int res = 0;
            Boolean pendientes = false;
            Boolean result = false;
            SqlCommand cmd = null;
            SqlTransaction queryTransaccion = null;
            
            string softrestaurant = ConfigurationManager.AppSettings["softrestaurant"];
            // An open turnos row supplies the shift id. Without one the method returns 0 without
            // touching any data.
            long idturno = ObtenerIdTurnoMesero(idmesero, false);
            if (idturno > 0)
            {
                // Element 0 is the restriction flag as 0 or 1, element 1 is tipocuentabierta; both
                // are 0 when the settings could not be read.
                int[] ParametrosTurnos = ConsultarParametrosTurnos();
                int nopermitircerrarturnocuentasabiertas = ParametrosTurnos[0];
                int tipocuentabierta = ParametrosTurnos[1];
                using (SqlConnection cn = new SqlConnection(cadenaConexion))
                {
                    try
                    {
                        cn.Open();
                        cmd = cn.CreateCommand();
                        cmd.Connection = cn;

                        string mantener = getMantener_produccion(cn);
                        if (Equals(mantener, "FALSE")) { result = false; } else { result = true; }

                        // pendientes ends true when the close may proceed: the restriction is off,
                        // or the query found no blocking check. With tipocuentabierta 1 (or NULL)
                        // unprinted checks block; with any other value printed unpaid ones do.
                        if (nopermitircerrarturnocuentasabiertas == 1)
                        {
                            cmd.Parameters.Add("@idmeseropendientes", SqlDbType.VarChar).Value = idmesero;
                            string query = "IF (select top 1 ISNULL(tipocuentabierta,1) as tipocuentabierta from parametros2)=1 " +
                              " BEGIN SELECT * FROM tempcheques WHERE CAST(impreso as int)=0 AND CAST(pagado as int)=0 AND CAST(cancelado AS INT)=0 and idmesero=@idmeseropendientes END " +
                              " ELSE BEGIN SELECT * FROM tempcheques WHERE CAST(impreso as int)=1 AND CAST(pagado as int)=0 AND CAST(cancelado AS INT)=0 and idmesero=@idmeseropendientes END";

                            cmd.CommandText = query;
                            SqlDataReader reader = cmd.ExecuteReader();

                            if (reader.HasRows)
                            {
                                pendientes = false;
                            }
                            else
                            {
                                pendientes = true;
                            }
                            reader.Close();
                        }
                        else
                        {
                            pendientes = true;
                        }


                        if (pendientes)
                        {
                            // These parameters are bound before the transaction starts.
                            // getMantener_produccion ran earlier without a transaction, as a
                            // command on a connection with a pending transaction must have its
                            // Transaction set.
                            cmd.Parameters.Add("@idmesero", SqlDbType.VarChar).Value = idmesero;
                            cmd.Parameters.Add("@efectivo", SqlDbType.Decimal).Value = efectivo;
                            cmd.Parameters.Add("@tarjeta", SqlDbType.Decimal).Value = tarjeta;
                            cmd.Parameters.Add("@vales", SqlDbType.Decimal).Value = vales;
                            cmd.Parameters.Add("@credito", SqlDbType.Decimal).Value = credito;
                            cmd.Parameters.Add("@idturno", SqlDbType.BigInt).Value = idturno;
                            cmd.Parameters.Add("@horacierre", SqlDbType.DateTime).Value = DateTime.Now;
                            /***Mover tablas*/
                            queryTransaccion = (SqlTransaction)cn.BeginTransaction();
                            cmd.Transaction = queryTransaccion;

                            // Copies the shift's paid or cancelled checks into cheques, storing
                            // each temporary folio in foliotempcheques. cheques.folio is not
                            // supplied, so its value comes from the database, and the remapping
                            // steps below rely on foliotempcheques to find it.
                            string query = "INSERT INTO cheques " +
                                    "( seriefolio, numcheque, fecha, salidarepartidor, arriborepartidor, " +
                                    "cierre, mesa, nopersonas, idmesero, pagado, cancelado, " +
                                    "impreso, impresiones, cambio, descuento, reabiertas, " +
                                    "razoncancelado, orden, facturado, idcliente, idarearestaurant, " +
                                    "idempresa, tipodeservicio, idturno, usuariocancelo, comentariodescuento, " +
                                    "estacion, cambiorepartidor, usuariodescuento, fechacancelado, idtipodescuento, " +
                                    "numerotarjeta, folionotadeconsumo, notadeconsumo, propinapagada, propinafoliomovtocaja, " +
                                    "puntosmonederogenerados, propinaincluida, tarjetadescuento, porcentajefac, propinamanual, " +
                                    "usuariopago, idclientefacturacion, observaciones, idclientedomicilio, iddireccion, telefonousadodomicilio, " +
                                    "totalarticulos, subtotal, subtotalsinimpuestos, total, totalconpropina, " +
                                    "totalimpuesto1, cargo, totalconcargo, totalconpropinacargo, descuentoimporte, " +
                                    "efectivo, tarjeta, vales, otros, propina, " +
                                    "propinatarjeta, campoadicional1, idreservacion, idcomisionista, importecomision, " +
                                    "comisionpagada, fechapagocomision, foliopagocomision, tipoventarapida, callcenter, " +
                                    "idordencompra, totalsindescuento, totalalimentos, totalbebidas, totalotros, " +
                                    "totaldescuentos, totaldescuentoalimentos, totaldescuentobebidas, totaldescuentootros, totalcortesias, " +
                                    "totalcortesiaalimentos, totalcortesiabebidas, totalcortesiaotros, totaldescuentoycortesia, totalalimentossindescuentos, " +
                                    "totalbebidassindescuentos, totalotrossindescuentos, descuentocriterio, descuentomonedero, idmenucomedor, " +
                                    "subtotalcondescuento, comisionpax, procesadointerfaz, domicilioprogramado, fechadomicilioprogramado, " +
                                    "enviado, ncf, numerocuenta, codigo_unico_af, estatushub, " +
                                    "idfoliohub, EnviadoRW, usuarioapertura, titulartarjetamonedero, saldoanteriormonedero, " +
                                    "autorizacionfolio, fechalimiteemision, totalimpuestod1, totalimpuestod2, totalimpuestod3, " +
                                    "idmotivocancela, sistema_envio, idformadepagoDescuento, foliotempcheques, titulartarjetamonederodescuento, c_iddispositivo " +
                                    ", salerestaurantid, esalestatus, statusSR, paymentreference, foodorder, cashpaymentwith, paymentmethod_id " +
                                    ") " +
                                    "SELECT " +
                                    "seriefolio, numcheque, fecha, salidarepartidor, arriborepartidor, " +
                                    "cierre, mesa, nopersonas, idmesero, pagado, cancelado, " +
                                    "impreso, impresiones, cambio, descuento, reabiertas, " +
                                    "razoncancelado, orden, facturado, idcliente, idarearestaurant, " +
                                    "idempresa, tipodeservicio, idturno, usuariocancelo, comentariodescuento, " +
                                    "estacion, cambiorepartidor, usuariodescuento, fechacancelado, idtipodescuento, " +
                                    "numerotarjeta, folionotadeconsumo, notadeconsumo, propinapagada, propinafoliomovtocaja, " +
                                    "puntosmonederogenerados, propinaincluida, tarjetadescuento, porcentajefac, propinamanual, " +
                                    "usuariopago, idclientefacturacion, observaciones, idclientedomicilio, iddireccion, telefonousadodomicilio, " +
                                    "totalarticulos, subtotal, subtotalsinimpuestos, total, totalconpropina, " +
                                    "totalimpuesto1, cargo, totalconcargo, totalconpropinacargo, descuentoimporte, " +
                                    "efectivo, tarjeta, vales, otros, propina, " +
                                    "propinatarjeta, campoadicional1, idreservacion, idcomisionista, importecomision, " +
                                    "comisionpagada, fechapagocomision, foliopagocomision, tipoventarapida, callcenter, " +
                                    "idordencompra, totalsindescuento, totalalimentos, totalbebidas, totalotros, " +
                                    "totaldescuentos, totaldescuentoalimentos, totaldescuentobebidas, totaldescuentootros, totalcortesias, " +
                                    "totalcortesiaalimentos, totalcortesiabebidas, totalcortesiaotros, totaldescuentoycortesia, totalalimentossindescuentos, " +
                                    "totalbebidassindescuentos, totalotrossindescuentos, descuentocriterio, descuentomonedero, idmenucomedor, " +
                                    "subtotalcondescuento, comisionpax, procesadointerfaz, domicilioprogramado, fechadomicilioprogramado, " +
                                    "enviado, ncf, numerocuenta, codigo_unico_af, estatushub, " +
                                    "idfoliohub, EnviadoRW, usuarioapertura, titulartarjetamonedero, saldoanteriormonedero, " +
                                    "autorizacionfolio, fechalimiteemision, totalimpuestod1, totalimpuestod2, totalimpuestod3, " +
                                    "idmotivocancela, sistema_envio, idformadepagoDescuento, folio, titulartarjetamonederodescuento, c_iddispositivo"
                                    + ", salerestaurantid, esalestatus, statusSR, paymentreference, foodorder, cashpaymentwith, paymentmethod_id "
                                    + "FROM tempcheques " +
                                    "WHERE idturno=@idturno and (CAST(pagado as int)=1 or CAST(cancelado as int)=1)";

                            cmd.CommandText = query;
                            cmd.ExecuteNonQuery();

                            // Details of the same checks are copied with idturno_cierre set to the
                            // shift and procesado '0'. foliodet still holds the temporary folio
                            // until the remap below.
                            string query0 = "INSERT INTO cheqdet " +
                                    "( foliodet, movimiento, comanda, cantidad, idproducto, " +
                                    "descuento, precio, impuesto1, impuesto2, impuesto3, " +
                                    "preciosinimpuestos, tiempo, hora, modificador, mitad, " +
                                    "comentario, idestacion, usuariodescuento, comentariodescuento, idtipodescuento, " +
                                    "horaproduccion, idproductocompuesto, productocompuestoprincipal, preciocatalogo, marcar, " +
                                    "idmeseroproducto, prioridadproduccion, estatuspatin,idcortesia, numerotarjeta, " +
                                    "estadomonitor, llavemovto, horameserofinalizado, meserofinalizado, sistema_envio, " +
                                    "idturno_cierre, procesado, promovolumen,iddispositivo,idmovtobillar " +
                                    ") " +
                                    "SELECT " +
                                    "d.foliodet, d.movimiento, d.comanda, d.cantidad, d.idproducto, " +
                                    "d.descuento, d.precio, d.impuesto1, d.impuesto2, d.impuesto3, " +
                                    "d.preciosinimpuestos, d.tiempo, d.hora, d.modificador, d.mitad, " +
                                    "d.comentario, d.idestacion, d.usuariodescuento, d.comentariodescuento, d.idtipodescuento, " +
                                    "d.horaproduccion, d.idproductocompuesto, d.productocompuestoprincipal, d.preciocatalogo, d.marcar, " +
                                    "d.idmeseroproducto, d.prioridadproduccion, d.estatuspatin,d.idcortesia, d.numerotarjeta, " +
                                    "d.estadomonitor, d.llavemovto, d.horameserofinalizado, d.meserofinalizado, d.sistema_envio, " +
                                    "'" + idturno + "' as idturno, '0' as procesado, d.promovolumen,d.iddispositivo,d.idmovtobillar " +
                                    "FROM tempcheqdet d " +
                                    "INNER JOIN tempcheques t " +
                                    "ON d.foliodet = t.folio " +
                                    "WHERE t.idturno =@idturno and (CAST(t.pagado as int)=1 or CAST(t.cancelado as int)=1)";

                            cmd.CommandText = query0;
                            cmd.ExecuteNonQuery();

                            // Payments are copied in the same way, with the shift id placed in the
                            // SQL text.
                            string query1 = "INSERT INTO chequespagos " +
                                    "( folio, idformadepago, importe, propina, tipodecambio, " +
                                    "referencia, idturno_cierre, procesado " +
                                    ") " +
                                    "SELECT " +
                                    "p.folio, p.idformadepago, p.importe, p.propina, p.tipodecambio, " +
                                    "p.referencia, '" + idturno + "' as idturno, '0' as procesado " +
                                    "FROM tempchequespagos p " +
                                    "INNER JOIN tempcheques t " +
                                    "ON p.folio = t.folio " +
                                    "WHERE t.idturno =" + idturno + " and (CAST(t.pagado as int)=1 or CAST(t.cancelado as int)=1)";

                            cmd.CommandText = query1;
                            cmd.ExecuteNonQuery();

                            // Order links are copied in the same way and keyed by foliocheque.
                            string query2 = "INSERT INTO cheqpedidos " +
                                    "(foliocheque, idpedido, idturno_cierre, procesado " +
                                        ") " +
                                        "SELECT " +
                                        "cp.foliocheque, cp.idpedido, '" + idturno + "' as idturno, '0' as procesado " +
                                        "FROM tempcheqpedidos cp " +
                                        "INNER JOIN tempcheques t " +
                                        "ON cp.foliocheque = t.folio " +
                                        "WHERE t.idturno =" + idturno + " and (CAST(t.pagado as int)=1 or CAST(t.cancelado as int)=1)";

                            cmd.CommandText = query2;
                            cmd.ExecuteNonQuery();


                            // Production rows are removed for every check of the shift, including
                            // checks that are not archived because they are neither paid nor
                            // cancelled.
                            string query11 = "DELETE ppn1 FROM PRODUCTOSENPRODUCCION as ppn1 WHERE ppn1.folio in (SELECT tchq.folio FROM tempcheques as tchq WHERE tchq.idturno =@idturno)";
                            cmd.CommandText = query11;
                            cmd.ExecuteNonQuery();
                            // Tables actively assigned to any check of the shift go back to status
                            // 0, and the assignments are then deleted.
                            string query12 = "UPDATE me1 SET me1.estatus_ocupacion=0 FROM mesas as me1 WHERE me1.idmesa IN (SELECT ma.idmesa FROM mesasasignadas as ma WHERE (ma.folio IN (SELECT tchq.folio FROM tempcheques as tchq WHERE tchq.idturno =@idturno)) AND ma.activo=1)";
                            cmd.CommandText = query12;
                            cmd.ExecuteNonQuery();
                            string query13 = "DELETE mes2 FROM mesasasignadas as mes2 WHERE mes2.folio in (SELECT tchq.folio FROM tempcheques as tchq WHERE tchq.idturno =@idturno)";
                            cmd.CommandText = query13;
                            cmd.ExecuteNonQuery();

                            string query14 = "UPDATE meseros SET turnoabierto=0 WHERE idmesero=@idmesero";
                            cmd.CommandText = query14;
                            cmd.ExecuteNonQuery();

                            // The copied details still carry temporary folios. Joining on
                            // foliotempcheques and the shift gives each one the archived check's
                            // folio, so rows with foliodet 880 and idturno_cierre 42 take the
                            // folio cheques assigned to temporary check 880. This must follow the
                            // cheques insert.
                            string query3 = "UPDATE chd SET chd.foliodet = chq.folio, chd.procesado = '1' " +
                                           "from cheqdet as chd " +
                                           "inner join cheques as chq on chd.foliodet = chq.foliotempcheques  and chd.idturno_cierre = chq.idturno " +
                                           "WHERE chq.idturno = " + idturno;
                            cmd.CommandText = query3;
                            cmd.ExecuteNonQuery();

                            string query4 = "UPDATE chp SET chp.folio = chq.folio, chp.procesado = '1' " +
                                            "from chequespagos as chp " +
                                            "inner join cheques as chq on chp.folio = chq.foliotempcheques and chp.idturno_cierre = chq.idturno " +
                                            "WHERE chq.idturno = " + idturno;
                            cmd.CommandText = query4;
                            cmd.ExecuteNonQuery();

                            string query5 = "UPDATE chp SET chp.foliocheque = chq.folio, chp.procesado = '1' " +
                                            "FROM cheqpedidos as chp " +
                                            "inner join cheques as chq on chp.foliocheque = chq.foliotempcheques and chp.idturno_cierre = chq.idturno " +
                                            "WHERE chq.idturno = " + idturno;
                            cmd.CommandText = query5;
                            cmd.ExecuteNonQuery();

                            // cancela, the card log, card numbers and invoiced folios are remapped
                            // the same way, though not copied here. Only their rows already
                            // carrying idturno_cierre equal to this shift are touched.
                            string query6 = "UPDATE c1 SET c1.foliocheque = chq.folio, c1.procesado = '1' " +
                                            "FROM cancela as c1 " +
                                            "inner join cheques as chq on c1.foliocheque = chq.foliotempcheques and c1.idturno_cierre = chq.idturno " +
                                            "WHERE chq.idturno = " + idturno;
                            cmd.CommandText = query6;
                            cmd.ExecuteNonQuery();

                            string query7 = "UPDATE btc SET btc.folio = chq.folio, btc.procesado = '1' " +
                                            "FROM bitacoratarjetacredito as btc " +
                                            "inner join cheques as chq on btc.folio = chq.foliotempcheques and btc.idturno_cierre = chq.idturno " +
                                            "WHERE chq.idturno = " + idturno;
                            cmd.CommandText = query7;
                            cmd.ExecuteNonQuery();

                            //Las siguientes 2 tablas no aplican en SR 9.0 pro
                            double version = 9.5;
                            if (string.Equals("SOFTRESTAURANT10", softrestaurant))
                            {
                                version = 10;
                            }

                            if (version > 9.5)
                            {
                                // Marks as processed every card-log row with a positive
                                // tempnumcheque and an empty approvalcode, with no shift filter.
                                string query16 = "UPDATE bitacoratarjetacredito SET  procesado = '1'  WHERE tempnumcheque>0  and datalength(approvalcode)=0";
                                cmd.CommandText = query16;
                                cmd.ExecuteNonQuery();
                            }

                            if (version > 9)
                            {
                                string query8 = "UPDATE btc SET btc.folio = chq.folio, btc.procesado = '1' " +
                                                "FROM bitacoraeasygoband as btc " +
                                                "inner join cheques as chq on btc.folio = chq.foliotempcheques and btc.idturno_cierre = chq.idturno " +
                                                "WHERE chq.idturno = " + idturno;
                                cmd.CommandText = query8;
                                cmd.ExecuteNonQuery();
                            }

                            string query9 = "UPDATE ntar SET ntar.foliocuenta = chq.folio, ntar.procesado = '1' " +
                                            "FROM numerostarjetas as ntar " +
                                            "inner join cheques as chq on ntar.foliocuenta = chq.foliotempcheques and ntar.idturno_cierre = chq.idturno " +
                                            "WHERE chq.idturno = " + idturno;
                            cmd.CommandText = query9;
                            cmd.ExecuteNonQuery();

                            string query10 = "UPDATE ffa SET ffa.folio = chq.folio, ffa.procesado = '1' " +
                                            "FROM foliosfacturados as ffa " +
                                            "inner join cheques as chq on ffa.folio = chq.foliotempcheques and ffa.idturno_cierre = chq.idturno " +
                                            "WHERE chq.idturno = " + idturno;
                            cmd.CommandText = query10;
                            cmd.ExecuteNonQuery();

                            //eliminar de las temporales
                            string query20 = "DELETE tmpchp FROM tempcheqpedidos as tmpchp " +
                                                "inner join tempcheques as t on tmpchp.foliocheque = t.folio " +
                                                "where t.idturno = " + idturno + " and (CAST(t.pagado as int) = 1 or CAST(t.cancelado as int) = 1)";
                            cmd.CommandText = query20;
                            cmd.ExecuteNonQuery();

                            string query21 = "DELETE tmpc FROM tempcancela as tmpc " +
                                                "inner join tempcheques as t on tmpc.foliocheque = t.folio " +
                                                "where t.idturno = " + idturno + " and (CAST(t.pagado as int) = 1 or CAST(t.cancelado as int) = 1)";
                            cmd.CommandText = query21;
                            cmd.ExecuteNonQuery();

                            string query22 = "DELETE tmpbt FROM tempbitacoratarjetacredito as tmpbt " +
                                                "inner join tempcheques as t on tmpbt.folio = t.folio " +
                                                "where t.idturno = " + idturno + " and (CAST(t.pagado as int) = 1 or CAST(t.cancelado as int) = 1)";
                            cmd.CommandText = query22;
                            cmd.ExecuteNonQuery();

                            string query23 = "DELETE tmpbt FROM tempbitacoraeasygoband as tmpbt " +
                                                "inner join tempcheques as t on tmpbt.folio = t.folio " +
                                                "where t.idturno = " + idturno + " and (CAST(t.pagado as int) = 1 or CAST(t.cancelado as int) = 1)";
                            cmd.CommandText = query23;
                            cmd.ExecuteNonQuery();

                            string query24 = "DELETE tmpnt FROM tempnumerostarjetas as tmpnt " +
                                                "inner join tempcheques as t on tmpnt.foliocuenta = t.folio " +
                                                "where t.idturno = " + idturno + " and (CAST(t.pagado as int) = 1 or CAST(t.cancelado as int) = 1)";
                            cmd.CommandText = query24;
                            cmd.ExecuteNonQuery();

                            string query25 = "DELETE tmpffa FROM tempfoliosfacturados as tmpffa " +
                                                "inner join tempcheques as t on tmpffa.folio = t.folio " +
                                                "where t.idturno = " + idturno + " and (CAST(t.pagado as int) = 1 or CAST(t.cancelado as int) = 1)";
                            cmd.CommandText = query25;
                            cmd.ExecuteNonQuery();

                            if (result)
                            {
                                string query19 = "DELETE prodEnpro FROM productosenproduccion as prodEnpro " +
                                                   "inner join tempcheques as t on prodEnpro.folio = t.folio " +
                                                   "where t.idturno = " + idturno + " and (CAST(t.pagado as int) = 1 or CAST(t.cancelado as int) = 1)";
                                cmd.CommandText = query19;
                                cmd.ExecuteNonQuery();
                            }

                            string query17 = "DELETE tmpchp FROM tempchequespagos as tmpchp " +
                                                "inner join tempcheques as t on tmpchp.folio = t.folio " +
                                                "where t.idturno = " + idturno + " and (CAST(t.pagado as int) = 1 or CAST(t.cancelado as int) = 1)";
                            cmd.CommandText = query17;
                            cmd.ExecuteNonQuery();

                            string query18 = "DELETE tmpchd FROM tempcheqdet as tmpchd " +
                                                "inner join tempcheques as t on tmpchd.foliodet = t.folio " +
                                                "where t.idturno = " + idturno + " and (CAST(t.pagado as int) = 1 or CAST(t.cancelado as int) = 1)";
                            cmd.CommandText = query18;
                            cmd.ExecuteNonQuery();

                            // Removes only the shift's paid or cancelled checks; other checks of
                            // the shift stay in tempcheques.
                            string querydelete = "DELETE tempcheques WHERE idturno =" + idturno + " and (CAST(pagado as int)=1 or CAST(cancelado as int)=1)";
                            cmd.CommandText = querydelete;
                            cmd.ExecuteNonQuery();

                            // Stores the closing time and the four declared totals, and sets
                            // corte_enviado to 0.
                            string query15 = "UPDATE turnos WITH(ROWLOCK) SET cierre=@horacierre,efectivo=@efectivo,tarjeta=@tarjeta,vales=@vales,credito=@credito,corte_enviado=0 WHERE idturno=@idturno";
                            cmd.CommandText = query15;
                            cmd.ExecuteNonQuery();

                            // Every copy, remap and delete since BeginTransaction commits here as
                            // one unit, or none of them do.
                            queryTransaccion.Commit();
                            res = 1; //Se cerró el turno
                        }
                        else
                        {
                            // tipocuentabierta 1 returns 2 and 2 returns 3; any other value
                            // matches no case, and the method returns the initial 0.
                            switch (tipocuentabierta)
                            {
                                case 1:
                                    return 2; //Tiene cuentas abiertas o impresas
                                case 2:
                                    return 3; //Tiene facturas pendientes
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        l.GuardaLog("Error al Cerrar turno", ex.Message);
                        // Rollback runs only when the failure came after BeginTransaction; earlier
                        // failures have nothing to undo.
                        if (queryTransaccion != null)
                        {
                            queryTransaccion.Rollback();
                        }
                        res = 4; //Error al cerrar turno
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Returns 1 when the waiter has a turnos row with no cierre, 2 when none exists, and 0
        /// when the query threw.
        /// </summary>
        public int VerificaSiTieneTurnoAbierto(string idmesero)
        {
            int res = 0;
            //Generar una conexión
            using (SqlConnection cn = new SqlConnection(cadenaConexion))
            {
                try
                {
                    cn.Open();

                    SqlCommand cmd = cn.CreateCommand();
                    cmd.Connection = cn;

                    cmd.Parameters.Add("@idmesero", SqlDbType.VarChar).Value = idmesero;

                    SqlDataReader reader;
                    string query = "select idturno from turnos where idmesero=@idmesero and cierre is null";
                    cmd.CommandText = query;

                    reader = cmd.ExecuteReader();
                    res = !reader.HasRows ? res = 2 : res = 1;
                    reader.Close();
                    cn.Close();
                }
                catch (Exception ex)
                {
                    l.GuardaLog("Exception al verificarturnomesero", ex.Message);
                }
            }
            return res;
        }

        /// <summary>
        /// Reads the first row of the cross join of configuracion and parametros2. It returns {1 or
        /// 0 for the restriction flag, tipocuentabierta}, with NULL read as 0, and {0, 0} when no
        /// row exists or the query fails.
        /// </summary>
        public int[] ConsultarParametrosTurnos()
        {
            int[] res = new int[2];
            int nopermitircerrarturnocuentasabiertas = 0;
            int tipocuentabierta = 0;
            using (SqlConnection cn = new SqlConnection(cadenaConexion))
            {
                try
                {
                    cn.Open();
                    SqlCommand cmd = cn.CreateCommand();
                    cmd.Connection = cn;
                    SqlDataReader reader;

                    string query = "SELECT configuracion.nopermitircerrarturnocuentasabiertas,parametros2.tipocuentabierta FROM configuracion,parametros2";

                    cmd.CommandText = query;

                    reader = cmd.ExecuteReader();
                    if (reader.Read())
                    {
                        nopermitircerrarturnocuentasabiertas = (reader.IsDBNull(0) ? false : reader.GetBoolean(0)) ? 1 : 0;
                        tipocuentabierta = reader.IsDBNull(1) ? 0 : reader.GetInt32(1);
                        res[0] = nopermitircerrarturnocuentasabiertas;
                        res[1] = tipocuentabierta;
                    }


                    reader.Close();
                    cn.Close();
                }
                catch (Exception ex)
                {
                    l.GuardaLog("Error al consultar nopermitircerrarturnocuentasabiertas", ex.Message);
                }
            }
            return res;
        }

        /// <summary>
        /// Looks up the mantener_produccion value for app_id 1 on the caller's open connection,
        /// which it neither opens nor closes. It returns "FALSE" for a NULL value, an empty string
        /// when no row exists, and an empty string when the query fails, for example on a missing
        /// column.
        /// </summary>
        public String getMantener_produccion(SqlConnection con)
        {
            SqlCommand cmd = con.CreateCommand();
            cmd.Connection = con;
            string var_mantener_produccion = "";
            SqlDataReader reader = null;
            cmd.Parameters.Add("@mantener_produccion", SqlDbType.NVarChar).Value = "mantener_produccion";
            string where_current_database = " " +
            " field=@mantener_produccion";
            string query = "SELECT field_value FROM app_settings WHERE app_id=1 AND " + where_current_database;
            try
            {
                cmd.CommandText = query;
                reader = cmd.ExecuteReader();
                if (reader.Read())
                {
                    var_mantener_produccion = reader.IsDBNull(0) ? "FALSE" : reader.GetString(0);
                }

                reader.Close();
            }
            catch (Exception ex)
            {
                if (reader != null && !reader.IsClosed) { reader.Close(); }
                l.GuardaLog("No se consulto mantener_produccion porque no existe la columna en app_settings", ex.Message);
            }

            return var_mantener_produccion;
        }

        /// <summary>
        /// Without isAbrirturno it returns the id of the waiter's open shift, or 0 when none
        /// exists. With isAbrirturno it adds one to the open shift id or, when none is open, to
        /// parametros.ultimoturno. A query error leaves 0, so an opening then gets 1.
        /// </summary>
        public long ObtenerIdTurnoMesero(string idmesero, Boolean isAbrirturno)
        {
 SqlCommand cmd=null;;
            long idturno = 0;
            using (SqlConnection cn = new SqlConnection(cadenaConexion))
            {
                 try
                {
                    cn.Open();

                    cmd = cn.CreateCommand();
                    cmd.Connection = cn;

                    cmd.Parameters.Add("@idmesero", SqlDbType.VarChar).Value = idmesero;

                    SqlDataReader reader;
                    string query = "Select idturno from turnos where idmesero=@idmesero and cierre is null";
                    cmd.CommandText = query;

                    reader = cmd.ExecuteReader();

                    if (!reader.HasRows)
                    {
                        if (isAbrirturno)
                        {
                            reader.Close();
                            idturno = 0;
                            query = "Select ultimoturno from parametros";

                            cmd.CommandText = query;

                            reader = cmd.ExecuteReader();
                            if (reader.Read())
                            {
                                // A NULL ultimoturno is read as 0, so the first shift ever opened
                                // gets id 1; the column must be bigint for GetInt64.
                                idturno = reader.IsDBNull(0) ? 0 : reader.GetInt64(0);
                            }
                        }
                        else
                        {
                            return 0;
                        }
                    }
                    else
                    {
                        if (reader.Read())
                        {
                            idturno = reader.IsDBNull(0) ? 0 : reader.GetInt64(0);
                        }
                    }

                    reader.Close();
                    cn.Close();
                }
                catch (Exception ex)
                {
                    l.GuardaLog("Consulta idturno del mesero", ex.Message);
                }
            }
            long ret = isAbrirturno ? idturno + 1 : idturno;
            return ret;
        }

        /// <summary>
        /// Builds the payment reference text for the unpaid check. Without a series it is the fixed
        /// prefix, one space and the number; with series A and check 1520 it is the prefix, two
        /// spaces and "A1520". It returns an empty string only when the query throws.
        /// </summary>
        public String ObtenerNumcheque(string idcuenta)
        {
            long foliocuenta = 0;
            string ret = "";
            using (SqlConnection cn = new SqlConnection(cadenaConexion))
            {
                try
                {
                    cn.Open();

                    SqlCommand cmd = cn.CreateCommand();
                    cmd.Connection = cn;
                    cmd.Parameters.Add("@idcuenta", SqlDbType.VarChar).Value = idcuenta;

                    SqlDataReader reader;
                    string query = "Select seriefolio,numcheque from tempcheques where mesa=@idcuenta and pagado=0";
                    cmd.CommandText = query;

                    reader = cmd.ExecuteReader();
                    string dato = "";
                    if (reader.HasRows && reader.Read())
                    {
                        dato = reader.IsDBNull(0) ? "" : reader.GetString(0);
                        foliocuenta = reader.IsDBNull(1) ? 0 : reader.GetInt64(1);
                    }
                    reader.Close();
                    cn.Close();
                    if(string.IsNullOrEmpty(dato))
                    {
                        ret = "VTA SOFT RESTAURANT FOLIO: " + foliocuenta.ToString();
                    }
                    else
                    {
                        ret = "VTA SOFT RESTAURANT FOLIO:  " + dato + foliocuenta.ToString();
                    }
                    
                }
                catch (Exception ex)
                {
                    l.GuardaLog("Consulta numcheque de la cuenta" + idcuenta, ex.Message);
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the folio of the first unpaid check with this key, or 0 when none exists or the
        /// query fails.
        /// </summary>
        public long ObtenerFolioCuenta(string idcuenta)
        {
            long foliocuenta = 0;
            using (SqlConnection cn = new SqlConnection(cadenaConexion))
            {
                try
                {
                    cn.Open();

                    SqlCommand cmd = cn.CreateCommand();
                    cmd.Connection = cn;
                    cmd.Parameters.Add("@idcuenta", SqlDbType.VarChar).Value = idcuenta;

                    SqlDataReader reader;
                    string query = "Select folio from tempcheques where mesa=@idcuenta and pagado=0";
                    cmd.CommandText = query;

                    reader = cmd.ExecuteReader();
                    if (reader.HasRows && reader.Read())
                    {
                        foliocuenta = reader.IsDBNull(0) ? 0 : reader.GetInt64(0);
                    }
                    reader.Close();
                    cn.Close();
                }
                catch (Exception ex)
                {
                    l.GuardaLog("Consulta numcheque de la cuenta" + idcuenta, ex.Message);
                }
            }
            return foliocuenta;
        }

        /// <summary>
        /// Encodes the text as UTF-8 bytes and then as Base64, so characters outside ASCII take two
        /// or more bytes each before encoding.
        /// </summary>
        public static string Base64Encode(string plainText)
        {
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }

        /// <summary>
        /// Reverses Base64Encode. Invalid Base64 text throws FormatException, and the method does
        /// not catch it.
        /// </summary>
        public static string Base64Decode(string base64EncodedData)
        {
            var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);
            return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
        }
    }
}
