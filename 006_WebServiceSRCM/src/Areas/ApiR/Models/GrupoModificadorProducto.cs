/*
 * Defines the row type for product-to-modifier-group links and the manager that loads them.
 * ObtenerGMP shapes its SELECT from what the database and configuration offer: it probes
 * gruposmodificadores for an id_etiqueta column and checks the configured version value, appends
 * the matching columns, then reads each row by ordinal into a GrupoModificadorProducto. The same
 * two decisions are tested again while reading, which keeps the SQL column list and the ordinals
 * aligned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using CadConexion;
using System.Configuration;

namespace WebServiceSRCM.Areas.ApiR.Models
{
    public class GrupoModificadorProducto
    {
        public string idproducto { get; set; }
        public string idgruposmodificadores { get; set; }
        public string descripcion { get; set; }
        public decimal incluidos { get; set; }
        public decimal prioridad { get; set; }
        public bool forzarcaptura { get; set; }
        public int maximomodificadores { get; set; }
        public string id_etiqueta { get; set; }
        public bool captura_incluido { get; set; }

        /// <summary>
        /// Defaults give empty strings, zero numbers and false flags, so id_etiqueta and
        /// captura_incluido keep these values when their columns are not selected.
        /// </summary>
        public GrupoModificadorProducto() 
        {
            idproducto = "";
            idgruposmodificadores = "";
            descripcion = "";
            incluidos = 0;
            prioridad = 0;
            forzarcaptura = false;
            maximomodificadores = 0;
            id_etiqueta = "";
            captura_incluido = false;
        }

        public GrupoModificadorProducto(string idproducto, string idgrupomodificadores, string descripcion, decimal incluidos, decimal prioridad, bool forzarcaptura, int maximomodificadores, string id_etiqueta, bool captura_incluido)
        {
            this.idproducto = idproducto;
            this.idgruposmodificadores = idgrupomodificadores;
            this.descripcion = descripcion;
            this.incluidos = incluidos;
            this.prioridad = prioridad;
            this.forzarcaptura = forzarcaptura;
            this.maximomodificadores = maximomodificadores;
            this.id_etiqueta = id_etiqueta;
            this.captura_incluido = captura_incluido;
        }

    }

    public class GrupoModificadorProductoManager
    {

        /// <summary>
        /// Static fields initialize in textual order, so cc must stay above cadenaConexion, which
        /// reads it once for the whole type.
        /// </summary>
        public static Cadena cc = new Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
        private static string cadenaConexion = cc.getConnectionString();
        private Logs l = new Logs();//clase para guardar log del ws

        /// <summary>
        /// Read per instance from AppSettings; if the setting is absent the value is null, the
        /// first Equals call in ObtenerGMP throws inside the try, and the method logs it and
        /// returns an empty list.
        /// </summary>
        string versionSR = System.Configuration.ConfigurationManager.AppSettings["softrestaurant"];


        /// <summary>
        /// Runs the queries only when Disparador() returns 0, otherwise returns an empty list. All
        /// statements share one transaction that commits after the rows are read or is rolled back
        /// on any exception.
        /// </summary>
        public List<GrupoModificadorProducto> ObtenerGMP()
        {
            WebServiceSRCM.Security.ValidacionesBD val = new WebServiceSRCM.Security.ValidacionesBD();
            int disparador = val.Disparador();

            List<GrupoModificadorProducto> gmp = new List<GrupoModificadorProducto>();

            SqlConnection conexion = new SqlConnection(cadenaConexion);
            conexion.Open();
            SqlCommand comando = conexion.CreateCommand();
            SqlTransaction tran = conexion.BeginTransaction();
            comando.Connection = conexion;
            comando.Transaction = tran;

            if (disparador == 0)
            {
                try
                {
                    string filtroetiqueta = " ";
                    // The IF EXISTS query yields the int 1 when gruposmodificadores has an
                    // id_etiqueta column and 0 otherwise, which is why the scalar can be unboxed
                    // straight to int.
                    comando.CommandText = "IF Exists(select * from syscolumns as sc INNER JOIN sysobjects as so on sc.id=so.id and sc.name='id_etiqueta' and so.name='gruposmodificadores')  SELECT 1  ELSE  SELECT 0 ";
                    int etiqueta = (int)comando.ExecuteScalar();
                    if (etiqueta == 1)
                    {
                        filtroetiqueta = ", gm.id_etiqueta ";
                    }

                    string fitrocapturaIncluido = String.Empty;
                    //Se añadio la nueva columna para SoftRestaurant 10
                    if (versionSR.Equals("SOFTRESTAURANT10") || versionSR.Equals("SOFTRESTAURANT9.5PRO"))
                    {
                        fitrocapturaIncluido = " ,gmp.captura_incluido";
                    }

                    // Group ids are joined and ordered after trimming both sides, and only groups
                    // that appear in modificadores are returned, so a group with no modifiers
                    // produces no rows.
                    comando.CommandText = "select RTRIM(LTRIM(gmp.idproducto)) as idproducto,RTRIM(LTRIM(gmp.idgruposmodificadores)) as idgruposmodificadores,gm.descripcion,gmp.incluidos,gmp.prioridad,gmp.forzarcaptura,gmp.maximomodificadores" + filtroetiqueta + fitrocapturaIncluido
                                            + " from gruposmodificadoresproductos gmp, gruposmodificadores gm where RTRIM(LTRIM(gmp.idgruposmodificadores))=RTRIM(LTRIM(gm.idgruposmodificadores))  and RTRIM(LTRIM(gm.idgruposmodificadores)) IN(SELECT DISTINCT RTRIM(LTRIM(idgruposmodificadores)) from modificadores) order by RTRIM(LTRIM(gmp.idgruposmodificadores))";

                    SqlDataReader dr = comando.ExecuteReader(CommandBehavior.SingleResult);
                    while (dr.Read())
                    {
                        GrupoModificadorProducto grup = new GrupoModificadorProducto();
                        grup = new GrupoModificadorProducto();
                        grup.idproducto = dr.GetString(0).Trim();
                        grup.idgruposmodificadores = dr.GetString(1).Trim();
                        grup.descripcion = dr.GetString(2);
                        grup.incluidos = dr.GetDecimal(3);
                        grup.prioridad = dr.GetDecimal(4);
                        grup.forzarcaptura = dr.GetBoolean(5);
                        // GetInt16 requires maximomodificadores to be a smallint column; the value
                        // widens into the int property.
                        grup.maximomodificadores = dr.GetInt16(6);
                        if (etiqueta == 1)
                        {
                            grup.id_etiqueta = dr.GetString(7);
                        }

                        //INI SoftRestaurant 10
                        if (versionSR.Equals("SOFTRESTAURANT10") || versionSR.Equals("SOFTRESTAURANT9.5PRO"))
                        {
                            // captura_incluido comes right after the optional id_etiqueta column:
                            // columns 0 to 6 are fixed, so it is ordinal 8 when etiqueta is 1
                            // (id_etiqueta at 7) and ordinal 7 otherwise.
                            grup.captura_incluido = dr.GetBoolean(etiqueta == 1 ? 8 : 7);
                        }
                        //FIN SoftRestaurant 10

                        gmp.Add(grup);
                    }
                    dr.Close();
                    comando.ExecuteNonQuery();
                    tran.Commit();
                }
                catch (Exception e)
                {
                    // Logging comes first, then the rollback runs in its own try so its failure is
                    // logged too; rows read before the failure remain in gmp and are returned.
                    l.GuardaLog("Obtener GModProd", e.Message);
                    try
                    {
                        tran.Rollback();
                    }
                    catch (Exception ex2)
                    {
                        l.GuardaLog("Rollback Obtener GModProd", ex2.Message);
                    }
                }
            }

            conexion.Close();
            return gmp;
        }

    }


}
