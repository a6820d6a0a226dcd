/*
 * Each public method opens its own SqlConnection from the static cadenaConexion and closes it
 * before returning, so no connection or transaction is shared between calls. Orders enter through
 * InsertarDetalle, which runs a fixed chain of checks (account state, product existence,
 * suspension, optional slip) and stops at the first failure. Only after all checks pass does
 * GuardaDetalles insert the rows, after which insertaCuentasProcesar queues the account.
 * ActualizaDetalles updates rows inside one transaction and queues the account the same way, while
 * the Obtener* and comandas methods only read. Results travel back as numeric status codes, often
 * inside string lists, rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data.SqlClient;
using System.Data;
using System.Web.Script.Serialization;
using CadConexion;
using System.Text.RegularExpressions;
using System.Configuration;
using System.Globalization;
using baseConv;

namespace WebServiceSRCM.Areas.ApiG.Models
{
    /// <summary>
    /// Status codes used across the class: 1 success, 3 account not found, 4 account closed (or a
    /// cancellation refused in ActualizaDetalles), 5 waiter has no slips, 6 slip not found, 7 slip
    /// already used, 8 suspended products, 9 unknown products, and 0 for any failure that was
    /// caught.
    /// </summary>
    public class DetallesManager {
        /// <summary>
        /// det.idcuenta carries a JSON array of Detalles2 rather than an account key; the account
        /// key, slip number and items all come from that array, while the waiter, sending system,
        /// device and slip flag come from det itself. The returned list holds either a single
        /// status code or, when validation fails, the rejected product identifiers followed by 8 or
        /// 9.
        /// </summary>
        public List<String> InsertarDetalle(Detalles2 det) {
            string idcuenta = det.idcuenta;
            string idmesero = det.idmesero;
            int sistema_envio = det.sistema;
            string versionSR = ConfigurationManager.AppSettings["softrestaurant"];
            int iddispositivo = -1;
            // The device id is read from the request only when versionSR equals one of these three
            // values; in every other case -1 is passed on, and the insert query that
            // GuardaDetalles picks for those versions has no device column anyway.
            if (versionSR.Equals("SOFTRESTAURANT9.0PRO") || versionSR.Equals("SOFTRESTAURANT9.5PRO") || versionSR.Equals("SOFTRESTAURANT10"))
            {
                iddispositivo = det.iddispositivo;
            }

            List<Detalles2> deta = new List<Detalles2>();
            JavaScriptSerializer objSerial = new JavaScriptSerializer();
            // An empty JSON array makes deta[0] throw on the next line, before any query runs, so
            // callers must send at least one item.
            deta = objSerial.Deserialize<List<Detalles2>>(idcuenta);
            List<String> respuestas = new List<String>();
            // Only the first item's account is checked; every item in the batch is assumed to
            // belong to that same account.
            int validaExisteCuenta = validaExistenciaCuenta(deta[0].idcuenta);

            if (validaExisteCuenta == 1)
            {
                //valida que existan los productos o combinaciones
                List<string> respValidaProd = validaExistenProductos(deta);
                // A non-empty list here always ends with "9" and is returned as it stands, so the
                // caller gets the unknown identifiers instead of a single status code.
                if (respValidaProd != null && respValidaProd.Count > 0)
                {
                    return respValidaProd;
                }

                //valida que los productos no esten suspendidos
                List<string> respSuspendidos = validaProductosSuspendidos(deta);
                if (respSuspendidos != null && respSuspendidos.Count > 0)
                {
                    return respSuspendidos;
                }

                int valida_folio = 1;
                bool marcarFolio = false;

                // The slip is checked only when the request flag det.idcomanda is exactly 1 and
                // configuracion.usarcomandas is true; otherwise valida_folio stays 1, and the
                // items are saved without any slip being checked or marked as used.
                if (det.idcomanda == 1 && validaUsarComanda())
                {
                    // The first item's slip number stands for the whole batch.
                    valida_folio = validaFoliosComanda(deta[0].comanda, deta[0].idcuenta);

                    if (valida_folio == 1)
                    {
                        // The slip is marked as used only after GuardaDetalles returns "1".
                        marcarFolio = true;
                    }
                }

                if (valida_folio == 1)
                {
                    // GuardaDetalles returns "1" or "0", so on this path the list always holds
                    // exactly one element.
                    string resultadoGuardado = GuardaDetalles(deta, deta[0].idcuenta, idmesero, sistema_envio, iddispositivo);
                    respuestas.Add(resultadoGuardado);
                    if (marcarFolio && resultadoGuardado == "1")
                    {
                        actualizaFolio(deta[0].comanda, deta[0].idcuenta);
                    }
                }
                else
                {
                    // Here valida_folio is 5, 6 or 7 from validaFoliosComanda, or 0 when the slip
                    // number was null or the lookup threw.
                    respuestas.Add(valida_folio.ToString());
                }
            }
            else
            {
                respuestas.Add(validaExisteCuenta.ToString());
            }
            return respuestas;
        }

        /// <summary>
        /// Inserts each item on one shared connection, giving every item a fresh command so its
        /// parameters start empty. guardado is 1 once any item was inserted, otherwise 2 when a
        /// duplicate was found, and 0 when neither happened. For example, items A (new) then B
        /// (duplicate), or B then A, both leave guardado at 1 and the account is queued. Any item
        /// that throws makes the result "0".
        /// </summary>
        private string GuardaDetalles(List<Detalles2> deta, string idcuenta, string idmesero, int sistema_envio, int iddispositivo)
        {
            String response = "0";
            using (SqlConnection conexion = new SqlConnection(cadenaConexion))
            {
                String versionSR = ConfigurationManager.AppSettings["softrestaurant"];
                Accion a = new Accion();
                conexion.Open();
                int guardado = 0;
                bool fallo = false;
                // The notification heading gets "MESA " only when the key contains none of MESA,
                // CUENTA or TABLE: key "12" gives "LA MESA 12 ORDENÓ:&t", while key "CUENTA 5"
                // gives "LA CUENTA 5 ORDENÓ:&t".
                string mensaje = "LA ";
                if (!(idcuenta.Contains("MESA") || idcuenta.Contains("CUENTA") || idcuenta.Contains("TABLE")))
                {
                    mensaje += "MESA ";
                }
                mensaje += deta[0].idcuenta + " ORDENÓ:&t";
                // nummods counts the rows inserted so far; because it is zero only before the
                // first insert, every line of the message except the first is preceded by "&n".
                int nummods = 0;
                foreach (Detalles2 item in deta)
                {
                    using (SqlCommand comando = new SqlCommand())
                    {
                        comando.Connection = conexion;
                        SqlDataReader drCuenta = null;

                        // In a batch of exactly one item the separator flag is always cleared
                        // before it is stored; in larger batches the flag is kept as sent.
                        if (deta.Count == (0 + 1) && item.separador == true)
                        {
                            item.separador = false;
                        }
                        try
                        {
                            // @clave stays on this command and is reused by the duplicate check
                            // and the insert below, so it must be added before those queries run.
                            comando.Parameters.Add("@clave", SqlDbType.NVarChar).Value = a.Desencripta(item.idproducto);
                            comando.CommandText = "select COUNT(*) from productos where idproducto =@clave";
                            // The product is counted again here, one item at a time; an item whose
                            // count is 0 is skipped without changing guardado, nummods or the
                            // message.
                            SqlDataReader drProducto = comando.ExecuteReader();
                            int countProducto = 0;
                            if (drProducto != null)
                            {
                                if (drProducto.HasRows && drProducto.Read())
                                {
                                    countProducto = drProducto.GetInt32(0);
                                }
                            }
                            drProducto.Close();
                            if (countProducto > 0)
                            {
                                comando.Parameters.Add("@clavemesa", SqlDbType.NVarChar).Value = item.idcuenta;
                                string descrip = a.Desencripta(item.desc);
                                comando.Parameters.Add("@descrip", SqlDbType.NVarChar).Value = descrip;
                                comando.Parameters.Add("@esta", SqlDbType.NVarChar).Value = item.estacion;
                                comando.Parameters.Add("@prec", SqlDbType.Money).Value = item.precio;
                                comando.Parameters.Add("@cant", SqlDbType.Decimal).Value = item.cantidad;
                                string comentario = a.Desencripta(item.comentario);
                                // Apostrophes are removed from the comment text before it is
                                // stored; a null or empty comment is passed through unchanged.
                                if (comentario != null && !comentario.Equals(""))
                                {
                                    comentario = Regex.Replace(comentario, @"'", "");
                                }
                                comando.Parameters.Add("@com", SqlDbType.NVarChar).Value = comentario;
                                comando.Parameters.Add("@mod", SqlDbType.Bit).Value = item.modificador;
                                comando.Parameters.Add("@tiempo", SqlDbType.VarChar).Value = item.tiempo;
                                comando.Parameters.Add("@separador", SqlDbType.Bit).Value = item.separador;
                                // The hour string is parsed with the invariant culture and taken
                                // as local time; a value that does not parse throws, the catch
                                // below handles it, and the loop carries on with the next item.
                                DateTime fecha = DateTime.Parse(item.hora, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal);
                                comando.Parameters.Add("@hora", SqlDbType.DateTime).Value = fecha;
                                comando.Parameters.Add("@nivel", SqlDbType.Int).Value = item.nivel;
                                string idproductocompuesto = "";
                                bool productocompuestoprincipal = false;
                                // productocompuestoprincipal is true only for a level-0 item that
                                // has a non-empty compound id: nivel 0 with "P1" gives true, nivel
                                // 1 with "P1" gives false, and a null id becomes "" and gives
                                // false.
                                if (item.idproductocompuesto != null)
                                {
                                    idproductocompuesto = item.idproductocompuesto;
                                    if (item.nivel == 0 && !idproductocompuesto.Equals(""))
                                    {
                                        productocompuestoprincipal = true;
                                    }
                                }

                                comando.Parameters.Add("@idproductocompuesto", SqlDbType.VarChar).Value = idproductocompuesto;
                                comando.Parameters.Add("@productocompuestoprincipal", SqlDbType.Bit).Value = productocompuestoprincipal;
                                // Every new row starts with procesado 0 and enviadosr false,
                                // whatever the request says.
                                comando.Parameters.Add("@procesado", SqlDbType.Int).Value = 0;
                                comando.Parameters.Add("@enviadosr", SqlDbType.Bit).Value = false;
                                comando.Parameters.Add("@idcomanda", SqlDbType.Int).Value = item.idcomanda;
                                decimal descuento = item.descuento;
                                comando.Parameters.Add("@descuento", SqlDbType.Decimal).Value = descuento;
                                comando.Parameters.Add("@comentariodescuento", SqlDbType.VarChar).Value = a.Desencripta(item.comentariodescuento);
                                comando.Parameters.Add("@idtipodescuento", SqlDbType.VarChar).Value = a.Desencripta(item.idtipodescuento);
                                comando.Parameters.Add("@comanda", SqlDbType.VarChar).Value = item.comanda;
                                comando.Parameters.Add("@mitad", SqlDbType.Int).Value = item.mitad;
                                comando.Parameters.Add("@iddispositivo", SqlDbType.Int).Value = iddispositivo;
                                string q1;

                                // A row counts as already saved when account, product, quantity,
                                // slip number and hour all match, plus id_unico when the item has
                                // one. This is what turns a resent batch into duplicates (guardado
                                // 2) instead of second copies.
                                if (item.idunico != null && !item.idunico.Equals(""))
                                {
                                    q1 = "SELECT COUNT(*) from detallescuentas WHERE clavemesa = @clavemesa AND clave = @clave AND cantidad = @cant AND idcomanda = @idcomanda AND hora = @hora AND id_unico = @idunico";
                                }
                                else
                                {
                                    // An absent idunico is set to "" so that @idunico always has a
                                    // value, even though the query without it does not use it;
                                    // both insert shapes bind the same parameter list.
                                    item.idunico = "";
                                    q1 = "SELECT COUNT(*) from detallescuentas WHERE clavemesa = @clavemesa AND clave = @clave AND cantidad = @cant AND idcomanda = @idcomanda AND hora = @hora";
                                }

                                comando.Parameters.Add("@idunico", SqlDbType.VarChar).Value = item.idunico;

                                comando.CommandText = q1;
                                drCuenta = comando.ExecuteReader();

                                if (drCuenta != null)
                                {
                                    if (drCuenta.HasRows && drCuenta.Read())
                                    {
                                        int existe = drCuenta.GetInt32(0);
                                        drCuenta.Close();
                                        if (existe == 0)
                                        {
                                            // The movement number is the account's current row
                                            // count plus one: an account with 3 rows gets 4.
                                            // Because each insert runs on this connection before
                                            // the next item, a second new item in the same batch
                                            // sees 4 rows and gets 5.
                                            comando.CommandText = "SELECT COUNT(*)+1 from detallescuentas WHERE clavemesa = @clavemesa";
                                            drCuenta = comando.ExecuteReader();
                                            drCuenta.Read();
                                            int mov = drCuenta.GetInt32(0);
                                            comando.Parameters.Add("@mov", SqlDbType.Int).Value = mov;
                                            drCuenta.Close();
                                            comando.Parameters.Add("@sistema", SqlDbType.Int).Value = sistema_envio;
                                            // When no waiter was sent, the account's clavemesero
                                            // is looked up once; idmesero is a local copy, so the
                                            // value found is reused for the later items and for
                                            // the notification.
                                            if (idmesero == null || idmesero.Equals(""))
                                            {
                                                comando.CommandText = "SELECT TOP 1 clavemesero FROM cuentas WHERE clavemesa = @clavemesa";
                                                drCuenta = comando.ExecuteReader();
                                                if (drCuenta != null)
                                                {
                                                    if (drCuenta.HasRows && drCuenta.Read())
                                                    {
                                                        idmesero = drCuenta.GetString(0);
                                                    }
                                                }
                                                drCuenta.Close();
                                            }

                                            comando.Parameters.Add("@clavemesero", SqlDbType.VarChar).Value = idmesero;

                                            // For the three listed version values the insert also
                                            // writes sistema_envio, idmesero, id_unico and
                                            // iddispositivo; the other shape leaves those four
                                            // columns out, even though their parameters are still
                                            // bound.
                                            string query = "";
                                            if (versionSR.Equals("SOFTRESTAURANT9.0PRO") || versionSR.Equals("SOFTRESTAURANT9.5PRO") || versionSR.Equals("SOFTRESTAURANT10"))
                                             {
                                                query = "INSERT INTO detallescuentas (" +
                                                "clavemesa, clave, descripcion," +
                                                "estacion, precio, cantidad," +
                                                "comentario,modificador,movimiento," +
                                                "tiempo, separador, hora, " +
                                                " nivel, idproductocompuesto, " +
                                                "productocompuestoprincipal," +
                                                "procesado,enviadosr,idcomanda," +
                                                "descuento,comentariodescuento," +
                                                "idtipodescuento, comanda, mitad," +
                                                "sistema_envio,idmesero, id_unico, iddispositivo)" +
                                                " VALUES (@clavemesa," +
                                                "@clave, @descrip," +
                                                "@esta, @prec, @cant, " +
                                                "@com, @mod,@mov,@tiempo, " +
                                                "@separador, @hora, @nivel, " +
                                                "@idproductocompuesto, " +
                                                "@productocompuestoprincipal," +
                                                "@procesado,@enviadosr,@idcomanda," +
                                                "@descuento,@comentariodescuento," +
                                                "@idtipodescuento, @comanda, @mitad," +
                                                " @sistema, @clavemesero, @idunico, @iddispositivo) ";
                                            }
                                            else
                                            {
                                                query = "INSERT INTO detallescuentas (" +
                                                              "clavemesa, clave, descripcion," +
                                                              "estacion, precio, cantidad," +
                                                              "comentario,modificador,movimiento," +
                                                              "tiempo, separador, hora, " +
                                                              " nivel, idproductocompuesto, " +
                                                              "productocompuestoprincipal," +
                                                              "procesado,enviadosr,idcomanda," +
                                                              "descuento,comentariodescuento," +
                                                              "idtipodescuento, comanda, mitad)" +
                                                              " VALUES (@clavemesa," +
                                                              "@clave, @descrip," +
                                                              "@esta, @prec, @cant, " +
                                                              "@com, @mod,@mov,@tiempo, " +
                                                              "@separador, @hora, @nivel, " +
                                                              "@idproductocompuesto, " +
                                                              "@productocompuestoprincipal," +
                                                              "@procesado,@enviadosr,@idcomanda," +
                                                              "@descuento,@comentariodescuento," +
                                                              "@idtipodescuento, @comanda, @mitad) ";
                                            }
                                            comando.CommandText = query;
                                            comando.ExecuteNonQuery();
                                            guardado = 1;
                                            // The notification text is built only when
                                            // sistema_envio is 3. For example, 2 × "TACOS"
                                            // followed by a modifier 1 × "SALSA" gives "LA MESA 12
                                            // ORDENÓ:&t2 TACOS&n> 1 SALSA". The (int) cast drops
                                            // any fraction, so a quantity of 1.5 shows as 1.
                                            if (sistema_envio == 3)
                                            {
                                                if (nummods > 0)
                                                {
                                                    mensaje += "&n";
                                                }
                                                if (item.modificador)
                                                {
                                                    mensaje += "> ";
                                                }
                                                mensaje += ((int)item.cantidad) + " " + descrip;
                                            }

                                            // nummods is raised for every inserted row, even when
                                            // sistema_envio is not 3, so it also works as the
                                            // insert count.
                                            nummods = nummods + 1;
                                        }
                                        else
                                        {
                                            // A duplicate sets guardado to 2 unless a row was
                                            // already inserted, and writes the item's
                                            // a.Desencripta(idproducto) value through l.GuardaLog,
                                            // so no error is returned for it.
                                            if (guardado == 0)
                                            {
                                                guardado = 2;
                                            }
                                            string idproductoDup = a.Desencripta(item.idproducto);
                                            l.GuardaLog("NO SE GUARDO 1 MOD", "NO SE GUARDO POR QUE YA EXISTE,IDPRODUCTO: " + idproductoDup);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            response = "0";
                            fallo = true;
                            if (drCuenta != null && !drCuenta.IsClosed)
                            {
                                drCuenta.Close();
                            }
                            l.GuardaLog("Guardar Detalles", ex.Message);
                        }
                    }
                }

                // The connection is closed before the queue step because insertaCuentasProcesar
                // opens its own connection.
                conexion.Close();
                // "1" results when no item threw and either only duplicates were found, or a row
                // was inserted and the queue entry succeeded. The queue is written whenever
                // guardado is 1. The item count passed on is deta.Count, which also counts skipped
                // items. If nothing was inserted or detected as a duplicate, response stays "0".
                if ((guardado == 2 || (guardado == 1 && insertaCuentasProcesar(deta[0].idcuenta, deta[0].idcomanda, deta.Count))) && !fallo)
                {
                    response = "1";
                }
                // The notification is sent for the three listed versions whenever guardado is 1
                // and sistema_envio is 3, whether or not the queue entry above succeeded.
                if (versionSR.Equals("SOFTRESTAURANT9.0PRO") || versionSR.Equals("SOFTRESTAURANT9.5PRO") || versionSR.Equals("SOFTRESTAURANT10"))
                {
                    if (guardado == 1)
                    {
                        if (sistema_envio == 3)
                        {
                            ApiNotificacion.Controllers.NotificacionManager notificacionManager = new ApiNotificacion.Controllers.NotificacionManager();
                            notificacionManager.insertNotificacion(idcuenta, idmesero, mensaje, 1);
                        }
                    }
                }
            }
            return response;
        }

        /// <summary>
        /// Applies quantity, discount and cancellation changes to existing rows, matching each by
        /// account, product (after a.Desencripta) and movement, all inside one transaction. Returns
        /// 1 when everything committed and the account was queued, 4 when a cancellation was
        /// refused, and 0 otherwise. An audit entry is written only on 1.
        /// </summary>
        public int ActualizaDetalles(string json)
        {
            SqlConnection conexion = new SqlConnection(cadenaConexion);
            int response = 0;
            string usuario = ""; string clavemesa = "";
            bool cancelaciones = false;
            string salerestaurantid = "";

            List<ApiDetalles.Models.ActualizaDetalle> detalle = new List<ApiDetalles.Models.ActualizaDetalle>();
            Accion a = new Accion();
            JavaScriptSerializer objSerial = new JavaScriptSerializer();
            detalle = objSerial.Deserialize<List<ApiDetalles.Models.ActualizaDetalle>>(json);
            conexion.Open();
            SqlTransaction tran = null;
            try
            {
                SqlCommand cmd = conexion.CreateCommand();
                tran = conexion.BeginTransaction();
                cmd.Connection = conexion;
                cmd.Transaction = tran;

                foreach (ApiDetalles.Models.ActualizaDetalle item in detalle)
                {
                    // One command is reused for every item, so its parameters are cleared at the
                    // start of each pass.
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add("@clavemesa", SqlDbType.NVarChar).Value = item.clavemesa;
                    cmd.Parameters.Add("@clave", SqlDbType.NVarChar).Value = a.Desencripta(item.clave);
                    cmd.Parameters.Add("@cant", SqlDbType.Decimal).Value = item.cantidad;
                    cmd.Parameters.Add("@descuento", SqlDbType.Money).Value = item.descuento;
                    if (item.idtipodescuento == null)
                    {
                        item.idtipodescuento = "";
                    }
                    cmd.Parameters.Add("@idtipodescuento", SqlDbType.VarChar).Value = item.idtipodescuento;
                    if (item.comentariodescuento == null)
                    {
                        item.comentariodescuento = "";
                    }
                    cmd.Parameters.Add("@comentariodescuento", SqlDbType.VarChar).Value = item.comentariodescuento;
                    cmd.Parameters.Add("@movimiento", SqlDbType.Int).Value = item.movimiento;
                    cmd.Parameters.Add("@procesado", SqlDbType.Int).Value = item.procesado;
                    if (item.motivocancelado == null)
                    {
                        item.motivocancelado = "";
                    }
                    cmd.Parameters.Add("@motivocancelado", SqlDbType.VarChar).Value = item.motivocancelado;
                    cmd.Parameters.Add("@cantidadcancelado", SqlDbType.Decimal).Value = item.cantidadcancelado;
                    if (item.usuariodescuento == null)
                    {
                        item.usuariodescuento = "";
                    }
                    // Both user names are cut to their first 15 characters: an 18-character name
                    // keeps only the first 15.
                    if (item.usuariodescuento.Length > 15)
                    {
                        item.usuariodescuento = item.usuariodescuento.Substring(0, 15);
                    }
                    cmd.Parameters.Add("@usuariodescuento", SqlDbType.VarChar).Value = item.usuariodescuento;
                    if (item.usuariocancelar == null)
                    {
                        item.usuariocancelar = "";
                    }
                    if (item.usuariocancelar.Length > 15)
                    {
                        item.usuariocancelar = item.usuariocancelar.Substring(0, 15);
                    }

                    // clavemesa and usuario are overwritten on every item, so the audit entry
                    // reflects the last item. When an item has both users, the discount user wins
                    // and that item does not switch on cancelaciones. Once cancelaciones is true,
                    // it stays true for the rest of the batch.
                    clavemesa = item.clavemesa;
                    bool esCancelacion = false;
                    if (!item.usuariodescuento.Equals(""))
                    {
                        usuario = item.usuariodescuento;
                    }
                    else if (!item.usuariocancelar.Equals(""))
                    {
                        cancelaciones = true;
                        esCancelacion = true;
                        usuario = item.usuariocancelar;
                    }

                    if (esCancelacion)
                    {
                        // The account's salerestaurantid is read inside the same transaction; if
                        // more than one row matches, the last one read wins, and the value carries
                        // over to later items.
                        string query_esTablet = "select salerestaurantid from cuentas  where clavemesa=@clavemesa";
                        cmd.CommandText = query_esTablet;
                        System.Data.SqlClient.SqlDataReader datosClone = cmd.ExecuteReader(CommandBehavior.SingleResult);
                        while (datosClone.Read())
                        {
                            salerestaurantid = datosClone.IsDBNull(0) ? "" : datosClone.GetString(0);
                        }
                        datosClone.Close();

                        // A cancellation on an account that has a salerestaurantid needs a
                        // saledetailid on the item. Without one, the whole batch, including
                        // updates already made, is rolled back and 4 is returned, with no queue
                        // entry or audit entry.
                        if (!string.IsNullOrEmpty(salerestaurantid) && string.IsNullOrEmpty(item.saledetailid))
                        {
                            tran.Rollback();
                            conexion.Close();
                            return 4;
                        }
                    }

                    cmd.Parameters.Add("@usuariocancelar", SqlDbType.VarChar).Value = item.usuariocancelar;

                    // An UPDATE that matches no row is not an error, so an item with a wrong
                    // movement number passes silently.
                    cmd.CommandText = "UPDATE detallescuentas set cantidad = @cant, descuento = @descuento," +
                        "idtipodescuento = @idtipodescuento, " +
                        "comentariodescuento = @comentariodescuento, " +
                        "procesado=@procesado, motivocancelado=@motivocancelado, " +
                        "cantidadcancelado=@cantidadcancelado, usuariodescuento=@usuariodescuento, " +
                        "usuariocancelar = @usuariocancelar " +
                        "WHERE clavemesa=@clavemesa AND " +
                        "clave=@clave AND movimiento =@movimiento";


                    cmd.ExecuteNonQuery();
                }
                // The commit comes before the queue step, so the updates remain even if queueing
                // fails and the method returns 0.
                tran.Commit();
                response = 1;
            }
            catch (Exception ex)
            {
                // Any exception, including one from a.Desencripta or a parameter value, is written
                // through l.GuardaLog, the transaction is rolled back, and response stays 0.
                l.GuardaLog("Actualiza Detalles", ex.Message);
                if (tran != null)
                {
                    try
                    {
                        tran.Rollback();
                    }
                    catch (Exception ex2)
                    {
                        l.GuardaLog("Rollback Actualiza Detalles", ex2.Message);
                    }
                }
            }
            conexion.Close();
            // The queue entry's slip value is -2 for a normal update and -3 when the first item's
            // procesado is 3; only the first item is consulted.
            int idcomanda = -2;
            // With an empty list the loop does nothing and the transaction commits, and then
            // detalle[0] throws here, outside any try block.
            if (detalle[0].procesado == 3)
            {
                idcomanda = -3;
            }
            // Because of short-circuit evaluation, the queue insert is attempted only when the
            // transaction committed.
            if (response == 1 && insertaCuentasProcesar(detalle[0].clavemesa, idcomanda, detalle.Count))
            {
                response = 1;
            }
            else
            {
                response = 0;
            }
            //Guarda en la bitacora
            if (response == 1)
            {
                // The audit label is chosen by cancelaciones: any cancelled item in the batch
                // labels the whole batch as a cancellation, even if other items were discounts.
                string utilerias = "";

                string detalles = "Cuenta: " + clavemesa;
                if (cancelaciones)
                {
                    utilerias = "Tablet - Cancelación de productos";
                }
                else
                {
                    utilerias = "Tablet - Descuento de productos";
                }
                ActualizarBitacora.actualizaBitacora(usuario, utilerias, detalles, "", "1");
            }
            return response;
        }

        /// <summary>
        /// What is returned depends on devuelvetipo(id): 1 returns the rows of every account whose
        /// waiter is id, 3 returns every row in detallescuentas, and any other value returns an
        /// empty list without querying. A caught failure returns whatever rows were read before it
        /// happened.
        /// </summary>
        public List<Detalles> ObtenerDetalles(string id)
        {
            int valida = 0;
            List<Detalles> detalles = new List<Detalles>();
            SqlConnection cone = new SqlConnection(cadenaConexion);
            cone.Open();
            valida = devuelvetipo(id);
            if (valida == 1)
            {
                SqlCommand comando = cone.CreateCommand();
                SqlTransaction tran = cone.BeginTransaction();
                comando.Connection = cone;
                comando.Transaction = tran;
                try
                {
                    // id is placed into the query text with each apostrophe doubled, and null
                    // becomes the empty string. In this branch the text reaches the command only
                    // through EjecutarComandoSR10.
                    string query = "SELECT det.clavemesa," +
                        "clave, descripcion,det.estacion," +
                        " precio, det.cantidad,det.modificador, " +
                        "det.comentario,  isnull(det.descuento, 0) as descuento," +
                        " isnull(det.tiempo,''), isnull(det.separador, 0) as separador, " +
                        "isnull(det.idtipodescuento,'') as idtipodescuento," +
                        "isnull(det.comentariodescuento,'') as comentariodescuento, " +
                        "isnull(movimiento,0) as movimiento, " +
                        " isnull(hora, GETDATE()) as hora, " +
                        "isnull(idproductocompuesto,'') as idproductocompuesto, " +
                        "isnull(productocompuestoprincipal,0) as productocompuestoprincipal,det.idcomanda " +
                        "FROM detallescuentas det, cuentas c where det.clavemesa=c.clavemesa " +
                        "AND c.clavemesero='" + (id ?? "").Replace("'", "''") + "'";

                    /*Cross 3.1.9026 */
                    ApiCuentas.Models.MetodosGenerales.EjecutarComandoSR10(comando, query, versionSR);

                    // Fields are read by position, so the select list must keep this order (0 to
                    // 17). descripcion, estacion and comentario have no isnull wrapper, so a NULL
                    // in one of them throws, and the catch keeps only the rows added before it.
                    SqlDataReader sqlReader = comando.ExecuteReader(CommandBehavior.SingleResult);
                    while (sqlReader.Read())
                    {
                        Detalles det = new Detalles();
                        det = new Detalles();
                        det.clavemesa = sqlReader.GetString(0);
                        det.clave = sqlReader.GetString(1);
                        det.descripcion = sqlReader.GetString(2);
                        det.estacion = sqlReader.GetString(3);
                        det.precio = sqlReader.GetDecimal(4);
                        det.cantidad = sqlReader.GetDecimal(5);
                        det.modificador = sqlReader.GetBoolean(6);
                        det.comentario = sqlReader.GetString(7);
                        det.descuento = sqlReader.GetDecimal(8);
                        det.tiempo = sqlReader.GetString(9);
                        det.separador = sqlReader.GetBoolean(10);
                        det.idtipodescuento = sqlReader.GetString(11);
                        det.comentariodescuento = sqlReader.GetString(12);
                        det.movimiento = sqlReader.GetInt32(13);
                        DateTime dt = sqlReader.GetDateTime(14);
                        // The hour is turned into text in the server's current culture, not in the
                        // invariant culture used for parsing in GuardaDetalles.
                        det.hora = dt.ToString() ?? "";
                        det.idproductocompuesto = sqlReader.GetString(15);
                        det.productocompuestoprincipal = sqlReader.GetBoolean(16);
                        det.idcomanda = sqlReader.GetInt32(17);
                        detalles.Add(det);
                    }
                    sqlReader.Close();
                    comando.ExecuteNonQuery();
                    tran.Commit();
                    Console.WriteLine("Se ejecuto correctamente la transacción");
                }
                catch (Exception ex)
                {
                    l.GuardaLog("Obtener Detalles", ex.Message);
                    try
                    {
                        tran.Rollback();
                    }
                    catch (Exception ex2)
                    {
                        l.GuardaLog("Rollback Obtener Detalles", ex2.Message);
                    }
                }
            }
            if (valida == 3)
            {
                SqlCommand comando = cone.CreateCommand();
                SqlTransaction tran = cone.BeginTransaction();
                comando.Connection = cone;
                comando.Transaction = tran;
                try
                {

                    SqlDataReader reader;

                    // For every versionSR except the value tested here, the query is assigned
                    // directly; for that value, the command text is set only through
                    // EjecutarComandoSR10.
                    if (!versionSR.Equals("SOFTRESTAURANT10"))
                    {
                        string query = "SELECT clavemesa,clave, descripcion,estacion, precio, cantidad , modificador, comentario,  isnull(descuento, 0)descuento, isnull(tiempo,'')tiempo, isnull(separador, 0)separador, isnull(idtipodescuento,'')idtipodescuento,isnull(comentariodescuento,'')comentariodescuento, isnull(movimiento,0)movimiento, isnull(hora, GETDATE())hora, isnull(idproductocompuesto,'')idproductocompuesto, isnull(productocompuestoprincipal,0)productocompuestoprincipal FROM detallescuentas";
                        comando.CommandText = query;
                    }
                    else
                    {
                        string q2 = "SELECT clavemesa,clave, descripcion,estacion, precio, cantidad , modificador, comentario,  isnull(descuento, 0) as descuento, isnull(tiempo,'') as tiempo, isnull(separador, 0) as separador, isnull(idtipodescuento,'') as idtipodescuento,isnull(comentariodescuento,'') as comentariodescuento, isnull(movimiento,0) as movimiento, isnull(hora, GETDATE()) as hora, isnull(idproductocompuesto,'') as idproductocompuesto, isnull(productocompuestoprincipal,0) as productocompuestoprincipal FROM detallescuentas";
                        /*Cross 3.1.9026 */
                        ApiCuentas.Models.MetodosGenerales.EjecutarComandoSR10(comando, q2, versionSR);
                    }


                    // This branch's query has no idcomanda column, so every row keeps the default
                    // idcomanda of a new Detalles.
                    reader = comando.ExecuteReader(CommandBehavior.SingleResult);
                    while (reader.Read())
                    {
                        Detalles det = new Detalles();
                        det = new Detalles();
                        det.clavemesa = reader.GetString(0);
                        det.clave = reader.GetString(1);
                        det.descripcion = reader.GetString(2);
                        det.estacion = reader.GetString(3);
                        det.precio = reader.GetDecimal(4);
                        det.cantidad = reader.GetDecimal(5);
                        det.modificador = reader.GetBoolean(6);
                        det.comentario = reader.GetString(7);
                        det.descuento = reader.GetDecimal(8);
                        det.tiempo = reader.GetString(9);
                        det.separador = reader.GetBoolean(10);
                        det.idtipodescuento = reader.GetString(11);
                        det.comentariodescuento = reader.GetString(12);
                        det.movimiento = reader.GetInt32(13);
                        DateTime dti = reader.GetDateTime(14);
                        det.idproductocompuesto = reader.GetString(15);
                        det.productocompuestoprincipal = reader.GetBoolean(16);
                        det.hora = dti.ToString() ?? "";
                        detalles.Add(det);
                    }
                    reader.Close();
                    comando.ExecuteNonQuery();
                    tran.Commit();
                    Console.WriteLine("Se ejecuto correctamente la transacción");
                }
                catch (Exception ex)
                {
                    l.GuardaLog("Obtener Detalles C", ex.Message);
                    try
                    {
                        tran.Rollback();
                    }
                    catch (Exception ex2)
                    {
                        l.GuardaLog("Rollback Obtener Detalles C", ex2.Message);
                    }
                }
            }


            cone.Close();

            return detalles;
        }

        /// <summary>
        /// Follows the same selection rules as ObtenerDetalles but fills Detalles2, putting
        /// clavemesa into idcuenta and clave into idproducto, and leaving out description, station
        /// and separator. When devuelvetipo gives neither 1 nor 3, q1 stays null and no transaction
        /// is opened.
        /// </summary>
        public List<Detalles2> ObtenerDetalles2(string id)
        {
            int valida = 0;
            List<Detalles2> detalles = new List<Detalles2>();
            SqlConnection cone = new SqlConnection(cadenaConexion);
            cone.Open();

            valida = devuelvetipo(id);

            string q1 = null;
            SqlCommand comando = cone.CreateCommand();

            if (valida == 1)
            {
                if (!versionSR.Equals("SOFTRESTAURANT10"))
                {
                    q1 = "SELECT det.clavemesa,clave," +
                        " precio, det.cantidad,det.modificador,det.comentario," +
                        "  isnull(det.descuento, 0)descuento, " +
                        "isnull(det.tiempo,''),isnull(det.idtipodescuento,'')idtipodescuento," +
                        "isnull(det.comentariodescuento,'')comentariodescuento, " +
                        "isnull(movimiento,0)movimiento,  " +
                        "isnull(hora, GETDATE())hora, " +
                        "isnull(idproductocompuesto,'')idproductocompuesto, " +
                        "isnull(productocompuestoprincipal,0)productocompuestoprincipal,det.idcomanda " +
                        "FROM detallescuentas det, cuentas c where det.clavemesa=c.clavemesa" +
                        " AND c.clavemesero = @id";
                    // The waiter id is bound as a parameter only in this branch; the other branch
                    // embeds it in the text with apostrophes doubled.
                    comando.Parameters.Add("@id", SqlDbType.VarChar).Value = id;
                }
                else
                {
                    q1 = "SELECT det.clavemesa,clave, precio, det.cantidad,det.modificador,det.comentario,  isnull(det.descuento, 0) as descuento," +
                            " isnull(det.tiempo,''),isnull(det.idtipodescuento,'') as idtipodescuento," +
                            "isnull(det.comentariodescuento,'') as comentariodescuento, " +
                            "isnull(movimiento,0) as movimiento,  isnull(hora, GETDATE()) as hora, " +
                            "isnull(idproductocompuesto,'') as idproductocompuesto, isnull(productocompuestoprincipal,0) as productocompuestoprincipal," +
                            "det.idcomanda " +
                            "FROM detallescuentas det, cuentas c where det.clavemesa=c.clavemesa" +
                            " AND c.clavemesero = '" + (id ?? "").Replace("'", "''") + "'";
                }
            }
            else if (valida == 3)
            {
                q1 = "SELECT clavemesa,clave, precio, cantidad , modificador, comentario," +
                    "  isnull(descuento, 0) as descuento, isnull(tiempo,'') as tiempo," +
                    " isnull(idtipodescuento,'') as idtipodescuento," +
                    "isnull(comentariodescuento,'') as comentariodescuento, " +
                    "isnull(movimiento,0) as movimiento, " +
                    "isnull(hora, GETDATE()) as hora, " +
                    "isnull(idproductocompuesto,'') as idproductocompuesto," +
                    "isnull(productocompuestoprincipal,0) as productocompuestoprincipal, " +
                    "idcomanda FROM detallescuentas";
            }

            if (q1 != null)
            {
                SqlTransaction tran = cone.BeginTransaction();
                comando.Connection = cone;
                comando.Transaction = tran;
                try
                {
                    /*Cross 3.1.9026 */
                    ApiCuentas.Models.MetodosGenerales.EjecutarComandoSR10(comando, q1, versionSR);
                    SqlDataReader sqlReader = comando.ExecuteReader(CommandBehavior.SingleResult);
                    while (sqlReader.Read())
                    {
                        Detalles2 det = new Detalles2();
                        // All three queries share these ordinals (0 to 14), so a change to one
                        // select list must be matched in the other two and here.
                        det.idcuenta = sqlReader.GetString(0);
                        det.idproducto = sqlReader.GetString(1);
                        det.precio = sqlReader.GetDecimal(2);
                        det.cantidad = sqlReader.GetDecimal(3);
                        det.modificador = sqlReader.GetBoolean(4);
                        det.comentario = sqlReader.GetString(5);
                        det.descuento = sqlReader.GetDecimal(6);
                        det.tiempo = sqlReader.GetString(7);
                        det.idtipodescuento = sqlReader.GetString(8);
                        det.comentariodescuento = sqlReader.GetString(9);
                        det.movimiento = sqlReader.GetInt32(10);
                        DateTime dt = sqlReader.GetDateTime(11);
                        det.hora = dt.ToString();
                        det.idproductocompuesto = sqlReader.GetString(12);
                        det.productocompprincipal = sqlReader.GetBoolean(13);
                        det.idcomanda = sqlReader.GetInt32(14);
                        detalles.Add(det);
                    }
                    sqlReader.Close();
                    comando.ExecuteNonQuery();
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    l.GuardaLog("Obtener Detalles 2", ex.Message);
                    try
                    {
                        tran.Rollback();
                    }
                    catch (Exception ex2)
                    {
                        l.GuardaLog("Rollback Obtener Detalles 2", ex2.Message);
                    }
                }
            }
            cone.Close();
            return detalles;
        }

        /// <summary>
        /// Returns every row of one account, with each column guarded so that a NULL becomes an
        /// empty string, 0, false or the current time. Every row is marked enviado = 1, and
        /// saledetailid is passed through for the cancellation rule in ActualizaDetalles.
        /// </summary>
        public List<Detalles2> ObtenerDetallesCuenta(string idcuenta)
        {
            List<Detalles2> detalles = new List<Detalles2>();
            SqlConnection cone = new SqlConnection(cadenaConexion);
            SqlDataReader sqlReader = null;
            cone.Open();

            SqlCommand comando = cone.CreateCommand();
            String q1 = "";
            if (!versionSR.Equals("SOFTRESTAURANT10"))
            {
                q1 = "SELECT clavemesa, clave, precio, cantidad, modificador,comentario," +
                        "  isnull(descuento, 0) as descuento, isnull(tiempo,'') as tiempo," +
                        "isnull(idtipodescuento,'') as idtipodescuento,isnull(comentariodescuento,'') as comentariodescuento," +
                        " isnull(movimiento,0) as movimiento, " +
                        " isnull(hora, GETDATE()) as hora," +
                        " isnull(idproductocompuesto,'') as idproductocompuesto, isnull(productocompuestoprincipal,0) as productocompuestoprincipal,idcomanda, " +
                        "isnull(nivel,0) as nivel, saledetailid" +
                        " FROM detallescuentas where clavemesa=@clavemesa";
            }
            else
            {
                q1 = "SELECT clavemesa, clave, precio, cantidad, modificador,comentario," +
                        "  isnull(descuento, 0) as descuento, isnull(tiempo,'') as tiempo," +
                        "isnull(idtipodescuento,'') as idtipodescuento,isnull(comentariodescuento,'') as comentariodescuento," +
                        " isnull(movimiento,0) as movimiento, " +
                        " isnull(hora, GETDATE()) as hora, isnull(idproductocompuesto,'') as idproductocompuesto, " +
                        "isnull(productocompuestoprincipal,0) as productocompuestoprincipal,idcomanda, isnull(nivel,0) as nivel, " +
                        "saledetailid" +
                        " FROM detallescuentas where clavemesa='" + (idcuenta ?? "").Replace("'", "''") + "'";
            }

            // @clavemesa is bound in both cases, although the second query embeds the key in its
            // text instead of using the parameter.
            comando.Parameters.Add("@clavemesa", SqlDbType.VarChar).Value = idcuenta;
            SqlTransaction tran = cone.BeginTransaction();
            comando.Connection = cone;
            comando.Transaction = tran;
            try
            {
                /*Cross 3.1.9026 */
                ApiCuentas.Models.MetodosGenerales.EjecutarComandoSR10(comando, q1, versionSR);
                sqlReader = comando.ExecuteReader(CommandBehavior.SingleResult);
                while (sqlReader.Read())
                {
                    Detalles2 det = new Detalles2();
                    det.idcuenta = sqlReader.IsDBNull(0) ? "" : sqlReader.GetString(0);
                    det.idproducto = sqlReader.IsDBNull(1) ? "" : sqlReader.GetString(1);
                    det.precio = sqlReader.IsDBNull(2) ? 0 : sqlReader.GetDecimal(2);
                    det.cantidad = sqlReader.IsDBNull(3) ? 0 : sqlReader.GetDecimal(3);
                    det.modificador = (sqlReader.IsDBNull(4) ? false : sqlReader.GetBoolean(4));
                    det.comentario = sqlReader.IsDBNull(5) ? "" : sqlReader.GetString(5);
                    det.descuento = sqlReader.IsDBNull(6) ? 0 : sqlReader.GetDecimal(6);
                    det.tiempo = sqlReader.IsDBNull(7) ? "" : sqlReader.GetString(7);
                    det.idtipodescuento = sqlReader.IsDBNull(8) ? "" : sqlReader.GetString(8);
                    det.comentariodescuento = sqlReader.IsDBNull(9) ? "" : sqlReader.GetString(9);
                    det.movimiento = sqlReader.IsDBNull(10) ? 0 : sqlReader.GetInt32(10);
                    DateTime dt = sqlReader.IsDBNull(11) ? DateTime.Now : sqlReader.GetDateTime(11);
                    if (!string.IsNullOrEmpty(dt.ToString()))
                    {
                        det.hora = dt.ToString();
                    }
                    else
                    {
                        det.hora = DateTime.Now.ToString();
                    }
                    det.idproductocompuesto = sqlReader.IsDBNull(12) ? "" : sqlReader.GetString(12);
                    det.productocompprincipal = sqlReader.IsDBNull(13) ? false : sqlReader.GetBoolean(13);
                    det.idcomanda = sqlReader.IsDBNull(14) ? 0 : sqlReader.GetInt32(14);
                    // nivel is read as a decimal and cast to int, which drops the fraction: 2.0
                    // gives 2 and 2.7 gives 2.
                    det.nivel = sqlReader.IsDBNull(15) ? 0 : (int)sqlReader.GetDecimal(15);
                    det.enviado = 1;
                    det.saledetailid = sqlReader.IsDBNull(16) ? "" : sqlReader.GetString(16);
                    detalles.Add(det);
                }
                sqlReader.Close();
                comando.ExecuteNonQuery();
                tran.Commit();
                Console.WriteLine("Se ejecuto correctamente la transacción");
            }
            catch (Exception ex)
            {
                l.GuardaLog("Obtener Detalles Cuenta", ex.Message);
                // The reader is closed before the rollback so that the rollback does not run while
                // a reader is still open on the connection.
                if (sqlReader!= null)
                {
                    if (!sqlReader.IsClosed)
                    {
                        sqlReader.Close();
                    }
                }
                try
                {
                    tran.Rollback();
                }
                catch (Exception ex2)
                {
                    l.GuardaLog("Rollback Obtener Detalles Cuenta", ex2.Message);
                }
            }
            cone.Close();
            return detalles;
        }

        /// <summary>
        /// Returns 3 whenever the first configuracion row has comanderopuedevermesas true, whatever
        /// the waiter's type; otherwise it returns meseros.tipo for id, or 0 when no waiter
        /// matches. Example: flag false and tipo 1 give 1, so the callers filter by that waiter.
        /// There is no try block, so a failing query propagates to the calling method.
        /// </summary>
        int devuelvetipo(string id)
        {
            int valida = 0;
            SqlConnection cone = new SqlConnection(cadenaConexion);
            cone.Open();
            SqlCommand comando = cone.CreateCommand();
            comando.Connection = cone;

            comando.CommandText = "SELECT comanderopuedevermesas FROM configuracion";
            SqlDataReader sqlReader = comando.ExecuteReader(CommandBehavior.SingleResult);
            if (sqlReader.Read())
            {
                if (sqlReader.GetBoolean(0))
                {
                    sqlReader.Close();
                    cone.Close();
                    return 3;
                }
            }
            sqlReader.Close();


            comando.CommandText = "SELECT tipo FROM meseros WHERE idmesero=@id";
            comando.Parameters.Add("@id", SqlDbType.VarChar).Value = id;
            sqlReader = comando.ExecuteReader(CommandBehavior.SingleResult);
            if (sqlReader.Read())
            {
                valida = sqlReader.GetInt32(0);
            }
            sqlReader.Close();
            cone.Close();

            return valida;
        }

        /// <summary>
        /// Returns 1 when the account exists with imprimir false, 4 when imprimir is true, and 3
        /// when no row exists. A null key or a caught exception leaves 0, and InsertarDetalle
        /// returns that as its code.
        /// </summary>
        int validaExistenciaCuenta(string clavemesa)
        {
            int valida = 0;
            SqlConnection cone = new SqlConnection(cadenaConexion);
            cone.Open();
            if (clavemesa != null)
            {
                string query = "SELECT imprimir FROM cuentas WHERE clavemesa=@clavemesa";
                try
                {
                    SqlCommand comando = new SqlCommand(query, cone); ;
                    comando.Parameters.Add("@clavemesa", SqlDbType.VarChar).Value = clavemesa;
                    SqlDataReader drResult = comando.ExecuteReader();
                    if (drResult != null)
                    {
                        if (drResult.HasRows && drResult.Read())
                        {
                            if (drResult.GetBoolean(0) == false)
                            {
                                valida = 1;
                            }
                            else
                            {
                                valida = 4; //cuenta cerrada
                            }
                        }
                        else
                        {
                            valida = 3;
                        }
                    }
                    drResult.Close();
                }
                catch (Exception ex)
                {
                    l.GuardaLog("Valida existencia cuenta", ex.Message);
                }
            }
            cone.Close();
            return valida;
        }

        /// <summary>
        /// Reads usarcomandas from the first configuracion row; no row, or an exception, gives
        /// false, which turns the slip check off.
        /// </summary>
        bool validaUsarComanda()
        {
            bool valida = false;
            SqlConnection cone = new SqlConnection(cadenaConexion);
            cone.Open();
            string query = "SELECT usarcomandas FROM configuracion";
            try
            {
                SqlCommand comando = new SqlCommand(query, cone); ;
                SqlDataReader drResult = comando.ExecuteReader();
                if (drResult != null)
                {
                    if (drResult.HasRows && drResult.Read())
                    {
                        valida = drResult.GetBoolean(0);
                    }
                }

            }
            catch (Exception ex)
            {
                l.GuardaLog("Valida usar comanda", ex.Message);
            }
            cone.Close();
            return valida;
        }

        /// <summary>
        /// Runs in two steps. First, the account's waiter must own at least one slip row, otherwise
        /// the result is 5. Then the folio is looked up among that waiter's slips: not found gives 6, used
        /// gives 7, free gives 1. Example: the waiter owns slips 100 to 110 and folio "105" has
        /// usado 0, which gives 1. A null folio or an exception gives 0.
        /// </summary>
        int validaFoliosComanda(string foliocomanda, string clavemesa)
        {
            int valida = 0;
            SqlConnection cone = new SqlConnection(cadenaConexion);
            cone.Open();
            if (foliocomanda != null)
            {
                string query = "SELECT folio, usado FROM comandas WHERE idmesero = (SELECT TOP 1 clavemesero from cuentas where clavemesa = @clavemesa)";
                try
                {
                    SqlCommand comando = new SqlCommand(query, cone);
                    comando.Parameters.Add("@clavemesa", SqlDbType.VarChar).Value = clavemesa;
                    SqlDataReader drResult = comando.ExecuteReader();
                    if (drResult != null)
                    {
                        if (drResult.HasRows)
                        {
                            // The first reader is closed before the second query because both run
                            // on the same connection.
                            drResult.Close();
                            comando.Parameters.Clear();
                            // This lookup filters by folio and the account's waiter, the same
                            // rows actualizaFolio marks, so a folio held by another waiter gives 6.
                            query = "SELECT usado FROM comandas WHERE folio = @folio AND idmesero = (SELECT TOP 1 clavemesero from cuentas where clavemesa = @clavemesa)";
                            comando = new SqlCommand(query, cone);
                            comando.Parameters.Add("@folio", SqlDbType.VarChar).Value = foliocomanda;
                            comando.Parameters.Add("@clavemesa", SqlDbType.VarChar).Value = clavemesa;
                            drResult = comando.ExecuteReader();
                            if (drResult != null)
                            {
                                if (drResult.HasRows && drResult.Read())
                                {
                                    if (!drResult.GetBoolean(0))
                                    {
                                        valida = 1;
                                    }
                                    else
                                    {
                                        valida = 7; // comanda ya usada
                                    }
                                }
                                else
                                {
                                    valida = 6; // comanda inexistente
                                }
                            }
                        }
                        else
                        {
                            valida = 5; // no tiene comanda
                        }
                    }

                }
                catch (Exception ex)
                {
                    l.GuardaLog("Valida Folios Comanda", ex.Message);
                }
            }
            cone.Close();
            return valida;
        }

        /// <summary>
        /// Sends every item's a.Desencripta(idproducto) value as one VALUES list with apostrophes
        /// doubled, and returns those not found in productos, each passed through a.Encripta,
        /// followed by "9". Example: items X and Y where only X exists give [Encripta(Y), "9"]. An
        /// empty item list produces "VALUES" with nothing after it, the query fails, and the empty
        /// result counts as all found.
        /// </summary>
        List<string> validaExistenProductos(List<Detalles2> det)
        {
            List<string> productos_no_exist = new List<string>();

            SqlConnection cone = new SqlConnection(cadenaConexion);
            cone.Open();
            try
            {
                string query_union = "";

                Accion a = new Accion();
                for (int i = 0; i < det.Count; i++)
                {
                    query_union = query_union + "('" + (a.Desencripta(det[i].idproducto) ?? "").Replace("'", "''") + "')";
                    if ((i + 1) < det.Count)
                    {
                        query_union = query_union + ",";
                    }
                }
                // The inner query marks each sent product 1 or 0 according to whether a matching
                // productos row exists; the outer query keeps only the 0s.
                SqlCommand comando_cuenta = new SqlCommand("Select producto from(SELECT producto,CASE WHEN EXISTS(SELECT idproducto FROM productos U WHERE  E.producto = U.idproducto) THEN 1 ELSE 0 END AS [Status]FROM   (VALUES" + query_union + ") E(producto)) AS R where status = 0", cone);
                SqlDataReader drCuenta = comando_cuenta.ExecuteReader();
                while (drCuenta.Read())
                {
                    // No exist
                    productos_no_exist.Add(a.Encripta(drCuenta.GetString(0)));
                }
                drCuenta.Close();
                // The "9" is appended only after at least one missing product, so an empty list
                // means the check passed or threw.
                if (productos_no_exist.Count > 0)
                {
                    productos_no_exist.Add("9"); // Productos inexistentes en arreglo
                }
            }
            catch (Exception ex)
            {
                l.GuardaLog("Valida productos no existen", ex.Message);
            }

            cone.Close();

            return productos_no_exist;
        }

        /// <summary>
        /// Returns the sent products that have a productosdetalle row with bloqueado = 1, each
        /// passed through a.Encripta, followed by "8". A product sent twice in one batch appears
        /// twice, because each VALUES row is joined on its own. An exception returns an empty list,
        /// which InsertarDetalle treats as nothing suspended.
        /// </summary>
        List<string> validaProductosSuspendidos(List<Detalles2> det)
        {
            List<string> productos_suspendidos = new List<string>();

            SqlConnection cone = new SqlConnection(cadenaConexion);
            cone.Open();
            try
            {
                if (det != null)
                {
                    string query_union = "";

                    Accion a = new Accion();
                    for (int i = 0; i < det.Count; i++)
                    {
                        query_union = query_union + "('" + (a.Desencripta(det[i].idproducto) ?? "").Replace("'", "''") + "')";
                        if ((i + 1) < det.Count)
                        {
                            query_union = query_union + ",";
                        }
                    }
                    SqlCommand comando_select = new SqlCommand("select idproducto from (VALUES" + query_union + ") E(producto) inner join productosdetalle as p on E.producto = p.idproducto where bloqueado = 1", cone);
                    SqlDataReader drSelect = comando_select.ExecuteReader();
                    if (drSelect != null && drSelect.HasRows)
                    {
                        // SI EXISTEN PRODUCTOS SUSPENDIDOS
                        while (drSelect.Read())
                        {
                            productos_suspendidos.Add(a.Encripta(drSelect.GetString(0)));
                        }
                        drSelect.Close();
                        if (productos_suspendidos != null && productos_suspendidos.Count > 0)
                        {
                            productos_suspendidos.Add("8"); // Productos suspendidos en arreglo
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                l.GuardaLog("Valida productos suspendidos", ex.Message);
            }

            cone.Close();

            return productos_suspendidos;
        }

        /// <summary>
        /// Returns up to 10 unused folios for the waiter. They are read with GetString, so they are
        /// text and sort as text: "100" comes before "99". A SqlException appends "-1" after any
        /// folios already read; other exception types are not caught here.
        /// </summary>
        public List<String> comandasDisponibles(string idmesero)
        {
            List<string> folios = new List<string>();
            SqlConnection cone = new SqlConnection(cadenaConexion);
            cone.Open();
            try
            {
                string query = "SELECT top 10 folio FROM comandas WHERE idmesero = @idmesero AND usado = 0 order by folio";
                SqlCommand comando = new SqlCommand(query, cone);
                comando.Parameters.Add("@idmesero", SqlDbType.VarChar).Value = idmesero;
                SqlDataReader drResult = comando.ExecuteReader();
                while (drResult.Read())
                {
                    folios.Add(drResult.GetString(0));
                }

            }
            catch (SqlException ex)
            {
                l.GuardaLog("Comandas Disponibles", ex.Message);
                folios.Add("-1"); //ERROR DE COMANDO SQL
            }

            cone.Close();
            return folios;
        }

        /// <summary>
        /// Runs the same query as comandasDisponibles but wraps each folio in a Comanda with usado
        /// 0. A SqlException returns the rows read so far, with no error marker.
        /// </summary>
        public List<ApiDetalles.Models.Comanda> getComandasDisponibles(string idmesero)
        {
            List<ApiDetalles.Models.Comanda> comandas = new List<ApiDetalles.Models.Comanda>();
            SqlConnection cone = new SqlConnection(cadenaConexion);
            cone.Open();
            try
            {
                string query = "SELECT top 10 folio FROM comandas WHERE idmesero = @idmesero AND usado = 0 order by folio";
                SqlCommand comando = new SqlCommand(query, cone);
                comando.Parameters.Add("@idmesero", SqlDbType.VarChar).Value = idmesero;
                SqlDataReader drResult = comando.ExecuteReader();
                while (drResult.Read())
                {
                    ApiDetalles.Models.Comanda comanda = new ApiDetalles.Models.Comanda();
                    comanda.folio = drResult.GetString(0);
                    comanda.idmesero = idmesero;
                    comanda.usado = 0;
                    comandas.Add(comanda);
                }

            }
            catch (SqlException ex)
            {
                l.GuardaLog("Comandas Disponibles", ex.Message);
            }

            cone.Close();
            return comandas;
        }

        /// <summary>
        /// Marks a folio as used only when it belongs to the account's current waiter; a folio held
        /// by another waiter is left unchanged, and no error is returned.
        /// </summary>
        public void actualizaFolio(string folio, string idcuenta)
        {
            SqlConnection cone = new SqlConnection(cadenaConexion);
            cone.Open();
            try
            {
                SqlCommand comando = new SqlCommand("UPDATE comandas SET usado = 1 WHERE folio=@folio AND idmesero=(SELECT TOP 1 clavemesero FROM cuentas WHERE clavemesa = @idcuenta)", cone);
                comando.Parameters.Add("@idcuenta", SqlDbType.VarChar).Value = idcuenta;
                comando.Parameters.Add("@folio", SqlDbType.VarChar).Value = folio;
                comando.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                l.GuardaLog("Actualiza Folio", ex.Message);
            }
            cone.Close();
        }

        /// <summary>
        /// Appends a row to cuentas_procesar with contador 0 and returns whether the insert
        /// succeeded. An empty idcuenta returns false without touching the database, and a null
        /// idcuenta throws at Equals. Only SqlException is caught.
        /// </summary>
        public bool insertaCuentasProcesar(string idcuenta, int idcomanda, int productos)
        {
            bool response = false;
            if (!idcuenta.Equals(""))
            {
                SqlConnection cone = new SqlConnection(cadenaConexion);
                cone.Open();

                try
                {
                    SqlCommand comando = cone.CreateCommand();
                    comando.Transaction = cone.BeginTransaction();
                    // The next id is 1 for an empty table and otherwise the highest id plus one:
                    // ids 1 to 7 give 8. The read and the insert below run in one transaction
                    // that holds a table lock, so concurrent calls take turns.
                    comando.CommandText = "SELECT CASE WHEN (SELECT COUNT(*) from cuentas_procesar WITH (TABLOCKX, HOLDLOCK)) = 0 THEN 1 ELSE (SELECT TOP 1 id FROM cuentas_procesar WITH (TABLOCKX, HOLDLOCK) order by id DESC) +1 END AS [idincremental]";
                    SqlDataReader drResult = comando.ExecuteReader();
                    int id_incremental = 1;
                    if (drResult.HasRows && drResult.Read())
                    {
                        id_incremental = drResult.GetInt32(0);
                    }
                    drResult.Close();

                    comando.CommandText = "INSERT INTO cuentas_procesar (id,idcuenta, idcomanda, productos,contador) values (@id,@idcuenta,@idcomanda,@productos,0)";
                    comando.Parameters.Add("@id", SqlDbType.Int).Value = id_incremental;
                    comando.Parameters.Add("@idcuenta", SqlDbType.VarChar).Value = idcuenta;
                    comando.Parameters.Add("@idcomanda", SqlDbType.VarChar).Value = idcomanda;
                    comando.Parameters.Add("@productos", SqlDbType.Int).Value = productos;
                    comando.ExecuteNonQuery();
                    comando.Transaction.Commit();
                    response = true;
                }
                catch (SqlException ex)
                {
                    response = false;
                    l.GuardaLog("Guarda ProcesarComandas", ex.Message);
                }

                cone.Close();
            }
            return response;
        }

        /// <summary>
        /// Lists level-0 items on the table's open tickets (unprinted, unpaid, not cancelled) whose
        /// product has CAPTURAR_PENDIENTES and a modifier group that is still short of modifiers.
        /// Groups with forced capture and a positive maximum are dropped by the inner CASE.
        /// capturados sums the level-1 modifier quantities from that group under the same compound
        /// id.
        /// </summary>
        public List<ApiDetalles.Models.DetallesPendientes> getPendientes(string mesa)
        {
            List<ApiDetalles.Models.DetallesPendientes> pedientes = new List<ApiDetalles.Models.DetallesPendientes>();
            using (SqlConnection cone = new SqlConnection(cadenaConexion))
            {
                cone.Open();
                try
                {
                    // The outer CASE drops a group once capturados reaches maximomodificadores ×
                    // cantidad. Example: maximum 2 and quantity 3 need 6, so 4 captured keeps the
                    // row and 6 drops it. A maximum of 0 never drops it. Results are ordered by
                    // movement, then product.
                    string query = "SELECT cantidad,idproducto,idproductocompuesto,idgruposmodificadores,capturados FROM (" +
                        "SELECT tcd.cantidad,tcd.idproducto,tcd.idproductocompuesto,gmp.idgruposmodificadores ," +
                        "( ISNULL((SELECT CAST(sum(cantidad) AS INT) FROM tempcheqdet INNER JOIN modificadores ON tempcheqdet.idproducto = modificadores.idmodificador WHERE " +
                        "modificadores.idproducto = tcd.idproducto AND tempcheqdet.idproductocompuesto = tcd.idproductocompuesto AND modificadores.idgruposmodificadores = gmp.idgruposmodificadores" +
                        " and nivel=1),0)) AS capturados,tcd.movimiento,gmp.maximomodificadores,nivel" +
                        " FROM tempcheqdet AS tcd INNER JOIN gruposmodificadoresproductos AS gmp ON tcd.idproducto=gmp.idproducto" +
                        " LEFT JOIN productos AS p ON tcd.idproducto = p.idproducto LEFT JOIN tempcheques as tc ON tcd.foliodet = tc.folio" +
                        " WHERE p.CAPTURAR_PENDIENTES = 1 AND tc.mesa = @mesa AND tc.impreso=0 AND tc.pagado = 0 AND tc.cancelado = 0" +
                        " AND (CASE WHEN gmp.forzarcaptura = 1 AND gmp.maximomodificadores = 0 THEN 1 WHEN gmp.forzarcaptura = 1 AND" +
                        " gmp.maximomodificadores > 0 THEN 0 ELSE 1 END) = 1) AS QUERY WHERE (CASE WHEN maximomodificadores > 0 AND capturados >= (maximomodificadores * cantidad) " +
                        " THEN 0 ELSE 1 END) = 1 AND nivel = 0 ORDER BY movimiento,idproducto";
                    SqlCommand comando_select = new SqlCommand(query, cone);
                    comando_select.Parameters.Add("@mesa", SqlDbType.VarChar).Value = mesa;
                    SqlDataReader drSelect = comando_select.ExecuteReader();
                    while (drSelect.Read())
                    {
                        pedientes.Add(new ApiDetalles.Models.DetallesPendientes
                        {
                            cantidad = drSelect.GetDecimal(0),
                            idproducto = drSelect.GetString(1),
                            idproductocompuesto = drSelect.GetString(2),
                            idgruposmodificadores = drSelect.GetString(3),
                            capturados = drSelect.GetInt32(4)
                        });
                    }
                }
                catch (SqlException ex)
                {
                    // Only SqlException is caught, and the rows read before the failure are still
                    // returned.
                    l.GuardaLog("Detalles pendientes", ex.Message);
                }
                finally
                {
                    cone.Close();
                }
            }
            return pedientes;
        }

        /// <summary>
        /// The instance field is read once per DetallesManager and is used by the Obtener* methods;
        /// InsertarDetalle and GuardaDetalles read the same setting again into locals.
        /// </summary>
        String versionSR = ConfigurationManager.AppSettings["softrestaurant"];
        Logs l = new Logs();
        /// <summary>
        /// Static initializers run in textual order, so cc must stay declared above cadenaConexion,
        /// which calls cc.getConnectionString() when the class is first used.
        /// </summary>
        public static Cadena cc = new Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
        static string cadenaConexion = cc.getConnectionString();
    }
}
