/*
 * Builds image packages from the database and defines a small record for product images.
 * ObtenerImagenProductos reads stored menu images from the productos and grupos tables and writes
 * each through generaImagenes under ComanderoMovil\Productos or ComanderoMovil\Grupos in the base
 * directory. It then zips both folders into ComanderoMovil.zip beside them and removes the folders
 * once the zip is saved. The other three builds hand their work to ImagenesSoftRestaurant.Obtener.
 * All methods share one connection string built once for the type.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;


using System.Drawing;
using System.Data.SqlClient;
using System.Configuration;
using System.IO;
using System.Data;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Web.Script.Serialization;
using Ionic.Zip;
using ImagenesSoftRestaurant;

namespace WebServiceSRCM.Areas.ApiT.Models
{
    /// <summary>
    /// Record for one product image: product id, image text, image type and path. Both constructors
    /// leave every property non-null.
    /// </summary>
    public class Imagenproducto
    {

        public string idproducto { get; set; }
        public string imagen { get; set; }
        public string tipoimagen { get; set; }
        public string ruta { get; set; }

        public Imagenproducto()
        {
            this.idproducto = "";
            this.imagen = "";
            this.tipoimagen = "";
            this.ruta = "";
        }

        public Imagenproducto(string idproducto, string imagen, string tipoimagen, string ruta)
        {
            this.idproducto = idproducto;
            this.imagen = imagen;
            this.tipoimagen = tipoimagen;
            this.ruta = ruta;
        }

    }

    /// <summary>
    /// Each call opens and closes its own connections, so an instance holds no connection between
    /// calls.
    /// </summary>
    public class ImagenproductoManager
    {
        private Logs l = new Logs();


        /// <summary>
        /// Static, so the connection string is built from the ruta setting once, when the type is
        /// first used, and every instance shares it.
        /// </summary>
        public static CadConexion.Cadena cc = new CadConexion.Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
        private static string cadenaConexion = cc.getConnectionString();



        /// <summary>
        /// Returns true only when ComanderoMovil.zip was saved during this call. A failure while
        /// reading either table is logged and rolled back, and the method still goes on to zip
        /// whatever files are on disk. So a true result does not prove that every row was exported.
        /// </summary>
        public bool ObtenerImagenProductos()
        {
            bool exito = false;
            SqlConnection myConnection = new SqlConnection(cadenaConexion);
            myConnection.Open();
            string workingFolder = AppDomain.CurrentDomain.BaseDirectory;

            SqlCommand myCommand = myConnection.CreateCommand();
            SqlTransaction myTrans;
            myTrans = myConnection.BeginTransaction();
            myCommand.Connection = myConnection;
            myCommand.Transaction = myTrans;

            string path = Path.Combine(workingFolder, "ComanderoMovil", "Productos");
            SqlDataReader myReader = null;
            try
            {
                // SQL filters out rows whose image is NULL or empty. A NULL extmenu becomes 'no',
                // which makes generaImagenes skip the row.
                string query = "select idproducto,isnull(extmenu, 'no')extmenu, imagenmenuelectronico from productos where imagenmenuelectronico is not null AND cast(imagenmenuelectronico as varbinary(max)) != 0x";
                myCommand.CommandText = query;

                myReader = myCommand.ExecuteReader(CommandBehavior.SingleResult);
                while (myReader.Read())
                {
                    string id = myReader.GetString(0);
                    // GetString throws on a NULL id, and that ends the whole product pass through
                    // the catch below.
                    string extension = myReader.GetString(1).Trim();
                    byte[] data = null;
                    try
                    {
                        data = myReader["imagenmenuelectronico"] as byte[];

                    }
                    catch (Exception e)
                    {
                        data = null;
                    }
                    var combined = Encoding.Default.GetString(data);
                    // When the stored bytes, read as text, contain /9j/, the column is treated as
                    // Base64 text and decoded into raw image bytes. Otherwise the bytes are
                    // written as they are.
                    if (combined.Contains("/9j/"))
                    {
                        data = Convert.FromBase64String(combined);
                    }
                    generaImagenes(id, extension, data, path);
                }

                myReader.Close();

                myCommand.ExecuteNonQuery();
                myTrans.Commit();
                Console.WriteLine("Se ejecuto correctamente la transacción");

            }
            catch (Exception ex)
            {
                l.GuardaLog("Obtener Imagen Productos", ex.Message + " " + ex.InnerException + " " + ex.Source);

                // The inner try keeps a failed close or rollback from escaping the method. Either
                // way, control moves on to the grupos pass.
                try
                {
                    if (myReader != null)
                    {
                        myReader.Close();
                    }
                    myTrans.Rollback();

                }
                catch (Exception ex1)
                {
                    l.GuardaLog("Rollback Obtener Imagen Productos", ex1.Message);

                }
            }

            myConnection.Close();

            // The grupos pass gets a fresh connection and transaction, so a failure in the
            // products pass does not stop it.
            myConnection = new SqlConnection(cadenaConexion);
            myConnection.Open();

            myCommand = myConnection.CreateCommand();
            myCommand.Connection = myConnection;


            string path2 = Path.Combine(workingFolder, "ComanderoMovil", "Grupos");
            myTrans = myConnection.BeginTransaction();
            myCommand.Transaction = myTrans;

            try
            {
                string query = "select idgrupo,isnull(extmenu, 'no')extmenu, imagenmenuelectronico from grupos where imagenmenuelectronico is not null AND cast(imagenmenuelectronico as varbinary(max)) != 0x";
                myCommand.CommandText = query;

                SqlDataReader myReader1 = myCommand.ExecuteReader(CommandBehavior.SingleResult);
                while (myReader1.Read())
                {
                    string id = myReader1.GetString(0);
                    string extension = myReader1.GetString(1).Trim();
                    if (myReader1["imagenmenuelectronico"] != null)
                    {
                        byte[] data = null;
                        try
                        {
                            data = myReader1["imagenmenuelectronico"] as byte[];
                        }
                        catch (Exception e)
                        {
                            data = null;
                        }
                        var combined = Encoding.Default.GetString(data);
                        if (combined.Contains("/9j/"))
                        {
                            data = Convert.FromBase64String(combined);
                        }
                        generaImagenes(id, extension, data, path2);

                    }
                }

                myReader1.Close();
                myCommand.ExecuteNonQuery();
                myTrans.Commit();
                Console.WriteLine("Se ejecuto correctamente la transacción");
            }
            catch (Exception ex)
            {
                l.GuardaLog("Obtener Imagen Grupos", ex.Message);
                try
                {
                    myTrans.Rollback();

                }
                catch (Exception ex1)
                {
                    l.GuardaLog("Rollback Obtener Imagen Grupos", ex1.Message);

                }
            }

            // Any old package is removed before the new one is written; a failed delete is only
            // logged.
            if (File.Exists(workingFolder + "ComanderoMovil.zip"))
            {
                try
                {
                    File.Delete(workingFolder + "ComanderoMovil.zip");
                }
                catch (Exception ex)
                {
                    l.GuardaLog("Error al buscar archivo imagen", ex.Message);
                }

            }
            // Folders are added under the entry names Productos and Grupos, so the zip keeps the
            // ComanderoMovil layout. A folder that does not exist is simply left out.
            using (ZipFile zip = new ZipFile())
            {

                bool exists = true;
                try
                {
                    if (Directory.Exists(path))
                    {
                        zip.AddDirectory(path, "Productos");
                    }
                    if (Directory.Exists(path2))
                    {
                        zip.AddDirectory(path2, "Grupos");
                    }


                }
                catch (DirectoryNotFoundException e)
                {
                    exists = false;
                    exito = false;
                    l.GuardaLog("No se encontró directorio de imagenes", e.Message);

                }
                catch (FileNotFoundException e)
                {
                    exists = false;
                    exito = false;
                    l.GuardaLog("No se encontró el archivo de imagen", e.Message);

                }




                // exists turns false only when adding a folder threw one of the two exceptions
                // above. In that case no zip is written and exito stays false.
                if (exists)
                {



                    string archivo = workingFolder + "ComanderoMovil.zip";
                    try
                    {
                        zip.Save(archivo);
                        exito = true;

                    }
                    catch (Exception e)
                    {
                        exito = false;
                        l.GuardaLog("Guardar zip", e.Message);

                    }
                }

            }

            // The image folder is removed only after a successful save, so a failed run leaves the
            // written files on disk.
            if (exito)
            {
                try
                {
                    if (Directory.Exists(workingFolder + "ComanderoMovil"))
                    {
                        Directory.Delete(workingFolder + "ComanderoMovil", true);
                    }
                }
                catch (Exception ex)
                {
                    l.GuardaLog("Borrar Directorio", ex.Message);
                }
            }

            // Closes the connection opened for the grupos pass.
            myConnection.Close();

            return exito;
        }

        /// <summary>
        /// Writes one image to a file named after the row id. Nothing is written when extension is
        /// 'no' or the data is null or empty, but the output folder is still created. The extension
        /// comparison is case-sensitive: jpg and jpeg are both saved as id.jpeg and png as id.png.
        /// Any other value, including JPG, decodes the image but writes no file.
        /// </summary>
        public void generaImagenes(string id, string extension, byte[] picData, string outputdirectory)
        {


            if (!Directory.Exists(outputdirectory))
                Directory.CreateDirectory(outputdirectory);

            if (!extension.Equals("no") && picData != null && picData.Length > 0)
            {

                if (File.Exists(Path.Combine(outputdirectory, id + "." + extension)))
                {
                    File.Delete(Path.Combine(outputdirectory, id + "." + extension));
                }

                // Write file.
                using (MemoryStream x = new System.IO.MemoryStream(picData))
                {
                    // An unreadable image is skipped, so the other rows still get theirs.
                    try
                    {
                        Bitmap bm = new Bitmap(x);
                        if (extension.Equals("jpg") || extension.Equals("jpeg"))
                        {
                            bm.Save(Path.Combine(outputdirectory, id + ".jpeg"), System.Drawing.Imaging.ImageFormat.Jpeg);
                        }
                        else if (extension.Equals("png"))
                        {
                            bm.Save(Path.Combine(outputdirectory, id + ".png"), System.Drawing.Imaging.ImageFormat.Png);
                        }
                    }
                    catch (Exception e)
                    {
                        l.GuardaLog("Imagen no valida " + id, e.Message);
                    }
                }


            }


        }

        /// <summary>
        /// Builds the menu package through one Obtener object. It calls Productos, Grupos, Empresa
        /// and Banderas in that order, then returns what crearZIP reports.
        /// </summary>
        public bool ObtenerImagenesMenu()
        {
            Obtener i = new Obtener(cadenaConexion, true, false);
            i.Productos();
            i.Grupos();
            i.Empresa();
            i.Banderas();
            return i.crearZIP();
        }


        /// <summary>
        /// Follows the menu build, but sets the third constructor argument to true and adds the
        /// Inicio through Videos calls before crearZIP.
        /// </summary>
        public bool ObtenerImagenesKiosco()
        {
                    ImagenesSoftRestaurant.Obtener i = new ImagenesSoftRestaurant.Obtener(cadenaConexion, true, true);
                    i.Productos();
                    i.Grupos();
                    i.Empresa();
                    i.Banderas();
                    i.Inicio();
                    i.Promocionales();
                    i.Fondo();
                    i.FormaPago();
                    i.Videos();
                    return i.crearZIP();
        }



        /// <summary>
        /// Makes only the food-court calls, InicioFoodCourt, FondoFoodCourt and Conexiones, before
        /// crearZIP, with the same constructor arguments as the menu build.
        /// </summary>
        public bool ObtenerImagenesFoodCourt()
        {
            ImagenesSoftRestaurant.Obtener i = new ImagenesSoftRestaurant.Obtener(cadenaConexion, true, false);
            i.InicioFoodCourt();
            i.FondoFoodCourt();
            i.Conexiones();
            return i.crearZIP();
        }
    }
}
