/*
 * Reads waiters, user profiles and a waiter's shift flags from the restaurant database for the
 * ApiC controller. MeserosManager opens a new SqlConnection per call, using a connection string
 * built once per type. It maps each row onto Meseros, UsuariosPerfiles or TurnoxMesero objects and
 * returns a list. ObtenerMeseros and PerfilesUsuario first call ValidacionesBD.Disparador and only
 * query when it returns 0. Errors inside each query block are logged through Logs.GuardaLog and
 * the list collected so far is returned. In the first two methods the connection is opened before
 * that block, so a failure to open reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using PelmeLia;
using CadConexion;
using WebServiceSRCM.Security;

namespace WebServiceSRCM.Areas.ApiC.Models
{
    /// <summary>
    /// One shape serves both waiters and users in a single list. The constructor sets every field
    /// to zero, empty or false, so unset values serialize as those defaults.
    /// </summary>
    public class Meseros
    {
        public int identificador { get; set; }//1 es mesero,2 es usuario.
        public string Idmesero { get; set; }
        public string nombre { get; set; }
        public string contrasena { get; set; }
        public Boolean administrador { get; set; }
        /// <summary>
        /// For meseros rows this is meseros.tipo. For usuarios rows the query places
        /// usuarios.administrador in this column, so the administrador property itself stays false.
        /// </summary>
        public int tipo { get; set; }
        /// <summary>
        /// Holds 'vacio' when the database value is null, with surrounding spaces trimmed.
        /// </summary>
        public string perfil { get; set; }

        public Meseros()
        {
            this.identificador = 0;
            this.Idmesero = "";
            this.nombre = "";
            this.contrasena = "";
            this.administrador = false;
            this.tipo = 0;
            this.perfil = "";
        }
    }
    public class MeserosManager
    {
        ValidacionesBD vbd = new ValidacionesBD();
        Logs l = new Logs();
        /// <summary>
        /// Static fields initialize in textual order, so cc must stay above cadenaConexion, which
        /// reads it once when the type is first used. Every MeserosManager then shares that one
        /// string.
        /// </summary>
        public static Cadena cc = new Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
        private static string cadenaConexion = cc.getConnectionString();

        public List<Meseros> ObtenerMeseros()
        {
            // Any value other than 0 skips the query and yields an empty list, though the
            // connection is still opened and closed.
            int activo = vbd.Disparador();
            List<Meseros> listaMeseros = new List<Meseros>();

            SqlConnection dbreceta_cocina = new SqlConnection(cadenaConexion);
            dbreceta_cocina.Open();
            SqlCommand comando = dbreceta_cocina.CreateCommand();

            comando.Connection = dbreceta_cocina;
            if (activo == 0)
            {
                try
                {
                    // The first SELECT returns visible waiters of tipo 1 or 3, tagged 1. The UNION
                    // adds every usuarios row, tagged 2, with usuario in the id column and
                    // administrador in the tipo column; UNION also drops duplicate rows.
                    var consulta =  "SELECT (1)identificador,idmesero,nombre,contraseña, tipo,isnull(perfil,'vacio')perfil FROM meseros WHERE tipo in (1,3) and visible=1";
                    consulta += "UNION SELECT (2)identificador,usuario,nombre, contraseña,administrador,isnull(perfil,'vacio')perfil FROM usuarios";
                    comando.CommandText = consulta;
                    SqlDataReader informacion = comando.ExecuteReader();
                    while (informacion.Read())
                    {
                        Meseros m = new Meseros();
                        m = new Meseros();
                        int identificador = informacion.GetInt32(0);
                        m.identificador = identificador;
                        m.Idmesero = informacion.GetString(1);
                        m.nombre = informacion.GetString(2);
                        var contraseña = informacion.GetString(3);
                        // Only usuarios rows (tag 2) pass through CryptoWx.Cifrado.Desencripta;
                        // waiter passwords are kept as read.
                        if (identificador == 2)
                        {
                            contraseña = CryptoWx.Cifrado.Desencripta(contraseña, "CLAVE_DE_CIFRADO");
                        }
                        m.contrasena = contraseña;
                        m.tipo = informacion.GetInt32(4);
                        m.perfil = informacion.GetString(5).Trim();
                        listaMeseros.Add(m);
                    }
                    informacion.Close();
                }
                catch (Exception ee)
                {
                    l.GuardaLog("Consultando Meseros", ee.Message);
                }
            }
            dbreceta_cocina.Close();
            return listaMeseros;
        }

        public List<UsuariosPerfiles> PerfilesUsuario()
        {
            int activo = vbd.Disparador();
            List<UsuariosPerfiles> listaMeseros = new List<UsuariosPerfiles>();

            SqlConnection dbreceta_cocina = new SqlConnection(cadenaConexion);
            dbreceta_cocina.Open();
            SqlCommand comando = dbreceta_cocina.CreateCommand();

            comando.Connection = dbreceta_cocina;
            if (activo == 0)
            {
                try
                {
                    // isnull turns nulls in three columns into 0 so GetBoolean and GetDecimal do
                    // not meet DBNull there. The other flag columns are read as they come.
                    comando.CommandText = "SELECT idusuariosperfiles,descripcion,isnull(autorizacioncancelarproductos,0)autorizacioncancelarproductos,reabrir,descuentos,incluirpropina,reimprimir,isnull(descuentomaximopermitido, 0)descuentomaximopermitido,cambiodemesa,juntarmesas,seguridaddividircuentas,isnull(autorizaciongruposcaptura, 0)autorizaciongruposcaptura,autorizacioncambiarmesero,seguridadprecioabierto FROM usuariosperfiles";
                    SqlDataReader informacion = comando.ExecuteReader();
                    while (informacion.Read())
                    {
                        UsuariosPerfiles m = new UsuariosPerfiles();
                        m = new UsuariosPerfiles();
                        // Reader ordinals follow the SELECT list. autorizacioncancelarproductos
                        // lands in cancelaproductos and descuentomaximopermitido in
                        // descuentomaximo.
                        m.idusuariosperfiles = informacion.GetString(0);
                        m.descripcion = informacion.GetString(1);
                        m.cancelaproductos = informacion.GetBoolean(2);
                        m.reabrir = informacion.GetBoolean(3);
                        m.descuentos = informacion.GetBoolean(4);
                        m.incluirpropina = informacion.GetBoolean(5);
                        m.reimprimir = informacion.GetBoolean(6);
                        m.descuentomaximo = informacion.GetDecimal(7);
                        m.cambiodemesa = informacion.GetBoolean(8);
                        m.juntarmesas = informacion.GetBoolean(9);
                        m.seguridaddividircuentas = informacion.GetBoolean(10);
                        m.autorizaciongruposcaptura = informacion.GetBoolean(11);
                        m.autorizacioncambiarmesero = informacion.GetBoolean(12);
                        m.seguridadprecioabierto = informacion.GetBoolean(13);
                        listaMeseros.Add(m);
                    }
                    informacion.Close();
                    comando.ExecuteNonQuery();
                }
                catch (Exception ee)
                {
                    l.GuardaLog("Consultando Perfiles", ee.Message);
                }
            }
            dbreceta_cocina.Close();
            return listaMeseros;
        }

        //Verifica si el mesero tiene un txm o el restaurante lo tienen configurado.
        public List<WebServiceSRCM.Areas.ApiMeseros.Models.TurnoxMesero> VerificaTurnoXMesero(string idmesero)
        {
            // At most one entry is added. An empty list means no row matched or the query failed.
            List<WebServiceSRCM.Areas.ApiMeseros.Models.TurnoxMesero> turnoxmesero = new List<WebServiceSRCM.Areas.ApiMeseros.Models.TurnoxMesero>();

            using (SqlConnection dbreceta_cocina = new SqlConnection(cadenaConexion))
            {
                try
                {
                    dbreceta_cocina.Open();
                    SqlCommand comando = dbreceta_cocina.CreateCommand();
                    // parametros3 and meseros are listed without a join condition, so each result
                    // row pairs a parametros3 turnoxmesero value with the chosen waiter's
                    // turnoabierto. Only the first row is read.
                    string query = "select turnoxmesero,turnoabierto from parametros3,meseros where meseros.idmesero=@idmesero";
                    comando.CommandText = query;
                    comando.Parameters.Add("@idmesero", System.Data.SqlDbType.VarChar).Value = idmesero;
                    SqlDataReader informacion = comando.ExecuteReader();
                    if (informacion.HasRows && informacion.Read())
                    {
                        WebServiceSRCM.Areas.ApiMeseros.Models.TurnoxMesero tm = new WebServiceSRCM.Areas.ApiMeseros.Models.TurnoxMesero();
                        tm.turnoxmesero = informacion.GetBoolean(0);
                        tm.turnoabierto = informacion.GetBoolean(1);
                        turnoxmesero.Add(tm);
                    }
                    informacion.Close();
                    dbreceta_cocina.Close();
                }
                catch (Exception a)
                {
                    l.GuardaLog("Error al consultar turnoxmesero y verificar su estado", a.Message);
                }
            }
            return turnoxmesero;
        }
    }

    /// <summary>
    /// Permission flags and the maximum discount of one user profile, filled by PerfilesUsuario in
    /// the order of its SELECT.
    /// </summary>
    public class UsuariosPerfiles
    {
        public string idusuariosperfiles { get; set; }
        public string descripcion { get; set; }
        public Boolean cancelaproductos { get; set; }
        public Boolean reabrir { get; set; }
        public Boolean descuentos { get; set; }
        public Boolean incluirpropina { get; set; }
        public Boolean reimprimir { get; set; }
        public decimal descuentomaximo { get; set; }
        public Boolean cambiodemesa { get; set; }
        public Boolean juntarmesas { get; set; }
        public Boolean seguridaddividircuentas { get; set; }
        public Boolean autorizaciongruposcaptura { get; set; }
        public Boolean autorizacioncambiarmesero { get; set; }
        public Boolean seguridadprecioabierto { get; set; }
    }
}
