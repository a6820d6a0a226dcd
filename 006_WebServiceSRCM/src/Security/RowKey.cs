/*
 * Builds the passphrase that ValidacionesBD uses to decrypt device ids. It looks up one license
 * row in registro_licencias for module type 1 whose nombre equals the softrestaurant app setting.
 * It then joins that row's name, control number and control password into one string. Each call
 * opens its own connection and transaction against the database named by the static Cadena.
 */
using CadConexion;
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
namespace WebServiceSRCM.Security
{
    public class RowKey
    {
        public static Cadena cc = new Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
        public static string softrestaurant = ConfigurationManager.AppSettings["softrestaurant"];
        /// <summary>
        /// Static initializers run in textual order, so cc must be declared before this line uses
        /// it.
        /// </summary>
        static string cadenaConexion = cc.getConnectionString() ;

        public string key()
        {


            SqlConnection con = new SqlConnection(cadenaConexion);
            string dato = "";
            // Opening happens outside the try, so connection failures reach the caller.
            con.Open();
            SqlCommand comentario = con.CreateCommand();
            SqlTransaction transaccion;

            // Iniciar transacción
            transaccion = con.BeginTransaction("Transactionkey");

            comentario.Connection = con;
            comentario.Transaction = transaccion;


            try
            {
                string sentencia = "select nombre,numerocontrol,contraseniacontrol from registro_licencias where tipomodulo=1 and nombre=@nombre";
                comentario.CommandText = sentencia;
                // A missing app setting is sent as "", which matches only rows with an empty
                // nombre.
                comentario.Parameters.AddWithValue("@nombre", softrestaurant ?? "");
                SqlDataReader myReader = comentario.ExecuteReader(CommandBehavior.SingleResult);

                if (myReader.Read())
                {
                   // Only the first matching row is used. A NULL or non-string column throws, the
                   // exception is caught below, and dato stays "".
                   dato= myReader.GetString(0) + myReader.GetString(1) + myReader.GetString(2);
                }
                
                // The reader must be closed before the command runs again on the same connection.
                myReader.Close();


                comentario.ExecuteNonQuery();
                transaccion.Commit();
                Console.WriteLine("Se ejecuto correctamente la transacción");

            }
            catch (Exception e)
            {
                Console.WriteLine("Error de commit: {0}", e.GetType());
                Console.WriteLine(" Mensaje: {0}", e.Message);

                try
                {
                    // After a rollback the method still returns, giving "" unless the read had
                    // already succeeded.
                    transaccion.Rollback();
                }
                catch (Exception ex2)
                {
                    Console.WriteLine("Exception Roolback Type: {0}", ex2.GetType());
                    Console.WriteLine("Mensaje: {0}", ex2.Message);
                }
            }

            con.Close();

            return dato;
           
        }
    }
}
