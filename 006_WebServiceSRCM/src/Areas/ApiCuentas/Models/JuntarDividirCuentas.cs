/*
 * Merges the open check of one table into another and splits one check into several, working
 * directly on the order tables through ADO.NET. Lookups such as the account, its items, the
 * highest movement, the station's company and the assigned tables each open their own short
 * connection and run before any write, so they see the data as it was before the change. The
 * writes of a merge or a split then run on one connection inside a single SqlTransaction, which
 * commits at the end or rolls back on any exception. Merging returns a status code and writes an
 * audit entry only after success. The two split entry points parse JSON from the client, build the
 * item list for each target account, and hand it to one shared transactional routine that returns
 * 1 on success and 0 on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Web.Script.Serialization;
using CadConexion;
using WebServiceSRCM.Areas.ApiG.Models;
using WebServiceSRCM.Areas.ApiL.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Text;
using System.Xml.Serialization;

namespace WebServiceSRCM.Areas.ApiCuentas.Models
{
    /// <summary>
    /// Instances share only the logger and the version setting; the connection string is static, so
    /// every instance and the static company lookup use the same one.
    /// </summary>
    public class JuntarDividirCuentas
    {
        /// <summary>
        /// Version setting read from the application configuration when the object is built;
        /// consultaCuenta passes it along with its query.
        /// </summary>
        public string versionSR = ConfigurationManager.AppSettings["softrestaurant"];
        Logs l = new Logs();
        /// <summary>
        /// Static, so it is built once per application domain; C# runs static field initializers in
        /// text order, which guarantees this exists before cadenaConexion below calls it.
        /// </summary>
        public static Cadena cc = new Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);

        /// <summary>
        /// Connection string for every method here, including the static consultaDatosEmpresa; it
        /// is computed once at type initialization and never reassigned in this class.
        /// </summary>
        private static string cadenaConexion = cc.getConnectionString();

        /// <summary>
        /// Moves every item of the open check on table origen onto the open check on table destino,
        /// adds up guests and included tips, then cancels or deletes the origin check and hands
        /// over its table assignments. Returns 1 on success, 0 when the origin's items cannot be read
        /// or any step inside the transaction throws (all writes are rolled back), and 2, 3 or 4 before any write when the destination
        /// station, destination account or origin account is not found. usuario and tablet only
        /// feed the audit entry.
        /// </summary>
        public int JuntarMesas(string origen, string destino, string usuario, string tablet)
        {
            // Starts as success; only the catch block lowers it to 0, and the finally block reads
            // it to decide whether to write the audit entry.
            int ok = 1;
            string mensajeBitacora = "";
            string empre = "", esta = "";
            // Read on its own connection before the transaction; the value is used only as idturno
            // when the origin check has a number and is cancelled instead of deleted.
            long TurnoAbierto = MetodosGenerales.VerificaTurnoAbierto(cadenaConexion, destino);

            // With esMesa true the lookup goes from the table's account to its station, so index 0
            // is the company and index 1 the station; both are used only in the audit entry.
            string[] datosEmp = consultaDatosEmpresa(destino, true);
            if (datosEmp != null)
            {
                empre = datosEmp[0];
                esta = datosEmp[1];
            }
            else { return 2; } //No se encontro la cuenta destino

            // This and the lookups below run on their own connections before the transaction
            // opens, so the merge works on the data as read at this point.
            Cuenta2 datosCuenta = consultaDatosCuenta(destino);
            if (datosCuenta == null) { return 3; } //No se encontro la cuenta destino

            // Highest movement on the destination, or 0 if it has no items; moved items are
            // numbered after it so their keys do not collide. Example: a destination maximum of 7
            // and three origin items give movements 8, 9 and 10.
            int movInicial = consultaMaximoMovimiento(destino);

            Cuenta2 datosCuentaAnterior = consultaDatosCuenta(origen);
            if (datosCuentaAnterior == null) { return 4; } //No se encontro la cuenta origen

            // An empty list still lets the merge go ahead: no items are moved, but guests and tips
            // are still combined and the origin check is removed. A failed read (null) stops it.
            List<Tempcheqdet> dets = consultaTempcheqdet(datosCuentaAnterior.folio);
            if (dets == null) { return 0; }

            // Guests and tips are summed, e.g. 2 + 3 guests and tips of 10 + 15 give 5 and 25, and
            // both totals are written to the cuentas and tempcheques rows of the destination.
            int nuevaNoPersonas = datosCuentaAnterior.numeropersonas + datosCuenta.numeropersonas;
            decimal nuevaPropinaIncluida = datosCuenta.propinaincluida + datosCuentaAnterior.propinaincluida;
            // Server time, read before the transaction, used as close and cancellation date if the
            // origin check is cancelled below.
            DateTime fechaSql = MetodosGenerales.consultaFechaSQL(cadenaConexion);
            using (SqlConnection con = new SqlConnection(cadenaConexion))
            {
                con.Open();
                // Kept outside the try so the catch block can close a reader left open by a
                // failing step.
                SqlDataReader reader = null;
                SqlCommand comando = con.CreateCommand();
                comando.Connection = con;

                // All writes below share this transaction; any exception jumps to the catch, which
                // rolls them all back together.
                SqlTransaction transaccion = con.BeginTransaction("TransaccionJuntarMesas");
                comando.Transaction = transaccion;
                try
                {
                    int movimiento = 0;
                    // Audit text starts with this header and gets one ",quantity|product" pair per
                    // moved item.
                    mensajeBitacora = "Cant|Prod:";
                    foreach (Tempcheqdet det in dets)
                    {
                        movimiento++;
                        // Overwrites the movement with the new number; the value stored in the
                        // database stays in movimientoant, because the production update below
                        // must find the row by its old movement.
                        det.movimiento = movInicial + movimiento;
                        mensajeBitacora += "," + det.cantidad.ToString() + "|" + det.idproducto;
                        // Clears the previous item's parameters; the three statements of one item
                        // then share and extend this one parameter set, so each later statement
                        // reuses the values added before it.
                        comando.Parameters.Clear();
                        comando.Parameters.Add("@foliodet", SqlDbType.BigInt).Value = datosCuenta.folio;
                        comando.Parameters.Add("@movimiento", SqlDbType.Decimal).Value = det.movimiento;
                        comando.Parameters.Add("@comanda", SqlDbType.VarChar).Value = det.comanda;
                        comando.Parameters.Add("@cantidad", SqlDbType.Decimal).Value = det.cantidad;
                        comando.Parameters.Add("@idproducto", SqlDbType.VarChar).Value = det.idproducto;
                        comando.Parameters.Add("@descuento", SqlDbType.Decimal).Value = det.descuento;
                        comando.Parameters.Add("@precio", SqlDbType.Money).Value = det.precio;
                        comando.Parameters.Add("@impuesto1", SqlDbType.Decimal).Value = det.impuesto1;
                        comando.Parameters.Add("@impuesto2", SqlDbType.Decimal).Value = det.impuesto2;
                        comando.Parameters.Add("@impuesto3", SqlDbType.Decimal).Value = det.impuesto3;
                        comando.Parameters.Add("@preciosinimpuestos", SqlDbType.Money).Value = det.preciosinimpuestos;
                        comando.Parameters.Add("@tiempo", SqlDbType.VarChar).Value = det.tiempo;
                        comando.Parameters.Add("@hora", SqlDbType.DateTime).Value = det.hora;
                        comando.Parameters.Add("@modificador", SqlDbType.Bit).Value = det.modificador;
                        comando.Parameters.Add("@mitad", SqlDbType.Decimal).Value = det.mitad;
                        comando.Parameters.Add("@comentario", SqlDbType.VarChar).Value = det.comentario;
                        comando.Parameters.Add("@idestacion", SqlDbType.VarChar).Value = det.idestacion;
                        comando.Parameters.Add("@usuariodescuento", SqlDbType.VarChar).Value = det.usuariodescuento;
                        comando.Parameters.Add("@comentariodescuento", SqlDbType.VarChar).Value = det.comentariodescuento;
                        comando.Parameters.Add("@idtipodescuento", SqlDbType.VarChar).Value = det.idtipodescuento;
                        comando.Parameters.Add("@horaproduccion", SqlDbType.DateTime).Value = det.horaproduccion;
                        comando.Parameters.Add("@idproductocompuesto", SqlDbType.VarChar).Value = det.idproductocompuesto;
                        comando.Parameters.Add("@productocompuestoprincipal", SqlDbType.Bit).Value = det.productocompuestoprincipal;
                        comando.Parameters.Add("@preciocatalogo", SqlDbType.Money).Value = det.preciocatalogo;
                        comando.Parameters.Add("@marcar", SqlDbType.Bit).Value = det.marcar;
                        comando.Parameters.Add("@idmeseroproducto", SqlDbType.VarChar).Value = det.idmeseroproducto;
                        comando.Parameters.Add("@prioridadproduccion", SqlDbType.VarChar).Value = det.prioridadproduccion;
                        comando.Parameters.Add("@estatuspatin", SqlDbType.Decimal).Value = det.estatuspatin;
                        comando.Parameters.Add("@idcortesia", SqlDbType.VarChar).Value = det.idcortesia;
                        comando.Parameters.Add("@numerotarjeta", SqlDbType.VarChar).Value = det.numerotarjeta;
                        comando.Parameters.Add("@estadomonitor", SqlDbType.Decimal).Value = det.estadomonitor;
                        comando.Parameters.Add("@llavemovto", SqlDbType.VarChar).Value = det.llavemovto;
                        comando.Parameters.Add("@folioproduccion", SqlDbType.SmallInt).Value = det.folioproduccion;
                        comando.Parameters.Add("@nivel", SqlDbType.Decimal).Value = det.nivel;
                        // Copies the item under the destination folio with its new movement; every
                        // other column keeps the origin's value.
                        comando.CommandText = "INSERT INTO tempcheqdet (foliodet,movimiento,comanda,cantidad,idproducto,descuento,precio,impuesto1,impuesto2,impuesto3,preciosinimpuestos,tiempo,hora,modificador,mitad,comentario,idestacion,usuariodescuento,comentariodescuento,idtipodescuento,horaproduccion,idproductocompuesto,productocompuestoprincipal,preciocatalogo,marcar,idmeseroproducto,prioridadproduccion,estatuspatin,idcortesia,numerotarjeta,estadomonitor,llavemovto, folioproduccion, nivel) VALUES (@foliodet,@movimiento,@comanda,@cantidad,@idproducto,@descuento,@precio,@impuesto1,@impuesto2,@impuesto3,@preciosinimpuestos,@tiempo,@hora,@modificador,@mitad, @comentario,@idestacion,@usuariodescuento,@comentariodescuento,@idtipodescuento,@horaproduccion,@idproductocompuesto,@productocompuestoprincipal,@preciocatalogo,@marcar,@idmeseroproducto,@prioridadproduccion,@estatuspatin,@idcortesia,@numerotarjeta,@estadomonitor,@llavemovto,@folioproduccion,@nivel)";
                        comando.ExecuteNonQuery();

                        // Only the table name and description are added; the detallescuentas
                        // insert reuses all the parameters of the tempcheqdet insert above, keyed
                        // by the destination table name, with enviadosr and procesado set to 1.
                        comando.Parameters.Add("@idmesa", SqlDbType.VarChar).Value = destino;
                        comando.Parameters.Add("@descripcion", SqlDbType.VarChar).Value = det.descripcion;
                        comando.CommandText = "INSERT INTO detallescuentas(clavemesa,movimiento,cantidad,clave,precio,modificador,comentario,estacion,descripcion,enviadosr,descuento,idtipodescuento,usuariodescuento,procesado,hora,idproductocompuesto,productocompuestoprincipal,nivel) VALUES (@idmesa,@movimiento,@cantidad,@idproducto,@precio,@modificador,@comentario,@idestacion,@descripcion,1,@descuento,@idtipodescuento,@usuariodescuento, 1,@hora,@idproductocompuesto,@productocompuestoprincipal,@nivel)";
                        comando.ExecuteNonQuery();

                        // Repoints the production row of this item from the origin folio and old
                        // movement to the destination folio and new movement; when no row matches,
                        // nothing is updated and the merge goes on.
                        comando.Parameters.Add("@folioanterior", SqlDbType.BigInt).Value = datosCuentaAnterior.folio;
                        comando.Parameters.Add("@movimientoant", SqlDbType.Decimal).Value = det.movimientoant;
                        comando.CommandText = "UPDATE productosenproduccion SET folio=@foliodet, movimiento=@movimiento WHERE folio=@folioanterior AND idproducto=@idproducto AND movimiento=@movimientoant";
                        comando.ExecuteNonQuery();
                    }
                    // Cleared once after the loop; the parameter set then grows statement by
                    // statement until the last Clear before the final update.
                    comando.Parameters.Clear();

                    comando.Parameters.Add("@folioanterior", SqlDbType.BigInt).Value = datosCuentaAnterior.folio;
                    // The origin items were already copied above, so their rows under the origin
                    // folio are removed.
                    comando.CommandText = "DELETE FROM tempcheqdet WHERE foliodet=@folioanterior";
                    comando.ExecuteNonQuery();

                    // The table name is looked up through the origin's cuentas row, so this must
                    // run before that row is deleted further down; after that delete the subquery
                    // would find nothing and the origin's detallescuentas rows would remain.
                    comando.CommandText = "DELETE FROM detallescuentas WHERE clavemesa=(select clavemesa from cuentas where foliocuenta=CAST(@folioanterior AS DECIMAL))";
                    comando.ExecuteNonQuery();

                    // Added once here and used by every remaining statement up to the final Clear.
                    comando.Parameters.Add("@foliodestino", SqlDbType.BigInt).Value = datosCuenta.folio;
                    // Gives every destination item, old and newly moved, the highest
                    // folioproduccion found on the destination, so all of them share one value.
                    comando.CommandText = "UPDATE tempcheqdet SET folioproduccion=(select MAX(folioproduccion) FROM tempcheqdet WHERE foliodet = @foliodestino) WHERE foliodet=@foliodestino";
                    comando.ExecuteNonQuery();

                    // Sums computed before the transaction, from the two accounts as they were
                    // read.
                    comando.Parameters.Add("@personas", SqlDbType.Int).Value = nuevaNoPersonas;
                    comando.Parameters.Add("@propinaincluida", SqlDbType.Decimal).Value = nuevaPropinaIncluida;

                    comando.CommandText = "UPDATE cuentas SET numeropersonas=@personas,propinaincluida=@propinaincluida WHERE foliocuenta=@foliodestino";
                    comando.ExecuteNonQuery();

                    // tempcheques keeps the same guest and tip totals under its own column names.
                    comando.CommandText = "UPDATE tempcheques SET nopersonas=@personas,propinaincluida=@propinaincluida WHERE folio=@foliodestino";
                    comando.ExecuteNonQuery();

                    //QUERY PARA OBTENER EL NUMERO DE CHEQUE
                    comando.CommandText = "SELECT isnull(numcheque,0) FROM tempcheques WHERE folio=@folioanterior";
                    // The origin's check number decides below whether its tempcheques row is kept
                    // as cancelled or deleted; isnull turns a missing number into 0.
                    reader = comando.ExecuteReader();
                    Int64 numeroCheque = 0;
                    if (reader.HasRows && reader.Read())
                    {
                        numeroCheque = reader.GetInt64(0);
                    }

                    // Closed before the command is reused for the next statement on the same
                    // connection.
                    reader.Close();

                    // A numbered origin check is kept as a cancelled, printed record with its tip
                    // set to 0, stamped with the server time, the open shift and a fixed reason
                    // text; an unnumbered one is deleted outright.
                    if (numeroCheque > 0)
                    {
                        comando.Parameters.Add("@fecha", SqlDbType.DateTime).Value = fechaSql;
                        comando.Parameters.Add("@idturno", SqlDbType.BigInt).Value = TurnoAbierto;
                        comando.CommandText = "UPDATE tempcheques SET cancelado=1,impreso=1,propinaincluida=0,razoncancelado='FOLIO REABIERTO USADO PARA JUNTAR MESAS',cierre=@fecha,idturno=@idturno,usuariocancelo='',fechacancelado=@fecha WHERE folio=@folioanterior";
                    }
                    else
                    {
                        comando.CommandText = "DELETE FROM tempcheques WHERE folio=@folioanterior";
                    }
                    comando.ExecuteNonQuery();

                    // Removes the origin's cuentas row; the detallescuentas delete that needed it
                    // has already run.
                    comando.CommandText = "DELETE FROM cuentas WHERE foliocuenta=@folioanterior";
                    comando.ExecuteNonQuery();

                    string mesaorigen = "";
                    string mesadestino = "";
                    // Only the first active assignment of each folio is read; when there is none,
                    // the name stays empty.
                    comando.CommandText = "SELECT idmesa FROM mesasasignadas WHERE folio=@folioanterior AND activo=1";
                    reader = comando.ExecuteReader();
                    if (reader.HasRows && reader.Read())
                    {
                        mesaorigen = reader.GetString(0);
                    }
                    reader.Close();

                    // Same lookup for the destination, used only to decide whether the origin's
                    // assignment moves over.
                    comando.CommandText = "SELECT idmesa FROM mesasasignadas WHERE folio=@foliodestino AND activo=1";
                    reader = comando.ExecuteReader();
                    if (reader.HasRows && reader.Read())
                    {
                        mesadestino = reader.GetString(0);
                    }
                    reader.Close();

                    //Si la mesa origen no esta en blanco y la mesa destino si lo esta
                    if (!mesaorigen.Equals("") && mesadestino.Equals(""))
                    {
                        //ACTUALIZAMOS TABLA MESAS ASIGNADAS DEL FOLIO ORIGEN CON EL NUEVO FOLIO DESTINO
                        comando.CommandText = "UPDATE mesasasignadas set folio=@foliodestino WHERE folio=@folioanterior AND activo=1";
                        // Only when the destination has no active table of its own does it take
                        // over the origin's assignment row; otherwise the origin's rows are
                        // handled by the count below.
                        comando.ExecuteNonQuery();
                    }

                    //PARA PODER BORRAR LAS MESAS ASIGNADAS DEL FOLIO ORIGEN
                    comando.Parameters.Add("@idmesaorigen", SqlDbType.VarChar).Value = mesaorigen;

                    // Counts active assignments of the origin table across all folios, including a
                    // row just moved to the destination above. Example: a table shared by the
                    // origin and one other account gives 2.
                    comando.CommandText = "SELECT COUNT(*) FROM mesasasignadas WHERE idmesa = @idmesaorigen and activo=1";
                    reader = comando.ExecuteReader();
                    int existemesasenmesasasignadas = 0;
                    if (reader.HasRows && reader.Read())
                    {
                        existemesasenmesasasignadas = reader.GetInt32(0);
                    }
                    reader.Close();

                    // More than one active assignment means the table is still used by another
                    // account, so only the origin's row is removed; with one or none, the table's
                    // estatus_ocupacion is set to 5 and its assignment rows are handed to the
                    // destination folio.
                    if (existemesasenmesasasignadas > 1)
                    {
                        //SE BORRAN YA QUE EXISTIA OTRA CUENTA ASIGNADA TAMBIEN A ESA MESA ORIGEN
                        comando.CommandText = "DELETE FROM mesasasignadas WHERE folio=@folioanterior AND activo=1  AND  idmesa = @idmesaorigen";
                        comando.ExecuteNonQuery();
                    }
                    else
                    {
                        //UPDATE QUE CAMBIA LAS MESAS ASIGNADAS DEL FOLIO ORIGEN AL FOLIO DESTINO
                        comando.CommandText = "UPDATE MESAS SET estatus_ocupacion=5 WHERE idmesa=@idmesaorigen";
                        comando.ExecuteNonQuery();

                        // The join limits the repoint to assignment rows whose table exists in
                        // mesas.
                        comando.CommandText = "UPDATE MA SET folio=@foliodestino FROM mesasasignadas MA JOIN mesas M ON  M.idmesa=MA.idmesa WHERE MA.folio=@folioanterior AND activo=1";
                        comando.ExecuteNonQuery();
                    }

                    comando.Parameters.Clear();
                    // The final statement uses a fresh parameter set keyed by table names rather
                    // than folios.
                    comando.Parameters.Add("@idcuenta", SqlDbType.VarChar).Value = destino;
                    comando.Parameters.Add("@origen", SqlDbType.VarChar).Value = origen;
                    // Marks every cuentas row of the destination table with procesado 7 and the
                    // origin table name, as the last write of the transaction.
                    comando.CommandText = "UPDATE cuentas SET procesado = 7, mesaorigen = @origen  WHERE clavemesa = @idcuenta";
                    comando.ExecuteNonQuery();

                    // Commit makes every change above visible at once; nothing is committed
                    // earlier.
                    transaccion.Commit();
                }

                catch (Exception e)
                {
                    // Any exception, SQL or not, ends here with status 0.
                    ok = 0;
                    l.GuardaLog("Juntar Mesas", e.Message);
                    try
                    {
                        // A reader left open by the failing step is closed first, so the rollback
                        // does not run while a reader is still open on the connection.
                        if (reader != null) { reader.Close(); }
                        transaccion.Rollback();
                    }
                    catch (Exception ex)
                    {
                        // A failed rollback is only logged; the method still returns 0.
                        l.GuardaLog("Rollback juntar cuentas", ex.Message);
                    }
                }
                finally
                {
                    // The connection is closed before the audit entry is written, so the entry is
                    // written only after commit and outside the transaction.
                    con.Close();
                    if (ok == 1)
                    {
                        // Trimmed to its first 254 characters; e.g. a text of 300 characters loses
                        // its last 46.
                        if (mensajeBitacora.Length > 254) { mensajeBitacora = mensajeBitacora.Substring(0, 254); }
                        ActualizarBitacora.actualizaBitacora(usuario, "Juntar mesa " + origen + " a " + destino + " .Tablet: " + tablet, mensajeBitacora, esta, empre);
                    }
                }
            }
            // Only 0 or 1 come back from here; codes 2 to 4 return earlier, before any write and
            // without an audit entry.
            return ok;
        }

        /// <summary>
        /// Finds the company of a station. With esMesa true, sDatos is a table name, the station
        /// comes from one cuentas row of that table, and the result is {company, station}; with
        /// false, sDatos is a station id and the result is {company}. Returns null when no row
        /// matches or a SqlException is caught; if several rows match, the last one read wins.
        /// </summary>
        public static string[] consultaDatosEmpresa(string sDatos, bool esMesa)
        {
            string[] retorno = null;
            using (SqlConnection con = new SqlConnection(cadenaConexion))
            {
                try
                {
                    SqlCommand comando = con.CreateCommand();
                    string consulta = "";
                    comando.Parameters.Add("@datos", SqlDbType.VarChar).Value = sDatos;
                    //Dependiendo que datos le enviemos puede ser mesa o estacion, en caso de una mesa hacemos un subquery
                    if (esMesa)
                    {
                        consulta = "SELECT idempresa, idestacion FROM estaciones WHERE idestacion = (SELECT TOP 1 idestacion = estacion from cuentas where clavemesa = @datos)";
                    }//Si no es mesa es una estacion
                    else
                    {
                        consulta = "SELECT idempresa FROM estaciones WHERE idestacion = @datos";
                    }
                    comando.CommandText = consulta;
                    // The connection opens only after the command is fully built; the using block
                    // closes it on every path.
                    con.Open();
                    using (SqlDataReader reader = comando.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            if (esMesa)
                            {
                                // Both columns are read as strings, so a NULL company or station
                                // would throw; the catch below handles only SqlException.
                                retorno = new string[] { reader.GetString(0), reader.GetString(1) };
                            }
                            else
                            {
                                retorno = new string[] { reader.GetString(0) };
                            }
                        }
                    }
                }
                catch (SqlException ex)
                {
                    // The method is static and cannot use the instance logger, so it creates its
                    // own.
                    Logs l = new Logs();
                    l.GuardaLog("Juntar Mesas 1", ex.Message);
                }
                finally
                {
                }
            }
            return retorno;
        }

        /// <summary>
        /// Reads folio, guest count and included tip of one open tempcheques row (neither cancelled
        /// nor paid) for the table name, and wraps them in a Cuenta2 with clavemesa set to that
        /// name. Returns null when no such row exists or a SqlException is caught; a missing tip
        /// reads as 0 through isnull.
        /// </summary>
        private Cuenta2 consultaDatosCuenta(string cuentaconsultar)
        {
            Cuenta2 cuenta = null;

            using (SqlConnection con = new SqlConnection(cadenaConexion))
            {
                try
                {
                    SqlCommand comando = con.CreateCommand();
                    comando.Parameters.Add("@mesa", SqlDbType.VarChar).Value = cuentaconsultar;
                    // TOP 1 has no ORDER BY, so if a table had more than one open check, any one
                    // of them may be returned.
                    comando.CommandText = "SELECT TOP 1 folio,nopersonas, isnull(propinaincluida, 0)propinaincluida FROM tempcheques WHERE mesa=@mesa AND CAST(cancelado as int)=0 AND CAST(pagado as int)=0";

                    con.Open();

                    using (SqlDataReader reader = comando.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            cuenta = new Cuenta2();
                            cuenta.clavemesa = cuentaconsultar;
                            cuenta.folio = reader.GetInt64(0);
                            cuenta.numeropersonas = reader.GetInt32(1);
                            cuenta.propinaincluida = reader.GetDecimal(2);
                        }
                    }
                }
                catch (SqlException ex)
                {
                    // Only SqlException is caught; any other exception from the reads propagates
                    // to JuntarMesas, which calls this outside its try block.
                    Logs l = new Logs();
                    l.GuardaLog("Juntar Mesas 2", ex.Message);
                }
                finally
                {
                }
            }

            return cuenta;
        }

        /// <summary>
        /// Returns the highest movement among the items of the table's open check, or 0 when the
        /// check has no items, no open check exists, or a SqlException is caught.
        /// </summary>
        private int consultaMaximoMovimiento(string destino)
        {
            int movimiento = 0;
            using (SqlConnection con = new SqlConnection(cadenaConexion))
            {
                try
                {
                    SqlCommand comando = con.CreateCommand();
                    comando.Parameters.Add("@mesadestino", SqlDbType.VarChar).Value = destino;
                    // isnull turns the MAX of an empty set into 0, so merged items then start at
                    // movement 1.
                    comando.CommandText = "SELECT isnull(MAX(movimiento),0) FROM tempcheqdet WHERE foliodet = (SELECT TOP 1 folio FROM tempcheques WHERE mesa=@mesadestino AND CAST(cancelado as int)=0 AND CAST(pagado as int)=0)";
                    con.Open();
                    using (SqlDataReader reader = comando.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The column is decimal; the cast drops any fraction, e.g. 7.0 gives
                            // 7.
                            movimiento = (int)reader.GetDecimal(0);
                        }
                    }
                }
                catch (SqlException ex)
                {
                    Logs l = new Logs();
                    l.GuardaLog("Juntar Mesas 3", ex.Message);
                }
                finally
                {
                }
            }
            return movimiento;
        }

        /// <summary>
        /// Loads every item of one folio into Tempcheqdet objects, joined with productos for each
        /// item's description; used by the merge and by both split paths. Returns an empty list
        /// when the folio has no items, and null when a SqlException is caught, so a failed read
        /// stops the merge instead of passing for an empty check.
        /// </summary>
        private List<Tempcheqdet> consultaTempcheqdet(long folioorigen)
        {
            List<Tempcheqdet> detalles = new List<Tempcheqdet>();
            using (SqlConnection con = new SqlConnection(cadenaConexion))
            {
                try
                {
                    SqlCommand comando = con.CreateCommand();
                    comando.Parameters.Add("@folio", SqlDbType.BigInt).Value = folioorigen;
                    con.Open();
                    string query = "";

                    // The inner join drops items whose product id has no row in productos. Columns
                    // are read by position below, so the select order and the indexes of the
                    // GetXxx calls must stay in step; isnull keeps production time, priority and
                    // key from coming back as NULL.
                    query = "SELECT foliodet, movimiento, comanda, cantidad,t.idproducto,descuento,precio,impuesto1,impuesto2,impuesto3,preciosinimpuestos,tiempo,hora,modificador,mitad,t.comentario,idestacion,usuariodescuento,comentariodescuento,idtipodescuento,isnull(horaproduccion,'') as horaproduccion,idproductocompuesto,productocompuestoprincipal,preciocatalogo,marcar,idmeseroproducto,isnull(prioridadproduccion,'') as prioridadproduccion,estatuspatin,idcortesia,numerotarjeta,estadomonitor,isnull(llavemovto,'') as llavemovto,folioproduccion,nivel, p.descripcion  FROM tempcheqdet as t inner join productos as p on t.idproducto = p.idproducto WHERE foliodet = @folio";

                    comando.CommandText = query;

                    using (SqlDataReader reader = comando.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Tempcheqdet detalle = new Tempcheqdet();
                            detalle.foliodet = reader.GetInt64(0);
                            detalle.movimiento = reader.GetDecimal(1);
                            detalle.comanda = reader.GetString(2);
                            detalle.cantidad = reader.GetDecimal(3);
                            detalle.idproducto = reader.GetString(4);
                            detalle.descuento = reader.GetDecimal(5);
                            detalle.precio = reader.GetDecimal(6);
                            detalle.impuesto1 = reader.GetDecimal(7);
                            detalle.impuesto2 = reader.GetDecimal(8);
                            detalle.impuesto3 = reader.GetDecimal(9);
                            detalle.preciosinimpuestos = reader.GetDecimal(10);
                            detalle.tiempo = reader.GetString(11);
                            detalle.hora = reader.GetDateTime(12);
                            detalle.modificador = reader.GetBoolean(13);
                            detalle.mitad = reader.GetDecimal(14);
                            detalle.comentario = reader.GetString(15);
                            detalle.idestacion = reader.GetString(16);
                            detalle.usuariodescuento = reader.GetString(17);
                            detalle.comentariodescuento = reader.GetString(18);
                            detalle.idtipodescuento = reader.GetString(19);
                            detalle.horaproduccion = reader.GetDateTime(20);
                            detalle.idproductocompuesto = reader.GetString(21);
                            detalle.productocompuestoprincipal = reader.GetBoolean(22);
                            detalle.preciocatalogo = reader.GetDecimal(23);
                            detalle.marcar = reader.GetBoolean(24);
                            detalle.idmeseroproducto = reader.GetString(25);
                            detalle.prioridadproduccion = reader.GetString(26);
                            detalle.estatuspatin = reader.GetDecimal(27);
                            detalle.idcortesia = reader.GetString(28);
                            detalle.numerotarjeta = reader.GetString(29);
                            detalle.estadomonitor = reader.GetDecimal(30);
                            detalle.llavemovto = reader.GetString(31);
                            detalle.folioproduccion = reader.GetInt16(32);
                            detalle.nivel = reader.GetDecimal(33);
                            detalle.descripcion = reader.GetString(34);

                            // Reads the same column a second time: movimiento may be renumbered by
                            // a caller, while movimientoant keeps the value stored in the database
                            // for matching production rows.
                            detalle.movimientoant = reader.GetDecimal(1);
                            detalles.Add(detalle);
                        }
                    }
                }
                catch (SqlException ex)
                {
                    Logs l = new Logs();
                    l.GuardaLog("Juntar Mesas 4", ex.Message);
                    detalles = null;
                }
                finally
                {
                }
            }
            return detalles;
        }


        #region Dividir Mesas Productos
        /// <summary>
        /// Splits the open check of table idcuenta by items: jsonCuentas lists the target accounts,
        /// and jsonDet lists each chosen item as product key, movement, target table and quantity.
        /// Returns 4 for missing JSON, 2 when the table has no open unprinted check, 3 when the
        /// check has no items, 5 when the chosen items do not cover the stored ones, and otherwise
        /// the result of transaccionDividirCuentas.
        /// </summary>
        public int dividirMesasProducto(string jsonCuentas, string jsonDet, string idcuenta, bool imprimir, string estacion_imprimir)
        {
            if (jsonCuentas == null || jsonCuentas.Equals("") || jsonDet == null || jsonDet.Equals("")) { return 4; }
            JavaScriptSerializer jss = new JavaScriptSerializer();
            // JavaScriptSerializer fills the public members of CuentasDivididas and Detalles from
            // JSON properties of the same names.
            List<CuentasDivididas> cuentasDivididas = jss.Deserialize<List<CuentasDivididas>>(jsonCuentas);
            List<Detalles> productos = jss.Deserialize<List<Detalles>>(jsonDet);

            Tempcheques cuentaOrigen = consultaCuenta(idcuenta);
            // consultaCuenta always returns an object and sets mesa only when a row was read, so
            // an empty mesa means no open unprinted check.
            if (cuentaOrigen.mesa == null || cuentaOrigen.mesa.Equals("")) { return 2; }

            List<Tempcheqdet> detalles = consultaTempcheqdet(cuentaOrigen.folio);
            if (detalles == null || detalles.Count == 0) { return 3; }

            // The coverage check runs for every request; one stored item may be sent more than
            // once to be shared between accounts.
            {
                List<Detalles> detallesNoRepetidos = new List<Detalles>();
                //Nos fijamos que los productos sean los mismos
                foreach (Detalles item in productos)
                {
                    bool existe = false;
                    //Antes de procesar los productos, debemos de checar que no vengan productos repetidos en el mismo movimiento (venía un bug donde marcas una carne dos veces y quitabas una se agregaba la carne y lo pedía la otra cuenta, y sucedía un desface)
                    foreach (Detalles item2 in detallesNoRepetidos)
                    {
                        // Two entries stand for the same stored item when product key and movement
                        // match; only the first is kept for the count. Example: 3 stored items
                        // sent as 4 entries, two of them product X at movement 2, reduce to 3 and
                        // pass.
                        if (item2.clave.Equals(item.clave) && item2.movimiento == item.movimiento)
                        {
                            existe = true;
                        }
                    }
                    if (!existe)
                    {
                        detallesNoRepetidos.Add(item);
                    }
                }
                // After repeats are removed, the distinct entries must match the stored item
                // count, otherwise 5 is returned before any write.
                if (detalles.Count != detallesNoRepetidos.Count)
                {
                    return 5;
                }
                //-------------------------------------------------------------
            }

            List<Tempcheqdet> detallesDividir = new List<Tempcheqdet>();
            // Every stored item is paired with every entry of the same product and movement, so an
            // item sent twice yields two copies, each tagged with its own target table and
            // quantity.
            foreach (Tempcheqdet tmp_det in detalles)
            {
                for (int i = 0; i < productos.Count; i++)
                {
                    Detalles item = productos[i]; //Accedemos al item de los productos
                    if (tmp_det.idproducto.Equals(item.clave) && tmp_det.movimiento == item.movimiento)
                    { //Creamos un detalle que es correspondiente al detalle el cual estamos reflejando en tempcheqdet
                        Tempcheqdet detalle = (Tempcheqdet)tmp_det.Clone();
                        // Later compared with the idcuenta of each CuentasDivididas entry to place
                        // this copy in that account.
                        detalle.idcuenta = item.clavemesa;
                        // The quantity comes from the client, not from the stored item; e.g. 2
                        // units sent as two entries of 1 become two copies of 1.
                        detalle.cantidad = item.cantidad;
                        detallesDividir.Add(detalle);
                    }
                }
            }
            // false selects item mode in the shared routine: quantities stay as given and items
            // are placed by target account.
            return transaccionDividirCuentas(cuentasDivididas, cuentaOrigen, detallesDividir, false, imprimir, estacion_imprimir);

        }
        #endregion

        /// <summary>
        /// Splits the open check of a table by percentage shares into the accounts listed in json;
        /// the table is taken from the idcuenta of the first entry. Returns 4 for missing JSON, 2
        /// when no open unprinted check exists, 3 when it has no items, and otherwise the result of
        /// transaccionDividirCuentas.
        /// </summary>
        public int DividirMesasPartes(string json, bool imprimir, string estacion_imprimir)
        {
            if (json == null || json.Equals("")) { return 4; }
            JavaScriptSerializer jss = new JavaScriptSerializer();
            List<CuentasDivididas> cuentasDivididas = jss.Deserialize<List<CuentasDivididas>>(json);
            string idcuenta = cuentasDivididas[0].idcuenta;

            Tempcheques cuentaOrigen = consultaCuenta(idcuenta);
            if (cuentaOrigen.mesa == null || cuentaOrigen.mesa.Equals("")) { return 2; }

            List<Tempcheqdet> detalles = consultaTempcheqdet(cuentaOrigen.folio);
            if (detalles == null || detalles.Count == 0) { return 3; }

            // true selects share mode: every stored item goes to every account, with its quantity
            // scaled by that account's percentage.
            return transaccionDividirCuentas(cuentasDivididas, cuentaOrigen, detalles, true, imprimir, estacion_imprimir);
        }

        /// <summary>
        /// Writes the split accounts in one transaction. The first entry reuses the origin folio;
        /// each later entry gets a new check on a derived table name, a new order number and copies
        /// of the origin's table assignments. Each account's items are then written to tempcheqdet
        /// and detallescuentas. Returns 1 after commit, or 0 when anything throws and the
        /// transaction is rolled back.
        /// </summary>
        private int transaccionDividirCuentas(List<CuentasDivididas> cuentasDivididas, Tempcheques cuentaOrigen, List<Tempcheqdet> detalles, bool esPorPartes, bool imprimir, string estacionImprimir)
        {
            int retorno = 0;
            // esMesa false: the origin's station id gives a one-element array whose company id
            // goes into every new check; these lookups run before the transaction on their own
            // connections.
            string[] empre = consultaDatosEmpresa(cuentaOrigen.estacion, false);
            // Only the first account gets more than one guest and the rest get 1, which keeps the
            // origin's total when there are enough guests. Example: 5 guests into 3 accounts gives
            // 5 - 3 + 1 = 3, then 1 and 1; 2 guests into 3 accounts gives 1 each.
            int nuevaNoPersonas = cuentasDivididas.Count >= cuentaOrigen.nopersonas ? 1 : (cuentaOrigen.nopersonas - cuentasDivididas.Count + 1);

            // Read before the transaction; every new account receives a copy of each of these
            // table assignments.
            List<string> mesas = consultaMesasAsignadas(cuentaOrigen.folio);

            int tipoPropina = obtenerTipoPropina();
            string versionSR = ConfigurationManager.AppSettings["softrestaurant"];

            using (SqlConnection con = new SqlConnection(cadenaConexion))
            {
                con.Open();
                SqlTransaction transaccion;
                SqlCommand comando = con.CreateCommand();
                transaccion = con.BeginTransaction();
                comando.Connection = con;
                comando.Transaction = transaccion;
                try
                {
                    // Number of accounts; the entry whose position equals it is the last one and
                    // takes the rounding remainder.
                    int contador = cuentasDivididas.Count;
                    decimal porcentajeTemporal = 0;
                    // Station written on new checks and on every rewritten item; when the origin
                    // has no station, the server's machine name is used.
                    string estacionLocal = string.IsNullOrEmpty(cuentaOrigen.estacion) ? Environment.MachineName : cuentaOrigen.estacion;
                    // Folio of the account filled in the current pass: the origin folio on the
                    // first pass, the newly inserted one on each later pass.
                    long maxFolio = 0;
                    // Suffix characters tried in order to name new tables, e.g. table 12 yields
                    // 12-A, then 12-B, and so on.
                    char[] palabra = "ABCDEFGHIJKLMNOPQRSTUVWXYZ1234567890".ToCharArray();
                    // Position in the suffix list where the next search starts, so accounts in one
                    // split never retry a suffix already taken in this run.
                    int indiceId = 0;
                    for (int i = 0; i < cuentasDivididas.Count; i++)
                    {
                        int id = i + 1;
                        CuentasDivididas cdDividida = cuentasDivididas[i];
                        // The amount is taken from the client as is and written as the total of
                        // the account.
                        decimal importe = cdDividida.importe;
                        decimal propina = cuentaOrigen.propinaincluida;
                        string mesaActual = cuentaOrigen.mesa;
                        decimal porcentaje = cdDividida.porcentaje;
                        porcentaje = (cdDividida.porcentaje / 100);
                        // The tip share uses the requested percentage, computed before the
                        // remainder adjustment below; e.g. 25 percent of a tip of 40 gives 10.
                        propina = porcentaje * cuentaOrigen.propinaincluida;
                        //Procesamos una excepción en caso de que sea la ultima cuenta dividr, la cual hará que la división tome el resto que quedo al redondear
                        if (contador == id)
                        {
                            // The last account takes whatever the others left; e.g. requests of
                            // 33.33, 33.33 and 33.34 become 0.3333, 0.3333 and 1 - 0.6666 =
                            // 0.3334, so the shares always add up to exactly 1.
                            porcentaje = 1 - porcentajeTemporal;
                        }
                        else
                        {
                            // Running total of the shares used by all accounts before the last.
                            porcentajeTemporal += porcentaje;
                        }

                        comando.Parameters.Clear();
                        if (id == 1)
                        {
                            //Si el contador es igual a 1, osea es la primera interacción, vamos a editar la cuenta origen
                            maxFolio = cuentaOrigen.folio;
                            //Asignamos los parámetros para la primera cuenta
                            comando.Parameters.Add("@nopersonas", SqlDbType.Int).Value = nuevaNoPersonas;
                            // The first account's guests, amount and tip share overwrite the
                            // origin's values, since it keeps the origin folio.
                            comando.Parameters.Add("@total", SqlDbType.Money).Value = importe;
                            comando.Parameters.Add("@propina", SqlDbType.Money).Value = propina;
                            comando.Parameters.Add("@folio", SqlDbType.BigInt).Value = cuentaOrigen.folio;
                            comando.Parameters.Add("@imprimir", SqlDbType.Bit).Value = imprimir;
                            string q = "";
                            // estacion_imprimir is set only when the configured version matches
                            // one of these three values; otherwise the column stays out of the
                            // statement.
                            if (versionSR.Equals("SOFTRESTAURANT9.0PRO") || versionSR.Equals("SOFTRESTAURANT9.5PRO") || versionSR.Equals("SOFTRESTAURANT10"))
                            {
                                comando.Parameters.Add("@estacion_imprimir", SqlDbType.VarChar).Value = estacionImprimir;
                                q = " ,estacion_imprimir=@estacion_imprimir ";
                            }
                            // The origin's cuentas row keeps its folio but gets procesado 8 and
                            // the print flag along with the new totals.
                            comando.CommandText = "UPDATE cuentas SET numeropersonas = @nopersonas, total = @total, propinaincluida = @propina, procesado = 8, imprimir = @imprimir " + q + " WHERE foliocuenta = @folio";
                            comando.ExecuteNonQuery();

                            // tempcheques gets the same guests, amount and tip share under its own
                            // column names.
                            comando.CommandText = "UPDATE tempcheques SET nopersonas = @nopersonas, total = @total, propinaincluida = @propina WHERE folio = @folio";
                            comando.ExecuteNonQuery();

                            //Borramos los detalles actuales de la cuenta, ya que los reinsertaremos dependiendo que productos tenga la cuenta
                            comando.CommandText = "DELETE FROM tempcheqdet WHERE foliodet = @folio";
                            comando.ExecuteNonQuery();

                            // Runs while the origin's cuentas row still exists, so the subquery
                            // finds its table name; the rows are written again under the same name
                            // below.
                            comando.CommandText = "DELETE FROM detallescuentas WHERE clavemesa = (select TOP 1 clavemesa from cuentas where foliocuenta=@folio)";
                            comando.ExecuteNonQuery();
                        }
                        else
                        {
                            // Encuentra la siguiente mesa disponible para colocar la cuenta nueva
                            for (int i2 = indiceId; i2 < palabra.Length; i2++)
                            {
                                // Tries suffixes from indiceId onward and takes the first name
                                // that has no unpaid, uncancelled check with tipodeservicio 1.
                                string mesaTmp = mesaActual + "-" + palabra[i2].ToString();
                                comando.Parameters.Clear();
                                comando.Parameters.Add("@mesa", SqlDbType.VarChar).Value = mesaTmp;
                                comando.CommandText = @"SELECT COUNT(1) FROM tempcheques WHERE mesa=@mesa
                                                        AND CAST(pagado as int)=0
                                                        AND CAST(cancelado as int)=0 
                                                        AND tipodeservicio=1";
                                if (Convert.ToInt32(comando.ExecuteScalar()) == 0)
                                {
                                    mesaActual = mesaTmp;
                                    // The next account resumes the search after the suffix just
                                    // taken.
                                    indiceId = (i2 + 1);
                                    break;
                                }
                            }

                            // Cleared so the search parameter does not clash with the @mesa added
                            // below for the insert.
                            comando.Parameters.Clear();

                            comando.Parameters.Add("@idestacion", SqlDbType.VarChar).Value = estacionLocal;
                            // The station's folio series selects the folios row whose last order
                            // number is taken and advanced.
                            comando.CommandText = "SELECT TOP 1 isnull(seriefolio,'') FROM  estaciones WHERE idestacion= @idestacion";
                            string sfolio = Convert.ToString(comando.ExecuteScalar());

                            comando.Parameters.Add("@nserie", SqlDbType.VarChar).Value = sfolio;
                            comando.CommandText = "SELECT TOP 1 ultimaorden FROM folios WHERE serie=@nserie";
                            // Next order number; when no folios row exists for the series, the
                            // scalar is null, Convert gives 0, and the order starts at 1.
                            int ultimaOrden = Convert.ToInt32(comando.ExecuteScalar()) + 1;

                            //Preparamos los parámetros de las cuentas que se duplicaron
                            comando.Parameters.Add("@fecha", SqlDbType.DateTime).Value = cuentaOrigen.fecha;
                            comando.Parameters.Add("@mesa", SqlDbType.VarChar).Value = mesaActual;
                            comando.Parameters.Add("@mesero", SqlDbType.VarChar).Value = cuentaOrigen.idmesero;
                            // New accounts always start with one guest; only the first account
                            // carries the remaining guests.
                            comando.Parameters.Add("@nopersonas", SqlDbType.Int).Value = 1;
                            comando.Parameters.Add("@orden", SqlDbType.Int).Value = ultimaOrden;
                            comando.Parameters.Add("@idarearestaurant", SqlDbType.VarChar).Value = cuentaOrigen.idarearestaurant;
                            comando.Parameters.Add("@idempresa", SqlDbType.VarChar).Value = empre[0];
                            comando.Parameters.Add("@descuento", SqlDbType.Money).Value = cuentaOrigen.descuento;
                            comando.Parameters.Add("@idcomisionista", SqlDbType.VarChar).Value = cuentaOrigen.idcomisionista;
                            comando.Parameters.Add("@idcliente", SqlDbType.VarChar).Value = cuentaOrigen.idcliente;
                            comando.Parameters.Add("@idreservacion", SqlDbType.VarChar).Value = cuentaOrigen.idreservacion;
                            comando.Parameters.Add("@total", SqlDbType.Money).Value = importe;
                            comando.Parameters.Add("@propinaincluida", SqlDbType.Money).Value = propina;
                            comando.Parameters.Add("@propinamanual", SqlDbType.Bit).Value = cuentaOrigen.propinamanual;
                            comando.Parameters.Add("@sistema_envio", SqlDbType.Int).Value = 2;

                            // No folio is supplied; the insert relies on the database to assign
                            // it, and it is read back next.
                            comando.CommandText = "INSERT INTO tempcheques (seriefolio,fecha,mesa,idmesero,nopersonas,tipodeservicio,orden,idarearestaurant,idempresa,estacion,descuento,idcomisionista,idcliente,idreservacion,total,propinaincluida,propinamanual,sistema_envio) VALUES (@nserie, @fecha, @mesa, @mesero, @nopersonas, 1, @orden , @idarearestaurant , @idempresa,@idestacion, @descuento, @idcomisionista, @idcliente, @idreservacion,@total,@propinaincluida, @propinamanual,@sistema_envio)";
                            comando.ExecuteNonQuery();

                            //Recuperamos el folio más alto de la mesa
                            comando.CommandText = "SELECT TOP 1 folio FROM tempcheques WHERE mesa = @mesa AND pagado = 0 AND impreso = 0 AND cancelado = 0";
                            // The table name was checked to have no open check of that service
                            // type, so the open, unprinted row found is expected to be the one
                            // just inserted.
                            maxFolio = Convert.ToInt64(comando.ExecuteScalar());

                            comando.Parameters.Add("@maxfolio", SqlDbType.BigInt).Value = maxFolio;
                            // Holds the origin's table id for the cuentas insert and is reassigned
                            // below for each copied assignment.
                            comando.Parameters.Add("@idmesa", SqlDbType.VarChar).Value = cuentaOrigen.idmesa;
                            comando.Parameters.Add("@imprimir", SqlDbType.Bit).Value = imprimir;

                            string ip = "", ip2 = "";
                            if (versionSR.Equals("SOFTRESTAURANT9.0PRO") || versionSR.Equals("SOFTRESTAURANT9.5PRO") || versionSR.Equals("SOFTRESTAURANT10"))
                            {
                                comando.Parameters.Add("@estacion_imprimir", SqlDbType.VarChar).Value = estacionImprimir;
                                ip = " ,estacion_imprimir ";
                                ip2 = ",@estacion_imprimir";
                            }

                            // Includes estacion_imprimir under the same version condition as for
                            // the first account.
                            comando.CommandText = "INSERT INTO cuentas (clavemesa,clavemesero,numeropersonas,tiposervicio,clavearea,estacion, total,foliocuenta,imprimir,enviadosr,idmesa,descuento, fecha" + ip + ",sistema_envio) VALUES (@mesa,@mesero,@nopersonas,1,@idarearestaurant,@idestacion,@total,@maxfolio,@imprimir,1,@idmesa,@descuento, @fecha" + ip2 + ",@sistema_envio)";
                            comando.ExecuteNonQuery();

                            // The new cuentas row gets procesado 8, the same mark the origin row
                            // got in the first pass.
                            comando.CommandText = "UPDATE cuentas SET procesado = 8 WHERE foliocuenta = @maxfolio";
                            comando.ExecuteNonQuery();

                            // Stores the order number just used, so the next new check in this run
                            // reads it and adds 1.
                            comando.CommandText = "UPDATE folios SET ultimaorden=@orden WHERE serie= @nserie";
                            comando.ExecuteNonQuery();

                            //ASOCIAMOS LAS MESAS ASOCIADAS ANTERIORMENTE A LA CUENTA ORIGEN A LA NUEVA CUENTA
                            for (int j = 0; j < mesas.Count(); j++)
                            {
                                // Reassigns the @idmesa value to each assigned table in turn, so
                                // one insert statement serves them all.
                                comando.Parameters["@idmesa"].Value = mesas[j];
                                comando.CommandText = "INSERT INTO mesasasignadas (idmesa, folio, activo) VALUES (@idmesa, @maxfolio, 1)";
                                comando.ExecuteNonQuery();
                            }
                        }

                        //Es la creacion de los detalles
                        List<Tempcheqdet> detallesCreados = new List<Tempcheqdet>();
                        // Movement numbering restarts at 1 for each account in item mode; in share
                        // mode the origin movements are kept.
                        int mov = 1;
                        foreach (Tempcheqdet det in detalles)
                        {
                            // Share mode copies every item into every account; item mode copies
                            // only the items tagged for this account.
                            if (esPorPartes)
                            {
                                //Este es un clone, ya que realizamos un update al folio de los productos en producción, con el objeto posterior y no nos quedaríamos con nada.
                                Tempcheqdet clone = (Tempcheqdet)det.Clone();
                                // Scaled quantity; e.g. 3 units at a share of 0.3334 give 1.0002.
                                clone.cantidad = det.cantidad * porcentaje;
                                // Items are written under the folio of the current account: the
                                // origin folio for the first, the new one for later accounts.
                                clone.foliodet = maxFolio;
                                // Every copied item is stamped with the station chosen above,
                                // whatever station it had before.
                                clone.idestacion = estacionLocal;
                                detallesCreados.Add(clone);
                            }
                            //En caso de que no sea por partes, esto quiere decir que es un array de productos, por lo que solo asignamos los productos correspondientes a cada cuenta nueva
                            else
                            {
                                //Comprobamos que el det pertenezca a la nueva cuenta
                                if (cuentasDivididas[i].idcuenta.Equals(det.idcuenta))
                                {
                                    //La idea de este replica de query, es que a través de mandar el folio origen, movimiento origen, nuevo movimiento, maxfolio, productos, podamos modificar el folio e id movimiento del producto en produccion
                                    comando.Parameters.Clear();
                                    comando.Parameters.Add("@folio", SqlDbType.Decimal).Value = det.foliodet;
                                    comando.Parameters.Add("@mov", SqlDbType.Decimal).Value = det.movimiento;
                                    // On the origin folio the new number is kept negative until all accounts are done,
                                    // so that a later account's line cannot match a row already renumbered.
                                    comando.Parameters.Add("@nuevoMov", SqlDbType.Decimal).Value = i == 0 ? -mov : mov;
                                    comando.Parameters.Add("@maxfolio", SqlDbType.Decimal).Value = maxFolio;
                                    comando.Parameters.Add("@idproducto", SqlDbType.VarChar).Value = det.idproducto;
                                    comando.CommandText = "UPDATE productosenproduccion SET folio=@maxfolio, movimiento=@nuevoMov WHERE (cancelado=0 OR cancelado is null)  AND folio=@folio AND idproducto=@idproducto AND movimiento=@mov";
                                    comando.ExecuteNonQuery();

                                    //Aqui asignamos ese producto al folio de la cuenta en curso
                                    Tempcheqdet clone = (Tempcheqdet)det.Clone();
                                    clone.foliodet = maxFolio;
                                    clone.idestacion = estacionLocal;
                                    // Items of one account are renumbered 1, 2, 3 in their stored
                                    // order, regardless of their origin movements.
                                    clone.movimiento = mov;
                                    detallesCreados.Add(clone);
                                    mov++;
                                }
                            }
                        }

                        //Ejecutamos el insert de los detalles que habia en la cuenta origen a la nueva cuenta
                        foreach (Tempcheqdet det in detallesCreados)
                        {
                            // Each item gets a fresh parameter set; the detallescuentas insert
                            // below adds two more and reuses the rest.
                            comando.Parameters.Clear();
                            comando.Parameters.Add("@foliodet", SqlDbType.BigInt).Value = det.foliodet;
                            comando.Parameters.Add("@movimiento", SqlDbType.Decimal).Value = det.movimiento;
                            comando.Parameters.Add("@comanda", SqlDbType.VarChar).Value = det.comanda;
                            comando.Parameters.Add("@cantidad", SqlDbType.Decimal).Value = det.cantidad;
                            comando.Parameters.Add("@idproducto", SqlDbType.VarChar).Value = det.idproducto;
                            comando.Parameters.Add("@descuento", SqlDbType.Decimal).Value = det.descuento;
                            comando.Parameters.Add("@precio", SqlDbType.Decimal).Value = det.precio;
                            comando.Parameters.Add("@preciosinimpuestos", SqlDbType.Decimal).Value = det.preciosinimpuestos;
                            comando.Parameters.Add("@comentario", SqlDbType.VarChar).Value = det.comentario;
                            comando.Parameters.Add("@mitad", SqlDbType.Decimal).Value = det.mitad;
                            comando.Parameters.Add("@hora", SqlDbType.DateTime).Value = det.hora;
                            comando.Parameters.Add("@modificador", SqlDbType.Bit).Value = det.modificador;
                            comando.Parameters.Add("@idestacion", SqlDbType.VarChar).Value = det.idestacion;
                            comando.Parameters.Add("@impuesto1", SqlDbType.Decimal).Value = det.impuesto1;
                            comando.Parameters.Add("@impuesto2", SqlDbType.Decimal).Value = det.impuesto2;
                            comando.Parameters.Add("@impuesto3", SqlDbType.Decimal).Value = det.impuesto3;
                            comando.Parameters.Add("@usuariodescuento", SqlDbType.VarChar).Value = det.usuariodescuento;
                            comando.Parameters.Add("@comentariodescuento", SqlDbType.VarChar).Value = det.comentariodescuento;
                            comando.Parameters.Add("@idtipodescuento", SqlDbType.VarChar).Value = det.idtipodescuento;
                            comando.Parameters.Add("@idproductocompuesto", SqlDbType.VarChar).Value = det.idproductocompuesto;
                            comando.Parameters.Add("@productocompuestoprincipal", SqlDbType.Bit).Value = det.productocompuestoprincipal;
                            comando.Parameters.Add("@preciocatalogo", SqlDbType.Money).Value = det.preciocatalogo;
                            comando.Parameters.Add("@marcar", SqlDbType.Bit).Value = det.marcar;
                            comando.Parameters.Add("@idmeseroproducto", SqlDbType.VarChar).Value = det.idmeseroproducto;
                            comando.Parameters.Add("@idcortesia", SqlDbType.VarChar).Value = det.idcortesia;
                            comando.Parameters.Add("@numerotarjeta", SqlDbType.VarChar).Value = det.numerotarjeta;
                            comando.Parameters.Add("@horaproduccion", SqlDbType.DateTime).Value = det.horaproduccion;
                            comando.Parameters.Add("@estadomonitor", SqlDbType.Decimal).Value = det.estadomonitor;
                            comando.Parameters.Add("@tiempo", SqlDbType.VarChar).Value = det.tiempo;
                            // Table name of the current account: the origin name for the first,
                            // the derived name for the others.
                            comando.Parameters.Add("@mesa", SqlDbType.VarChar).Value = mesaActual;
                            comando.Parameters.Add("@sistema_envio", SqlDbType.Int).Value = 2;

                            // Writes fewer columns than the merge insert; columns not listed are
                            // left to the table.
                            comando.CommandText = "INSERT INTO tempcheqdet (foliodet,movimiento,comanda,cantidad,idproducto,descuento,precio,preciosinimpuestos,comentario,tiempo,mitad,hora,modificador,idestacion,impuesto1,impuesto2,impuesto3,usuariodescuento,comentariodescuento,idtipodescuento,idproductocompuesto,productocompuestoprincipal,preciocatalogo,marcar,idmeseroproducto,idcortesia,numerotarjeta,horaproduccion,estadomonitor,sistema_envio) VALUES (@foliodet,@movimiento,@comanda,@cantidad,@idproducto,@descuento,@precio,@preciosinimpuestos,@comentario,@tiempo,@mitad,@hora,@modificador,@idestacion,@impuesto1,@impuesto2,@impuesto3,@usuariodescuento,@comentariodescuento,@idtipodescuento,@idproductocompuesto,@productocompuestoprincipal,@preciocatalogo,@marcar,@idmeseroproducto,@idcortesia,@numerotarjeta,@horaproduccion,@estadomonitor,@sistema_envio)";
                            comando.ExecuteNonQuery();

                            //INSERT PARA LA MANDAR LOS PRODUCTOS AL DETALLES CUENTAS
                            comando.Parameters.Add("@descripcion", SqlDbType.VarChar).Value = det.descripcion;
                            // Added after the tempcheqdet insert because only the detallescuentas
                            // statement uses description and level.
                            comando.Parameters.Add("@nivel", SqlDbType.Decimal).Value = det.nivel;
                            // Mirror row keyed by the account's table name, with the same scaled
                            // or client-given quantity as the item row.
                            comando.CommandText = @"INSERT INTO detallescuentas (clavemesa,clave,movimiento,descripcion,cantidad,precio,comentario,modificador,
                                                    estacion,enviadosr,descuento,idtipodescuento,usuariodescuento,procesado,hora,idproductocompuesto,productocompuestoprincipal, nivel)
                                                    VALUES (@mesa,@idproducto,@movimiento,@descripcion,@cantidad,@precio,@comentario,@modificador,
                                                    @idestacion,1,@descuento, @idtipodescuento, @usuariodescuento, 1,@hora,@idproductocompuesto,@productocompuestoprincipal,@nivel)";
                            comando.ExecuteNonQuery();

                        }
                    }
                    comando.Parameters.Add("@origen", SqlDbType.BigInt).Value = cuentaOrigen.folio;
                    comando.CommandText = "UPDATE productosenproduccion SET movimiento = -movimiento WHERE folio = @origen AND movimiento < 0";
                    comando.ExecuteNonQuery();
                    // All accounts and items are committed together; a failure in any pass leaves
                    // the origin check as it was.
                    transaccion.Commit();
                    retorno = 1;
                }
                catch (Exception e) { 
                    try {
                        // A failed rollback is only logged; the method still returns 0.
                        transaccion.Rollback();
                    } catch (Exception ex) {
                        l.GuardaLog("Transaccion Dividir", ex.Message);
                    }
                    // The original error is logged after the rollback attempt.
                    l.GuardaLog("Dividir Importe", e.Message);
                }
                finally
                {

                }
            }
            // 1 only when commit ran, 0 otherwise.
            return retorno;
        }

        /// <summary>
        /// Loads the open, unprinted tempcheques row of table idcuenta with the fields needed to
        /// copy it into new checks. Returns a new Tempcheques in every case; mesa is set to
        /// idcuenta only when a row is read, and that is what the callers test.
        /// </summary>
        private Tempcheques consultaCuenta(string idcuenta)
        {
            Tempcheques tm = new Tempcheques();
            using (SqlConnection con = new SqlConnection(cadenaConexion))
            {
                try
                {
                    SqlCommand comando = con.CreateCommand();
                    comando.Parameters.Add("@idcuenta", SqlDbType.VarChar).Value = idcuenta;
                    con.Open();
                    // The left join adds the assigned table id, blank when there is none; a check
                    // with several assigned tables yields several rows, and the last one read
                    // fills the object. isnull gives defaults for the optional columns read below.
                    string query = @"SELECT t.folio, nopersonas, isnull(propinaincluida,0) as propinaincluida, isnull(propinamanual,0) as propinamanual, t.idmesero, descuento, idarearestaurant, fecha, isnull(idcomisionista,'') as idcomisionista, isnull(idcliente,'') as idcliente, isnull(idreservacion,'') as idreservacion, estacion, isnull(idmesa, '') as idmesa, total, subtotal
                                     FROM tempcheques as t left join mesasasignadas as m on t.folio = m.folio
                                     WHERE mesa= @idcuenta AND CAST(impreso as int)=0 AND CAST(pagado as int)=0";

                    MetodosGenerales.EjecutarComandoSR10(comando, query, versionSR);

                    using (SqlDataReader reader = comando.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            tm.folio = reader.GetInt64(0);
                            tm.nopersonas = reader.GetInt32(1);
                            tm.propinaincluida = reader.GetDecimal(2);
                            tm.propinamanual = reader.GetBoolean(3);
                            tm.idmesero = reader.GetString(4);
                            tm.descuento = reader.GetDecimal(5);
                            tm.idarearestaurant = reader.GetString(6);
                            tm.fecha = reader.GetDateTime(7);
                            tm.idcomisionista = reader.GetString(8);
                            tm.idcliente = reader.GetString(9);
                            tm.idreservacion = reader.GetString(10);
                            tm.estacion = reader.GetString(11);
                            tm.idmesa = reader.GetString(12);
                            tm.total = reader.GetDecimal(13);
                            tm.subtotal = reader.GetDecimal(14);
                            // Set last, so mesa is filled only after a whole row was read without
                            // error.
                            tm.mesa = idcuenta;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception is logged, and the object filled so far is returned.
                    l.GuardaLog("Dividir Mesas 1", e.Message);
                }
                finally
                {

                }
            }
            return tm;
        }

        /// <summary>
        /// Lists every table id assigned to the folio, active or not; the list is empty when there
        /// are no rows or an error is logged.
        /// </summary>
        private List<string> consultaMesasAsignadas(long folio)
        {
            List<string> mesasAsignadas = new List<string>();
            using (SqlConnection con = new SqlConnection(cadenaConexion))
            {
                try
                {
                    SqlCommand comando = con.CreateCommand();
                    comando.CommandText = "SELECT idmesa FROM mesasasignadas WHERE folio=@folio";
                    comando.Parameters.Add("@folio", SqlDbType.BigInt).Value = folio;
                    con.Open();
                    using (SqlDataReader read = comando.ExecuteReader())
                    {
                        while (read.Read())
                        {
                            mesasAsignadas.Add(read.GetString(0));
                        }
                    }
                }
                catch (Exception e)
                {
                    l.GuardaLog("Dividir Mesas 2", e.Message);
                }
                finally
                {

                }
            }
            return mesasAsignadas;
        }

        /// <summary>
        /// Reads the tip calculation type from the first row of parametros; returns 0 when the
        /// table is empty, since Convert.ToInt32 turns a null scalar into 0, or when an exception
        /// is logged.
        /// </summary>
        private int obtenerTipoPropina()
        {
            int tipo = 0;
            using (SqlConnection conn = new SqlConnection(cadenaConexion))
            {
                try
                {
                    conn.Open();
                    SqlCommand comando = conn.CreateCommand();
                    comando.Connection = conn;
                    comando.CommandText = "SELECT tipocalcularpropina FROM parametros";
                    tipo = Convert.ToInt32(comando.ExecuteScalar());
                    conn.Close();
                }
                catch (Exception e)
                {
                    l.GuardaLog("Dividir Partes", e.Message);
                }
                finally
                {

                }
            }
            return tipo;
        }
    }
    
}
