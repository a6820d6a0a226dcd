/*
 * Reads and writes a restaurant's payment data in SQL Server, and every method opens its own
 * connection from the shared connection string. Three methods only read: they list the visible
 * payment methods, the app-and-area links for payment methods, and the printed receipt text and
 * card payments (as JSON) for a check. Three methods write one log row each, for card-terminal or
 * wristband transactions. The methods that deal with partial payments first find the unpaid check
 * (`pagado=0`) for a table number and then add, total or list its rows in `tempchequespagos`.
 * Failures go to GuardaLog and come back to the caller as the string "ERROR", an empty result or a
 * partial list, not as an exception.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using WebServiceSRCM.Areas.ApiPagos.Models;

namespace WebServiceSRCM.Areas.ApiV.Models
{
    /// <summary>
    /// Has no per-call state apart from `l`. Every method builds its own connection and command, so
    /// no call depends on an earlier one.
    /// </summary>
    public class PagosManager
    {
        private Logs l = new Logs();
        /// <summary>
        /// These three sentinel strings are compared in RegistrarPagosEGB. An argument equal to one
        /// of them is stored as an empty string.
        /// </summary>
        public static string NO_SERVICE_CODE = "NO_SERVICE_CODE";
        public static string TRANSACTION_CANCELED_EMPTY = "TRANSACTION_CANCELED_EMPTY";
        public static string GUEST_ID_EMPTY = "GUEST_ID_EMPTY";

        public static CadConexion.Cadena cc = new CadConexion.Cadena("DBSOFTRESTAURANT", System.Configuration.ConfigurationManager.AppSettings["ruta"]);
        /// <summary>
        /// Static initializers run in textual order, so `cc` must stay declared above this line.
        /// The string is computed once per AppDomain and reused by every method.
        /// </summary>
        private static string cadenaConexion = cc.getConnectionString();



        /// <summary>
        /// Returns the payment methods that may be offered, in button-priority order. If a read
        /// fails, the list holds only the rows read before the failure; it is never null.
        /// </summary>
        public List<Pagos> obtenerTiposPagos()
        {
            List<Pagos> tiposDePagos = new List<Pagos>();

            SqlConnection miConexion = new SqlConnection(cadenaConexion);
            miConexion.Open();

            SqlCommand sqlCmd = miConexion.CreateCommand();
            // The query runs inside a transaction on this connection. A command on a connection
            // with an open transaction must have that transaction assigned, or ADO.NET throws.
            SqlTransaction tran = miConexion.BeginTransaction();
            sqlCmd.Connection = miConexion;
            sqlCmd.Transaction = tran;

            try
            {
                // Drops every row whose `subtipo` is in the fixed list, and every row not marked
                // visible. `order by prioridadboton` decides the order of the returned list.
                string Consulta = "select idformadepago, descripcion, tipo, tipodecambio, subtipo, aceptapropina, solicitareferencia,leerbrazalete,cargohabitacion_eg,servicecode from formasdepago where subtipo NOT IN(1,2,4,8,9,14,15) AND visible = 1 order by prioridadboton";
                sqlCmd.CommandText = Consulta;
                // `SingleResult` tells the provider to expect one result set. The reader must be
                // closed before the same connection runs another command.
                SqlDataReader reg1 = sqlCmd.ExecuteReader(CommandBehavior.SingleResult);

                //1---- IDFORMADEPAGO
                //2---- DESCRIPCION
                //3---- TIPO
                //4---- TIPODECAMBIO
                //5---- SUBTIPO
                //6---- ACEPTARPROPINA
                //7---- SOLICITAREFERENCIA
                //8---- LEERBRAZALETE
                //9---- CARGOHABITACION_EG
                //10---- SERVICECODE
                while (reg1.Read())
                {
                    Pagos tipoDePago = new Pagos();
                    // Reader ordinals start at zero, so the numbered list above is one ahead of
                    // them: item 1 (IDFORMADEPAGO) is ordinal 0. GetString and GetDecimal throw on
                    // NULL or on a column of another type, which ends the loop and jumps to the
                    // catch.
                    tipoDePago.idformadepago = reg1.GetString(0);
                    tipoDePago.descripcion = reg1.GetString(1);
                    tipoDePago.tipo = reg1.GetDecimal(2);

                    tipoDePago.tipocambio = reg1.GetDecimal(3);
                    // `subtipo` can be stored as `tinyint` or `decimal`. A boxed byte can only be
                    // unboxed as Byte and then widened, so `(int)reg1[4]` would throw. A column of
                    // any other type leaves `subtipo` at its default.
                    var datatype = reg1.GetDataTypeName(4);
                    if (string.Equals(datatype, "tinyint"))
                    {
                        int variable = (Byte)reg1[4];
                        tipoDePago.subtipo = variable;
                    }
                    else if (string.Equals(datatype, "decimal"))
                    {
                        tipoDePago.subtipo = reg1.GetDecimal(4);
                    }

                    tipoDePago.aceptapropina = reg1.GetBoolean(5);

                    tipoDePago.solicitareferencia = reg1.GetBoolean(6);

                    // These three columns may be NULL. They fall back to false, false and "", so a
                    // missing flag reads as "not required".
                    tipoDePago.leerbrazalete = reg1.IsDBNull(7) ? false : reg1.GetBoolean(7);
                    tipoDePago.cargohabitacion_eg = reg1.IsDBNull(8) ? false : reg1.GetBoolean(8);
                    tipoDePago.servicecode = reg1.IsDBNull(9) ? "" : reg1.GetString(9);
                    tiposDePagos.Add(tipoDePago);
                }
                reg1.Close();

                sqlCmd.ExecuteNonQuery();
                // Nothing was written, so the commit only ends the transaction. The connection is
                // closed after the try/catch, on both the success and the failure path.
                tran.Commit();                
            }
            catch (Exception miExcepcion)
            {
                // The rollback has its own try so that its failure is recorded under a separate
                // label. The rows already read are still returned.
                l.GuardaLog("Obtener Tipos Pagos", miExcepcion.Message);
                try
                {
                    tran.Rollback();
                }
                catch (Exception exRollback)
                {
                    l.GuardaLog("Rollback Tipos Pagos", exRollback.Message);
                }
            }
            miConexion.Close();
            return tiposDePagos;
        }

        /// <summary>
        /// Logs one card-terminal sale in `tempbitacoratarjetacredito`. Returns "OK" after commit,
        /// or "ERROR" if decoding, conversion or the insert throws.
        /// </summary>
        public string RegistrarPagoPorTarjeta(string folio, string autorizacion, string cuenta, string vencimiento, decimal importe
            , string afiliacion, decimal statustransaccion, string idtransaccion, string arqc, string approvalcode
            , decimal cardholderverificationmethod, string fecha, string cardlabel, string brand, string type, double propina, string terminal)
        {
            // These sentinels stand for "no value" in the incoming arguments. Each one is turned
            // into an empty string before it is stored.
            string vencimiento_filter = "SV";
            string empty_arqc = "ARQC_SN";
            string empty_aid = "APP_EMPTY";
            string respuesta = "";
            SqlConnection miConexion = new SqlConnection(cadenaConexion);
            miConexion.Open();

            SqlCommand sqlCmd = miConexion.CreateCommand();
            SqlTransaction tran = miConexion.BeginTransaction();
            sqlCmd.Connection = miConexion;
            sqlCmd.Transaction = tran;

            try
            {
                string procedimiento = "venta";
                // Sixteen asterisks are put in front of whatever digits arrive, so "1234" is
                // stored as "****************1234".
                cuenta = "****************" + cuenta;
                vencimiento = string.Equals(vencimiento_filter, vencimiento) ? "" : vencimiento;
                arqc = string.Equals(empty_arqc, arqc) ? "" : arqc;
                approvalcode = string.Equals(empty_aid, approvalcode) ? "" : approvalcode;

                // `fecha` must be Base64 of UTF-8 text in exactly `yyyy-MM-dd HH:mm:ss`, parsed
                // with the invariant culture. Bad Base64 or any other layout throws
                // FormatException and the method returns "ERROR".
                byte[] data = Convert.FromBase64String(fecha);
                DateTime fecha_realizada = DateTime.ParseExact((Encoding.UTF8.GetString(data)), "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                // Only "0" means debit. Any other value, including "1" or an empty string, is
                // labelled credit.
                string tipotarjeta = type.Equals("0") ? "Débito" : "Crédito";
                // Card label, brand and debit/credit label are joined with slashes. For example
                // cardlabel "A" and brand "B" with type "1" give "A/B/Crédito".
                string brand_adition = cardlabel + "/" + brand + "/" + tipotarjeta;

                
                // `folio` and `type` (further down) are strings given to BigInt and Decimal
                // parameters. They are converted when the command runs, so a non-numeric value
                // fails at ExecuteNonQuery and the result is "ERROR".
                sqlCmd.Parameters.Add("@folio", SqlDbType.BigInt).Value = folio;
                sqlCmd.Parameters.Add("@autorizacion", SqlDbType.VarChar).Value = autorizacion;
                sqlCmd.Parameters.Add("@cuenta", SqlDbType.VarChar).Value = cuenta;
                sqlCmd.Parameters.Add("@vencimiento", SqlDbType.VarChar).Value = vencimiento;
                sqlCmd.Parameters.Add("@fecha", SqlDbType.DateTime).Value = fecha_realizada;
                sqlCmd.Parameters.Add("@importe", SqlDbType.Decimal).Value = importe;
                sqlCmd.Parameters.Add("@procedimiento", SqlDbType.VarChar).Value = procedimiento;
                sqlCmd.Parameters.Add("@afiliacion", SqlDbType.VarChar).Value = afiliacion;
                sqlCmd.Parameters.Add("@statustransaccion", SqlDbType.Decimal).Value = statustransaccion;
                sqlCmd.Parameters.Add("@idtransaccion", SqlDbType.VarChar).Value = idtransaccion;
                sqlCmd.Parameters.Add("@informaciontarjeta", SqlDbType.VarChar).Value = brand_adition;
                sqlCmd.Parameters.Add("@arqc", SqlDbType.VarChar).Value = arqc;
                sqlCmd.Parameters.Add("@approvalcode", SqlDbType.VarChar).Value = approvalcode;
                sqlCmd.Parameters.Add("@cardholderverificationmethod", SqlDbType.Decimal).Value = cardholderverificationmethod;
                // The reprint count starts at 0, and the response message and operation number are
                // blank for this kind of entry.
                sqlCmd.Parameters.Add("@reimpresiones", SqlDbType.Decimal).Value = 0;
                sqlCmd.Parameters.Add("@mensajederespuesta", SqlDbType.VarChar).Value = "";
                sqlCmd.Parameters.Add("@numerooperacion", SqlDbType.VarChar).Value = "";
                sqlCmd.Parameters.Add("@tipotarjeta", SqlDbType.Decimal).Value = type;
                sqlCmd.Parameters.Add("@apn", SqlDbType.VarChar).Value = "";
                sqlCmd.Parameters.Add("@apnlabel", SqlDbType.VarChar).Value = tipotarjeta;
                sqlCmd.Parameters.Add("@banco", SqlDbType.VarChar).Value = cardlabel;
                sqlCmd.Parameters.Add("@marcatarjeta", SqlDbType.VarChar).Value = brand;
                sqlCmd.Parameters.Add("@propina", SqlDbType.Decimal).Value = propina;
                sqlCmd.Parameters.Add("@terminal", SqlDbType.VarChar).Value = terminal;
                // Both mobile-print flags start false. ObtenerImpresionPagare only returns rows
                // whose `impresomovil` is 1.
                sqlCmd.Parameters.Add("@impresomovil", SqlDbType.Bit).Value = false;
                sqlCmd.Parameters.Add("@impresomovilcopia", SqlDbType.Bit).Value = false;

                string Consulta = "INSERT INTO tempbitacoratarjetacredito (folio, autorizacion, cuenta,vencimiento,importe,fecha,procedimiento,afiliacion,statustransaccion,idtransaccion,informaciontarjeta,arqc,approvalcode,cardholderverificationmethod,reimpresiones,mensajederespuesta,numerooperacion,tipotarjeta,apn,apnlabel,banco,marcatarjeta,propina,terminal,impresomovil,impresomovilcopia) VALUES (@folio,@autorizacion, @cuenta,@vencimiento, @importe, @fecha, @procedimiento, @afiliacion, @statustransaccion, @idtransaccion, @informaciontarjeta, @arqc, @approvalcode, @cardholderverificationmethod,@reimpresiones,@mensajederespuesta,@numerooperacion,@tipotarjeta,@apn,@apnlabel,@banco,@marcatarjeta,@propina,@terminal,@impresomovil,@impresomovilcopia)";
                sqlCmd.CommandText = Consulta;
                sqlCmd.ExecuteNonQuery();

                tran.Commit();
                respuesta = "OK";
            }
            catch (Exception miExcepcion)
            {
                l.GuardaLog("Error al insertar en bitacora tarjetas de credito", miExcepcion.Message);
                respuesta = "ERROR";
            }
            finally
            {
                // Closing gives the connection back to the pool and rolls back what was not committed.
                miConexion.Close();
            }

            return respuesta;
        }

        /// <summary>
        /// Inserts a card-terminal transaction described by BitacoraTarjeta, or updates it if it is
        /// already logged. Returns "OK" or "ERROR" in the same way as RegistrarPagoPorTarjeta.
        /// </summary>
        public string RegistrarPagoPorTarjetaV2(BitacoraTarjeta bitacora)
        {
            string empty_arqc = "ARQC_SN";
            string empty_aid = "APP_EMPTY";
            string respuesta = "";
            SqlConnection miConexion = new SqlConnection(cadenaConexion);
            miConexion.Open();

            SqlCommand sqlCmd = miConexion.CreateCommand();
            SqlTransaction tran = miConexion.BeginTransaction();
            sqlCmd.Connection = miConexion;
            sqlCmd.Transaction = tran;

            try
            {
                // The account digits are masked with sixteen asterisks. The caller's object is
                // changed in place, so after this call it holds the masked account and the cleaned
                // `arqc` and `autorizacion`.
                bitacora.cuenta = "****************" + bitacora.cuenta;
                // This version always stores the "SV" marker as the expiry and never a real date.
                string vencimiento = "SV";
                bitacora.arqc = string.Equals(empty_arqc, bitacora.arqc) ? "" : bitacora.arqc;
                // A missing authorization arrives as the sentinel and becomes "". A null stays
                // null here and is stored as "S/A" further down.
                bitacora.autorizacion = string.Equals(empty_aid, bitacora.autorizacion) ? "" : bitacora.autorizacion;

                byte[] data = Convert.FromBase64String(bitacora.fecha);
                DateTime fecha_realizada = DateTime.ParseExact((Encoding.UTF8.GetString(data)), "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                // Uses the unaccented "Debito"/"Credito", so its `informaciontarjeta` text differs
                // from rows written by RegistrarPagoPorTarjeta.
                string brand_adition = bitacora.nombretarjeta + "/" + bitacora.marcatarjeta + "/" + (bitacora.tipotarjeta.Equals("0") ? "Debito" : "Credito");


                sqlCmd.Parameters.Add("@folio", SqlDbType.BigInt).Value = bitacora.folio;
                // Null fields are replaced by fixed placeholder strings. Because `afiliacion`,
                // `terminal`, `autorizacion` and `referencia` are coalesced before the lookup, two
                // calls that both lack a value still match the same row.
                sqlCmd.Parameters.Add("@afiliacion", SqlDbType.VarChar).Value = bitacora.afiliacion??"N/A";
                sqlCmd.Parameters.Add("@terminal", SqlDbType.VarChar).Value = bitacora.terminal??"N/A";
                sqlCmd.Parameters.Add("@fecha", SqlDbType.DateTime).Value = fecha_realizada;
                sqlCmd.Parameters.Add("@procedimiento", SqlDbType.VarChar).Value = bitacora.nombretransaccion ?? "VENTA EN LINEA";                
                sqlCmd.Parameters.Add("@cuenta", SqlDbType.VarChar).Value = bitacora.cuenta ?? "S/C";
                sqlCmd.Parameters.Add("@tipotarjeta", SqlDbType.Decimal).Value = bitacora.tipotarjeta;
                sqlCmd.Parameters.Add("@marcatarjeta", SqlDbType.VarChar).Value = bitacora.marcatarjeta ?? "S/M";
                sqlCmd.Parameters.Add("@importe", SqlDbType.Decimal).Value = bitacora.importe;
                sqlCmd.Parameters.Add("@propina", SqlDbType.Decimal).Value = bitacora.propina;
                sqlCmd.Parameters.Add("@entrymethod", SqlDbType.VarChar).Value = bitacora.tipoentrada ?? "N/A";
                sqlCmd.Parameters.Add("@numerooperacion", SqlDbType.VarChar).Value = bitacora.tsn ?? "S/N";
                sqlCmd.Parameters.Add("@idtransaccion", SqlDbType.VarChar).Value = bitacora.referencia ?? "S/N";
                sqlCmd.Parameters.Add("@banco", SqlDbType.VarChar).Value = bitacora.banco ?? "S/B";
                sqlCmd.Parameters.Add("@autorizacion", SqlDbType.VarChar).Value = bitacora.autorizacion ?? "S/A";
                sqlCmd.Parameters.Add("@arqc", SqlDbType.VarChar).Value = bitacora.arqc ?? "S/D";
                sqlCmd.Parameters.Add("@apn", SqlDbType.VarChar).Value = bitacora.aid ?? "S/D";
                sqlCmd.Parameters.Add("@apnlabel", SqlDbType.VarChar).Value = bitacora.nombretarjeta ?? "S/N";
                sqlCmd.Parameters.Add("@cardholderverificationmethod", SqlDbType.Decimal).Value = bitacora.tipofirma;
                sqlCmd.Parameters.Add("@nombretitular", SqlDbType.VarChar).Value = bitacora.titular??"";
                sqlCmd.Parameters.Add("@mensajederespuesta", SqlDbType.VarChar).Value = bitacora.mensajerespuesta??"";
                sqlCmd.Parameters.Add("@referenciacomercio", SqlDbType.VarChar).Value = bitacora.referenciacomercio ?? "";
                sqlCmd.Parameters.Add("@vencimiento", SqlDbType.VarChar).Value = vencimiento;
                sqlCmd.Parameters.Add("@statustransaccion", SqlDbType.Decimal).Value = bitacora.estatustransaccion;               
                sqlCmd.Parameters.Add("@informaciontarjeta", SqlDbType.VarChar).Value = brand_adition;                
                // `approvalcode` gets the same authorization value as `@autorizacion`.
                sqlCmd.Parameters.Add("@approvalcode", SqlDbType.VarChar).Value = bitacora.autorizacion??"S/A";
                sqlCmd.Parameters.Add("@formatomovil", SqlDbType.VarChar).Value = bitacora.formatomovil;
                // A blank `formatomovil` gives `impresomovil` = 1 and `reimpresiones` = 0. Any
                // text gives 0 and -1. Only the insert branch writes `reimpresiones`.
                sqlCmd.Parameters.Add("@impresomovil", SqlDbType.Bit).Value = String.IsNullOrWhiteSpace(bitacora.formatomovil) ? 1 : 0;
                sqlCmd.Parameters.Add("@reimpresiones", SqlDbType.Decimal).Value = String.IsNullOrWhiteSpace(bitacora.formatomovil) ? 0 : -1;

                // An upsert keyed on folio, affiliation, terminal, authorization and transaction
                // id, so repeated posts of one transaction update a single row. The update branch
                // leaves `reimpresiones`, `referenciacomercio` and `propina` as first inserted.
                string Consulta = "IF NOT EXISTS(SELECT * FROM tempbitacoratarjetacredito where folio=@folio and afiliacion=@afiliacion and terminal = @terminal and autorizacion = @autorizacion and idtransaccion = @idtransaccion) " +
                    "BEGIN INSERT INTO tempbitacoratarjetacredito (folio, autorizacion, cuenta,vencimiento,importe,fecha,procedimiento,afiliacion,statustransaccion,idtransaccion,informaciontarjeta,arqc,approvalcode,cardholderverificationmethod,reimpresiones,mensajederespuesta,numerooperacion,tipotarjeta,apn,apnlabel,terminal,marcatarjeta,entrymethod, banco,nombretitular,formatomovil,impresomovil,referenciacomercio,propina) " +
                    "VALUES (@folio,@autorizacion, @cuenta,@vencimiento, @importe, @fecha, @procedimiento, @afiliacion, @statustransaccion, @idtransaccion, @informaciontarjeta, @arqc, @approvalcode, @cardholderverificationmethod,@reimpresiones,@mensajederespuesta,@numerooperacion,@tipotarjeta,@apn,@apnlabel,@terminal,@marcatarjeta,@entrymethod,@banco,@nombretitular,@formatomovil,@impresomovil,@referenciacomercio,@propina) END " +
                    "ELSE " +
                    "BEGIN update tempbitacoratarjetacredito set cuenta = @cuenta,vencimiento = @vencimiento,importe =  @importe,fecha = @fecha,procedimiento = @procedimiento,statustransaccion = @statustransaccion,informaciontarjeta = @informaciontarjeta,arqc = @arqc,approvalcode = @approvalcode,cardholderverificationmethod = @cardholderverificationmethod,mensajederespuesta = @mensajederespuesta,numerooperacion = @numerooperacion,tipotarjeta = @tipotarjeta,apn = @apn,apnlabel = @apnlabel,marcatarjeta = @marcatarjeta,entrymethod = @entrymethod, banco = @banco,nombretitular = @nombretitular,formatomovil = @formatomovil,impresomovil = @impresomovil " +
                    "where folio=@folio and afiliacion=@afiliacion and terminal = @terminal and autorizacion = @autorizacion and idtransaccion = @idtransaccion END ";

                sqlCmd.CommandText = Consulta;
                sqlCmd.ExecuteNonQuery();

                tran.Commit();

                respuesta = "OK";
            }
            catch (Exception miExcepcion)
            {
                l.GuardaLog("Error al insertar en bitacora tarjetas de credito version 2", miExcepcion.Message);
                respuesta = "ERROR";
            }
            finally
            {
                // Closing gives the connection back to the pool and rolls back what was not committed.
                miConexion.Close();
            }

            return respuesta;
        }


        /// <summary>
        /// Returns JSON `{"Pagare":..., "PagareCopia":...}`. Both strings are empty if any key
        /// argument is blank, no row matches, or the query throws.
        /// </summary>
        public string ObtenerImpresionPagare(string folio, string afiliacion, string terminal, string autorizacion, string referencia)
        {
            // The initial object and the one built in the loop have the same property names, types
            // and order, so they are one anonymous type and the reassignment compiles.
            var objeto = new { Pagare = "", PagareCopia = "" };

            if (!string.IsNullOrWhiteSpace(folio) && !string.IsNullOrWhiteSpace(afiliacion) && !string.IsNullOrWhiteSpace(terminal) && !string.IsNullOrWhiteSpace(autorizacion) && !string.IsNullOrWhiteSpace(referencia))
            {
                using (SqlConnection miConexion = new SqlConnection(cadenaConexion))
                {
                    try
                    {
                        miConexion.Open();
                        using (SqlCommand sqlCmd = miConexion.CreateCommand())
                        {
                            sqlCmd.Connection = miConexion;
                            sqlCmd.Parameters.Add("@folio", SqlDbType.BigInt).Value = folio;
                            sqlCmd.Parameters.Add("@afiliacion", SqlDbType.VarChar).Value = afiliacion;
                            sqlCmd.Parameters.Add("@terminal", SqlDbType.VarChar).Value = terminal;
                            sqlCmd.Parameters.Add("@autorizacion", SqlDbType.VarChar).Value = autorizacion;
                            sqlCmd.Parameters.Add("@idtransaccion", SqlDbType.VarChar).Value = referencia;

                            // Only matches rows flagged as printed on mobile that have both the
                            // receipt and the copy text. It uses the same five-column key as the
                            // upsert in RegistrarPagoPorTarjetaV2.
                            string Consulta = "select datosimpresion,datosimpresioncopia from tempbitacoratarjetacredito where folio=@folio and afiliacion=@afiliacion and terminal = @terminal and autorizacion = @autorizacion and idtransaccion = @idtransaccion and impresomovil = 1 and datosimpresion is not null and datosimpresioncopia is not null";
                            sqlCmd.CommandText = Consulta;
                            SqlDataReader reg1 = sqlCmd.ExecuteReader(CommandBehavior.SingleResult);

                            // If several rows match, the last one read wins.
                            while (reg1.Read())
                            {
                                objeto = new
                                {
                                    Pagare = reg1.GetString(0),
                                    PagareCopia = reg1.GetString(1)
                                };
                            }
                            reg1.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        l.GuardaLog("Obtener pagare generado por enlace movil", ex.Message);
                    }
                    finally
                    {
                        // The `using` would also close the connection. The `finally` makes sure it
                        // is closed before the JSON is built, even after a logged error.
                        miConexion.Close();
                    }
                }
            }

            return JsonConvert.SerializeObject(objeto);
        }

        /// <summary>
        /// Returns a JSON array of the card payments on check `numcheque`, or "[]" when the
        /// argument is blank or nothing matches.
        /// </summary>
        public string ObtenerPagares(string numcheque)
        {
            List<BitacoraTarjeta> bitacoras = new List<BitacoraTarjeta>();
            if (!string.IsNullOrWhiteSpace(numcheque))
            {
                using (SqlConnection miConexion = new SqlConnection(cadenaConexion))
                {
                    try
                    {
                        miConexion.Open();

                        using (SqlCommand sqlCmd = miConexion.CreateCommand())
                        {
                            sqlCmd.Connection = miConexion;
                            sqlCmd.Parameters.Add("@numcheque", SqlDbType.BigInt).Value = numcheque;

                            // Takes the payments on the check whose reference starts with the
                            // fixed prefix. Each one is left-joined to the card log on folio and
                            // on the reference with the prefix removed and spaces trimmed. `IIF`
                            // prefers the log's reference and amount and uses the payment row's
                            // values when there is no log row. A payment referenced "<prefix> 77 "
                            // joins to a log row whose `referenciacomercio` is "77".
                            string Consulta = "select ltrim(rtrim(replace(IIF(tbtc.referenciacomercio is null, tcp.referencia, tbtc.referenciacomercio),'Referencia Smart:',''))) as referencia,tc.folio,autorizacion,IIF(tbtc.importe is null, tcp.importe, tbtc.importe) as importe,idtransaccion " +
                                " from tempchequespagos tcp inner join tempcheques tc on tc.folio = tcp.folio left join tempbitacoratarjetacredito tbtc on tbtc.folio = tc.folio and ltrim(rtrim(replace(tcp.referencia,'Referencia Smart:',''))) = ltrim(rtrim(tbtc.referenciacomercio))" +
                                " where tc.numcheque = @numcheque and tcp.referencia like 'Referencia Smart:%'";
                            sqlCmd.CommandText = Consulta;
                            SqlDataReader reg1 = sqlCmd.ExecuteReader(CommandBehavior.SingleResult);
                            
                            BitacoraTarjeta pagare;

                            while (reg1.Read())
                            {
                                pagare = new BitacoraTarjeta();
                                // Column order is referencia(0), folio(1), autorizacion(2),
                                // importe(3), idtransaccion(4). NULLs become "0", "", 0 and "".
                                // Note that `idtransaccion` fills `referencia`, while the cleaned
                                // reference fills `referenciacomercio`.
                                pagare.folio = reg1.IsDBNull(1) ? "0" : reg1.GetInt64(1).ToString();
                                pagare.autorizacion = reg1.IsDBNull(2) ? "" : reg1.GetString(2);
                                pagare.importe = reg1.IsDBNull(3) ? 0m : reg1.GetDecimal(3);
                                pagare.referencia = reg1.IsDBNull(4) ? "" : reg1.GetString(4);
                                pagare.referenciacomercio = reg1.IsDBNull(0) ? "" : reg1.GetString(0);
                                bitacoras.Add(pagare);
                            }
                            reg1.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        l.GuardaLog("Obtener pagares de cuenta", ex.Message);
                    }
                    finally
                    {
                        miConexion.Close();
                    }
                }
            }
            return JsonConvert.SerializeObject(bitacoras);
        }   
        
        /// <summary>
        /// Inserts one wristband payment log row for a check folio. Returns "OK" after commit or
        /// "ERROR" on any exception.
        /// </summary>
        public string RegistrarPagosEGB(long folio, string idformadepago, string servicecode, decimal amount, string type, string accountid, string transactionid, string guestid, decimal tipocambio, string exchange_currency_id, string transactionid_cancelled)
        {
            string mensaje = "";
            SqlConnection miConexion = new SqlConnection(cadenaConexion);
            miConexion.Open();

            SqlCommand sqlCmd = miConexion.CreateCommand();
            SqlTransaction tran = miConexion.BeginTransaction();
            sqlCmd.Connection = miConexion;
            sqlCmd.Transaction = tran;


            try
            {
                // "SN" and the three class sentinels mark absent values. Each is stored as an
                // empty string, not NULL.
                if (string.Equals(exchange_currency_id, "SN"))
                {
                    exchange_currency_id = "";
                }
                servicecode = string.Equals(NO_SERVICE_CODE, servicecode) ? "" : servicecode;
                transactionid_cancelled = string.Equals(TRANSACTION_CANCELED_EMPTY, transactionid_cancelled) ? "" : transactionid_cancelled;
                guestid = string.Equals(GUEST_ID_EMPTY, guestid) ? "" : guestid;
                // The current time is converted to UTC, and that UTC DateTime goes into the
                // DateTime parameter.
                DateTime fecha = DateTime.Now;
                fecha = fecha.ToUniversalTime();

                sqlCmd.Parameters.Add("@folio", SqlDbType.BigInt).Value = folio;
                sqlCmd.Parameters.Add("@fecha", SqlDbType.DateTime).Value = fecha;
                sqlCmd.Parameters.Add("@idformadepago", SqlDbType.VarChar).Value = idformadepago;
                sqlCmd.Parameters.Add("@servicecode", SqlDbType.VarChar).Value = servicecode;
                sqlCmd.Parameters.Add("@amount", SqlDbType.Decimal).Value = amount;
                sqlCmd.Parameters.Add("@type", SqlDbType.VarChar).Value = type;
                sqlCmd.Parameters.Add("@accountid", SqlDbType.VarChar).Value = accountid;
                sqlCmd.Parameters.Add("@transactionid", SqlDbType.VarChar).Value = transactionid;
                sqlCmd.Parameters.Add("@guestid", SqlDbType.VarChar).Value = guestid;
                // `tipocambio` is stored in the `tipodecambio` column.
                sqlCmd.Parameters.Add("@tipocambio", SqlDbType.Decimal).Value = tipocambio;
                sqlCmd.Parameters.Add("@exchange_currency_id", SqlDbType.VarChar).Value = exchange_currency_id;
                sqlCmd.Parameters.Add("@transactionid_cancelled", SqlDbType.VarChar).Value = transactionid_cancelled;

                string Consulta = "INSERT INTO tempbitacoraeasygoband (folio, fecha, idformadepago,servicecode, amount,type,accountid,transactionid,guestid,tipodecambio,exchange_currency_id,transactionid_cancelled) VALUES (@folio,@fecha, @idformadepago,@servicecode, @amount, @type, @accountid, @transactionid, @guestid, @tipocambio, @exchange_currency_id, @transactionid_cancelled)";
                sqlCmd.CommandText = Consulta;
                sqlCmd.ExecuteNonQuery();

                tran.Commit();
                mensaje = "OK";
            }
            catch (Exception miExcepcion)
            {
                l.GuardaLog("Error al insertar en bitacora easygoband", miExcepcion.Message);

                mensaje = "ERROR";
            }
            finally
            {
                // Closing gives the connection back to the pool and rolls back what was not committed.
                miConexion.Close();
            }

            return mensaje;
        }       

        /// <summary>
        /// Adds a partial payment to the unpaid check of table `mesa`. Returns "OK" or "ERROR". A
        /// null `brand` is stored as "".
        /// </summary>
        public string RegistrarAbono(string mesa, string idformadepago, decimal importe, decimal propina, decimal tipodecambio, string referencia, string brand)
        {
            if(brand == null)
            {
                brand = "";
            }
            string mensaje = "";
            SqlConnection miConexion = new SqlConnection(cadenaConexion);
            miConexion.Open();

            SqlCommand sqlCmd = miConexion.CreateCommand();
            SqlTransaction tran;


            Int64 folio = 0;
            tran = miConexion.BeginTransaction();
            sqlCmd.Connection = miConexion;
            sqlCmd.Transaction = tran;


            try
            {
                // If the table has several unpaid checks, the last folio read is used. If it has
                // none, `folio` stays 0 and nothing is inserted: "ERROR" is returned.
                string Consulta = "SELECT folio FROM tempcheques WHERE mesa=@mesa and pagado=0";
                sqlCmd.Parameters.Add("@mesa", SqlDbType.VarChar).Value = mesa ?? "";
                sqlCmd.CommandText = Consulta;
                SqlDataReader reg1 = sqlCmd.ExecuteReader(CommandBehavior.SingleResult);

                while (reg1.Read())
                {
                    folio = reg1.GetInt64(0);
                }
                reg1.Close();
                if (folio == 0)
                {
                    throw new Exception("La mesa no tiene cuenta abierta");
                }

                // `referencia` arrives as Base64 of UTF-8 text. Bad Base64 throws before the
                // insert, so nothing is written and "ERROR" is returned.
                byte[] data = Convert.FromBase64String(referencia);
                string reference_to_decode = Encoding.UTF8.GetString(data);

                // Parameters are added to the same command that ran the lookup. `@mesa` stays in
                // the collection, and the insert's text does not use it.
                sqlCmd.Parameters.Add("@folio", SqlDbType.BigInt).Value = folio;
                sqlCmd.Parameters.Add("@importe", SqlDbType.Decimal).Value = importe;
                sqlCmd.Parameters.Add("@propina", SqlDbType.Decimal).Value = propina;
                sqlCmd.Parameters.Add("@tipodecambio", SqlDbType.Decimal).Value = tipodecambio;
                sqlCmd.Parameters.Add("@referencia", SqlDbType.VarChar).Value = reference_to_decode;
                sqlCmd.Parameters.Add("@idformadepago", SqlDbType.VarChar).Value = idformadepago;
                sqlCmd.Parameters.Add("@brand", SqlDbType.VarChar).Value = brand;
                // `sistema_envio` is always 2 for payments written here.
                sqlCmd.Parameters.Add("@sistema_envio", SqlDbType.Int).Value = 2;

                string Consulta2 = "INSERT INTO tempchequespagos (folio, idformadepago,importe, propina,tipodecambio,referencia,cardBrand,sistema_envio)  VALUES (@folio,@idformadepago, @importe,@propina, @tipodecambio, @referencia,@brand,@sistema_envio)";
                sqlCmd.CommandText = Consulta2;
                sqlCmd.ExecuteNonQuery();

                tran.Commit();
                mensaje = "OK";
            }
            catch (Exception miExcepcion)
            {
                l.GuardaLog("Error al insertar abono a la cuenta:"+ mesa, miExcepcion.Message);
                
                mensaje = "ERROR";
            }
            finally
            {
                // Closing gives the connection back to the pool and rolls back what was not committed.
                miConexion.Close();
            }

            return mensaje;
        }

        /// <summary>
        /// Returns the sum of `importe` over the payments on the table's unpaid check, as text. It
        /// returns "SINABONO" when there are no payments (SUM over no rows is NULL) and "ERROR" on
        /// failure.
        /// </summary>
        public string ConsultarAbonoCuenta(string mesa)
        {
            string mensaje = "";
            SqlConnection miConexion = new SqlConnection(cadenaConexion);
            miConexion.Open();

            SqlCommand sqlCmd = miConexion.CreateCommand();
            SqlTransaction tran;


            Int64 folio = 0;
            tran = miConexion.BeginTransaction();
            sqlCmd.Connection = miConexion;
            sqlCmd.Transaction = tran;


            try
            {
                // The table lookup is the same as in RegistrarAbono. With no unpaid check the sum
                // is taken for folio 0.
                string Consulta = "SELECT folio FROM tempcheques WHERE mesa=@mesa and pagado=0";
                sqlCmd.Parameters.Add("@mesa", SqlDbType.VarChar).Value = mesa ?? "";
                sqlCmd.CommandText = Consulta;
                SqlDataReader reg1 = sqlCmd.ExecuteReader(CommandBehavior.SingleResult);

                while (reg1.Read())
                {
                    folio = reg1.GetInt64(0);
                }
                reg1.Close();

                string Consulta2 = "SELECT SUM (importe) as total_importe from tempchequespagos where folio='" + folio.ToString() + "'";
                sqlCmd.CommandText = Consulta2;
                SqlDataReader reg2 = sqlCmd.ExecuteReader(CommandBehavior.SingleResult);

                while (reg2.Read())
                {
                    // decimal.ToString uses the current thread culture, so 150.5 may come back as
                    // "150.50" or "150,50" depending on server settings.
                    mensaje = reg2.IsDBNull(0) ? "SINABONO" : reg2.GetDecimal(0).ToString();
                }
                reg2.Close();

            }
            catch (Exception miExcepcion)
            {
                l.GuardaLog("Error al consultar el total del importe de la cuenta:"+mesa,miExcepcion.Message);
                mensaje = "ERROR";
            }
            finally
            {
                // Closing gives the connection back to the pool and rolls back what was not committed.
                miConexion.Close();
            }

            return mensaje;
        }

        /// <summary>
        /// Lists the payment rows on the unpaid check of table `mesa`. If no check is found, the
        /// lookup uses folio 0.
        /// </summary>
        public List<Tempchequespagos> ObtenerDetalleAbonos(string mesa)
        {
            List<Tempchequespagos> abonos = new List<Tempchequespagos>();

            SqlConnection miConexion = new SqlConnection(cadenaConexion);
            miConexion.Open();

            SqlCommand sqlCmd = miConexion.CreateCommand();
            SqlTransaction tran;


            Int64 folio = 0;
            tran = miConexion.BeginTransaction();
            sqlCmd.Connection = miConexion;
            sqlCmd.Transaction = tran;

            try
            {
                string Consulta = "SELECT folio FROM tempcheques WHERE mesa=@mesa and pagado=0";
                sqlCmd.Parameters.Add("@mesa", SqlDbType.VarChar).Value = mesa ?? "";
                sqlCmd.CommandText = Consulta;
                SqlDataReader reg1 = sqlCmd.ExecuteReader(CommandBehavior.SingleResult);

                while (reg1.Read())
                {
                    folio = reg1.GetInt64(0);
                }
                reg1.Close();

                string Consulta2 = "select folio,idformadepago,importe,propina,tipodecambio,referencia,cardBrand from tempchequespagos where folio='" + folio.ToString() + "'";
                sqlCmd.CommandText = Consulta2;
                SqlDataReader reg2 = sqlCmd.ExecuteReader(CommandBehavior.SingleResult);

                while (reg2.Read())
                {
                    // Every column is read without a NULL check. A NULL, for example in
                    // `cardBrand`, throws, ends the loop, rolls back, and leaves only the rows
                    // read before it.
                    Tempchequespagos abono = new Tempchequespagos();
                    abono.folio = reg2.GetInt64(0);
                    abono.idformadepago = reg2.GetString(1);
                    abono.importe = reg2.GetDecimal(2);
                    abono.propina = reg2.GetDecimal(3);
                    abono.tipodecambio = reg2.GetDecimal(4);
                    abono.referencia = reg2.GetString(5);
                    abono.brand = reg2.GetString(6);
                    abonos.Add(abono);
                }
                reg2.Close();
                sqlCmd.ExecuteNonQuery();
                tran.Commit();
            }
            catch (Exception miExcepcion)
            {
                l.GuardaLog("Obtener Tipos Pagos", miExcepcion.Message);
                try
                {
                    tran.Rollback();
                }
                catch (Exception exRollback)
                {
                    l.GuardaLog("Rollback Tipos Pagos", exRollback.Message);
                }
            }
            miConexion.Close();
            return abonos;
        }

        /// <summary>
        /// Builds the text "TransactionID Payments:&lt;transactionid&gt; - &lt;reference&gt;" and
        /// passes it with a fixed description, the station and the user to
        /// ActualizarBitacora.actualizaBitacora. Its int result is returned unchanged.
        /// </summary>
        public int RegistrarPagoPayments(string transactionid, string reference, string estacion, string usuario)
        {
            string mensaje = "TransactionID Payments:" + transactionid + " - " + reference;
            String Picture = "Pago con NetPay Mini";

            return ActualizarBitacora.actualizaBitacora(usuario, Picture, mensaje, estacion, "");
        }


        //APP Y AREAS DE RESTAURANTE
        public List<Pagos_app_Area> obtenerTiposPagos_app_area()
        {
            // Returns every row of `formasdepago_app_area`, the links between a payment method, a
            // restaurant area and an app, with no filtering. Callers select by app or area
            // themselves.
            List<Pagos_app_Area> tiposDePagosApp_area = new List<Pagos_app_Area>();

            SqlConnection miConexion = new SqlConnection(cadenaConexion);
            miConexion.Open();

            SqlCommand sqlCmd = miConexion.CreateCommand();
            SqlTransaction tran = miConexion.BeginTransaction();
            sqlCmd.Connection = miConexion;
            sqlCmd.Transaction = tran;

            try
            {
                string Consulta = "select id,FKidformadepago,FKidarearestaurant,FKapp_id from formasdepago_app_area";
                sqlCmd.CommandText = Consulta;
                SqlDataReader reg1 = sqlCmd.ExecuteReader(CommandBehavior.SingleResult);
                
                while (reg1.Read())
                {
                    Pagos_app_Area tipoDePagoApp_area = new Pagos_app_Area();
                    // GetInt32 requires `id` to be an int column. The two foreign keys are read as
                    // strings, and NULL in either one throws.
                    tipoDePagoApp_area.id = reg1.GetInt32(0);
                    tipoDePagoApp_area.FKidformadepago = reg1.GetString(1);
                    tipoDePagoApp_area.FKidarearestaurant = reg1.GetString(2);

                    // `FKapp_id` is read like `subtipo` in obtenerTiposPagos: tinyint is unboxed
                    // as Byte, decimal is read directly, and any other type leaves the default.
                    var datatype = reg1.GetDataTypeName(3);
                    if (string.Equals(datatype, "tinyint"))
                    {
                        int variable = (Byte)reg1[3];
                        tipoDePagoApp_area.FKapp_id = variable;
                    }
                    else if (string.Equals(datatype, "decimal"))
                    {
                        tipoDePagoApp_area.FKapp_id = reg1.GetDecimal(3);
                    }

                    tiposDePagosApp_area.Add(tipoDePagoApp_area);
                }
                reg1.Close();

                sqlCmd.ExecuteNonQuery();
                tran.Commit();
            }
            catch (Exception miExcepcion)
            {
                // Rows already read are still returned after a failure. A rollback error is
                // recorded separately, so it does not hide the original message.
                l.GuardaLog("Obtener Tipos Pagos por App y Area", miExcepcion.Message);
                try
                {
                    tran.Rollback();
                }
                catch (Exception exRollback)
                {
                    l.GuardaLog("Rollback Tipos Pagos por App y Area", exRollback.Message);
                }
            }
            miConexion.Close();
            return tiposDePagosApp_area;
        }

    }
}
