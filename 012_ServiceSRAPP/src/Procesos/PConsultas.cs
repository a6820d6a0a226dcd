/*
 * Runs queries against the point-of-sale SQL Server database through an Entity Framework context
 * and turns the answers into the IDs, flags and rows the sync service needs. Nearly every public
 * method either takes a ready context or builds one from the connection in cadenaSoftretaurant,
 * and then stores it in the shared db field. A later call that does not build its own context
 * therefore reuses whatever context the last call left there. The connection must be set first,
 * through setdata, createconection with an argument, or ConsultaPametros; otherwise the methods
 * that read it fail on a null reference. The lookups log their failures and rethrow, while the
 * workspace and sync-control methods catch errors and report them as a null result or a
 * ModelResult status.
 */
using System;
using System.Linq;
using System.Data.Entity;
using System.Data.OleDb;
using System.Runtime;
using Newtonsoft.Json;
using System.IO;
using System.Collections.Generic;
using System.Configuration;
using ServiceSRAPP.Contexto;
using ServiceSRAPP.Model;
using ServiceSRAPP.Entity;
using ServiceSRAPP.Enum;
using NLog;
using TaldaRia.Cryptography;
using CadConexion;

namespace ServiceSRAPP.Procesos
{
    /// <summary>
    /// Every method reassigns the two shared fields below, so one instance carries its connection
    /// and context from call to call, and two calls running at once on the same instance can
    /// replace each other's context.
    /// </summary>
    public class PConsultas
    {

        /// <summary>
        /// Connection source that most methods read when no context is passed; it is replaced by
        /// createconection(cadenaSoft), setdata and ConsultaPametros.
        /// </summary>
        public Cadena cadenaSoftretaurant = null;
        /// <summary>
        /// The context most recently created or handed in; each method that builds or receives one
        /// overwrites it, and GetTaldaRiaControl, SaveSyncControl and ChangeStatusSaleDb use it
        /// as they find it.
        /// </summary>
        public ContextDB db = null;
        private readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Runs raw SQL and picks how to read the result by entity. "PaymentMethodSRAPP" and
        /// "FormasdePagos" map rows to those classes. A null entity runs the text as a command. Any
        /// other name runs nothing and returns an empty list. Typed rows go through a JSON round
        /// trip into List&lt;Object&gt;, so each item arrives as a Newtonsoft JObject and callers
        /// read its fields by name. When dbs is null, cadenaSoft must be given or the connection
        /// lookup throws.
        /// </summary>
        public List<Object> ExecuteQuery(string query, string entity = null, Cadena cadenaSoft = null, ContextDB dbs = null)
        {
            List<Object> result = new List<Object>();
            List<Sales> sales = new List<Sales>();
            List<FormasdePago> data = new List<FormasdePago>();
            List<PaymentMethodSRAPP> data1 = new List<PaymentMethodSRAPP>();
            if (dbs == null)
            {
                string con = cadenaSoft.getConnectionString();
                db = new ContextDB(con);
            }
            else
            {
                db = dbs;
            }
            
              
            try
            {
                switch (entity)
                {
                    case "PaymentMethodSRAPP":
                        // The query is not materialized here; it runs when SerializeObject
                        // enumerates it during the round trip below.
                        var consulPago = db.Database.SqlQuery<PaymentMethodSRAPP>(query);
                        if (consulPago != null)
                        {
                            result = JsonConvert.DeserializeObject<List<Object>>(JsonConvert.SerializeObject(consulPago));
                        } else {
                            result=new List<Object>();
                        }
                        break;
                    // The key ends in "s" while the class is FormasdePago; callers must pass
                    // "FormasdePagos" exactly, or the default branch returns an empty list without
                    // running the query.
                    case "FormasdePagos":
                        var consulFormaPago = db.Database.SqlQuery<FormasdePago>(query).ToList();
                        if (consulFormaPago != null)
                        {
                            result = JsonConvert.DeserializeObject<List<Object>>(JsonConvert.SerializeObject(consulFormaPago));
                        } else {
                            result=new List<Object>();
                        }
                        break;
                    default:
                        if (entity == null)
                        {
                            // The affected-row count is discarded; the caller gets an empty list
                            // built from the empty sales list, which serializes to "[]".
                            int resul = db.Database.ExecuteSqlCommand(query);
                            result = JsonConvert.DeserializeObject<List<Object>>(JsonConvert.SerializeObject(sales));
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // The SQL text is written with the error so the failing statement can be seen; the
                // exception then goes back to the caller.
                logger.Error(ex, "Error al consultar bd. Metodo: ExecuteQuery() " + entity + query);          
                throw;
            }
            finally {   }
            return result;
        }

        /// <summary>
        /// Stores cadenaSoft in cadenaSoftretaurant when one is given, then splits that connection
        /// string on ';' and keeps the text after '=' in segments 0, 1, 4 and 5. For
        /// "a=S;b=D;c=x;d=y;e=U;f=P" it returns S, D, U, P. Fewer than six segments, or a segment
        /// without '=', throws IndexOutOfRangeException, and a value that itself contains '=' is
        /// cut at that sign. With neither an argument nor the field set it throws
        /// NullReferenceException, which the callers that ignore the list pass on before any query
        /// runs.
        /// </summary>
        public List<string> createconection(Cadena cadenaSoft = null)
        {
            List<String> conect = new List<String>();

            try
            {
                if (cadenaSoft != null)
                {
                    cadenaSoftretaurant = cadenaSoft;
                }

                string[] conn = cadenaSoftretaurant.getConnectionString().Split(';');
                conect.Add(conn[0].Split('=')[1]);
                conect.Add(conn[1].Split('=')[1]);
                conect.Add(conn[4].Split('=')[1]);
                conect.Add(conn[5].Split('=')[1]);
                
            }
            catch (Exception ex)
            {
                // The failure is logged at Info level with only the message text, then rethrown.
                logger.Log(LogLevel.Info, "Error en el metodo createconection()" + ex.Message);
                throw;
            }
            finally {}

            return conect;
        }

        /// <summary>
        /// Proposes the next colonia ID as text: the largest idcolonia that SQL Server's ISNUMERIC
        /// accepts, cast to bigint, plus one. For IDs "3", "12" and "ABC" it returns "13". With no
        /// numeric IDs the query yields NULL and the method returns "1". When dbs is null,
        /// cadenaSoftretaurant must already be set.
        /// </summary>
        public string obtenerUltimoIdcolonia(ContextDB dbs = null)
        {
            string result = "";
            int numero = 0;

            if (dbs == null)
            {
                string con = cadenaSoftretaurant.getConnectionString();
                db = new ContextDB(con);
            }
            else
            {
                db = dbs;
            }
            try
            {
               result = db.Database.SqlQuery<string>("SELECT Cast(MAX(CAST(idnumerico AS bigint))+1 as nvarchar(50)) from (select idcolonia as idnumerico from colonias WHERE ISNUMERIC(idcolonia) = 1)tmptabla").FirstOrDefault();
               // NULL, empty and the literal text "NULL" are treated alike, so each falls to the
               // "1" default below.
               result = (result != null && result!="" && result!="NULL") ? result : "";

                if (result.Equals(""))
                {
                    result = "1";
                }

                // A result with any non-digit is replaced by the row count plus 77. For example,
                // "-4" comes back when the largest numeric ID is -5; with 10 rows the result then
                // becomes "87".
                bool NumValue = result.All(Char.IsDigit);
                if (!NumValue)
                {
                    int coun = db.Database.SqlQuery<int>("select count(*) from colonias").FirstOrDefault();
                    numero = Convert.ToInt32(coun) + 77;
                    result = numero.ToString();
                }

            }
            catch (Exception ex)
            {
                logger.Error(ex, "Se produjo una excepcion al obtener ultimo id colonia. Metodo: obtenerUltimoIdcolonia()");
                throw;
            }
            finally {}
            return result;
        }

        /// <summary>
        /// Dispatches on tipo to a single lookup and returns its answer as a string. Each branch is
        /// a separate if, so at most one runs, and an unknown tipo returns "". A miss returns ""
        /// except for tipo 10 and 14, which return "0", and tipo 11, which returns "-1". Values go
        /// in as {0} placeholders, which Entity Framework sends as SQL parameters. Errors are
        /// logged with a tipo-specific message and rethrown, except in tipo 4, which catches its
        /// own.
        /// </summary>
        public string consultaDatos(string data, int tipo, ContextDB dbs=null, string fkapplication=null)
        {
            string result = "";

            try {
                // cadenaSoftretaurant must be set even when dbs is given, because both lines read
                // it before the context is chosen.
                List<String> conect = createconection();
                string con = cadenaSoftretaurant.getConnectionString();
                
                if (dbs == null){
                    
                    db = new ContextDB(con);
                }
                else
                {
                    db = dbs;
                }
                
                // tipo 1 returns the idcliente of the first customer whose name equals data; when
                // names repeat, the database decides which row comes first.
                if (tipo == 1)
                {
                    var objresult = db.Database.SqlQuery<Clientes>("select * from clientes where nombre = {0}", data).FirstOrDefault();
                    if (objresult != null)
                    {
                        result = objresult.idcliente!=null ? objresult.idcliente : "" ;  
                    }
                }
                if (tipo == 2)
                {
                    // tipo 2 matches the colonia description exactly and returns its idcolonia.
                    var objresult = db.Database.SqlQuery<Colonias>("select * from colonias where descripcion = {0}", data).FirstOrDefault();
                    if (objresult != null)
                    {
                        result = objresult.idcolonia!=null ? objresult.idcolonia : "" ;
                    }else{
                        result = "";
                    }
                }
                if (tipo == 3)
                {
                    // tipo 3 finds the customer whose dinerid equals data.
                    var objresult = db.Database.SqlQuery<Clientes>("select * from clientes where dinerid = {0}", data).FirstOrDefault();
                    if (objresult != null)
                    {
                        result = objresult.idcliente!=null ? objresult.idcliente : "" ; 
                    }else{
                        result = "";
                    }
                }
                // tipo 4 finds an area for a service type. data holds up to three comma-separated
                // parts: the service type, an app id (default "1") and a platform name, which is
                // upper-cased. For "2,5,x" the lookups use idtiposervicio 2, idapp 5 and platform
                // "X". With more than three parts nothing is split, and the whole text is used as
                // the service type.
                if (tipo == 4)
                {
                    result = "";
                    string area = data;
                    string order = "1";
                    string ws = "";
                    string[] dataactual = data.Split(',');
                    string sqlwslocal = @"SELECT TOP 1 a.idarearestaurant, wps.descripcion, a.idtiposervicio,a.WorkspaceId 
                                                        FROM Workspace_platform_settings AS wps
                                                        INNER JOIN areasrestaurant AS a ON a.idarearestaurant = wps.idarearestaurant
                                                        WHERE wps.idapp = {0} and UPPER(platform) = {1} AND idtiposervicio = {2}";
                    string sqlws = @"SELECT a.idarearestaurant, ws.descripcion, a.idtiposervicio,a.WorkspaceId
                                                FROM Workspace_settings AS ws
                                                INNER JOIN areasrestaurant AS a ON a.idarearestaurant = ws.idarearestaurant
                                                WHERE ws.idapp = {0} AND a.idtiposervicio = {1}";
                    string sql = @"SELECT a.idarearestaurant, a.descripcion, a.idtiposervicio,a.WorkspaceId 
                                                    FROM areasrestaurant AS a
                                                    WHERE idtiposervicio = {0}";
                    try {
                        switch (dataactual.Length)
                        {
                            case 1:
                                area = dataactual[0];
                                break;
                            case 2:
                                area = dataactual[0];
                                order = dataactual[1];
                                break;
                            case 3:
                                area = dataactual[0];
                                order = dataactual[1];
                                ws = dataactual[2].ToUpper();
                                break;
                        }
                        
                        Areasrestaurant res = null;

                        // ConsultaPametros reloads cadenaSoftretaurant from the ini file and
                        // replaces db with a new context. When that file exists, the queries below
                        // run on that new context rather than on dbs.
                        ConsultaPametros();
                        // The layered lookup runs only when the CanalesVenta setting is "1" and
                        // the softrestaurant setting equals the text shown; otherwise only the
                        // plain service-type query runs.
                        if (ObtenerClaves.Setting("CanalesVenta") == "1" && ObtenerClaves.Setting("softrestaurant") == "SOFTRESTAURANT10.0")
                        {
                         
                            // Checks sysobjects for a user table with that name, so the platform
                            // query runs only on databases that have the table, and only when both
                            // the app id and the platform are present.
                            dynamic result_exist_saleapp = db.Database.SqlQuery<dynamic>("SELECT * FROM sysobjects WHERE name='Workspace_platform_settings' and type='U'").FirstOrDefault();
                            if (result_exist_saleapp != null && !String.IsNullOrEmpty(order) && !String.IsNullOrEmpty(ws))
                            {
                                // Arguments follow the placeholder order: app id, platform, then
                                // service type.
                                res = (db.Database.SqlQuery<Areasrestaurant>(sqlwslocal, order, ws, area).FirstOrDefault());

                                if (res != null)
                                {
                                    result = res.idarearestaurant != null ? res.idarearestaurant : "";
                                }
                            }

                            // Falls back to workspace_settings, matched by app and service type,
                            // when the platform step found nothing.
                            if (String.IsNullOrEmpty(result))
                            {
                                dynamic result_exist = db.Database.SqlQuery<dynamic>("SELECT * FROM sysobjects WHERE name='workspace_settings' and type='U'").FirstOrDefault();
                                if (result_exist != null && !String.IsNullOrEmpty(order))
                                {
                                    res = (db.Database.SqlQuery<Areasrestaurant>(sqlws, order, area).FirstOrDefault());

                                    if (res != null)
                                    {
                                        result = res.idarearestaurant != null ? res.idarearestaurant : "";
                                    }
                                }
                            }

                            // The last fallback takes the first area with the service type,
                            // regardless of app.
                            if (String.IsNullOrEmpty(result))
                            {
                                res = (db.Database.SqlQuery<Areasrestaurant>(sql, area).FirstOrDefault());

                                if (res != null)
                                {
                                    result = res.idarearestaurant != null ? res.idarearestaurant : "";
                                }
                            }

                        }
                        else {
                            res = (db.Database.SqlQuery<Areasrestaurant>(sql, area).FirstOrDefault());

                            if (res != null)
                            {
                                result = res.idarearestaurant != null ? res.idarearestaurant : "";
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors here are logged and turned into "" instead of reaching the outer
                        // catch, so the caller gets the same value as for a miss.
                        logger.Error("PConsultas type 4: " + ex.Message);
                        result = "";
                    }
                }
                if (tipo == 5)
                {
                    // tipo 5 returns the idempresa of the first empresas row; data is not used.
                    var objresult = db.Database.SqlQuery<Empresas>(@" select * from empresas").FirstOrDefault();
                    if (objresult != null)
                    {
                        result = objresult.idempresa != null ? objresult.idempresa : "" ;
                    }else{
                        result = "";
                    }
                }
                if (tipo == 6)
                {
                    // tipo 6 returns the seriefolio of the station whose idestacion equals data.
                    var objresult = db.Database.SqlQuery<Estaciones>("select * from estaciones where idestacion= {0}", data).FirstOrDefault();
                    if (objresult != null)
                    {
                        result = objresult.seriefolio != null ? objresult.seriefolio : ""; 
                    }else{
                        result = "";
                    }
                }

                if (tipo == 7)
                {
                    // Same customer lookup by dinerid as tipo 3.
                    var objresult = db.Database.SqlQuery<Clientes>("select * from clientes where dinerid= {0}", data).FirstOrDefault();
                    if (objresult != null)
                    {
                        result = objresult.idcliente != null ? objresult.idcliente : "";
                    }
                }

                
                if (tipo == 8)
                {
                    // tipo 8 collects every monitor row for the product and returns the idmonitor
                    // values as a JSON array, or "[]" when there are none.
                    var objresult = db.Database.SqlQuery<Productosmonitores>("select * from productosmonitores where idproducto= {0}", data).ToList();
                    if (objresult.Any())
                    {
                        var monitores = objresult.Select(x => x.idmonitor).ToList();
                        result = JsonConvert.SerializeObject(monitores);
                    }
                    else
                    {
                        result = JsonConvert.SerializeObject(new List<string>());
                    }
                }
                if (tipo == 9)
                {
                    // tipo 9 returns the area of table data; a blank value counts as a miss.
                    var strarea = db.Database.SqlQuery<string>("select idarearestaurant from mesas where idmesa= {0}", data).FirstOrDefault();
                    if (!string.IsNullOrWhiteSpace(strarea))
                    {
                        result = strarea;
                    }
                    else
                    {
                        result = "";
                    }
                }

                if (tipo == 10)
                {
                    // tipo 10 returns the highest movimiento among the detail lines of folio data.
                    // MAX over no rows gives NULL, which becomes "0".
                    var strarea = db.Database.SqlQuery<string>("select cast(max(movimiento) as varchar) as movimiento from tempcheqdet where foliodet={0}", data).FirstOrDefault();
                    if (!string.IsNullOrWhiteSpace(strarea))
                    {
                        
                        result = strarea;
                    }
                    else
                    {
                        result = "0";
                    }
                }

                if (tipo == 11)
                {
                    // tipo 11 returns the idmesaasignada for table data; "-1" marks a table with
                    // no assignment row.
                    var strarea = db.Database.SqlQuery<string>("select cast(idmesaasignada as varchar) as idmesaasignada from mesasasignadas where idmesa={0}", data).FirstOrDefault();
                    if (!string.IsNullOrWhiteSpace(strarea))
                    {

                        result = strarea;
                    }
                    else
                    {
                        result = "-1";
                    }
                }
                if (tipo == 12)
                {
                    // tipo 12 returns the waiter from the same assignment row, or "" when there is
                    // none.
                    var strarea = db.Database.SqlQuery<string>("select cast(idmesero as varchar) as idmesero from mesasasignadas where idmesa={0}", data).FirstOrDefault();
                    if (!string.IsNullOrWhiteSpace(strarea))
                    {

                        result = strarea;
                    }
                    else
                    {
                        result = "";
                    }
                }
                if (tipo == 13)
                {
                    // tipo 13 returns the first shift of station data whose cierre is null.
                    var strarea = db.Database.SqlQuery<string>("select cast(idturno as varchar) as idturno from turnos where cierre is null and idestacion={0}", data).FirstOrDefault();
                    if (!string.IsNullOrWhiteSpace(strarea))
                    {

                        result = strarea;
                    }
                    else
                    {
                        result = "";
                    }
                }
                if (tipo == 14)
                {
                    // tipo 14 returns the cuentaenuso of check folio data, or "0" when the check
                    // is not found.
                    var strarea = db.Database.SqlQuery<string>("select cast(cuentaenuso as varchar) from tempcheques where folio={0}", data).FirstOrDefault();
                    if (!string.IsNullOrWhiteSpace(strarea))
                    {

                        result = strarea;
                    }
                    else
                    {
                        result = "0";
                    }
                }
                
                if (tipo == 15)
                { //heredarmonitormodificadores
                    
                    result = "0";
                    // A product with no productosdetalle row reads as false through
                    // FirstOrDefault, so it yields "0".
                    result = db.Database.SqlQuery<bool>("SELECT heredarmonitormodificadores FROM productosdetalle WHERE idproducto = {0}", data).FirstOrDefault() ? "1" : "0";
                    
                }
                
            }
            catch (Exception ex) {
                string tiperror = "";
                // tipo 15 has no message of its own and is logged with the default text.
                switch (tipo)
                {
                    case 1: tiperror = "Excepcion al obtener idcliente. Metodo: consultaDatos() Tipo1"; break;
                    case 2: tiperror = "Excepcion al obtener idcolonia. Metodo: consultaDatos() Tipo2"; break;
                    case 3: tiperror = "Excepcion al obtener idcliente. Metodo: consultaDatos() Tipo3"; break;
                    case 4: tiperror = "Excepcion al obtener idarearestaurant. Metodo: consultaDatos() Tipo4"; break;
                    case 5: tiperror = "Excepcion al obtener idempresa. Metodo: consultaDatos() Tipo5"; break;
                    case 6: tiperror = "Excepcion al obtener seriefolio. Metodo: consultaDatos() Tipo6"; break;
                    case 7: tiperror = "Excepcion al obtener idcliente. Metodo: consultaDatos() Tipo7"; break;
                    case 8: tiperror = "Excepcion al obtener idmonitor. Metodo: consultaDatos() Tipo8"; break;
                    case 9: tiperror = "Excepcion al obtener idarearestaurant. Metodo: consultaDatos() Tipo9"; break;
                    case 10: tiperror = "Excepcion al obtener movimiento. Metodo: consultaDatos() Tipo10"; break;
                    case 11: tiperror = "Excepcion al obtener idmesasignada. Metodo: consultaDatos() Tipo11"; break;
                    case 12: tiperror = "Excepcion al obtener idmesero. Metodo: consultaDatos() Tipo12"; break;
                    case 13: tiperror = "Excepcion al obtener idturno. Metodo: consultaDatos() Tipo13"; break;
                    case 14: tiperror = "Excepcion al obtener cuentaenuso. Metodo: consultaDatos() Tipo14"; break;
                    default: tiperror = "Error al realizar consulta. Metodo: consultaDatos()"; break;
                }
                logger.Error(ex, tiperror);         
                throw;
            }
            finally {}
            return result;
        }

        /// <summary>
        /// Reads the ini path from the rutaini setting and builds cadenaSoftretaurant from that
        /// path with the name "DBSOFTRESTAURANT". It then replaces db with a new context and
        /// returns the first parametros3 row. If the file is missing, it logs a warning and returns
        /// a new, empty Parametros3, leaving both fields as they were. An empty parametros3 table
        /// gives null, so callers must handle both an empty object and null.
        /// </summary>
        public Parametros3 ConsultaPametros()
        {
            Parametros3 result = new Parametros3();

            string path = ObtenerClaves.Setting("rutaini");
            if (!File.Exists(path))
            {
                logger.Warn("No se encontro el archivo de configuracion en la siguiente ruta: " + ObtenerClaves.Setting("rutaini"));
                return result;
            }
            if (!path.Equals("") || path!=null)
            {
                cadenaSoftretaurant = new Cadena("DBSOFTRESTAURANT", path);
                string con = cadenaSoftretaurant.getConnectionString();
                List<String> conect = createconection();
                string conDos = cadenaSoftretaurant.getConnectionString();
                db = new ContextDB(conDos);
                result = db.parametros3.FirstOrDefault();
                
                return result;
            }else {
                logger.Error("No se logró establecer una conexión con el INI de SR. Verifique su configuración.");
            }
            return result;
        }

        /// <summary>
        /// Reports whether a row matching dato exists for tipo 1 to 6. The checks are: a customer
        /// by dinerid, a colonia by description, a tempcheques row by salerestaurantid, an address
        /// by dineraddressid, a payment on that sale's tempcheques folio, or an unpaid, uncancelled
        /// check on table dato. Any other tipo returns false. createconection runs before the try,
        /// so a missing connection throws without the tipo-specific message below.
        /// </summary>
        public bool existeEnBd(string dato, int tipo, ContextDB dbs=null)
        {
            bool result = false;
            List<String> conect = createconection();
            string conDos = cadenaSoftretaurant.getConnectionString();
            if (dbs == null)
            {
                
                db = new ContextDB(conDos);
            }
            else
            {
                db = dbs;
            }
            try
            {
                if (tipo == 1)
                {
                    var objresult = db.Database.SqlQuery<Clientes>("select * from clientes where dinerid = {0}", dato).FirstOrDefault();
                    if (objresult != null)
                    {
                        result = true;
                    }
                }
                if (tipo == 2)
                {
                    var objresult = db.Database.SqlQuery<Colonias>("select * from colonias where descripcion={0}", dato).FirstOrDefault();
                    if (objresult != null)
                    {
                        result = true;
                    }
                }
                if (tipo == 3)
                {
                    var objresult = db.Database.SqlQuery<Tempcheques>("select * from tempcheques where salerestaurantid = {0}", dato).FirstOrDefault();
                    if (objresult != null)
                    {
                        result = true;
                    }
                }
                if (tipo == 4)
                {
                    var objresult = db.Database.SqlQuery<Direccionesdomicilio>("select * from direccionesdomicilio where dineraddressid={0}", dato).FirstOrDefault();
                    if (objresult != null)
                    {
                        result = true;
                    }
                }
                if (tipo == 5)
                {
                    // The subquery gets the folio of the sale's tempcheques row; if there is no
                    // such row, no payment matches and the result is false.
                    var objresult = db.Database.SqlQuery<Tempchequespagos>("select * from tempchequespagos where folio = (select folio from tempcheques where salerestaurantid = {0})", dato).FirstOrDefault();
                    if (objresult != null)
                    {
                        result = true;
                    }
                }
                if (tipo == 6)
                {
                    var objresult = db.Database.SqlQuery<Tempcheques>("select * from tempcheques where mesa={0} and pagado=0 and cancelado=0", dato).FirstOrDefault();
                    if (objresult != null)
                    {
                        result = true;
                    }
                }      
            }
            catch (Exception ex)
            {
                string tiperror = "";
                switch (tipo)
                {
                    case 1: tiperror = "Excepcion al validar si el cliente tiene dinerid o esta nulo. Verifica: existeEnBd()"; break;
                    case 2: tiperror = "Excepcion al consultar la descripcion de las colonias. Verifica: existeEnBd()"; break;
                    case 3: tiperror = "Excepcion al consultar la salerestaurantid de la cuenta o esta nulo. Verifica: existeEnBd()"; break;
                    case 4: tiperror = "Excepcion al consultar la dineraddressid de direccionesdomicilio o esta nulo. Verifica: existeEnBd()"; break;
                    case 5: tiperror = "Excepcion al consultar tempchequespagos o está nulo. Verifica: existeEnBd()"; break;
                    case 6: tiperror = "Excepcion al consultar mesa no pagada o está nulo. Verifica: existeEnBd()"; break;
                } 
                logger.Error(ex, tiperror);
                throw;
            }
            finally
            { }
            return result;
        }

        /// <summary>
        /// Injects the connection and context that later calls use when they are not given their
        /// own; ChangeStatusSaleDb depends on this or on an earlier call having set db.
        /// </summary>
        public void setdata(ContextDB dbs,Cadena cadenaSoft)
        {
            cadenaSoftretaurant = cadenaSoft;
            db = dbs;
        }

        /// <summary>
        /// Returns an integer chosen by tipo. tipo 1 and 2 give the next tempcheques folio, 3 the
        /// next numcheque, 4 the next foliodet, and 6 the address count plus one. Tipos 5, 7 and 8
        /// return stored values without adding one. MAX over an empty table gives NULL, read as 0,
        /// so the first folio is 1; with MAX(folio) at 120, tipo 1 returns 121. A value outside the
        /// int range makes Convert.ToInt32 throw; that is logged per tipo and rethrown. An unknown
        /// tipo returns 0.
        /// </summary>
        public int obtenerIds(int tipo, string where, ContextDB dbs = null)
        {
            int result = 0;
            try {
                List<String> conect = createconection();
                string con = cadenaSoftretaurant.getConnectionString();
                
                if (dbs == null){
                    
                    db = new ContextDB(con);
                }else{
                    db = dbs;
                }
                
                switch (tipo)
                {
                    case 1:
                        string folios = db.Database.SqlQuery<string>("SELECT CAST(MAX(folio) as varchar) AS folio FROM tempcheques").FirstOrDefault();
                        if (string.IsNullOrEmpty(folios))
                        {
                            result = 0;
                        }
                        else
                        {
                            result = Convert.ToInt32(folios);
                        }

                        result++;

                        break;
                    case 2:
                        string ordsn = db.Database.SqlQuery<string>("SELECT CAST(MAX(folio) as varchar) AS folio FROM tempcheques").FirstOrDefault();
                        if (string.IsNullOrEmpty(ordsn))
                        {
                            result = 0;
                        }
                        else
                        {
                            result = Convert.ToInt32(ordsn);
                        }

                        result++;

                        break;

                    case 3:
                        string folio = db.Database.SqlQuery<string>("SELECT CAST(MAX(numcheque) as varchar) AS numcheque FROM tempcheques").FirstOrDefault();
                        if (string.IsNullOrEmpty(folio))
                        {
                            result = 0;
                        }
                        else
                        {
                            result = Convert.ToInt32(folio);
                        }
                        result++;
                        break;
                    case 4:
                        string foliotmp = db.Database.SqlQuery<string>("SELECT CAST(MAX(foliodet) as varchar) AS foliodet FROM tempcheqdet").FirstOrDefault();
                        if (string.IsNullOrEmpty(foliotmp))
                        {
                            result = 0;
                        }
                        else
                        {
                            result = Convert.ToInt32(foliotmp);
                        }
                        result++;
                        break;
                    case 5:
                        // tipo 5 returns the last production folio for series where, without
                        // adding one, and 0 when the series has none.
                        string ultimofolioproduccion = db.Database.SqlQuery<string>("SELECT CAST(MAX(ultimofolioproduccion) as varchar) AS ultimofolioproduccion FROM folios WHERE serie = {0}", where).FirstOrDefault();
                        if (string.IsNullOrEmpty(ultimofolioproduccion))
                        {
                            result = 0;
                        }
                        else
                        {
                            result = Convert.ToInt32(ultimofolioproduccion);
                        }
                        break;
                    case 6:
                        // The row count plus one, so with 40 addresses it returns 41.
                        int comida = db.Database.SqlQuery<int>("select count(*) from direccionesdomicilio").FirstOrDefault();
                        result = Convert.ToInt32(comida);
                        result++;
                        break;
                    case 7:
                        string folio2 = db.Database.SqlQuery<string>("SELECT CAST(folio as varchar) as folio FROM tempcheques WHERE salerestaurantid = {0}", where).FirstOrDefault();
                        // Convert.ToInt32 on a null string returns 0, so a sale with no
                        // tempcheques row gives 0.
                        result = Convert.ToInt32(folio2);
                        break;
                    case 8:
                        string numcheque = db.Database.SqlQuery<string>("SELECT CAST(numcheque as varchar) as numcheque FROM tempcheques WHERE salerestaurantid = {0}", where).FirstOrDefault();
                        if (string.IsNullOrEmpty(numcheque))
                        {
                            result = 0;
                        }
                        else
                        {
                            result = Convert.ToInt32(numcheque);
                        }
                        break;
                }

            }

            catch (Exception ex)
            {
                string tiperror = "";
                switch (tipo)
                {
                    case 1: tiperror = "Ocurrio una excepcion al obtener el último folio. Metodo: obtenerIds()"; break;
                    case 2: tiperror = "Ocurrio una excepcion al obtener ultima orden. Metodo: obtenerIds()"; break;
                    case 3: tiperror = "Ocurrio una excepcion al obtener numcheque. Metodo: obtenerIds()"; break;
                    case 4: tiperror = "Ocurrio una excepcion al obtener foliodet. Metodo: obtenerIds()"; break;
                    case 5: tiperror = "Ocurrio una excepcion al obtener ultimofolioproduccion. Metodo: obtenerIds()"; break;
                    case 6: tiperror = "Ocurrio una excepcion al obtener el tamaño de direccionesdomicilio. Metodo: obtenerIds()"; break;
                    case 7: tiperror = "Ocurrio una excepcion al obtener el folio. Metodo: obtenerIds()"; break;
                    case 8: tiperror = "Ocurrio una excepcion al obtener el numcheque. Metodo: obtenerIds()"; break;
                    default: tiperror = "Error"; break;
                }
                logger.Error(ex, tiperror);
                throw;
            }
            finally {}
            return result;
        }

        /// <summary>
        /// tipo 2 proposes the next numeric idcliente: the largest value ISNUMERIC accepts, plus
        /// one. Any other tipo proposes the next idtipodescuento, or 1 on an empty table; with IDs
        /// up to 4 it returns "5". The int's text is never empty, so the "1" default is always
        /// replaced. Only a negative number fails the digit check; then tipo 2 uses the client
        /// count plus 77 and other tipos use the tipodescuento count.
        /// </summary>
        public string obtenerIdClaveCliente(int tipo, ContextDB dbs = null)
        {
            string result = "1";
            int numero = 0;
            string sql = string.Empty;
            if (dbs == null)
            {
                string con = cadenaSoftretaurant.getConnectionString();
                db = new ContextDB(con);
            }
            else
            {
                db = dbs;
            }
            try
            {
                if (tipo == 2)   //<-- para consulta de cliente
                {
                    sql = "SELECT MAX(CAST(idnumerico AS bigint))+1 from (select idcliente as idnumerico from clientes WHERE ISNUMERIC(idcliente) = 1)tmptabla";
                }
                else  //<-- para consulta de tipo descuento
                {
                    sql = "SELECT CAST(ISNULL(MAX(idtipodescuento) +1,1) AS bigint) FROM tipodescuento";
                }

                long? numpassed = db.Database.SqlQuery<long?>(sql).FirstOrDefault();
                if (!string.IsNullOrEmpty(numpassed.ToString()))
                {
                    result =  numpassed.ToString();   
                }
                bool NumValue = result.All(Char.IsDigit);
                if (!NumValue) 
                {
                    if (tipo == 2)
                    {
                        int coun = db.Database.SqlQuery<int>("select count(*) from clientes").FirstOrDefault();
                        numero = coun + 77;
                    }
                    else
                    {
                        int coun = db.Database.SqlQuery<int>("select count(*) from tipodescuento").FirstOrDefault();
                        numero = (int)coun;
                    }
                    result = numero.ToString();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Se produjo una excepcion al obtener id cliente. Metodo: obtenerIdClaveCliente()");         
                throw;
            }
            finally {}

            return result;
        }

        /// <summary>
        /// Returns datoValidar unchanged unless a tipodescuento row has exactly that ID; in that
        /// case it returns that ID plus one, padded by generarIdcliente with tipo 2, so "7" becomes
        /// "08". Empty input is looked up as "0". The comparison is string equality on rows loaded
        /// into memory, so "07" does not match "7". The returned value is not looked up again. A
        /// matching non-numeric ID fails long.Parse and is logged by both catches before it is
        /// rethrown.
        /// </summary>
        public string validarSilaClaveyaExisteEnDb(string datoValidar, ContextDB dbs=null)
        {
            string result = datoValidar;
            string numerogenerado = datoValidar;
            string sql = string.Empty;
            if (dbs == null)
            {
                string con = cadenaSoftretaurant.getConnectionString();
                db = new ContextDB(con);
            }
            else
            {
                db = dbs;
            }
            long endatoValidarlong = 0;
            try
            {
                if(string.IsNullOrEmpty(numerogenerado)){
                   numerogenerado = endatoValidarlong.ToString();
                }

                sql = @"select * from tipodescuento";      
                var tipodescuento = db.Database.SqlQuery<Tipodescuento>(sql).ToList().Where(tipodescuentos => tipodescuentos.idtipodescuento == numerogenerado).FirstOrDefault();
                if (tipodescuento != null)
                {
                    numerogenerado = tipodescuento.idtipodescuento;
                    try
                    {
                        endatoValidarlong = long.Parse(numerogenerado);
                        result = generarIdcliente(endatoValidarlong, 2);
                    }catch (Exception ex){
                        logger.Error(ex, "Error en el método validarSilaClaveyaExisteEnDb()");
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Error al validar claves en DB");
                throw;
            }
            finally {}
            return result;
        }

        /// <summary>
        /// Adds one to valor (0 becomes 1), then pads the digits. tipo 1 pads to six digits, so 5
        /// gives "000006". Other tipos prefix as many zeros as the number has digits: 7 gives "08"
        /// and 99 gives "000100". Numbers of six or more digits come back unpadded in both modes.
        /// </summary>
        private string generarIdcliente(long valor, int tipo)
        {
            string result="";
            string numerotemp;
            int length;

            if (valor == 0)
            {
                valor = 1;
            }
            else
            {
                valor = valor + 1;
            }

            length = valor.ToString().Length;
            numerotemp = valor.ToString();

            if (tipo == 1)
            {
                switch (length)
                {
                    case 1:
                        numerotemp = "00000" + numerotemp;
                        break;
                    case 2:
                        numerotemp = "0000" + numerotemp;
                        break;
                    case 3:
                        numerotemp = "000" + numerotemp;
                        break;
                    case 4:
                        numerotemp = "00" + numerotemp;
                        break;
                    case 5:
                        numerotemp = "0" + numerotemp;
                        break;
                }
            }
            else
            {
                switch (length)
                {
                    case 1:
                        numerotemp =  "0" + numerotemp;
                        break;
                    case 2:
                        numerotemp = "00" + numerotemp;
                        break;
                    case 3:
                        numerotemp =  "000" + numerotemp;
                        break;
                    case 4:
                        numerotemp =  "0000" + numerotemp;
                        break;
                    case 5:
                        numerotemp = "00000" + numerotemp;
                        break;
                }
            }
            result = numerotemp;
            return result;
        }

        /// <summary>
        /// tipo 1 returns minutosalerta and tipo 2 returns minutospreparacion from the first
        /// productosmonitores row for product data. No row gives 0, and any other tipo returns 0
        /// without a query. For a product on several monitors, the value comes from whichever row
        /// the database returns first.
        /// </summary>
        public Decimal ConsultaMinutos(string data, int tipo, ContextDB dbs=null)
        {
            Decimal result = 0.0M;
            try {
                List<String> conect = createconection();
                string con = cadenaSoftretaurant.getConnectionString();
                
                if (dbs == null){
                    
                    db = new ContextDB(con);
                }
                else
                {
                    db = dbs;
                }
                
                if (tipo == 1)
                {
                    decimal decimalalerta = db.Database.SqlQuery<decimal>("select minutosalerta from productosmonitores where idproducto= {0}", data).FirstOrDefault();
                    result = Convert.ToDecimal(decimalalerta);
                }
                if (tipo == 2)
                {
                    decimal decipreparacion = db.Database.SqlQuery<decimal>("select minutospreparacion from productosmonitores where idproducto= {0}", data).FirstOrDefault();
                    result = Convert.ToDecimal(decipreparacion);
                }
            }
            catch (Exception ex)
            {
                string tiperror = "";
                switch (tipo)
                {
                    case 1: tiperror = "Error al consultar minutosalerta. Verificar metodo: ConsultaMinutos() "; break;
                    case 2: tiperror = "Error al consultar minutospreparacion. Verifica metodo: ConsultaMinutos()"; break;
                    default: tiperror = "Error. Verifica metodo: ConsultaMinutos()"; break;
                }               
                logger.Error(ex, tiperror);
                throw;
            }
            finally {}
            return result;
        }            

        /// <summary>
        /// Returns true when product exists in productos. When it does not, the method returns
        /// false and fills bitacorasistema through the ref parameter with an event entry: user
        /// "SRX", the station, the company, and a message naming the product, the app order and the
        /// service type. It does not save that entry, so the caller must. When the product exists,
        /// bitacorasistema comes back null. The lookup uses the db parameter, not the shared field.
        /// </summary>
        public bool validaExistenciaProductos(string producto, int folio, string orderapp, string estacion, DateTime fecha, string idempresa, int tipodeservicio, ref bitacorasistema bitacorasistema, ContextDB db)
        {
            string tipoevento = "";
            bool resultado = false;
            string tipodeservicioText = "";
            bitacorasistema = null;
            try
            {
                string resultadodos = db.Database.SqlQuery<string>("select idproducto from productos where idproducto={0}", producto).FirstOrDefault();
                if (!string.IsNullOrEmpty(resultadodos))
                {
                    resultado = true;
                }
            }
            catch(Exception ex) {
                logger.Error(ex, "Error al consultar si el producto existe en DB de SR");
                throw;
            }
            if (!resultado)
            {
                // A tipodeservicio other than 2 or 3 leaves the service text in the message empty.
                if (tipodeservicio == 2)
                {
                    tipodeservicioText = "SERVICIO A DOMICILIO";
                }
                else if (tipodeservicio == 3)
                {
                    tipodeservicioText = "PARA LLEVAR (SERVICIO RÁPIDO - CUENTAS EN ESPERA)";
                }
                string comment = @"El producto con id=" + producto + " de la orden App=" + orderapp + " no existe en Soft Restaurant con el tipo de servicio = " + tipodeservicioText;
                tipoevento = "Error al descargar productos de SRAPP.";
                try
                {
                    bitacorasistema = new bitacorasistema();
                    bitacorasistema.fecha = DateTime.Now;
                    bitacorasistema.usuario = "SRX";
                    bitacorasistema.evento = tipoevento;
                    bitacorasistema.valores = comment;
                    bitacorasistema.estacion = estacion;
                    bitacorasistema.idempresa = idempresa;
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "Error al guardar en la bitacora del sistema");
                    throw;
                }
                
            }
            return resultado;
        }        
        
        /// <summary>
        /// Finds one workspace_apps row that matches every filter set in model: ApplicationKey, a
        /// non-empty ApplicationId, and idapp above 0. With no filter set it returns null without
        /// querying. A null model or any error also yields null, but only errors other than
        /// ArgumentException are logged.
        /// </summary>
        public Workspace_Apps GetWorkspace_Apps(Workspace_Apps model, ContextDB dbs = null)
        {
            Workspace_Apps result = null;
            
            //Obtenemos datos de configuration
            string PrivateKey = ObtenerClaves.Setting("PrivateKey");
            Encoding encoding = new Encoding();
            CriptographyAes criptographyAes = new CriptographyAes();
            string PrivateKeyD = encoding.DecodeBase64(PrivateKey);

            try
            {
                if (model == null)
                {
                    throw new ArgumentException("Es necesario especificar los filtros");
                }
                
                
                string filter = "";
                string sql = "SELECT * FROM workspace_apps WHERE ";
                object[] parameters = new object[0];

                if (!String.IsNullOrEmpty(model.ApplicationKey))
                {
                    filter += "ApplicationKey = {0} AND ";
                    // Only ApplicationKey is sent as a parameter, in slot {0}; the other two
                    // values are written into the SQL text.
                    parameters = new object[] { model.ApplicationKey };
                }


                if (model.ApplicationId != null && model.ApplicationId != Guid.Empty)
                {
                    filter += string.Format("ApplicationId = '{0}' AND ", model.ApplicationId.ToString());
                }

                if (model.idapp > 0)
                {
                    filter += string.Format("idapp = '{0}' AND ", model.idapp.ToString());
                }
                
                if (!String.IsNullOrEmpty(filter))
                {
                    // Cuts the trailing "AND " (four characters) and leaves a space; with a key
                    // and idapp 3, the SQL ends "ApplicationKey = {0} AND idapp = '3' ".
                    filter = filter.Substring(0, filter.Length - 4);
                    sql += filter;

                    List<String> conect = createconection();
                    
                    string con = cadenaSoftretaurant.getConnectionString();
                    
                    if (dbs == null){
                        
                        db = new ContextDB(con);
                    }else{
                        db = dbs;
                    }
                    
                    // If several rows match, the first one the database returns is used.
                    result = db.Database.SqlQuery<Workspace_Apps>(sql, parameters).FirstOrDefault();
                }
            }
            catch (ArgumentException ex)
            {
                result = null;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                result = null;
            }

            return result;
        }

        /// <summary>
        /// Returns the taldariacontrol row for the model's WorkspaceId and EntityType. It returns
        /// null when the row is missing, the table does not exist, a field is empty, or anything
        /// else fails; all of these are logged, because a single catch handles them. It reuses db
        /// when db is set, so a context left by an earlier call is used as it is.
        /// </summary>
        public TaldaRiaControl GetTaldaRiaControl(TaldaRiaControlModel model)
        {
            TaldaRiaControl result = null;
          
            try
            {
                if (model.WorkspaceId == null || model.WorkspaceId == Guid.Empty)
                {
                    throw new ArgumentException("El WorkspaceId no puede ser vacio");
                }

                if (model.EntityType == null)
                {
                    throw new ArgumentException("El tipo de entidad no puede ser vacio");
                }
				
				if (db == null)
                {
                    List<String> conect = createconection();
                    string con = cadenaSoftretaurant.getConnectionString();
                    db = new ContextDB(con);
                }
                
                
                //Consultar si existe la tabla en DB
                string sqlquerytable = "SELECT * FROM sysobjects WHERE name='taldariacontrol' and type='U'";
                // sysobjects with type 'U' lists user tables; when the table is absent, the lookup
                // stops here with an ArgumentException, which becomes a logged null.
                dynamic resultexist = db.Database.SqlQuery<dynamic>(sqlquerytable).FirstOrDefault();
                if (resultexist == null)
                {
                    throw new ArgumentException("No existe la tabla taldariacontrol");
                }
          
                string sql = "SELECT * FROM taldariacontrol WHERE WorkspaceId = '{0}' AND EntityType = {1}";
                // EntityType goes in as its integer value, and WorkspaceId is quoted as GUID text.
                sql = String.Format(sql, model.WorkspaceId, (int?)model.EntityType);

                result = db.Database.SqlQuery<TaldaRiaControl>(sql).FirstOrDefault();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                result = null;
            }

            return result;
        }

        /// <summary>
        /// Inserts or updates the single taldariacontrol row for WorkspaceId and EntityType, then
        /// returns the row in Object with status Ok. Validation failures return Warning with the
        /// message; other errors return Danger and are logged. It reuses db in the same way as
        /// GetTaldaRiaControl.
        /// </summary>
        public ModelResult SaveSyncControl(TaldaRiaControlModel model)
        {
            ModelResult result = new ModelResult { Message = new Model.Message { Status = CodeResponse.Warning } };
            
            try
            {
                if (model.WorkspaceId == null || model.WorkspaceId == Guid.Empty)
                {
                    throw new ArgumentException("El WorkspaceId no puede ser vacio");
                }

                if (model.EntityType == null)
                {
                    throw new ArgumentException("El tipo de entidad no puede ser vacio");
                }

                if (model.OperationType == null)
                {
                    throw new ArgumentException("La operación no puede ser vacio");
                }           
				
				if (db == null)
                {
                    List<String> conect = createconection();
                    string con = cadenaSoftretaurant.getConnectionString();
                    db = new ContextDB(con);
                }
				
                //Consultar si existe la tabla en DB
                string sqlquerytable = @"SELECT * FROM sysobjects WHERE name='taldariacontrol' and type='U'";
                dynamic resultexist = db.Database.SqlQuery<dynamic>(sqlquerytable).FirstOrDefault();
                if (resultexist == null)
                {
                    throw new ArgumentException("No existe la tabla taldariacontrol");
                }

                string sql = "SELECT * FROM taldariacontrol WHERE WorkspaceId = '{0}' AND EntityType = {1}";
                sql = String.Format(sql, model.WorkspaceId, (int?)model.EntityType);

                TaldaRiaControl data = db.Database.SqlQuery<TaldaRiaControl>(sql).FirstOrDefault();

                int tempresult = 0;
                if (data == null)
                {
                    // A new row always starts with Attempts 1 and CreateDate set to now, whatever
                    // the model holds. IsSync that is null or false is stored as 0, and a missing
                    // SyncDate as SQL null.
                    model.Attempts = 1;
                    model.CreateDate = DateTime.Now;

                    sql = @"INSERT INTO taldariacontrol(WorkspaceId, EntityType, OperationType, IsSync, Attempts, CreateDate, SyncDate)
                            VALUES('{0}', {1}, {2}, {3}, {4}, {5}, {6})";

                    sql = String.Format(sql, model.WorkspaceId, (int)model.EntityType, (int)model.OperationType,
                            model.IsSync == true ? 1 : 0, model.Attempts,
                            model.CreateDate != null ? "'" + model.CreateDate.Value.ToString("yyyy-MM-dd HH:mm:ss") + "'" : "null",
                            model.SyncDate != null ? "'" + model.SyncDate.Value.ToString("yyyy-MM-dd HH:mm:ss") + "'" : "null");

                    tempresult = db.Database.ExecuteSqlCommand(sql);
                }
                else
                {
                    // An existing SyncDate takes precedence over the model's, so once a row has a
                    // sync date this method keeps it.
                    if (data.SyncDate != null)
                    {
                        model.SyncDate = data.SyncDate;
                    }

                    // Only OperationType is always written; the other columns change only when the
                    // model supplies a value. Attempts is written as given, so any counting must
                    // happen in the caller. For OperationType 2 and IsSync true, the text becomes
                    // "UPDATE taldariacontrol SET  OperationType = 2 , IsSync = 1 WHERE ...".
                    sql = string.Format("UPDATE taldariacontrol SET  OperationType = {0} ", (int)model.OperationType);

                    if (model.IsSync != null)
                    {
                        sql += string.Format(", IsSync = {0} ", (model.IsSync == true ? 1 : 0));
                    }

                    if (model.SyncDate != null)
                    {
                        sql += string.Format(", SyncDate = '{0}' ", model.SyncDate.Value.ToString("yyyy-MM-dd HH:mm:ss"));
                    }

                    if (model.Attempts != null)
                    {
                        sql += string.Format(", Attempts = {0} ", model.Attempts);
                    }

                    sql += string.Format("WHERE WorkspaceId = '{0}' AND EntityType = {1}", model.WorkspaceId, (int)model.EntityType);

                    tempresult = db.Database.ExecuteSqlCommand(sql);
                }

                // The row is read again only when the write touched a row; otherwise Object holds
                // the row read before the write, or null after an insert that reported no rows.
                if (tempresult > 0)
                {
                    sql = "SELECT * FROM taldariacontrol WHERE WorkspaceId = '{0}' AND EntityType = {1}";
                    sql = String.Format(sql, model.WorkspaceId, (int?)model.EntityType);

                    data = db.Database.SqlQuery<TaldaRiaControl>(sql).FirstOrDefault();
                }

                result.Message.Status = CodeResponse.Ok;
                result.Object = data;

            }
            catch (ArgumentException ex)
            {
                result.Message.Status = CodeResponse.Warning;
                result.Message.ErrorMessage = ex.Message;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                result.Message.Status = CodeResponse.Danger;
                result.Message.ErrorMessage = ex.Message;
            }

            return result;
        }
        
        /// <summary>
        /// Sets StatusSR and/or ESaleStatus on the sale with model.salerestaurantid, looking in
        /// tempcheques first and then in cheques, and returns the affected row count in Object with
        /// Ok. A missing sale ID, no values to set, or a sale found in neither table gives Warning.
        /// Other errors give Danger and are logged. The method never builds a context, so db must
        /// already be set by setdata or an earlier call; otherwise the null reference ends as
        /// Danger.
        /// </summary>
        public ModelResult ChangeStatusSaleDb(TempChequesModel model)
        {
            ModelResult result = new ModelResult { Message = new Model.Message { Status = CodeResponse.Warning } };

            try
            {

                string filter = "";
                string tablename = "";

                if (String.IsNullOrEmpty(model.salerestaurantid))
                {
                    throw new ArgumentException("Es necesario especificar la venta");
                }

                if (model.StatusSR != null)
                {
                    filter += string.Format("StatusSR = {0}, ", model.StatusSR);
                }

                if (model.ESaleStatus != null)
                {
                    filter += string.Format("ESaleStatus = {0}, ", model.ESaleStatus);
                }

                if (String.IsNullOrEmpty(filter))
                {
                    throw new ArgumentException("No se especificaron valores para actualizar");
                }
                
                // Drops the trailing ", "; with StatusSR 2 and ESaleStatus 5 the SET list becomes
                // "StatusSR = 2, ESaleStatus = 5".
                filter = filter.Substring(0, filter.Length - 2);
                
                //Obtenemos de que tabla viene la venta
                string sql = "SELECT * FROM tempcheques WHERE salerestaurantid = {0}";
                Tempcheques SqlTempCheques = db.Database.SqlQuery<Tempcheques>(sql, model.salerestaurantid).FirstOrDefault();
                if(SqlTempCheques != null)
                {
                    tablename = "tempcheques";
                }

                // cheques is checked only when the sale is not in tempcheques, so a sale present
                // in both tables is updated only in tempcheques.
                if (String.IsNullOrEmpty(tablename))
                {
                    sql = "SELECT * FROM cheques WHERE salerestaurantid = {0}";
                    Cheques SqlCheques = db.Database.SqlQuery<Cheques>(sql, model.salerestaurantid).FirstOrDefault();
                    if(SqlCheques != null)
                    {
                        tablename = "cheques";
                    }
                }

                if (String.IsNullOrEmpty(tablename))
                {
                    throw new ArgumentException("No se encontro la venta en la base de datos");
                }

                // The doubled braces survive Format as {0}, so the sale ID goes to SQL as a
                // parameter, while the table name and SET list are part of the text.
                sql = string.Format("UPDATE {0} SET {1} WHERE salerestaurantid = {{0}}", tablename, filter);
                int temp = db.Database.ExecuteSqlCommand(sql, model.salerestaurantid);


                result.Message.Status = CodeResponse.Ok;
                result.Object = temp;

            }
            catch (ArgumentException ex)
            {
                result.Message.Status = CodeResponse.Warning;
                result.Message.ErrorMessage = ex.Message;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                result.Message.Status = CodeResponse.Danger;
                result.Message.ErrorMessage = ex.Message;
            }

            return result;
        }

    }
}
