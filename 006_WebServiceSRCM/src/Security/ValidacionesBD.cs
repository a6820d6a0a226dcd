/*
 * Answers device-registration checks against the Soft Restaurant database. Disparador counts
 * tablaaux rows whose aplicacion mentions the mobile app. Both Registro overloads first turn the
 * incoming registration into plain text. They then read every stored id_dispositivo, decrypt it
 * with SeguridadNS using the passphrase from RowKey.key, and report whether any stored id equals
 * the registration. The second overload narrows the rows to one sistema_registro when version is
 * 9.0 or higher.
 */
using CadConexion;
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using WebServiceSRCM.Security;

namespace WebServiceSRCM.Security
{
    public class ValidacionesBD
    {
        
        /// <summary>
        /// Initialized before cadenaConexion because static initializers run in textual order.
        /// </summary>
        public static Cadena cc = new Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
        static string cadenaConexion = cc.getConnectionString();

        public int Disparador()
        {
            SqlConnection con = new SqlConnection(cadenaConexion);
            con.Open();

            int cantidad = 0;

            string sentencia = "select count(*) from tablaaux where aplicacion like '%Soft Restaurant Movil%'";

            try
            {
                SqlCommand myCommand = new SqlCommand(sentencia, con);
                // COUNT(*) returns an int, so the cast holds. On any error the method prints and
                // returns 0.
                cantidad = (Int32)myCommand.ExecuteScalar();

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error de consulta", ex.GetType());
            }


            con.Close();

            return cantidad;
        }


        public bool Registro( string registro,int val)
        {
            
            SqlConnection con = new SqlConnection(cadenaConexion);
            bool verificacion = false;
            con.Open();
            ClassCript cript = new ClassCript();
            baseConv.Accion c = new baseConv.Accion();
            EncriptadoNS.SeguridadNS seg = new EncriptadoNS.SeguridadNS();
            RowKey llave = new RowKey();

            SqlCommand comentario = con.CreateCommand();
            SqlTransaction transaccion;
            
            String r;
            // val 1 means the caller sent plain text. Otherwise ClassCript.Decripted with 2
            // decodes it without reversing the characters.
            if (val == 1)
            {
                r = registro;
            }
            else
            {
                r = cript.Decripted(registro,2);
            }


            // Iniciar transacción
            transaccion = con.BeginTransaction("Transactionvalidacion");

            comentario.Connection = con;
            comentario.Transaction = transaccion;


            try
            {
                String sentencia = "SELECT id_dispositivo FROM registro_dispositivos";
                comentario.CommandText = sentencia;
                SqlDataReader myReader = comentario.ExecuteReader(CommandBehavior.SingleResult);

                // Every row is scanned even after a match, and the result only records whether at
                // least one row matched.
                while (myReader.Read())
                {
                    seg.Desencriptar(myReader.GetString(0), llave.key());


                    // Each llave.key() call opens a separate connection and runs its own query, so
                    // every row adds database round trips.
                    if ((seg.Desencriptar(myReader.GetString(0), llave.key()).Equals(r)))
                    {
                        verificacion = true;
                    }
      

                }

                myReader.Close();


                // Runs the same SELECT again inside the transaction before committing; the reader
                // had to be closed first.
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
                    // verificacion keeps whatever value it had reached, so a match found before
                    // the failure still returns true.
                    transaccion.Rollback();
                }
                catch (Exception ex2)
                {
                    Console.WriteLine("Exception Roolback Type: {0}", ex2.GetType());
                    Console.WriteLine("Mensaje: {0}", ex2.Message);
                }
            }

            con.Close();
            return verificacion;

        }


        public bool Registro(string registro,int val,int sistema,double version)
        {

            SqlConnection con = new SqlConnection(cadenaConexion);
            bool verificacion = false;
            con.Open();
            ClassCript cript = new ClassCript();
            baseConv.Accion c = new baseConv.Accion();
            EncriptadoNS.SeguridadNS seg = new EncriptadoNS.SeguridadNS();
            RowKey llave = new RowKey();

            SqlCommand comentario = con.CreateCommand();
            SqlTransaction transaccion;

            String r;
            if (val == 1)
            {
                r = registro;
            }
            else
            {
                r = cript.Decripted(registro, 2);
            }


            // Iniciar transacción
            transaccion = con.BeginTransaction("Transactionvalidacion2");

            comentario.Connection = con;
            comentario.Transaction = transaccion;


            try
            {
                String sentencia = "";
                // For example, version 8.5 scans all devices, while 9.0 checks only those
                // registered under the given sistema.
                if (version >= 9.0)
                {
                    sentencia = "SELECT id_dispositivo FROM registro_dispositivos WHERE sistema_registro = @sistema";
                    
                }else
                {
                    sentencia = "SELECT id_dispositivo FROM registro_dispositivos";
                }

                comentario.CommandText = sentencia;
                // Added in both cases. The unfiltered query simply does not reference it.
                comentario.Parameters.Add("@sistema", System.Data.SqlDbType.Int).Value = sistema;

                SqlDataReader myReader = comentario.ExecuteReader(CommandBehavior.SingleResult);

                while (myReader.Read())
                {
                    seg.Desencriptar(myReader.GetString(0), llave.key());


                    // Same rule as the two-argument overload: true once any decrypted id equals r.
                    if ((seg.Desencriptar(myReader.GetString(0), llave.key()).Equals(r)))
                    {
                        verificacion = true;
                    }


                }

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
                    // As in the two-argument overload, a failure keeps any match already found.
                    transaccion.Rollback();
                }
                catch (Exception ex2)
                {
                    Console.WriteLine("Exception Roolback Type: {0}", ex2.GetType());
                    Console.WriteLine("Mensaje: {0}", ex2.Message);
                }
            }

            con.Close();
            return verificacion;

        }


    }
}
