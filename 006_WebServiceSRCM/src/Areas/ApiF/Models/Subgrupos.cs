/*
 * Reads subgroups from the SQL Server database into Subgrupos objects.
 * SubgruposManager.ObtenerSubgrupos first asks ValidacionesBD.Disparador whether to query at all,
 * then opens a connection and a transaction. It probes whether the subgrupos table has an
 * id_etiqueta column and includes that column in its SELECT only when it is present. Each row
 * becomes a Subgrupos, and the list is returned after commit; a failure is logged, rolled back and
 * rethrown. The connection string is built once per type from the "ruta" app setting and shared by
 * every instance.
 */
namespace WebServiceSRCM.Areas.ApiF.Models
{
    using System.Web.Script.Serialization;
    using System.Web.Mvc;
    using System.Web;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using WebServiceSRCM.Security;
    using WebServiceSRCM.Areas.ApiG.Models;
    using CadConexion;
    using System.Configuration;

    // Clase donde se almacenan las propiedades obtenidas de la base de datos, dentro de la tabla 'Subgrupos'
    public class Subgrupos
    {
        // Propiedades de la clase subgrupos
        public string Idsubgrupo { get; set; }
        public string Descripcion { get; set; }
        public string idGrupo { get; set; }
        public string id_etiqueta { get; set; }

        //Constructor default
        public Subgrupos()
        {
            // The defaults are empty strings, not null. id_etiqueta keeps this "" whenever the
            // column is absent, because ObtenerSubgrupos fills it only when the probe returns 1.
            this.Idsubgrupo = "";
            this.Descripcion = "";
            this.idGrupo = "";
            this.id_etiqueta = "";
        }
        //Constructor normal
        public Subgrupos(string idsubgrup, string descrip, string idgrupo,string id_etiqueta)
        {
            this.Idsubgrupo = idsubgrup;
            this.Descripcion = descrip;
            this.idGrupo = idgrupo;
            this.id_etiqueta = id_etiqueta;
        }
    }
        
    // Clase en donde se mapea el select de la tabla subgrupos con las propiedades de la clase
    public class SubgruposManager
    {
        public List<Subgrupos> ObtenerSubgrupos()
        {   
            ValidacionesBD valid= new ValidacionesBD();
            // Only a value of 0 runs the query. Any other value skips it, and the method returns
            // an empty list after closing the connection.
            int disparador= valid.Disparador();

            List<Subgrupos> subgruposObtenidos = new List<Subgrupos>();//Lista donde se almacenaran los resultados de la consulta

            SqlConnection sqlCon = new SqlConnection(cadenaConexion);
            sqlCon.Open();
            SqlCommand sqlCom = sqlCon.CreateCommand();
            SqlTransaction sqlTr = sqlCon.BeginTransaction();
            sqlCom.Connection = sqlCon;
            sqlCom.Transaction = sqlTr;

            if(disparador==0)
            {

                try
                {

                    string campo="";


                    // Looks the column up in the system catalogs and always yields 1 or 0, so the
                    // int cast below holds.
                    sqlCom.CommandText = "IF Exists(select * from syscolumns as sc INNER JOIN sysobjects as so on sc.id=so.id and sc.name='id_etiqueta' and so.name='subgrupos')  SELECT 1  ELSE  SELECT 0 ";
                    int nuevaversion = (int)sqlCom.ExecuteScalar();

                    if (nuevaversion == 1)
                    {
                        campo = ", s.id_etiqueta ";
                    }               


                    // The inner joins keep only subgroups linked to a group and to at least one
                    // product with bloqueado = 0. DISTINCT folds the repeated product rows, but a
                    // subgroup in two groups still gives two rows, one per idgrupo.
                    string consu = "SELECT distinct s.idsubgrupo, s.descripcion,gs.idgrupo"+campo+" FROM subgrupos as s " +
                        " inner join subgruposproductos as sp " +
                        "on s.idsubgrupo = sp.idsubgrupo " +
                        " inner join productosdetalle as p " +
                        "on sp.idproducto = p.idproducto " +
                        " inner join grupossubgrupos gs on s.idsubgrupo = gs.idsubgrupo " +
                        " WHERE p.bloqueado = 0 ORDER BY s.descripcion ";
                    

                    sqlCom.CommandText = consu;
                    SqlDataReader reader = sqlCom.ExecuteReader(System.Data.CommandBehavior.SingleResult);

                    while (reader.Read())
                    {
                        Subgrupos sg = new Subgrupos();
                        sg = new Subgrupos();
                        // GetString throws on a NULL or non-string column. That exception reaches
                        // the catch, which rolls back and rethrows, so no partial list is
                        // returned.
                        sg.Idsubgrupo = reader.GetString(0);
                        sg.Descripcion = reader.GetString(1);
                        sg.idGrupo = reader.GetString(2);
                        if (nuevaversion == 1)
                        {
                            sg.id_etiqueta = reader.GetString(3);
                        }
                        subgruposObtenidos.Add(sg);
                    }

                    reader.Close();

                    sqlCom.ExecuteNonQuery();
                    sqlTr.Commit();

                    System.Console.WriteLine("Se ejecuto correctamente la transacción");
                }
                catch (System.Exception e)
                {
                    l.GuardaLog("Consultando Subgrupos", e.Message);

                    try
                    {
                        sqlTr.Rollback();
                    }
                    catch (System.Exception e2)
                    {
                        l.GuardaLog("Rollback Subgrupos", e2.Message);
                    }

                    sqlCon.Close();
                    throw;
                }                
            }
            
            sqlCon.Close();

            return subgruposObtenidos;
        }
        private Logs l = new Logs();
        public static Cadena cc = new Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
        /// <summary>
        /// Static initializers run in textual order, so cc must stay declared above this field or
        /// it would still be null here.
        /// </summary>
        private static string cadenaConexion = cc.getConnectionString();
    }
}
