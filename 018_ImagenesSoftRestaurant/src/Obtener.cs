/*
 * Reads image data from SQL Server tables, turns each stored value into image bytes, scales it to
 * a size limit picked by its target folder, and writes it under a staging folder beside the
 * program; videos are copied from disk into the same staging root. Each public export method
 * builds one query and passes it, with its target folder, to Consultar. Consultar chooses the
 * column layout by comparing that folder with the fields, then sends each row through
 * getExtension, convertirImagen and Generar. The constructor fixes every folder from the menu
 * flag, so all calls on one instance share one staging root. crearZIP packs whichever folders
 * exist and then deletes the staging root, so it must run after the export methods.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using Ionic.Zip;
using System.Data;
using System.Linq;
namespace ImagenesSoftRestaurant
{
    /// <summary>
    /// Holds the connection text, the two mode flags and the output folders, and exports one image
    /// kind per public call. Every public export method returns true even when Consultar fails;
    /// failures are only printed to the console.
    /// </summary>
    public class Obtener
    {
        #region parametros
        /// <summary>
        /// Opened anew by every Consultar call; no connection is kept between calls.
        /// </summary>
        private string cadenaConexion;           
        
        /// <summary>
        /// Every dir field below is fixed by the constructor. Consultar and Generar compare their
        /// path argument against these exact strings, so callers must pass the fields themselves
        /// and not an equal-looking path.
        /// </summary>
        private string dirproductos;
        private string dirgrupos;
        private string dirempresa;
        private string dirbanderas;
        private string dirsalvapantallas;
        private string dirpromocionales;
        private string dirfondo;
        private string dirformapago;
        private string dirvideos;
        private string dirconexion;

        /// <summary>
        /// Selects the MenuElectronico or ComanderoMovil staging root and archive name. It also
        /// changes which columns the product and group queries return.
        /// </summary>
        private bool esMenuElectronico;
        /// <summary>
        /// Only affects the size limits chosen in Generar.
        /// </summary>
        private bool esKiosko;

        /// <summary>
        /// Stays the bare base directory; the video source folder and the archive path are built
        /// from it.
        /// </summary>
        string rootDomain = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Rewritten by the constructor to end in the mode folder, so every dir field sits under
        /// the same root.
        /// </summary>
        string root = AppDomain.CurrentDomain.BaseDirectory;
        #endregion

        public Obtener(string cadenaConexion, bool esMenuElectronico,bool esKiosko=false)
        {
            this.cadenaConexion = cadenaConexion;
            
            this.esMenuElectronico = esMenuElectronico;
            this.esKiosko = esKiosko;

            // The trailing separator lets the folder names below be appended directly. crearZIP
            // rebuilds the same root without the separator, so its staging folder and this one
            // match.
            root = (esMenuElectronico ? root + "MenuElectronico" : root + "ComanderoMovil") + System.IO.Path.DirectorySeparatorChar;

            dirproductos = root + "Productos";
            dirgrupos = root + "Grupos";
            dirempresa = root + "Empresa";
            dirbanderas = root + "Banderas";
            dirsalvapantallas = root + "Inicio";
            dirpromocionales = root + "Promocionales";
            dirfondo = root + "Fondo";
            dirformapago = root + "FormasPago";
            dirvideos = root + "Videos";
            dirconexion = root + "Conexiones";
        }

        #region funciones

        /// <summary>
        /// Exports product images into the Productos folder, one file per product named after its
        /// idproducto.
        /// </summary>
        public bool Productos()
        {
            // In menu mode the columns are id, extmenu, imagen_menu text and imagenmenuelectronico
            // binary, and Consultar reads them by position. A row qualifies if either image source
            // is non-empty. A null extmenu becomes 'no'.
            string cadena;
            if (esMenuElectronico)
            {                
                cadena = "select idproducto,isnull(extmenu, 'no')extmenu, isnull(imagen_menu,'') as imagen_menu,imagenmenuelectronico from productos where (imagen_menu!='') or (imagenmenuelectronico is not null AND cast(imagenmenuelectronico as varbinary(max)) != 0x)";
            }
            else
            {                
                // Without imagen_menu, Consultar's non-menu path reads the binary column by name
                // and takes the extension from extmenu.
                cadena = "select idproducto,isnull(extmenu, 'no')extmenu, imagenmenuelectronico from productos where imagenmenuelectronico is not null AND cast(imagenmenuelectronico as varbinary(max)) != 0x";
            }

            Consultar(dirproductos, cadena);

            return true;
        }

        /// <summary>
        /// Same shape as Productos, keyed by idgrupo and written into Grupos.
        /// </summary>
        public bool Grupos()
        {
            string cadena;
            if (esMenuElectronico)
            {                
                cadena = "select idgrupo,isnull(extmenu, 'no')extmenu,isnull(imagen_menu,'') as imagen_menu,imagenmenuelectronico from grupos where  (imagen_menu!='') or (imagenmenuelectronico is not null AND cast(imagenmenuelectronico as varbinary(max)) != 0x) ";
            }
            else
            {                
                cadena = "select idgrupo,isnull(extmenu, 'no')extmenu, imagenmenuelectronico from grupos where imagenmenuelectronico is not null AND cast(imagenmenuelectronico as varbinary(max)) != 0x";
            }

            Consultar(dirgrupos, cadena);

            return true;
        }

        public bool Empresa()
        {           
            // Each row yields a logo and a cover file. A null column becomes an empty text;
            // getExtension then returns "jpg", decoding it gives an empty array, and Generar
            // writes nothing.
            string cadena = "select  isnull(imagen_logo_menu,'') as imagen_logo_menu,isnull(imagen_portada_menu,'') as imagen_portada_menu from empresas";

            Consultar(dirempresa, cadena);

            return true;
        }

        public bool Banderas()
        {            
            // Flag files are named after id_idioma and are later scaled to at most 250 by 250.
            string cadena = "select id_idioma, bandera from idiomas_menu where bandera != ''";

            Consultar(dirbanderas, cadena);

            return true;
        }

        public bool Inicio()
        {            
            // Rows whose TipoImagen is 1, named by PriorityOrder. Two rows with the same
            // PriorityOrder write the same file, and the later one wins.
            string cadena = "select PriorityOrder,Imagen from ImagenesKiosco where TipoImagen=1 order by PriorityOrder";

            Consultar(dirsalvapantallas, cadena);

            return true;
        }

        public bool Promocionales()
        {            
            // Same layout as Inicio, filtered to TipoImagen 2 and written into Promocionales.
            string cadena = "select PriorityOrder,Imagen from ImagenesKiosco where TipoImagen=2 order by PriorityOrder";

            Consultar(dirpromocionales, cadena);

            return true;
        }

        public bool Fondo()
        {            
            // Same layout as Inicio, filtered to TipoImagen 3 and written into Fondo.
            string cadena = "select PriorityOrder,Imagen from ImagenesKiosco where TipoImagen=3 order by PriorityOrder";

            Consultar(dirfondo, cadena);

            return true;
        }

        public bool FormaPago()
        {
            
            // Only payment methods visible both generally and on the kiosk, with non-empty image
            // data. Consultar treats this column as hex text, not as raw image bytes.
            string cadena = "select idformadepago,imagen from formasdepago where visible = 1 and visible_kiosco = 1 and imagen is not null and cast(imagen as varbinary(max)) != 0x";

            Consultar(dirformapago, cadena);

            return true;
        }

        public bool Videos()
        {            
            // Copies every file from images/videos under the base directory. A missing source
            // folder means nothing is copied and no Videos folder is created.
            var PathVideos = System.IO.Path.Combine(rootDomain, "images", "videos");
            if (System.IO.Directory.Exists(PathVideos))
            {
                foreach (var video in System.IO.Directory.GetFiles(PathVideos))
                {
                    GenerarVideo(dirvideos, System.IO.Path.GetFileName(video));
                }
            }


            return true;
        }

        public bool InicioFoodCourt()
        {            
            // Writes into the same Inicio folder as Inicio, so calling both mixes the two sets,
            // and equal PriorityOrder values overwrite each other.
            string cadena = "select PriorityOrder,Imagen from ImagenesKiosco where TipoImagen=4 order by PriorityOrder";

            Consultar(dirsalvapantallas, cadena);

            return true;
        }
        public bool FondoFoodCourt()
        {
            // Shares the Fondo folder with Fondo in the same way.
            string cadena = "select PriorityOrder,Imagen from ImagenesKiosco where TipoImagen=5 order by PriorityOrder";

            Consultar(dirfondo, cadena);

            return true;
        }

        public bool Conexiones()
        {
            // The Guid key becomes the file name, so names never collide across rows.
            string cadena = "select IdConexion,Imagen from ConexionKiosko where (Imagen is not null AND cast(Imagen as varbinary(max)) != 0x)";

            Consultar(dirconexion, cadena);

            return true;
        }
        #endregion

        /// <summary>
        /// Runs the query and writes one or more files per row. The branch is chosen only by which
        /// dir field path equals. A failing row is skipped with its error printed; a failing
        /// query prints its error and returns false.
        /// </summary>
        private Boolean Consultar(string path, string query)
        {
            SqlConnection Conexion = new SqlConnection(cadenaConexion);
            Conexion.Open();
            SqlCommand Comando = Conexion.CreateCommand();

            SqlTransaction transaccion = Conexion.BeginTransaction();
            Comando.Connection = Conexion;
            Comando.Transaction = transaccion;
            try
            {
                string Consulta = query;

                Comando.CommandText = Consulta;
                SqlDataReader Leer = Comando.ExecuteReader(CommandBehavior.SingleResult);
                while (Leer.Read())
                {                    
                    // A row whose image cannot be read or decoded is skipped with its error printed,
                    // and the rows after it are still written.
                    try
                    {
                        byte[] pic;
                        // Logo and cover are fixed names, so when empresas has several rows the last
                        // row's images remain.
                        if (path.Equals(dirempresa))
                        {
                            // This byte copy is kept only when convertirImagen does not decode the
                            // text. getExtension always returns a listed extension, so that happens
                            // only when the text starts with the marker checked there.
                            pic = GetBytes(Leer.GetString(0));
                            var extesion = getExtension(Leer.GetString(0));
                            Generar("logo", extesion, convertirImagen(pic,Leer.GetString(0),extesion), path);

                            pic = GetBytes(Leer.GetString(1));
                            var extesion2 = getExtension(Leer.GetString(1));
                            Generar("portada", extesion2, convertirImagen(pic, Leer.GetString(1), extesion2), path);
                        }
                        else if (path.Equals(dirconexion))
                        {
                            var id = Leer.GetGuid(0).ToString();
                            pic = GetBytes(Leer.GetString(1));
                            var extension = getExtension(Leer.GetString(1));
                            Generar(Convert.ToString(id), extension, convertirImagen(pic, Leer.GetString(1), extension), path);
                        }
                        else if (path.Equals(dirbanderas))
                        {
                            pic = GetBytes(Leer.GetString(1));
                            var extension = getExtension(Leer.GetString(1));
                            int id = Leer.GetInt32(0);
                            Generar(Convert.ToString(id), extension, convertirImagen(pic, Leer.GetString(1), extension), path);
                        }
                        else if (path.Equals(dirsalvapantallas) || path.Equals(dirpromocionales) || path.Equals(dirfondo))
                        {
                            // PriorityOrder is read as Int32, so the Inicio, Promocionales and Fondo
                            // queries must return an int first column.
                            var id = Leer.GetInt32(0).ToString();
                            pic = GetBytes(Leer.GetString(1));
                            var extension = getExtension(Leer.GetString(1));
                            Generar(Convert.ToString(id), extension, convertirImagen(pic,Leer.GetString(1),extension), path);
                        }
                        else if (path.Equals(dirformapago))
                        {
                            var id = Leer.GetString(0);
                        
                            // The stored bytes are UTF-8 hex text. For example, the text "4A0F"
                            // becomes the two bytes 0x4A and 0x0F.
                            pic = Leer["imagen"] as byte[];
                            var imagen = System.Text.Encoding.UTF8.GetString(pic);                        
                            byte[] conv = HexStringToBytes(imagen);
                            // getExtension only recognises base64 text, so the decoded bytes are
                            // re-encoded just to detect the format; the bytes themselves go to Generar
                            // unchanged.
                            var val = Convert.ToBase64String(conv);
                            var extesion = getExtension(val);                        
                            Generar(id, extesion, conv, path);
                        }
                        else
                        {
                            var id = Leer.GetString(0);
                            // Starts from extmenu, which may be 'no'. In non-menu mode Generar skips
                            // rows whose extension is 'no'.
                            var extension = Leer.GetString(1);

                            string imagenBD;
                            if (esMenuElectronico)
                            {
                                // The text column wins over the binary column when both are filled.
                                if (!String.IsNullOrEmpty(Leer.GetString(2)))
                                {
                                    pic = GetBytes(Leer["imagen_menu"].ToString());
                                    imagenBD = Leer.GetString(2);
                                    extension = getExtension(imagenBD);

                                    // If decoding the text once does not give a readable image, the
                                    // text is treated as base64 of another base64 text. It is decoded
                                    // once here, and the extension is taken from the inner text before
                                    // the final decode.
                                    if (!ValidateImage(convertirImagen(pic,imagenBD,extension)))
                                    {
                                        imagenBD = System.Text.Encoding.Default.GetString(Convert.FromBase64String(imagenBD));
                                        extension = getExtension(imagenBD);
                                    }
                                    Generar(id, extension, convertirImagen(pic, imagenBD, extension), path);
                                }
                                else if(Leer["imagenmenuelectronico"] != null)
                                {
                                    pic = Leer["imagenmenuelectronico"] as byte[];
                                    imagenBD = System.Text.Encoding.Default.GetString(pic);

                                    // Raw bytes that already form an image keep the extmenu extension
                                    // and are written as they are. Otherwise the bytes are read as
                                    // base64 text and the extension comes from that text.
                                    bool esImagen = ValidateImage(pic);
                                    if (!esImagen)
                                    {
                                        extension = getExtension(imagenBD);
                                    }

                                    Generar(id, extension, esImagen ? pic : convertirImagen(pic, imagenBD, extension), path);
                                
                                }
                            }
                            else
                            {
                                // Raw image bytes are written as they are; bytes of base64 text are
                                // decoded, both with the extmenu extension.
                                pic = Leer["imagenmenuelectronico"] as byte[];
                                imagenBD = System.Text.Encoding.Default.GetString(pic);
                                Generar(id, extension, ValidateImage(pic) ? pic : convertirImagen(pic,imagenBD,extension), path);
                            }

                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                    }
                }
                Leer.Close();
                Comando.ExecuteNonQuery();
                // The transaction is only committed; the loop makes no changes to the database.
                transaccion.Commit();
                Console.WriteLine("Se ejecuto correctamente la transacción");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
            Conexion.Close();
            return true;
        }

        /// <summary>
        /// Reports whether GDI+ can build a Bitmap from the bytes and read its size (libgdiplus
        /// builds one from some non-image bytes, such as base64 text, that fails on first use). Any
        /// exception, including one from null or empty input, gives false. The bitmap is disposed
        /// immediately.
        /// </summary>
        private bool ValidateImage(byte [] picData)
        {
            try
            {
                using (var ms = new System.IO.MemoryStream(picData))
                    using (var bmp = new Bitmap(ms))
                        return bmp.Width > 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Turns two hex digits into one byte. An odd length makes the last Substring run past the
        /// end and throw. A non-hex character throws a FormatException; either one makes Consultar
        /// skip that row.
        /// </summary>
        private byte[] HexStringToBytes(string hex)
        {
            byte[] bytes = new byte[hex.Length / 2];
            int j = 0;
            for (int i = 0; i < hex.Length; i += 2)
            {
                bytes[j] = Convert.ToByte(hex.Substring(i, 2), 16);
                j++;
            }
            return bytes;
        }


        /// <summary>
        /// Creates the folder even when nothing is then written. Returns early for an 'no'
        /// extension outside menu mode and for empty data; otherwise it scales the image and saves
        /// it.
        /// </summary>
        public void Generar(string nombre, string extension, byte[] imagen, string pathOutPut)
        {
            if (!System.IO.Directory.Exists(pathOutPut))
            {
                System.IO.Directory.CreateDirectory(pathOutPut);
            }
            
            if (extension.Equals("no") && !esMenuElectronico)
            {
                return;
            }

            if(imagen == null || imagen.Length == 0)
            {
                return;
            }
            

            if (System.IO.File.Exists(System.IO.Path.Combine(pathOutPut, nombre + "." + extension)))
            {
                System.IO.File.Delete(System.IO.Path.Combine(pathOutPut, nombre + "." + extension));
            }

            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(imagen))
            {
                Bitmap bitmap;
                // Flags get the 250 by 250 limit in every mode, because this test comes before the
                // kiosk test.
                if (pathOutPut.Equals( dirbanderas))
                {
                    bitmap= verificaDimensiones(new Bitmap(ms), 250, 250);
                }
                else if (esKiosko)
                {
                    // Arguments are maximum height then maximum width. For example, kiosk start
                    // and background images allow 3200 high and 2000 wide.
                    if (pathOutPut.Equals(dirsalvapantallas) || pathOutPut.Equals(dirfondo))
                    {
                        bitmap= verificaDimensiones(new Bitmap(ms), 3200, 2000);
                    }
                    else if (pathOutPut.Equals(dirproductos))
                    {
                        bitmap= verificaDimensiones(new Bitmap(ms), 2000, 2000);
                    }
                    else if (pathOutPut.Equals(dirpromocionales))
                    {
                        bitmap= verificaDimensiones(new Bitmap(ms), 600, 1800);
                    }
                    else
                    {
                        bitmap= verificaDimensiones(new Bitmap(ms), 600, 875);
                    }                    
                }
                else
                {
                    bitmap = verificaDimensiones(new Bitmap(ms), 600, 875);
                }

                // The encoder follows the extension; an extension outside these four saves
                // nothing.
                if (extension.Equals("jpg") || extension.Equals("jpeg"))
                {
                    bitmap.Save(System.IO.Path.Combine(pathOutPut, nombre + ".png"), System.Drawing.Imaging.ImageFormat.Jpeg);
                }
                else if (extension.Equals("png"))
                {
                   bitmap.Save(System.IO.Path.Combine(pathOutPut, nombre + ".png"), System.Drawing.Imaging.ImageFormat.Png);
                }
                else if (extension.Equals("bmp"))
                {
                    bitmap.Save(System.IO.Path.Combine(pathOutPut, nombre + ".png"), System.Drawing.Imaging.ImageFormat.Bmp);
                }
                else if (extension.Equals("gif"))
                {
                    bitmap.Save(System.IO.Path.Combine(pathOutPut, nombre + ".png"), System.Drawing.Imaging.ImageFormat.Gif);
                }
            }
        }

        public void GenerarVFP(string nombre, string extension, byte[] imagen, string pathOutPut)
        {
            if (!System.IO.Directory.Exists(pathOutPut))
            {
                System.IO.Directory.CreateDirectory(pathOutPut);
            }

            if (extension.Equals("no") && !esMenuElectronico)
            {
                return;
            }

            if (imagen == null || imagen.Length == 0)
            {
                return;
            }


            if (System.IO.File.Exists(System.IO.Path.Combine(pathOutPut, nombre + "." + extension)))
            {
                System.IO.File.Delete(System.IO.Path.Combine(pathOutPut, nombre + "." + extension));
            }

            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(imagen))
            {
                System.Drawing.Image.FromStream(ms);
            }
        }


        public bool crearZIP()
        {
            // Built without a trailing separator but matching the constructor's root, so the
            // folder deleted at the end is the one the exports filled.
            string dirInput = esMenuElectronico ? rootDomain + "MenuElectronico" : rootDomain + "ComanderoMovil";
            string dirZip = esMenuElectronico ? rootDomain + "MenuElectronico.zip" : rootDomain + "ComanderoMovil.zip";

            if (System.IO.File.Exists(dirZip))
            {
                try
                {
                    // A failed delete is only printed; zip.Save below then writes to the same
                    // path.
                    System.IO.File.Delete(dirZip);
                }
                catch (Exception exc)
                {
                    Console.WriteLine("Error al buscar archivo imagen", exc.Message);
                }
            }

            using (ZipFile zip = new ZipFile())
            {
                var Ejecuta = true;
                try
                {
                    // Each folder is added only if it exists, under its own name inside the
                    // archive, so missing image kinds simply leave no entry.
                    if (System.IO.Directory.Exists(dirproductos))
                    {
                        zip.AddDirectory(dirproductos, "Productos");
                    }
                    if (System.IO.Directory.Exists(dirgrupos))
                    {
                        zip.AddDirectory(dirgrupos, "Grupos");
                    }

                    if (System.IO.Directory.Exists(dirempresa))
                    {
                        zip.AddDirectory(dirempresa, "Empresa");
                    }

                    if (System.IO.Directory.Exists(dirbanderas))
                    {
                        zip.AddDirectory(dirbanderas, "Banderas");
                    }

                    if (System.IO.Directory.Exists(dirsalvapantallas))
                    {
                        zip.AddDirectory(dirsalvapantallas, "Inicio");
                    }

                    if (System.IO.Directory.Exists(dirpromocionales))
                    {
                        zip.AddDirectory(dirpromocionales, "Promocionales");
                    }

                    if (System.IO.Directory.Exists(dirfondo))
                    {
                        zip.AddDirectory(dirfondo, "Fondo");
                    }

                    if (System.IO.Directory.Exists(dirformapago))
                    {
                        zip.AddDirectory(dirformapago, "FormasPago");
                    }

                    if (System.IO.Directory.Exists(dirvideos))
                    {
                        zip.AddDirectory(dirvideos, "Videos");
                    }

                    if (System.IO.Directory.Exists(dirconexion))
                    {
                        zip.AddDirectory(dirconexion, "Conexiones");
                    }                    
                }
                catch (System.IO.DirectoryNotFoundException exc)
                {
                    Ejecuta = false;
                    Console.WriteLine("No se encontró directorio de imagenes", exc.Message);
                    return false;
                }
                catch (System.IO.FileNotFoundException exc)
                {
                    Ejecuta = false;
                    Console.WriteLine("No se encontró el archivo de imagen", exc.Message);
                    return false;
                }

                if (Ejecuta)
                {
                    var os = dirZip;
                    try
                    {
                        // Any save failure returns false before the staging folder is deleted, so
                        // the exported files remain on disk.
                        zip.Save(os);
                    }
                    catch (Exception exc)
                    {
                        Console.WriteLine("Guardar zip", exc.Message);
                        return false;
                    }
                }
            }
            try
            {
                if (System.IO.Directory.Exists(dirInput))
                {
                    // Removes all exported folders and files. A second crearZIP needs the export
                    // methods to run again first.
                    System.IO.Directory.Delete(dirInput, true);
                }
            }
            catch (Exception exc)
            {
                Console.WriteLine("Borrar Directorio", exc.Message);
            }
            return true;
        }


        /// <summary>
        /// Base64-decodes the text whenever the extension is one of the five listed and the text
        /// does not start with the marker string. Otherwise pic is returned unchanged. Text that is
        /// not valid base64 throws a FormatException here.
        /// </summary>
        private byte[] convertirImagen(byte[] pic, string imagen, string extension)
        {
            if ((new String[] { "jpg", "jpeg", "png", "bmp", "gif" }).Contains(extension) && !imagen.StartsWith("ÿØÿà")  )
            {
                pic = System.Convert.FromBase64String(imagen);
            }
            return pic;
        }

        /// <summary>
        /// Maps the leading characters of a base64 text to a file extension. Any text that matches
        /// none of the prefixes, including an empty one, is treated as "jpg".
        /// </summary>
        public string getExtension(string imagen)
        {
            if (imagen.StartsWith("/9j/"))
            {
                return "jpg";
            }
            else if (imagen.StartsWith("iVBOR"))
            {
                return "png";
            }
            else if (imagen.StartsWith("Qk"))
            {
                return "bmp";
            }
            else if (imagen.StartsWith("R0l"))
            {
                return "gif";
            }
            return "jpg";
        }

        private static byte[] GetBytes(string str)
        {
            // Copies the UTF-16 code units as raw memory, two bytes per character, so "AB" becomes
            // four bytes.
            byte[] bytes = new byte[str.Length * sizeof(char)];
            System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }

        private static string GetString(byte[] bytes)
        {
            char[] chars = new char[bytes.Length / sizeof(char)];
            System.Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
            return new string(chars);
        }

        /// <summary>
        /// Applies one limit only: height is checked first, and width only when height fits.
        /// Integer division truncates. For example, 4000 high by 3000 wide with limits 600 and 875
        /// becomes 600 by 450, and 500 high by 2000 wide becomes 218 by 875. An image within both
        /// limits is still copied into a new Bitmap of the same size.
        /// </summary>
        public System.Drawing.Bitmap verificaDimensiones(System.Drawing.Bitmap bitmap, int maxHeigth, int maxWidth)
        {
            int _desiredHeight = bitmap.Height;
            int _desiredWidth = bitmap.Width;

            if (bitmap.Height > maxHeigth)
            {
                _desiredHeight = maxHeigth;
                _desiredWidth = (_desiredHeight * bitmap.Width) / bitmap.Height;
            }
            else if (bitmap.Width > maxWidth)
            {
                _desiredWidth = maxWidth;
                _desiredHeight = (_desiredWidth * bitmap.Height) / bitmap.Width;
            }

            return new System.Drawing.Bitmap(bitmap, _desiredWidth, _desiredHeight);
        }

        private void GenerarVideo(string pathOutput, string nombre)
        {
            // The file is looked up again in the same source folder that Videos listed.
            var pathVideo = System.IO.Path.Combine(System.IO.Path.Combine(rootDomain, "images", "videos"), nombre);
            
            if (System.IO.File.Exists(pathVideo))
            {
                var dirOutput = System.IO.Path.Combine(pathOutput, nombre);

                if (!System.IO.Directory.Exists(dirvideos))
                {
                    System.IO.Directory.CreateDirectory(dirvideos);
                }
                
                // Overwrites an earlier copy with the same name.
                System.IO.File.Copy(pathVideo, dirOutput, true);

            } 
        }

    }
}
