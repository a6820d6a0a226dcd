/*
 * Loads enabled languages and their non-empty label translations from the restaurant database into
 * two row models. IdiomasManager runs one query per method and maps each row by column position
 * into Idiomas or IdiomasEtiquetas. The label query keeps only labels whose language is enabled,
 * so both lists agree on which languages exist. Each method checks Disparador first and returns an
 * empty list when it is non-zero; a database error is logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;

namespace WebServiceSRCM.Areas.ApiIdiomas.Models
{
    //Clase modelo
    public class Idiomas
    {
        public int ididioma { get; set; }
        public string nombre { get; set; }
        public string traduccion { get; set; }
        public int prioridad { get; set; }
        public Boolean principal { get; set; }
        public Boolean habilitado { get; set; }
        public string bandera { get; set; }

        /// <summary>
        /// habilitado defaults to true while every other field gets zero, false or empty, so a
        /// default-built language counts as enabled.
        /// </summary>
        public Idiomas() 
        {
            ididioma = 0;
            nombre = "";
            traduccion = "";
            prioridad = 0;
            principal = false;
            habilitado = true;
            bandera = "";
        }
        /// <summary>
        /// Sets all seven fields in declaration order. The reader code below uses the empty
        /// constructor and setters instead.
        /// </summary>
        public Idiomas(int ididioma, string nombre, string traduccion, int prioridad, Boolean principal, Boolean habilitado, string bandera) 
        {
            this.ididioma = ididioma;
            this.nombre = nombre;
            this.traduccion = traduccion;
            this.prioridad = prioridad;
            this.principal = principal;
            this.habilitado = habilitado;
            this.bandera = bandera;
        }
    }

    /// <summary>
    /// A row of idiomas_etiquetas. identificador holds the table's id column, and id_idioma is the
    /// column the label query filters against idiomas_menu.
    /// </summary>
    public class IdiomasEtiquetas 
    {
        public int identificador { get; set; }
        public string id_etiqueta { get; set; }
        public int id_idioma { get; set; }
        public int tipo { get; set; }
        public string traduccion { get; set; }

        /// <summary>
        /// Every field starts at 0 or an empty string, so no property is null on a fresh instance.
        /// </summary>
        public IdiomasEtiquetas() 
        {
            identificador = 0;
            id_etiqueta = "";
            id_idioma = 0;
            tipo = 0;
            traduccion = "";
        }
        public IdiomasEtiquetas(int identificador, string id_etiqueta, int id_idioma, int tipo, string traduccion) 
        {
            this.identificador = identificador;
            this.id_etiqueta = id_etiqueta;
            this.id_idioma = id_idioma;
            this.tipo = tipo;
            this.traduccion = traduccion;
        }
    }

    /// <summary>
    /// Instances share only the static connection string, and each call opens and disposes its own
    /// connection.
    /// </summary>
    public class IdiomasManager
    {
        //Variable de conexion
        public static CadConexion.Cadena cc = new CadConexion.Cadena("DBSOFTRESTAURANT", System.Configuration.ConfigurationManager.AppSettings["ruta"]);
        /// <summary>
        /// Static initializers run in textual order, so cc is already set when this string is built
        /// once.
        /// </summary>
        private static string cadenaConexion = cc.getConnectionString();
        
        private Logs l = new Logs();

        /// <summary>
        /// Obtiene la lista de idiomas habilitados 
        /// </summary>
        /// <returns></returns>
        public List<Idiomas> obtenerIdiomas()
        {
            // Created before the check, so a non-zero Disparador or an empty table both yield an
            // empty list, never null.
            List<Idiomas> lista = new List<Idiomas>();

            WebServiceSRCM.Security.ValidacionesBD validacionesServicio = new Security.ValidacionesBD();
            int disparador = validacionesServicio.Disparador();

            // Disposing the connection closes it, both on return and when the catch rethrows.
            using (System.Data.SqlClient.SqlConnection oConexion = new System.Data.SqlClient.SqlConnection(cadenaConexion))
            {
                if (disparador == 0)
                {
                    try
                    {
                        oConexion.Open();
                        System.Data.SqlClient.SqlCommand oCommand = oConexion.CreateCommand();
                        oCommand.Connection = oConexion;
                        // The column order must match the ordinal reads below. nombre, traduccion
                        // and bandera use GetString, so a NULL in any of them throws.
                        oCommand.CommandText = "select id_idioma, nombre, traduccion, prioridad, principal, habilitado, bandera from idiomas_menu where habilitado = 1";
                        System.Data.SqlClient.SqlDataReader oDataReader = oCommand.ExecuteReader();

                        // With no rows, the list stays empty and the reader is released when the
                        // connection is disposed.
                        if (oDataReader.HasRows)
                        {
                            while (oDataReader.Read())
                            {
                                Idiomas i = new Idiomas();
                                // GetInt32 does not convert, so id_idioma and prioridad must be
                                // int columns or it throws InvalidCastException.
                                i.ididioma = oDataReader.GetInt32(0);
                                i.nombre = oDataReader.GetString(1);
                                i.traduccion = oDataReader.GetString(2);
                                i.prioridad = oDataReader.GetInt32(3);
                                i.principal = oDataReader.GetBoolean(4);
                                i.habilitado = oDataReader.GetBoolean(5);
                                i.bandera = oDataReader.GetString(6);
                                
                                lista.Add(i);
                            }

                            oDataReader.Close();
                        }
                    }
                    catch (Exception e)
                    {
                        // Passes the message to GuardaLog under this query's label, then rethrows
                        // with the original stack trace so the error reaches the caller.
                        l.GuardaLog("Obtener Idiomas", e.Message);
                        throw;
                    }
                }
            }
            return lista;
        }

        /// <summary>
        /// Obtiene la lista de etiquetas de los idiomas
        /// </summary>
        /// <returns></returns>
        public List<IdiomasEtiquetas> obtenerEtiquetasIdiomas()
        {
            List<IdiomasEtiquetas> lista = new List<IdiomasEtiquetas>();

            WebServiceSRCM.Security.ValidacionesBD validacionesServicio = new Security.ValidacionesBD();
            int disparador = validacionesServicio.Disparador();

            using (System.Data.SqlClient.SqlConnection oConexion = new System.Data.SqlClient.SqlConnection(cadenaConexion))
            {
                if (disparador == 0)
                {
                    try
                    {
                        oConexion.Open();
                        System.Data.SqlClient.SqlCommand oCommand = oConexion.CreateCommand();
                        oCommand.Connection = oConexion;
                        // The subquery applies the same enabled filter as obtenerIdiomas.
                        // traduccion != '' drops empty translations and also NULL ones, since a
                        // comparison with NULL is never true.
                        oCommand.CommandText = "select id, id_etiqueta, id_idioma, tipo, traduccion from idiomas_etiquetas where id_idioma in (select id_idioma from idiomas_menu where habilitado = 1) and traduccion != ''";
                        System.Data.SqlClient.SqlDataReader oDataReader = oCommand.ExecuteReader();

                        if (oDataReader.HasRows)
                        {
                            while (oDataReader.Read())
                            {
                                IdiomasEtiquetas i = new IdiomasEtiquetas();
                                i.identificador = oDataReader.GetInt32(0);
                                i.id_etiqueta = oDataReader.GetString(1);
                                i.id_idioma = oDataReader.GetInt32(2);
                                i.tipo = oDataReader.GetInt32(3);
                                i.traduccion = oDataReader.GetString(4);

                                lista.Add(i);
                            }

                            oDataReader.Close();
                        }
                    }
                    catch (Exception e)
                    {
                        // The same log-and-rethrow pattern as obtenerIdiomas, under its own label.
                        l.GuardaLog("Obtener Etiquetas idiomas", e.Message);
                        throw;
                    }
                }
            }
            return lista;
        }
    }
}
