/*
 * Supplies company data and printable images to EmpresaController. ObtenerEmpresa reads the
 * empresas rows and encrypts the name and slogan. For three configured version strings, it first
 * passes a stored value to keyDecrypt. logoEmpresa turns the hex-encoded company logo into an
 * image file, shrinks it to fit 370×370 and returns it as Base64 JPEG. logopieEmpresa writes
 * header and footer images for each pocket station into a fresh logos folder, zips it, and returns
 * print settings per station. The helpers convert hex to bytes, map extensions to formats, resize,
 * encode and zip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data.SqlClient;
using WebServiceSRCM.Security;
using Newtonsoft.Json;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using WebServiceSRCM.Areas.ApiEmpresa.Models;
using System.IO;
using System.Text;
using Ionic.Zip;

namespace WebServiceSRCM.Areas.ApiK.Models
{

    /// <summary>
    /// Company row sent to clients. The two-argument constructor leaves the other three properties
    /// null, while the parameterless one sets all five to empty strings.
    /// </summary>
    public class Empresa
    {
        public string idempresa { get; set; }
        public string nombre { get; set; }
        public string claveunicaempresa { get; set; }
        public string configuracion_url_personalizada { set; get; }
        public string eslogan { get; set; }

        public Empresa() 
        {
            this.idempresa = "";
            this.nombre = "";
            this.claveunicaempresa = "";
            this.configuracion_url_personalizada = "";
            this.eslogan = "";
        }

        public Empresa(string idempresa, string nombre)
        {
            this.idempresa = idempresa;
            this.nombre = nombre;
        }
    }


    public class EmpresaManager
    {
        /// <summary>
        /// Version string from configuration; ObtenerEmpresa compares it by exact, case-sensitive
        /// equality.
        /// </summary>
        private string ver = ConfigurationManager.AppSettings["softrestaurant"];
        private Logs l = new Logs();
        public static CadConexion.Cadena cc = new CadConexion.Cadena("DBSOFTRESTAURANT", ConfigurationManager.AppSettings["ruta"]);
        private static string cadenaConexion = cc.getConnectionString();

        public List<Empresa> ObtenerEmpresa()
        {
            ValidacionesBD val = new ValidacionesBD();
            ClassCript cript = new ClassCript();
            // Only a status of 0 lets ObtenerEmpresa query; otherwise the empty list is returned
            // after closing the connection.
            int areg = val.Disparador();
            List<Empresa> empresas = new List<Empresa>();
           
            SqlConnection conn = new SqlConnection(cadenaConexion);

          
            baseConv.Accion acc = new baseConv.Accion();
                    conn.Open();
                    SqlCommand command = conn.CreateCommand();
                    SqlTransaction trans = conn.BeginTransaction();
                    command.Connection = conn;
                    command.Transaction = trans;
                    if (areg == 0)
                    {
                        try
                        {
                            // Only for these three version strings is the extra column read. Its
                            // first value goes to keyDecrypt before the main query reuses the same
                            // command and transaction.
                            if (ver.Equals("SOFTRESTAURANT9.0PRO") || ver.Equals("SOFTRESTAURANT9.5PRO") || ver.Equals("SOFTRESTAURANT10"))
                            {
                                command.CommandText = "SELECT a86ed5f9d02ec5b3 FROM empresas";
                                SqlDataReader r = command.ExecuteReader();
                                // With no rows, keyDecrypt is not called and the main query still
                                // runs.
                                if (r.HasRows && r.Read())
                                {
                                    encryptor.encryptor.keyDecrypt(r.GetString(0));
                                }
                                // Closed before the command text changes, because the connection
                                // allows only one open reader at a time.
                                r.Close();
                            }
                            
                            // isnull turns a missing claveunicaempresa or url into '', so
                            // GetString does not meet NULL there. idempresa, nombre_menu and
                            // eslogan are not wrapped. The subquery picks the first
                            // configuracion_ws row with autofactura_enabled = 1, without ordering,
                            // and repeats that value on every company row.
                            string sql = "select idempresa, nombre_menu, isnull(claveunicaempresa,'')claveunicaempresa, isnull((SELECT TOP 1  configuracion_url_personalizada FROM configuracion_ws WHERE autofactura_enabled = 1),'')configuracion_url_personalizada, eslogan from empresas";
                            command.CommandText = sql;
                            SqlDataReader reader = command.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                            while (reader.Read())
                            {
                                Empresa emp = new Empresa();
                                emp.idempresa = reader.GetString(0);
                                // Only name and slogan are encrypted per field; the controller
                                // encrypts the whole serialized list once more.
                                emp.nombre = acc.Encripta(reader.GetString(1));
                                emp.claveunicaempresa = reader.GetString(2);
                                emp.configuracion_url_personalizada = reader.GetString(3);
                                emp.eslogan = acc.Encripta(reader.GetString(4));
                                empresas.Add(emp);

                            }
                            reader.Close();
                            command.ExecuteNonQuery();
                            trans.Commit();
                        }
                        catch (Exception ex)
                        {
                            // Errors are logged and rolled back but not rethrown. The caller
                            // receives whatever rows were added before the failure, possibly none,
                            // and cannot tell that apart from an empty table.
                            l.GuardaLog("Obtener Empresa",ex.Message);

                            try
                            {
                                trans.Rollback();
                            }
                            catch (Exception ex2)
                            {
                                l.GuardaLog("Rollback Obtener Empresa",ex2.Message);
                            }
                        }
                    }
                    // Closes the connection after both success and a caught error, since the catch
                    // does not leave the method.
                    conn.Close();
            
            return empresas;
        }

        /// <summary>
        /// Returns the Base64 JPEG and then the stored extension for the first empresas row. It
        /// returns an empty list when there is no row or the image cannot be written, and a single
        /// "errorsql" on a SqlException.
        /// </summary>
        public List<String> logoEmpresa()
        {
            List<String> imagen = new List<String>();
            SqlConnection conn = new SqlConnection(cadenaConexion);
            SqlCommand command = conn.CreateCommand();
            command.Connection = conn;
            conn.Open();

            try
            {
                command.CommandText = "SELECT TOP 1 logoempresa, logoempresaext FROM empresas";
                command.ExecuteNonQuery();

                SqlDataReader read = command.ExecuteReader();
                if (read.HasRows && read.Read())
                {
                    string logo = read.GetString(0);
                    // The stored extension is passed unchanged. Only exact upper-case GIF, PNG,
                    // ICO or BMP select those formats; anything else is saved as JPEG under that
                    // extension.
                    System.Drawing.Imaging.ImageFormat formato = devuelveFormato(read.GetString(1));

                    byte[] picData = StringToByteArray(logo);
                    // The image passes through a file in the application base directory named
                    // logoEmpresa plus the stored extension, so each call overwrites the previous
                    // file.
                    string ruta = AppDomain.CurrentDomain.BaseDirectory;

                    if (generaImagen(picData, ruta + "logoEmpresa." +  read.GetString(1), formato))
                    {
                        // Disposed once read, so the file is not kept locked for the next request.
                        using (Bitmap archivo = new Bitmap(ruta + "logoEmpresa." +  read.GetString(1)))
                        {
                            // generaImagen already resized before saving, so the file normally
                            // fits 370×370 and resizeImage returns it unchanged.
                            Bitmap bmp = resizeImage(archivo);
                            // Whatever the stored format, the Base64 data is JPEG; the extension
                            // added next is the stored one.
                            imagen.Add(ImageToBase64(bmp, System.Drawing.Imaging.ImageFormat.Jpeg));
                        }
                        imagen.Add(read.GetString(1));
                    }
                }
                read.Close();
            }
            catch (SqlException e)
            {
                // The error marker stands where the image would be, so callers must check the
                // first element.
                imagen.Add("errorsql");
                l.GuardaLog("Logo Empresa", e.Message);
            }
            conn.Close();
            return imagen;
        }

        /// <summary>
        /// Returns one DatosImpresion per pocket station whose mobile format has a logo or a footer
        /// image with a path. As side effects it leaves those images in a logos folder and a
        /// logos.zip in the application base directory. SQL and IO errors are logged and end the
        /// loop, so the list holds only the stations read before the error.
        /// </summary>
        public List<DatosImpresion> logopieEmpresa()
        {
            List<DatosImpresion> dato_form = new List<DatosImpresion>();
            SqlConnection conn = new SqlConnection(cadenaConexion);
            SqlCommand command = conn.CreateCommand();
            command.Connection = conn;
            conn.Open();

            try
            {
                // The join picks each pocket station's format through idformatomovil. The WHERE
                // keeps a row if either image has both its data and its path set.
                command.CommandText = "select idestacion, logo, rutalogo,archivologo, imagenpie, rutapie,archivoimagenpie, copiasticketmovil, imprimirlogo, imprimirimagenpie,AF_imprimirQR FROM formatos as f inner join estaciones as e on f.idformato = e.idformatomovil  where e.estacionpocket = 1 AND ((logo != '' AND rutalogo != '') OR (imagenpie != '' AND rutapie != ''))";
                command.ExecuteNonQuery();

                SqlDataReader read = command.ExecuteReader();
                // The folder is deleted and recreated on every call, so images from stations no
                // longer returned do not linger.
                string ruta = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logos") + System.IO.Path.DirectorySeparatorChar;
                if (Directory.Exists(ruta))
                {
                    Directory.Delete(ruta, true);
                }
                DirectoryInfo info = Directory.CreateDirectory(ruta);

                if (read.HasRows)
                {
                    while (read.Read())
                    {
                        string logo = read.GetString(1);
                        string nombrearchivologo = read.GetString(3);
                        string nombrearchivopie = read.GetString(6);
                        // The flag columns must be numeric and the QR column a bit, or these typed
                        // getters throw; only a value of exactly 1 turns a flag on.
                        decimal imprimirpie = read.GetDecimal(9);
                        decimal imprimirlogo = read.GetDecimal(8);
                        bool imprimirQR = read.GetBoolean(10);

                        DatosImpresion d = new DatosImpresion();
                        d.idestacion = read.GetString(0);
                        d.copias = (int)read.GetDecimal(7);
                        // File names get the station id as a prefix, so stations sharing a format
                        // file name do not overwrite each other. For example, station E1 with
                        // logo.bmp gives E1logo.bmp.
                        d.nombrelogo = d.idestacion + nombrearchivologo;
                        d.nombrepie = d.idestacion + nombrearchivopie;
                        d.encabezado = imprimirlogo == 1 ? true : false;
                        d.pie = imprimirpie == 1 ? true : false;
                        d.AF_imprimirQR = imprimirQR;

                        /*Escribir Logo y pie en archivo*/
                        if (!string.IsNullOrEmpty(logo))
                        {
                            // The format comes from the extension of rutalogo, upper-cased and
                            // without the dot, so logo.png gives PNG. The written file is still
                            // named from archivologo.
                            System.Drawing.Imaging.ImageFormat formato = devuelveFormato(System.IO.Path.GetExtension(read.GetString(2).ToUpper()).TrimStart('.'));

                            byte[] picData = StringToByteArray(logo);
                            // The result of generaImagen is not checked, so the station stays in
                            // the list with this nombrelogo even if the write failed.
                            generaImagen(picData, ruta + d.nombrelogo, formato);
                        }

                        string pie = read.GetString(4);
                        if (!string.IsNullOrEmpty(pie))
                        {
                            System.Drawing.Imaging.ImageFormat formato = devuelveFormato(System.IO.Path.GetExtension(read.GetString(5).ToUpper()).TrimStart('.'));

                            byte[] picData = StringToByteArray(pie);
                            generaImagen(picData, ruta + d.nombrepie, formato);

                        }
                        // The zip is rebuilt from the whole folder after each station that prints
                        // a header or footer. The final archive holds every file written up to the
                        // last such station.
                        if(d.encabezado || d.pie)
                        {
                           // The archive is written beside the folder, not inside it, so it
                           // survives the folder's deletion and is not added to itself.
                           generaZip(ruta, "logos", AppDomain.CurrentDomain.BaseDirectory + "logos.zip");
                        }
                        dato_form.Add(d);
                    }
                }
                read.Close();

            }
            catch (SqlException e)
            {
                l.GuardaLog("Logo y pie Empresa", e.Message);
            }
            catch (IOException e)
            {
                l.GuardaLog("Logo y pie de empresa", e.Message);
            }
            conn.Close();
            return dato_form;
        }

        /// <summary>
        /// Maps an upper-case extension without a dot to a GDI+ format. Comparison is
        /// case-sensitive, and any other value, including JPG, png or an empty string, yields JPEG.
        /// </summary>
        private System.Drawing.Imaging.ImageFormat devuelveFormato(string ext)
        {
            System.Drawing.Imaging.ImageFormat formato = System.Drawing.Imaging.ImageFormat.Jpeg;
            if (ext.Equals("GIF"))
            {
                formato = System.Drawing.Imaging.ImageFormat.Gif;
            }
            else if (ext.Equals("PNG"))
            {
                formato = System.Drawing.Imaging.ImageFormat.Png;
            }
            else if (ext.Equals("ICO"))
            {
                formato = System.Drawing.Imaging.ImageFormat.Icon;
            }
            else if (ext.Equals("BMP"))
            {
                formato = System.Drawing.Imaging.ImageFormat.Bmp;
            }
            return formato;
        }

        /// <summary>
        /// Decodes two hex digits per byte, so "0A1B" gives {0x0A, 0x1B}. An odd length makes the
        /// last Substring throw, and non-hex characters make Convert.ToByte throw.
        /// </summary>
        public static byte[] StringToByteArray(string hex)
        {
            int NumberChars = hex.Length;
            byte[] bytes = new byte[NumberChars / 2];
            for (int i = 0; i < NumberChars; i += 2)
                bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            return bytes;
        }

        //Genera imagen en ruta a partir de Bite
         private bool generaImagen(byte[] picData, string ruta, ImageFormat format)
        {
            // Returns false for null or empty data and when resizing or saving throws. Decoding
            // the stream happens outside the try, so bytes that are not an image raise an
            // exception to the caller instead of returning false.
            if (picData != null)
            {
                if (picData.Length > 0)
                {
                    using (MemoryStream mStream = new MemoryStream(picData))
                    {
                        Bitmap bmp = new Bitmap(mStream);
                        try
                        {
                            // Resizing before saving keeps every file written here within 370×370.
                            bmp = resizeImage(bmp);
                            bmp.Save(ruta, format);
                        }
                        catch (Exception e)
                        {
                            l.GuardaLog("Generar imagen", e.Message);
                            return false;
                        }
                        return true;
                    }
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Shrinks the image to fit 370×370 while keeping the width-to-height ratio; images already
        /// within both limits, and null, come back as the same object. For 740×370 the ratio is 2,
        /// so the width round(370×2) = 740 exceeds 370; the height becomes round(370/2) = 185 and
        /// the width 370. For 300×600 the ratio is 0.5, giving 185×370.
        /// </summary>
        public Bitmap resizeImage(Bitmap bmp)
        {
            Bitmap temp = bmp;

            if (bmp != null)
            {
                int maxHeight = 370, maxWidth = 370;

                int altura = temp.Height, longitud = temp.Width;

                if (temp.Height > maxHeight || temp.Width > maxWidth)
                {
                    altura = maxHeight;
                    int maxW = maxWidth;
                    float proporcionAltura = (float)temp.Width / (float)temp.Height;

                    longitud = (int)Math.Round(altura * proporcionAltura, 0);

                    if (longitud > maxW)
                    {
                        altura = (int)Math.Round(maxW / proporcionAltura, 0);
                        longitud = maxW;
                    }
                    // Returns a new Bitmap; the original passed in is not disposed here.
                    temp = new Bitmap((Image)temp, new Size(longitud, altura));
                }
                return temp;
            }
            else
            {
                return temp;
            }
        }

        /// <summary>
        /// Saves the image into memory in the given format and returns those bytes as Base64 text,
        /// so the output format need not match the source.
        /// </summary>
        public string ImageToBase64(Image image, ImageFormat format)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // Convertir Image a Base64 string
                image.Save(ms, format);
                byte[] imageBytes = ms.ToArray();
                string base64String = Convert.ToBase64String(imageBytes);
                return base64String;
            }
        }

        /// <summary>
        /// Adds every file under ruta to the archive inside a folder named carpeta and saves it at
        /// rutazip. Any failure is logged and not rethrown, so callers get no signal that the zip
        /// is missing.
        /// </summary>
        public void generaZip(string ruta, string carpeta, string rutazip)
        {

            /*Método para comprimir archivos*/
            using (ZipFile zip = new ZipFile())
            {
                try
                {
                    zip.AddDirectory(ruta, carpeta);

                    zip.Save(rutazip);
                }
                catch (Exception e)
                {
                    l.GuardaLog("Error al guardar zip", e.Message);
                }
            }
        }
    }
}
