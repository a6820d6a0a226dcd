/*
 * Reads groups from the grupos table and turns each row into a Grupos object. ObtenerGrupos
 * returns groups having an unblocked product flagged usarcomedor, inside an explicit transaction
 * and only when ValidacionesBD.Disparador returns 0; obtenerGruposMenu returns groups having an
 * unblocked product flagged visible_menu and adds id_etiqueta when that column exists. Both log
 * failures through Logs.GuardaLog and rethrow. Colour columns hold packed integers that
 * convierteFoxaRGB turns into dotted strings; RGBColorToFoxColor packs an "rgb(...)" string the
 * other way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Configuration;
using CadConexion;
using System.Data.SqlClient;
using System.Data;
using PelmeLia;
using WebServiceSRCM.Security;
using System.Text;
using baseConv;
namespace WebServiceSRCM.Areas.ApiE.Models
{
    public class GruposManager
    {
        /// <summary>
        /// Static initialisers run in textual order, so cc must stay above cadenaConexion, which
        /// reads it; the connection string is then fixed for the life of the application domain.
        /// </summary>
        public static Cadena cc = new Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
        public ImagenesDB obj = new ImagenesDB();
        private static readonly string cadenaConexion = GruposManager.cc.getConnectionString();
        private Logs l = new Logs();

        public List<Grupos> ObtenerGrupos()
        {
            ValidacionesBD cn = new ValidacionesBD();
            int disp = cn.Disparador();
            List<Grupos> list = new List<Grupos>();
            SqlConnection sql = new SqlConnection(cadenaConexion);
            sql.Open();
            SqlCommand command = sql.CreateCommand();
            SqlTransaction sqlte = sql.BeginTransaction();
            command.Connection = sql;
            command.Transaction = sqlte;
            // For any other Disparador value the query is skipped and the uncommitted transaction
            // is rolled back when the connection closes, so the caller gets an empty list rather
            // than an error.
            if (disp == 0)
            {

                try
                {
                    // The WHERE test on pd.bloqueado drops products without a productosdetalle row
                    // despite the left join, so only products with a detail row marked 0 bring
                    // their group in; DISTINCT lists each group once.
                    string query = "SELECT idgrupo, descripcion, clasificacion, isnull(extmenu, 'no')extension,solicitaautorizacion,color,colorletra,ISNULL(prioridad,0)prioridad,servicecode FROM grupos WHERE idgrupo in (SELECT distinct idgrupo FROM productos p left join productosdetalle pd on p.idproducto = pd.idproducto  WHERE pd.bloqueado = 0 AND p.usarcomedor = 1)";
                    command.CommandText = query;
                    SqlDataReader dr = command.ExecuteReader(CommandBehavior.SingleResult);
                    while (dr.Read())
                    {
                        Grupos producto = new Grupos();
                        producto.Idgrupo = dr.GetString(0);
                        producto.Descripcion = dr.GetString(1);
                        producto.Clasificacion = dr.GetDecimal(2);
                        producto.extension = dr.GetString(3).Trim();
                        // A NULL solicitaautorizacion reads as false; the colour columns have no
                        // such guard, so a NULL there makes GetDecimal throw and aborts the whole
                        // read.
                        producto.solicitaautorizacion = (!dr.IsDBNull(4)) && dr.GetBoolean(4);
                        // Read as decimal and narrowed to int before unpacking, so any fractional
                        // part is dropped.
                        producto.color = convierteFoxaRGB((int)dr.GetDecimal(5));
                        producto.colorletra = convierteFoxaRGB((int)dr.GetDecimal(6));
                        producto.prioridad = (int)dr.GetDecimal(7);
                        producto.servicecode = (dr.IsDBNull(8)) ? "" : dr.GetString(8);
                        list.Add(producto);
                    }
                    dr.Close();
                    command.ExecuteNonQuery();
                    sqlte.Commit();
                    Console.WriteLine("Se ejecuto correctamente la transacción");
                }
                catch (Exception ex)
                {
                    // Logs first, then tries the rollback in its own try so a failed rollback is
                    // logged instead of hiding the first error; throw rethrows with the original
                    // stack.
                    l.GuardaLog("Consultando Grupos", ex.Message);
                    try
                    {
                        sqlte.Rollback();
                    }
                    catch (Exception ex2)
                    {
                        l.GuardaLog("Rollback Grupos", ex2.Message);
                    }
                    sql.Close();
                    throw;
                }
            }
            sql.Close();
            return list;
        }

        public List<Grupos> obtenerGruposMenu()
        {
            List<Grupos> list = new List<Grupos>();

            using (SqlConnection con = new SqlConnection(cadenaConexion))
            {
                try
                {
                    SqlCommand Comando = con.CreateCommand();
                    con.Open();
                    string queryEtiqueta = "";
                    // Probes the system catalog for an id_etiqueta column on grupos so the same
                    // code runs against databases with or without it; the result drives both the
                    // column list and the read at index 8.
                    Comando.CommandText = "IF Exists(select * from syscolumns as sc INNER JOIN sysobjects as so on sc.id=so.id and sc.name='id_etiqueta' and so.name='grupos')  SELECT 1  ELSE  SELECT 0 ";
                    int tieneEtiqueta = (int)Comando.ExecuteScalar();
                    if (tieneEtiqueta == 1)
                    {
                        queryEtiqueta = ", id_etiqueta ";
                    }


                    Comando.CommandText = "SELECT idgrupo, descripcion, clasificacion, isnull(extmenu, 'no')extension,solicitaautorizacion,color,colorletra,ISNULL(prioridad,0)prioridad" + queryEtiqueta + " FROM grupos WHERE idgrupo in (SELECT DISTINCT idgrupo FROM productos p left join productosdetalle pd on p.idproducto = pd.idproducto  WHERE p.visible_menu = 1 and pd.bloqueado = 0)";



                    using (SqlDataReader dr = Comando.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            Grupos producto = new Grupos();
                            producto.Idgrupo = dr.GetString(0);
                            producto.Descripcion = dr.GetString(1);
                            producto.Clasificacion = dr.GetDecimal(2);
                            // Blanked for this list even though the query selects the extension
                            // column.
                            producto.extension = "";
                            producto.solicitaautorizacion = (!dr.IsDBNull(4)) && dr.GetBoolean(4);
                            producto.color = convierteFoxaRGB((int)dr.GetDecimal(5));
                            producto.colorletra = convierteFoxaRGB((int)dr.GetDecimal(6));
                            producto.prioridad = (int)dr.GetDecimal(7);
                            if (tieneEtiqueta == 1)
                            {
                                // GetString throws on a NULL id_etiqueta, which is then logged and
                                // rethrown like any other failure.
                                producto.id_etiqueta = dr.GetString(8);
                            }


                            list.Add(producto);
                        }
                    }


                    return list;
                }
                catch (Exception ex)
                {
                    l.GuardaLog("Obtener Grupos Menu", ex.Message);
                    throw;
                }
            }
        }

        /// <summary>
        /// Unpacks low byte first: 197121 gives 197121 % 256 = 1, (197121 / 256) % 256 = 2 and
        /// 197121 / 65536 = 3, so "1.2.3". Negative input keeps C#'s signed remainder, so -1 gives
        /// "-1.0.0".
        /// </summary>
        public string convierteFoxaRGB(int numFox)
        {
            int multiplicaVerde;
            int multiplicaAzul;
            int multiplicaBlanco;

            multiplicaBlanco = numFox % 256;
            multiplicaAzul = (numFox / 256) % 256;
            multiplicaVerde = (numFox / 65536) % 256;
            return multiplicaBlanco + "." + multiplicaAzul + "." + multiplicaVerde;

        }


        /// <summary>
        /// Expects text such as "rgb(1,2,3)": the part between the parentheses is split on commas,
        /// the third number is weighted 65536, the second 256 and the first 1, giving 197121, which
        /// convierteFoxaRGB turns back into "1.2.3". A string without "(" or with fewer than three
        /// numbers throws.
        /// </summary>
        public static int RGBColorToFoxColor(string rgbColor)
        {


            string[] rgbParts = rgbColor.Split(new char[2] { '(', ')' })[1].Split(new char[1] { ',' });
            int red = int.Parse(rgbParts[2]) * 65536;
            int green = int.Parse(rgbParts[1]) * 256;
            int blue = int.Parse(rgbParts[0]);
            return red + green + blue;

        }
    }
}
