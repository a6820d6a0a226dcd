/*
 * Saves quick-sale orders to SQL Server in one transaction and answers lookups about them, with
 * each public call opening its own connection from the stored connection string.
 * EnviarCuentaRapida drives the write path. InsertaCuenta creates the header row under a new GUID,
 * then InsertaDetalle and InsertaPago write the items and the optional payment keyed by that same
 * GUID in foliokiosco, and the transaction commits only after all three succeed.
 * ObtenerProductosFaltantes and ObtenerProductosSuspendidos share ValidarProductos to list codes
 * that are absent or blocked, and ObtenerFolioSR reads back the print data for a GUID. The other
 * private helpers read shift, area, series and order numbers and write check rows, always using
 * the connection and transaction their caller passes in.
 */
using CadConexion;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using WebServiceSRCM.Areas.ApiCuentas.Models;
using WebServiceSRCM.Areas.ApiG.Models;

namespace WebServiceSRCM.Areas.ApiL.Models
{
    /// <summary>
    /// Keeps no state between calls beyond the connection string and the logger, so each public
    /// method works only with the connection it opens itself.
    /// </summary>
    public class CuentaRapidaManager
    {
        #region Propiedades

        /// <summary>
        /// Read once from Cadena at construction; every public method builds a fresh SqlConnection
        /// from it instead of holding one open.
        /// </summary>
        private readonly string cadenaConexion;
        /// <summary>
        /// Shared logger for the public methods; each catch records only the exception message,
        /// under a label naming the operation.
        /// </summary>
        private readonly Logs l;
        #endregion

        #region Constructor

        /// <summary>
        /// cc must not be null, since its connection string is read immediately and never read
        /// again.
        /// </summary>
        public CuentaRapidaManager(Cadena cc)
        {
            cadenaConexion = cc.getConnectionString();
            l = new Logs();
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Returns the GUID of the saved order as a string. The header, items and payment are
        /// written in that order inside one transaction; any failure rolls back, is logged and is
        /// rethrown, so a returned id always belongs to a committed order.
        /// </summary>
        public string EnviarCuentaRapida(CuentaRapida cuenta)
        {
            string idCuenta = string.Empty;

            using (SqlConnection connection = new SqlConnection(cadenaConexion))
            {
                try
                {
                    connection.Open();
                    // All three inserts share this transaction so the header, items and payment
                    // are committed together or not at all.
                    using (SqlTransaction transaction = connection.BeginTransaction())
                    {
                        try
                        {
                            // Discount and discount amount are always written as zero here. When a
                            // payment is present, its method id lets InsertaCuenta place the whole
                            // total in one payment-type column; without a payment the
                            // null-conditional passes null.
                            idCuenta = this.InsertaCuenta(connection, transaction, cuenta.IdArea, cuenta.IdEstacion, cuenta.Total, decimal.Zero, decimal.Zero, cuenta.Fecha, cuenta.IdDispositivo, cuenta.TipoVentaRapido, cuenta.Sistema, cuenta.Personas, cuenta.ClaveMesa, cuenta.Pago?.idformapago, cuenta.Imprimir);

                            // Must run after InsertaCuenta because it needs the generated GUID; a
                            // null or empty item list leaves a header-only order.
                            this.InsertaDetalle(connection, transaction, idCuenta, cuenta.IdEstacion, cuenta.Fecha, cuenta.IdDispositivo, cuenta.Detalles);

                            if (cuenta.Pago != null)
                            {
                                // Payment is optional; without it the order keeps no cuentaspagos
                                // row and all four payment-type amounts stay zero.
                                this.InsertaPago(connection, transaction, idCuenta, cuenta.Pago);
                            }

                            // Commit runs only after every insert has returned; an exception from
                            // any step goes to the rollback below with nothing committed.
                            transaction.Commit();
                        }
                        catch
                        {
                            if (transaction != null)
                            {
                                // A rollback failure is swallowed so that the rethrow below
                                // reports the original error rather than the rollback's.
                                try
                                {
                                    transaction.Rollback();
                                }
                                catch { }
                            }

                            throw;
                        }
                    }
                }
                catch (Exception err)
                {
                    // Catches errors from opening the connection, from the inserts and from the
                    // commit alike, logs them under one label and rethrows, so the caller gets the
                    // exception instead of an id.
                    l.GuardaLog("Cuenta en espera", err.Message);
                    throw;
                }
                finally
                {
                    connection.Close();
                }
            }

            return idCuenta;
        }

        /// <summary>
        /// Returns the item product codes that have no productos row. Any failure is logged and
        /// yields an empty list, including a null item list or an empty one (which leaves nothing
        /// after VALUES in the generated SQL). Callers therefore cannot tell a failed check from an
        /// order whose products all exist.
        /// </summary>
        public IList<string> ObtenerProductosFaltantes(CuentaRapida cuenta)
        {
            IList<string> lst = new List<string>();

            using (SqlConnection connection = new SqlConnection(cadenaConexion))
            {
                try
                {
                    connection.Open();

                    // Mode 1 of ValidarProductos reports codes missing from productos; no
                    // transaction is passed because this only reads.
                    lst = this.ValidarProductos(connection, null, cuenta.Detalles, 1);

                }
                catch (Exception err)
                {
                    l.GuardaLog("Obtener productos existentes", err.Message);
                }
                finally
                {
                    connection.Close();
                }
            }


            return lst;
        }

        /// <summary>
        /// Same flow and error handling as ObtenerProductosFaltantes, but mode 2 returns the codes
        /// whose productosdetalle row has bloqueado = 1. Codes with no productosdetalle row are not
        /// reported by this check.
        /// </summary>
        public IList<string> ObtenerProductosSuspendidos(CuentaRapida cuenta)
        {
            IList<string> lst = new List<string>();

            using (SqlConnection connection = new SqlConnection(cadenaConexion))
            {
                try
                {
                    connection.Open();

                    lst = this.ValidarProductos(connection, null, cuenta.Detalles, 2);

                }
                catch (Exception err)
                {
                    l.GuardaLog("Obtener productos existentes", err.Message);
                }
                finally
                {
                    connection.Close();
                }
            }


            return lst;
        }

        /// <summary>
        /// Returns the print body and footer stored on the cuentas row whose foliokiosco matches
        /// the given GUID text, serialized as JSON. A blank argument, no matching row or a logged
        /// error leaves cr null, which Json.NET serializes as the text null.
        /// </summary>
        public string ObtenerFolioSR(string folioKiosco)
        {
            CuentaRapidaImpresion cr = null;

            if (!string.IsNullOrWhiteSpace(folioKiosco))
            {
                using (SqlConnection connection = new SqlConnection(cadenaConexion))
                {
                    try
                    {
                        connection.Open();

                        using (SqlCommand cmd = connection.CreateCommand())
                        {
                            cmd.Connection = connection;

                            // The folio is bound as a VarChar parameter and compared with
                            // foliokiosco, the uniqueidentifier column that InsertaCuenta fills
                            // with the order GUID.
                            cmd.Parameters.Add("@foliokiosco", SqlDbType.VarChar).Value = folioKiosco;
                            cmd.CommandText = "select datosimpresion,pieimpresion from cuentas where foliokiosco=@foliokiosco";
                            var dr = cmd.ExecuteReader(CommandBehavior.SingleResult);

                            // If several rows match, each one overwrites cr, so the last row read
                            // is the one returned.
                            while (dr.Read())
                            {
                                // GetString requires both columns to hold non-null text: column 0
                                // becomes DatosImpresion and column 1 becomes PieImpresion.
                                cr = new CuentaRapidaImpresion() { DatosImpresion = dr.GetString(0), PieImpresion = dr.GetString(1) };
                            }

                            dr.Close();
                        }
                    }
                    catch (Exception err)
                    {
                        l.GuardaLog("Obtener folio asignado por Soft Restaurant", err.Message);
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }


            return JsonConvert.SerializeObject(cr);
        }

        /// <summary>
        /// Inserts the cuentas header and returns its GUID for the child rows. Many columns get
        /// fixed values: an empty clavemesero and idmesa, prueba 0, tiposervicio 3, procesado 0,
        /// and editado and enviadosr false. The payment method, when given, decides which of
        /// efectivo, tarjeta, vales or otros receives the full total.
        /// </summary>
        private string InsertaCuenta(SqlConnection connection, SqlTransaction transaction, string idArea, string idEstacion, decimal total, decimal descuento, decimal descuentoImporte, DateTime fecha, int idDispositivo, int tipoVentaRapido, int sistema, int personas, string claveMesa, string idformapago, int imprimir)
        {
            // The GUID is generated here rather than by the database, so it is known before the
            // insert and can be returned and reused as foliokiosco in detallescuentas and
            // cuentaspagos.
            string idCuenta = Guid.NewGuid().ToString();
            // Replacing null with empty keeps the Length check below from throwing and stores an
            // empty table key.
            claveMesa = claveMesa == null ? string.Empty : claveMesa;
            using (SqlCommand cmd = connection.CreateCommand())
            {
                cmd.Connection = connection;
                if (transaction != null)
                {
                    cmd.Transaction = transaction;
                }

                cmd.Parameters.Add("@mesero", SqlDbType.VarChar).Value = string.Empty;
                // Keys over 15 characters are cut to their first 15: "MESA-TERRAZA-0012" (17
                // characters) is stored as "MESA-TERRAZA-00".
                cmd.Parameters.Add("@mesa", SqlDbType.VarChar).Value = claveMesa.Length > 15 ? claveMesa.Substring(0, 15) : claveMesa;
                cmd.Parameters.Add("@folio", SqlDbType.UniqueIdentifier).Value = Guid.Parse(idCuenta);
                // A zero or negative guest count is stored as 1: personas 0 becomes 1, while 4
                // stays 4.
                cmd.Parameters.Add("@personas", SqlDbType.Int).Value = personas > 0 ? personas : 1;
                cmd.Parameters.Add("@idarea", SqlDbType.VarChar).Value = idArea;
                cmd.Parameters.Add("@imprimir", SqlDbType.Int).Value = imprimir;
                // @estacion is bound once but appears twice in the VALUES list, so estacion and
                // estacion_imprimir both receive the same station.
                cmd.Parameters.Add("@estacion", SqlDbType.VarChar).Value = idEstacion;
                cmd.Parameters.Add("@prueba", SqlDbType.Int).Value = 0;
                cmd.Parameters.Add("@tiposervicio", SqlDbType.Int).Value = 3;
                cmd.Parameters.Add("@total", SqlDbType.Decimal).Value = total;
                cmd.Parameters.Add("@formadepago", SqlDbType.VarChar).Value = string.Empty;
                cmd.Parameters.Add("@cantidad", SqlDbType.Decimal).Value = 0;
                cmd.Parameters.Add("@cambio", SqlDbType.Decimal).Value = 0;
                cmd.Parameters.Add("@impbt", SqlDbType.Bit).Value = false;
                cmd.Parameters.Add("@idmesa", SqlDbType.VarChar).Value = string.Empty;
                cmd.Parameters.Add("@editado", SqlDbType.Bit).Value = false;
                cmd.Parameters.Add("@enviadosr", SqlDbType.Bit).Value = false;
                cmd.Parameters.Add("@descuento", SqlDbType.Decimal).Value = descuento;
                cmd.Parameters.Add("@subtotal", SqlDbType.Decimal).Value = 0;
                cmd.Parameters.Add("@totalimpuesto1", SqlDbType.Decimal).Value = 0;
                cmd.Parameters.Add("@descimporte", SqlDbType.Decimal).Value = descuentoImporte;
                cmd.Parameters.Add("@procesado", SqlDbType.Int).Value = 0;
                cmd.Parameters.Add("@fecha", SqlDbType.DateTime).Value = fecha;
                cmd.Parameters.Add("@sistema", SqlDbType.Int).Value = sistema;
                cmd.Parameters.Add("@dispositivo", SqlDbType.Int).Value = idDispositivo;
                cmd.Parameters.Add("@tipoventarapido", SqlDbType.Int).Value = tipoVentaRapido;


                // At most one of these four receives the total; all stay zero when no payment
                // method id is given.
                decimal importeEfectivo = 0, importeTarjeta = 0, importeVales = 0, importeOtros = 0;

                if (!string.IsNullOrWhiteSpace(idformapago))
                {
                    using (SqlCommand cmdPago = connection.CreateCommand())
                    {
                        cmdPago.Connection = connection;

                        if (transaction != null)
                        {
                            cmdPago.Transaction = transaction;
                        }

                        cmdPago.Parameters.Add("@idformadepago", SqlDbType.VarChar).Value = idformapago;
                        // The lookup runs on the same connection and transaction, before the
                        // header insert it feeds.
                        cmdPago.CommandText = "select tipo from formasdepago where idformadepago=@idformadepago";

                        // The tipo value is unboxed as decimal, so the column must come back as
                        // decimal. If the id has no row, ExecuteScalar returns null and the cast
                        // throws, which aborts the whole order through the caller's rollback.
                        decimal tipoFormaPago = (decimal)cmdPago.ExecuteScalar();

                        // Example: total 250 with tipo 2 gives tarjeta 250 and efectivo, vales and
                        // otros 0. A tipo outside 1 to 4 leaves all four at zero.
                        switch (tipoFormaPago)
                        {
                            case 1:
                                importeEfectivo = total;
                                break;
                            case 2:
                                importeTarjeta = total;
                                break;
                            case 3:
                                importeVales = total;
                                break;
                            case 4:
                                importeOtros = total;
                                break;
                        }
                    }
                }

                // These parameters are added only after the lookup because their values depend on
                // it; all of them must exist before ExecuteNonQuery.
                cmd.Parameters.Add("@efectivo", SqlDbType.Money).Value = importeEfectivo;
                cmd.Parameters.Add("@tarjeta", SqlDbType.Money).Value = importeTarjeta;
                cmd.Parameters.Add("@vales", SqlDbType.Money).Value = importeVales;
                cmd.Parameters.Add("@otros", SqlDbType.Money).Value = importeOtros;


                // The column list and the VALUES list are matched by position, so adding a column
                // needs a parameter at the same position in both.
                cmd.CommandText = "INSERT INTO cuentas (clavemesero,clavemesa,foliokiosco,numeropersonas,clavearea,imprimir,estacion,prueba,tiposervicio,total,formadepago,cantidad,cambio,impresorabt,idmesa,editado,enviadosr,descuento,subtotal,totalimpuesto1,descuentoimporte,procesado,fecha,sistema_envio,iddispositivo,estacion_imprimir,tipoventarapido,efectivo,tarjeta,vales,otros) values (@mesero,@mesa,@folio,@personas,@idarea,@imprimir,@estacion,@prueba,@tiposervicio,@total,@formadepago,@cantidad,@cambio,@impbt,@idmesa,@editado,@enviadosr,@descuento,@subtotal,@totalimpuesto1,@descimporte,@procesado,@fecha,@sistema,@dispositivo,@estacion,@tipoventarapido, @efectivo, @tarjeta,@vales,@otros)";

                cmd.ExecuteNonQuery();
            }

            return idCuenta;
        }

        /// <summary>
        /// Writes one detallescuentas row per item in list order, each linked to the header through
        /// foliokiosco = idCuenta. Optional text fields that arrive null are stored as empty
        /// strings; other fields are bound as sent.
        /// </summary>
        private void InsertaDetalle(SqlConnection connection, SqlTransaction transaction, string idCuenta, string idEstacion, DateTime fecha, int idDispositivo, IList<Detalles2> detalles)
        {
            if (detalles != null && detalles.Count > 0)
            {
                foreach (Detalles2 detalle in detalles)
                {
                    // A new command per item keeps parameter names from colliding; adding the same
                    // @-names a second time to one command would send duplicates.
                    using (SqlCommand cmd = connection.CreateCommand())
                    {
                        cmd.Connection = connection;
                        if (transaction != null)
                        {
                            cmd.Transaction = transaction;
                        }

                        // The item time text is parsed with invariant culture, and a value without
                        // an offset is taken as local time. Unparseable text throws
                        // FormatException and rolls back the whole order.
                        var horaDetalle = DateTime.Parse(detalle.hora, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal);

                        cmd.Parameters.Add("@mesa", SqlDbType.VarChar).Value = string.Empty;
                        // Cannot fail on format, since idCuenta comes from Guid.NewGuid in
                        // InsertaCuenta.
                        cmd.Parameters.Add("@folio", SqlDbType.UniqueIdentifier).Value = Guid.Parse(idCuenta);
                        cmd.Parameters.Add("@clave", SqlDbType.VarChar).Value = detalle.idproducto;
                        cmd.Parameters.Add("@descripcion", SqlDbType.VarChar).Value = detalle.desc;
                        cmd.Parameters.Add("@precio", SqlDbType.Decimal).Value = detalle.precio;
                        cmd.Parameters.Add("@cantidad", SqlDbType.Decimal).Value = detalle.cantidad;
                        cmd.Parameters.Add("@comentario", SqlDbType.VarChar).Value = detalle.comentario == null ? string.Empty : detalle.comentario;
                        cmd.Parameters.Add("@tiempo", SqlDbType.VarChar).Value = detalle.tiempo;
                        cmd.Parameters.Add("@mod", SqlDbType.Bit).Value = detalle.modificador;
                        cmd.Parameters.Add("@estacion", SqlDbType.VarChar).Value = idEstacion;
                        cmd.Parameters.Add("@mitad", SqlDbType.Int).Value = detalle.mitad;
                        cmd.Parameters.Add("@tiposervicio", SqlDbType.Int).Value = 3;
                        cmd.Parameters.Add("@enviadosr", SqlDbType.Bit).Value = false;
                        cmd.Parameters.Add("@descuento", SqlDbType.Decimal).Value = detalle.descuento;
                        cmd.Parameters.Add("@movto", SqlDbType.Int).Value = detalle.movimiento;
                        cmd.Parameters.Add("@separador", SqlDbType.Bit).Value = detalle.separador;
                        cmd.Parameters.Add("@comentariodesc", SqlDbType.VarChar).Value = detalle.comentariodescuento == null ? string.Empty : detalle.comentariodescuento;
                        cmd.Parameters.Add("@tipodesc", SqlDbType.VarChar).Value = detalle.idtipodescuento == null ? string.Empty : detalle.idtipodescuento;
                        cmd.Parameters.Add("@procesado", SqlDbType.Bit).Value = false;
                        cmd.Parameters.Add("@hora", SqlDbType.DateTime).Value = horaDetalle;
                        cmd.Parameters.Add("@idcompuesto", SqlDbType.VarChar).Value = detalle.idproductocompuesto == null ? string.Empty : detalle.idproductocompuesto;
                        cmd.Parameters.Add("@compuestoprincipal", SqlDbType.Int).Value = detalle.productocompprincipal;
                        cmd.Parameters.Add("@nivel", SqlDbType.Int).Value = detalle.nivel;
                        // comanda is bound once and written to both idcomanda and comanda, so the
                        // two columns always match.
                        cmd.Parameters.Add("@comanda", SqlDbType.VarChar).Value = detalle.comanda == null ? string.Empty : detalle.comanda;
                        // The sistema value comes from each item, while the device id below comes
                        // from the order header and is the same for every row.
                        cmd.Parameters.Add("@sistema", SqlDbType.Int).Value = detalle.sistema;
                        cmd.Parameters.Add("@mesero", SqlDbType.VarChar).Value = string.Empty;
                        // Every item gets its own new GUID for id_unico, distinct from the order
                        // GUID in foliokiosco.
                        cmd.Parameters.Add("@idunico", SqlDbType.VarChar).Value = Guid.NewGuid().ToString();
                        cmd.Parameters.Add("@dispositivo", SqlDbType.Int).Value = idDispositivo;
                        cmd.Parameters.Add("@promovolumen", SqlDbType.Bit).Value = detalle.promovolumen;

                        cmd.CommandText = "INSERT INTO detallescuentas (clavemesa,clave,descripcion,precio,cantidad,comentario,modificador,estacion,mitad,tiposerviciodet,enviadosr,descuento,movimiento,separador,comentariodescuento,idtipodescuento,procesado,hora,idproductocompuesto,productocompuestoprincipal,nivel,idcomanda,comanda,sistema_envio,idmesero,id_unico,iddispositivo,foliokiosco,promovolumen) values (@mesa,@clave,@descripcion,@precio,@cantidad,@comentario,@mod,@estacion,@mitad,@tiposervicio,@enviadosr,@descuento,@movto,@separador,@comentariodesc,@tipodesc,@procesado,@hora,@idcompuesto,@compuestoprincipal,@nivel,@comanda,@comanda,@sistema,@mesero,@idunico,@dispositivo,@folio,@promovolumen)";

                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Inserts the cuentaspagos row for the order. When the reference is a semicolon-separated
        /// restcard record, the same command then also writes a tempNUMEROSTARJETAS row.
        /// </summary>
        private void InsertaPago(SqlConnection connection, SqlTransaction transaction, string idCuenta, CuentaPago pago)
        {
            using (SqlCommand cmd = connection.CreateCommand())
            {
                cmd.Connection = connection;
                if (transaction != null)
                {
                    cmd.Transaction = transaction;
                }

                cmd.Parameters.Add("@foliokiosco", SqlDbType.UniqueIdentifier).Value = Guid.Parse(idCuenta);
                cmd.Parameters.Add("@idformadepago", SqlDbType.VarChar).Value = pago.idformapago;
                cmd.Parameters.Add("@importe", SqlDbType.Money).Value = pago.importe;
                cmd.Parameters.Add("@propina", SqlDbType.Money).Value = pago.propina;
                cmd.Parameters.Add("@tipodecambio", SqlDbType.Money).Value = pago.tipodecambio;
                // A null reference is stored as empty text; the restcard check below then finds
                // nothing to parse.
                cmd.Parameters.Add("@referencia", SqlDbType.VarChar).Value = pago.referencia == null ? string.Empty : pago.referencia;

                cmd.CommandText = "INSERT INTO cuentaspagos (idformadepago,importe,propina,tipodecambio,referencia,foliokiosco) values (@idformadepago,@importe,@propina,@tipodecambio,@referencia,@foliokiosco)";

                cmd.ExecuteNonQuery();

                //Si tiene datos de restcard los registramos en la tabla tempnumerostarjetas
                if (!string.IsNullOrEmpty(pago.referencia))
                {
                    char delimiter = ';';
                    // Example: "restcard;P1;0001;50.50;X;120" gives payment id "P1", card number
                    // "0001", amount 50.50, holder "X" and previous balance 120 at indexes 1 to 5.
                    string[] valores = pago.referencia.Split(delimiter);
                    // Split always returns at least one element, so the check rests on the exact,
                    // case-sensitive first segment.
                    if (valores.Length > 0 && valores.GetValue(0).Equals("restcard"))
                    {
                        // The command is reused, so its earlier parameters, including
                        // @foliokiosco, stay attached and the card row gets the same order GUID. A
                        // reference with fewer than six segments makes GetValue throw, which
                        // aborts the order.
                        cmd.Parameters.Add("@payments", SqlDbType.VarChar).Value = valores.GetValue(1);
                        cmd.Parameters.Add("@numerotarjeta", SqlDbType.VarChar).Value = valores.GetValue(2);
                        cmd.Parameters.Add("@importere", SqlDbType.Decimal).Value = Convert.ToDouble(valores.GetValue(3));
                        cmd.Parameters.Add("@titular", SqlDbType.VarChar).Value = valores.GetValue(4);
                        cmd.Parameters.Add("@saldo", SqlDbType.Decimal).Value = Convert.ToDouble(valores.GetValue(5));

                        cmd.CommandText = "INSERT INTO tempNUMEROSTARJETAS (idformadepago,numerotarjeta,importe,titulartarjetamonedero,saldoanteriormonedero,sistema,foliokiosco)values (@payments,@numerotarjeta,@importere,@titular,@saldo,67,@foliokiosco)";

                        cmd.ExecuteNonQuery();
                    }
                }

            }
        }

        /// <summary>
        /// Returns the id of the open shift (opened and not yet closed) for the company and the
        /// station. When the station's usarturnoestacion is 2, its cajacomandero is used as the
        /// station instead. The bigint scalar is unboxed as long and narrowed to int, so a missing
        /// shift makes the unboxing throw; with several open shifts, ExecuteScalar takes the first
        /// row's value.
        /// </summary>
        private int ObtenerIdTurno(SqlConnection connection, SqlTransaction transaction, string idEstacion, string idEmpresa)
        {
            int idTurno = 0;
            using (SqlCommand cmd = connection.CreateCommand())
            {
                cmd.Connection = connection;
                // Assigning a null transaction is allowed and leaves the command outside any
                // transaction.
                cmd.Transaction = transaction;
                cmd.Parameters.Add("@estacion", SqlDbType.VarChar).Value = idEstacion;
                cmd.Parameters.Add("@empresa", SqlDbType.VarChar).Value = idEmpresa;

                cmd.CommandText = "SELECT idturno FROM turnos WHERE cierre is null AND apertura is not null AND idestacion=(select CASE WHEN usarturnoestacion = 2 THEN cajacomandero ELSE idestacion END as estacion from estaciones where idestacion=@estacion) AND idempresa=@empresa";

                idTurno = (int)(long)cmd.ExecuteScalar();
            }

            return idTurno;
        }

        /// <summary>
        /// Chooses the restaurant area for quick sales by branching on the softrestaurant
        /// appSetting. The setting must be present, since a null value would throw on Equals.
        /// </summary>
        private string ObtenerIdAreaRestaurant(SqlConnection connection, SqlTransaction transaction, string idEstacion)
        {

            string version = System.Configuration.ConfigurationManager.AppSettings["softrestaurant"];
            string idArea = string.Empty;

            using (SqlCommand cmd = connection.CreateCommand())
            {
                cmd.Connection = connection;
                cmd.Transaction = transaction;
                cmd.Parameters.Add("@estacion", SqlDbType.VarChar).Value = idEstacion;

                //obtener area restaurante desde configuracion
                if (version.Equals("SOFTRESTAURANT10"))
                {
                    //consulta para version 10
                    cmd.CommandText = "IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = N'workspace_settings')\r\n" +
                        "BEGIN\r\n" +
                        "select(CASE WHEN  workspace_settings.idarearestaurant != '' THEN workspace_settings.idarearestaurant\r\n" +
                        "                  ELSE(select top 1 idarearestaurant from areasrestaurant where idtiposervicio = 3) END)\r\n" +
                        "                  as arearestaurant from workspace_settings inner join areasrestaurant on workspace_settings.idarearestaurant = areasrestaurant.idarearestaurant\r\n" +
                        "                 where idapp = 67 and idtiposervicio = 3\r\n" +
                        "END\r\n" +
                        "ELSE\r\n" +
                        "BEGIN\r\n" +
                        "select (CASE WHEN bloqueararearestaurant = 1 THEN idarearestaurantrapido\r\n" +
                        "                           ELSE (select top 1 idarearestaurant from areasrestaurant where idtiposervicio=3) END)\r\n" +
                        "                            as arearestaurant from estaciones where idestacion=@estacion\r\n" +
                        "END";
                    // With SOFTRESTAURANT10, the batch prefers workspace_settings when that table
                    // exists: its area for idapp 67 and service type 3 if non-empty, otherwise the
                    // first area of service type 3. Without that table it falls back to the
                    // station rule below.
                    idArea = cmd.ExecuteScalar().ToString();
                }
                else
                {
                    //consulta para version anterior
                    cmd.CommandText = "select (CASE WHEN bloqueararearestaurant = 1 THEN idarearestaurantrapido ELSE (select top 1 idarearestaurant from areasrestaurant where idtiposervicio=3) END) as arearestaurant from estaciones where idestacion=@estacion";
                    // Station rule: when bloqueararearestaurant is 1 the station's
                    // idarearestaurantrapido is used, otherwise the first area whose
                    // idtiposervicio is 3. An unknown station gives a null scalar, and ToString
                    // throws.
                    idArea = cmd.ExecuteScalar().ToString();
                }
            }

            return idArea;
        }


        /// <summary>
        /// Reads the folio series configured for the station. isnull turns a null column into an
        /// empty string, while an unknown station makes ExecuteScalar return null and ToString
        /// throw.
        /// </summary>
        private string ObtenerSerie(SqlConnection connection, SqlTransaction transaction, string idEstacion)
        {
            string seriefolio = string.Empty;

            using (SqlCommand cmd = connection.CreateCommand())
            {
                cmd.Connection = connection;
                cmd.Transaction = transaction;
                cmd.Parameters.Add("@estacion", SqlDbType.VarChar).Value = idEstacion;

                cmd.CommandText = "select isnull(seriefolio,'') from estaciones where idestacion=@estacion";

                seriefolio = cmd.ExecuteScalar().ToString();
            }


            if (seriefolio == null) { seriefolio = string.Empty; }

            return seriefolio;
        }

        /// <summary>
        /// Returns the next order number for a series, one past the stored ultimaorden: a stored 41
        /// gives 42 and a null column gives 1. It does not save the new value; ActualizaUltimaOrden
        /// writes it and takes the same connection and transaction. The numeric scalar is unboxed as
        /// decimal, so an unknown series makes the unboxing throw.
        /// </summary>
        private int ObtenerUltimaOrden(SqlConnection connection, SqlTransaction transaction, string serie)
        {
            int ultimaOrden = 0;

            using (SqlCommand cmd = connection.CreateCommand())
            {
                cmd.Connection = connection;
                cmd.Transaction = transaction;
                cmd.Parameters.Add("@seriefolio", SqlDbType.VarChar).Value = serie;

                cmd.CommandText = "SELECT isnull(ultimaorden,0) as ultimaorden FROM folios WHERE serie=@seriefolio";

                ultimaOrden = (int)(decimal)cmd.ExecuteScalar();
            }

            ultimaOrden++;

            return ultimaOrden;
        }

        /// <summary>
        /// Overwrites ultimaorden for the series with the given number; an unknown series matches
        /// no row and changes nothing, without an error.
        /// </summary>
        private void ActualizaUltimaOrden(SqlConnection connection, SqlTransaction transaction, string serie, int ultimaOrden)
        {
            using (SqlCommand cmd = connection.CreateCommand())
            {
                cmd.Connection = connection;
                cmd.Transaction = transaction;
                cmd.Parameters.Add("@orden", SqlDbType.Int).Value = ultimaOrden;
                cmd.Parameters.Add("@seriefolio", SqlDbType.VarChar).Value = serie;

                cmd.CommandText = "UPDATE folios SET ultimaorden=@orden WHERE serie=@seriefolio";

                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Inserts a tempcheques row for a quick-sale check and returns its folio. Only the series,
        /// discount, date, order number, company, shift, area, quick-sale type and station come
        /// from arguments. The rest get fixed starting values: check number 0, one guest, one
        /// print, service type 3, and not printed or paid.
        /// </summary>
        private int InsertaTempCheque(SqlConnection connection, SqlTransaction transaction, string serie, decimal descuento, DateTime fecha, int ultimaOrden, string idEmpresa, int idTurno, string idArea, int tipoVentaRapida, string idEstacion)
        {

            int folio = 0;

            using (SqlCommand cmd = connection.CreateCommand())
            {
                cmd.Connection = connection;
                cmd.Transaction = transaction;
                cmd.Parameters.Add("@numcheque", SqlDbType.Int).Value = 0;
                cmd.Parameters.Add("@seriefolio", SqlDbType.VarChar).Value = serie;
                cmd.Parameters.Add("@descuento", SqlDbType.Decimal).Value = descuento;
                cmd.Parameters.Add("@fecha", SqlDbType.DateTime).Value = fecha;
                cmd.Parameters.Add("@mesa", SqlDbType.VarChar).Value = string.Empty;
                cmd.Parameters.Add("@mesero", SqlDbType.VarChar).Value = string.Empty;
                cmd.Parameters.Add("@numpersonas", SqlDbType.Int).Value = 1;
                cmd.Parameters.Add("@impresiones", SqlDbType.Int).Value = 1;
                cmd.Parameters.Add("@tiposervicio", SqlDbType.Int).Value = 3;
                // ultimaOrden is the number produced by ObtenerUltimaOrden, which gives the check
                // its order within the series.
                cmd.Parameters.Add("@orden", SqlDbType.Int).Value = ultimaOrden;
                cmd.Parameters.Add("@cliente", SqlDbType.VarChar).Value = string.Empty;
                cmd.Parameters.Add("@impreso", SqlDbType.Bit).Value = false;
                cmd.Parameters.Add("@pagado", SqlDbType.Bit).Value = false;
                cmd.Parameters.Add("@cambio", SqlDbType.Int).Value = 0;
                cmd.Parameters.Add("@empresa", SqlDbType.VarChar).Value = idEmpresa;
                cmd.Parameters.Add("@turno", SqlDbType.Int).Value = idTurno;
                cmd.Parameters.Add("@comdesc", SqlDbType.VarChar).Value = string.Empty;
                cmd.Parameters.Add("@usuariodesc", SqlDbType.VarChar).Value = string.Empty;
                cmd.Parameters.Add("@iddesc", SqlDbType.VarChar).Value = string.Empty;
                cmd.Parameters.Add("@numtarjeta", SqlDbType.VarChar).Value = string.Empty;
                cmd.Parameters.Add("@ptosgenerados", SqlDbType.Decimal).Value = 0;
                cmd.Parameters.Add("@tarjetadesc", SqlDbType.VarChar).Value = string.Empty;
                cmd.Parameters.Add("@usuariopago", SqlDbType.VarChar).Value = string.Empty;
                cmd.Parameters.Add("@observaciones", SqlDbType.VarChar).Value = string.Empty;
                cmd.Parameters.Add("@descimporte", SqlDbType.Decimal).Value = 0;
                cmd.Parameters.Add("@cargo", SqlDbType.Decimal).Value = 0;
                cmd.Parameters.Add("@idarea", SqlDbType.VarChar).Value = idArea;
                cmd.Parameters.Add("@campoad1", SqlDbType.VarChar).Value = string.Empty;
                cmd.Parameters.Add("@tipoventarapida", SqlDbType.Int).Value = tipoVentaRapida;
                cmd.Parameters.Add("@descmone", SqlDbType.Decimal).Value = 0;
                cmd.Parameters.Add("@direccion", SqlDbType.VarChar).Value = string.Empty;
                cmd.Parameters.Add("@teldom", SqlDbType.VarChar).Value = string.Empty;
                cmd.Parameters.Add("@cambiorepartidor", SqlDbType.Decimal).Value = 0;
                cmd.Parameters.Add("@desccriterio", SqlDbType.Int).Value = 0;
                cmd.Parameters.Add("@estacion", SqlDbType.VarChar).Value = idEstacion;
                cmd.Parameters.Add("@usuarioapertura", SqlDbType.VarChar).Value = string.Empty;
                cmd.Parameters.Add("@idpagodesc", SqlDbType.VarChar).Value = string.Empty;
                cmd.Parameters.Add("@titularmonedero", SqlDbType.VarChar).Value = string.Empty;

                cmd.CommandText = "INSERT INTO tempcheques (numcheque,seriefolio,descuento,fecha,mesa,idmesero,nopersonas,impresiones,tipodeservicio,orden,idcliente,impreso,pagado,cambio,idempresa,idturno,comentariodescuento,usuariodescuento,idtipodescuento,numerotarjeta,puntosmonederogenerados,tarjetadescuento,usuariopago,observaciones,descuentoimporte,cargo,idarearestaurant,campoadicional1,tipoventarapida,descuentomonedero,iddireccion,telefonousadodomicilio,cambiorepartidor,descuentocriterio,estacion,usuarioapertura,idformadepagoDescuento,titulartarjetamonedero) values (@numcheque,@seriefolio,@descuento,@fecha,@mesa,@mesero,@numpersonas,@impresiones,@tiposervicio,@orden,@cliente,@impreso,@pagado,@cambio,@empresa,@turno,@comdesc,@usuariodesc,@iddesc,@numtarjeta,@ptosgenerados,@tarjetadesc,@usuariopago,@observaciones,@descimporte,@cargo,@idarea,@campoad1,@tipoventarapida,@descmone,@direccion,@teldom,@cambiorepartidor,@desccriterio,@estacion,@usuarioapertura,@idpagodesc,@titularmonedero); SELECT SCOPE_IDENTITY() as maxfolio";

                // SCOPE_IDENTITY is read in the same batch as the insert (in a later batch it is
                // NULL) and comes back as numeric, so it is converted to int.
                folio = Convert.ToInt32(cmd.ExecuteScalar());
            }


            return folio;
        }


        /// <summary>
        /// Checks all item codes against the catalog in one query by turning them into a
        /// table-value constructor. tipoValidacion 1 returns codes without a productos row, and any
        /// other value returns codes whose productosdetalle row is blocked. Only parameter names
        /// enter the SQL text; the codes travel as parameter values.
        /// </summary>
        private IList<string> ValidarProductos(SqlConnection connection, SqlTransaction transaction, IList<Detalles2> det, int tipoValidacion)
        {
            IList<string> lst = new List<string>();

            //Validar productos 
            using (SqlCommand cmd = connection.CreateCommand())
            {
                cmd.Connection = connection;
                cmd.Transaction = transaction;

                string valores = "";

                for (int i = 0; i < det.Count; i++)
                {
                    // Example: three items build (@producto0),(@producto1),(@producto2), one
                    // single-column row per item.
                    string nombreParametro = "@producto" + i;
                    valores = valores + "(" + nombreParametro + ")";
                    // A null product id is sent as an empty string rather than NULL, so it is
                    // still checked as a row.
                    cmd.Parameters.Add(nombreParametro, SqlDbType.VarChar).Value = det[i].idproducto ?? string.Empty;
                    if (i + 1 < det.Count)
                    {
                        valores += ",";
                    }
                }

                if(tipoValidacion == 1)
                {
                    // Each VALUES row is checked on its own, so a code that appears in several
                    // items is returned once per occurrence in either mode.
                    cmd.CommandText = "Select producto from(SELECT producto,CASE WHEN EXISTS(SELECT idproducto FROM productos U WHERE  E.producto = U.idproducto) THEN 1 ELSE 0 END AS [Status]FROM   (VALUES" + valores + ") E(producto)) AS R where status = 0";
                }
                else
                {
                    cmd.CommandText = "select idproducto from (VALUES" + valores + ") E(producto) inner join productosdetalle as p on E.producto = p.idproducto where bloqueado = 1";
                }
                
                SqlDataReader dr = cmd.ExecuteReader();

                while (dr.Read())
                {
                    // Only the first column is read, and it is the product code in both queries.
                    lst.Add(dr.GetString(0));
                }

                dr.Close();
            }

            return lst;
        }

        /// <summary>
        /// Builds one command per item, in list order, whose parameters carry the check folio, a
        /// running movement number, the item data and the catalog taxes and price from
        /// ObtenerImpuestos.
        /// </summary>
        private void InsertaTempCheqDet(SqlConnection connection, SqlTransaction transaction, int folio, string idEstacion, int ultimaOrden, IList<Detalles2> detalles)
        {
            if (detalles != null && detalles.Count > 0)
            {

                // Movement numbers start at 1 and follow list order, so the third item gets 3.
                int movimiento = 1;

                // Taxes and catalog prices are fetched once for all items rather than with one
                // query per item.
                IList<ProductoImpuestos> prods_imps = this.ObtenerImpuestos(connection, transaction, detalles);

                ProductoImpuestos prodimp;

                foreach (Detalles2 detalle in detalles)
                {

                    // The first catalog row with the same code is used. An item whose code has no
                    // productosdetalle row gets taxes of 0, and its own sent price is used as the
                    // catalog price.
                    prodimp = prods_imps.FirstOrDefault(x => x.IdProducto == detalle.idproducto);

                    using (SqlCommand cmd = connection.CreateCommand())
                    {
                        cmd.Connection = connection;
                        if (transaction != null)
                        {
                            cmd.Transaction = transaction;
                        }
                        DateTime horaDetalle = DateTime.Parse(detalle.hora, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal);

                        cmd.Parameters.Add("@folio", SqlDbType.Int).Value = folio;
                        cmd.Parameters.Add("@movto", SqlDbType.Int).Value = movimiento;
                        cmd.Parameters.Add("@comanda", SqlDbType.VarChar).Value = detalle.comanda;
                        cmd.Parameters.Add("@cantidad", SqlDbType.Decimal).Value = detalle.cantidad;
                        cmd.Parameters.Add("@clave", SqlDbType.VarChar).Value = detalle.idproducto;
                        cmd.Parameters.Add("@descuento", SqlDbType.Decimal).Value = detalle.descuento;
                        cmd.Parameters.Add("@precio", SqlDbType.Decimal).Value = detalle.precio;
                        cmd.Parameters.Add("@comentario", SqlDbType.VarChar).Value = detalle.comentario;
                        cmd.Parameters.Add("@tiempo", SqlDbType.VarChar).Value = detalle.tiempo;
                        cmd.Parameters.Add("@mitad", SqlDbType.Int).Value = detalle.mitad;
                        cmd.Parameters.Add("@hora", SqlDbType.DateTime).Value = detalle.mitad;
                        cmd.Parameters.Add("@mod", SqlDbType.Bit).Value = detalle.modificador;
                        cmd.Parameters.Add("@estacion", SqlDbType.VarChar).Value = idEstacion;
                        cmd.Parameters.Add("@imp1", SqlDbType.Decimal).Value = prodimp == null ? 0 : prodimp.Impuesto1;
                        cmd.Parameters.Add("@imp2", SqlDbType.Decimal).Value = prodimp == null ? 0 : prodimp.Impuesto2;
                        cmd.Parameters.Add("@imp3", SqlDbType.Decimal).Value = prodimp == null ? 0 : prodimp.Impuesto3;
                        cmd.Parameters.Add("@usdesc", SqlDbType.VarChar).Value = detalle.desc;
                        cmd.Parameters.Add("@comentariodesc", SqlDbType.VarChar).Value = detalle.comentariodescuento;
                        cmd.Parameters.Add("@tipodesc", SqlDbType.VarChar).Value = detalle.idtipodescuento;
                        cmd.Parameters.Add("@idcompuesto", SqlDbType.VarChar).Value = detalle.idproductocompuesto;
                        cmd.Parameters.Add("@compuestoprincipal", SqlDbType.Int).Value = detalle.productocompprincipal;
                        cmd.Parameters.Add("@compuestoprincipal", SqlDbType.Int).Value = detalle.productocompprincipal;
                        // Example: an item sent at 45 whose catalog price is 50 stores
                        // preciocatalogo 50; without a catalog row it stores 45.
                        cmd.Parameters.Add("@preciocatalogo", SqlDbType.Decimal).Value = prodimp == null ? detalle.precio : prodimp.Precio;
                        cmd.Parameters.Add("@marcar", SqlDbType.Int).Value = 0;
                        cmd.Parameters.Add("@cortesia", SqlDbType.VarChar).Value = string.Empty;
                        cmd.Parameters.Add("@numtarjeta", SqlDbType.VarChar).Value = string.Empty;
                        cmd.Parameters.Add("@promovolumen", SqlDbType.Int).Value = 0;
                        // The order number is passed as text, so 42 becomes "42".
                        cmd.Parameters.Add("@folioprod", SqlDbType.VarChar).Value = ultimaOrden.ToString();
                    }

                    movimiento++;
                }
            }
        }

        /// <summary>
        /// Loads idproducto, the three tax values and the price from productosdetalle for all item
        /// codes in one IN query. A null or empty item list returns an empty list without querying.
        /// Codes absent from productosdetalle produce no entry, and a repeated code comes back once
        /// because IN matches each row once.
        /// </summary>
        private IList<ProductoImpuestos> ObtenerImpuestos(SqlConnection connection, SqlTransaction transaction, IList<Detalles2> detalles)
        {
            IList<ProductoImpuestos> result = new List<ProductoImpuestos>();

            if (detalles != null && detalles.Count > 0)
            {
                using (SqlCommand cmd = connection.CreateCommand())
                {
                    cmd.Connection = connection;
                    if (transaction != null)
                    {
                        cmd.Transaction = transaction;
                    }

                    //Query IN params
                    string valores = "";

                    for (int i = 0; i < detalles.Count; i++)
                    {
                        string nombreParametro = "@producto" + i;
                        // Example: two items build @producto0,@producto1, giving in
                        // (@producto0,@producto1).
                        valores = valores + nombreParametro;
                        cmd.Parameters.Add(nombreParametro, SqlDbType.VarChar).Value = detalles[i].idproducto ?? string.Empty;

                        if (i + 1 < detalles.Count)
                        {
                            valores += ",";
                        }
                    }

                    cmd.CommandText = "select idproducto,impuesto1,impuesto2,impuesto3,precio from productosdetalle where idproducto in (" + valores + ")";

                    SqlDataReader dr = cmd.ExecuteReader();

                    while (dr.Read())
                    {
                        // GetDecimal requires the tax and price columns to be non-null decimal
                        // values; a null in any of them throws while reading.
                        ProductoImpuestos prodImp = new ProductoImpuestos()
                        {
                            IdProducto = dr.GetString(0),
                            Impuesto1 = dr.GetDecimal(1),
                            Impuesto2 = dr.GetDecimal(2),
                            Impuesto3 = dr.GetDecimal(3),
                            Precio = dr.GetDecimal(4)
                        };

                        result.Add(prodImp);
                    }

                    dr.Close();
                }
            }

            return result;
        }

        #endregion
    }
}
