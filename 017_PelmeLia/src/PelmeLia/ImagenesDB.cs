/*
 * Stores, clears and reads image bytes in an existing SQL Server table row chosen by a key column.
 * Every method builds its connection string from an INI section through StringConnectionHandler,
 * brackets the table and column names with nombreSql and passes the key value as the @id
 * parameter. insertaImagen, eliminaImagen and generaImagen return 1 or 0 and record failures in
 * Err, InnerErr and StackTrace. The two Base64 readers throw a wrapped exception instead. The
 * error fields are not cleared between calls, so they describe the last failure, not necessarily
 * the last call.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Reflection;

namespace PelmeLia
{
    /// <summary>
    /// Clase para guardar, extraer y eliminar imágenes de una base de datos de sql server
    /// </summary>
    /// 
    [ClassInterface(ClassInterfaceType.None)]
    public class ImagenesDB : InterFaceImagenesDB
    {
        /// <summary>
        /// Variables utilizadas para guardar las respuestas de los métodos, error y mensaje de error de sqlserver y la cadena de stack trace.
        /// </summary>
        string Err = string.Empty;
        string InnerErr = string.Empty;
        string StackTrace = string.Empty;

        /// <summary>
        /// Retorna el número de error que provoco una falla al momento de ejecutar el último método
        /// </summary>
        /// <returns></returns>
        public string getError()
        {
            return Err;
        }

        public string getInnerError()
        {
            return InnerErr;
        }

        public string getStackTraceError()
        {
            return StackTrace;
        }

        public string getVersion()
        {
            System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName name = asm.GetName();
            Version ver = name.Version;
            return ver.ToString();
        }

        /// <summary>
        /// Guarda una imagen en la base de datos especificada. Retorna 1 si se ejecuto correctamente y 0 si hubo algún error.
        /// </summary>
        /// <param name="rutaini">Ruta del archivo de configuración.</param>
        /// <param name="encabezado">Encabezado de la "instancia" donde buscará los datos de conexión dentro del archivo de configuración.</param>
        /// <param name="tabla">Tabla en la que se insertarán los datos de la imagen.</param>
        /// <param name="columnaimagen">Nombre de la columna en la que se insertará la imagen.</param>
        /// <param name="columnaext">Nombre de la columna dónde se guardará la extensión de la imagen.</param>
        /// <param name="columnaid">Nombre de la columna principal de la que se va a referir en filtro "where".</param>
        /// <param name="id">Valor que contendrá el registro que se desea actualizar.</param>
        /// <param name="rutaimagen">Ruta de la imagen que se insertará.</param>
        /// <returns></returns>
        public int insertaImagen(string rutaini, string encabezado, string tabla, string columnaimagen, string columnaext, string columnaid, string id, string rutaimagen)
        {
            // Runs an UPDATE, not an INSERT, so the row with the given key must already exist;
            // when no row matches, nothing changes and the method still returns 1.
            try
            {

                //Ruta de la imagen que se quiere guardar a la base de datos                
                string extension = System.IO.Path.GetExtension(rutaimagen).Replace(".", "");
                

                // The extension above is taken without its dot, so C:\fotos\logo.png gives png; a
                // null path throws there and the method returns 0. The connection is only created
                // here and opens after the file is read.
                using (SqlConnection cn = new SqlConnection((new StringConnectionHandler(encabezado, rutaini)).getConnectionString()))
                {

                // An empty path skips all database work yet still returns 1.
                if (rutaimagen != string.Empty)
                {

                    //Variables necesarias para guardar
                    System.IO.FileStream filestream = new System.IO.FileStream(rutaimagen, System.IO.FileMode.Open,
                    System.IO.FileAccess.Read);
                    // The whole file is loaded into memory and sent as one value; its length must
                    // fit in an int for the read.
                    byte[] imgbytes;
                    try
                    {
                        imgbytes = new byte[filestream.Length];
                        filestream.Read(imgbytes, 0, System.Convert.ToInt32(filestream.Length));
                    }
                    finally
                    {
                        filestream.Close();
                    }

                    //Objeto de conexión a la base de datos

                    cn.Open();

                    //Parámetro del objeto para guardar la imagen.
                    SqlParameter _imagen = new SqlParameter();
                    // Typed as Image so the byte array reaches the column as binary data.
                    _imagen.SqlDbType = SqlDbType.Image;
                    _imagen.ParameterName = "pic";
                    _imagen.Value = imgbytes;

                    //Comando de actualización en la base de datos, se puede modificar pero debe llevar pic como parámetro de la imagen.
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = cn;
                    // Names go through nombreSql, while values travel as parameters. The extension
                    // and key are sent as strings, so SQL Server converts @id when the key column
                    // is numeric, and a value that will not convert makes the call fail.
                    cmd.CommandText = "update " + nombreSql(tabla) + " set " + nombreSql(columnaimagen) + "=@pic," + nombreSql(columnaext) + "=@ext where " + nombreSql(columnaid) + "=@id";
                    cmd.Parameters.Add(_imagen);
                    cmd.Parameters.AddWithValue("@ext", extension);
                    // A null key is sent as an empty string rather than NULL, so it never matches
                    // rows whose key is NULL.
                    cmd.Parameters.AddWithValue("@id", id ?? string.Empty);
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    cn.Close();
                    cn.Dispose();

                }
                }

                return 1;

            }
            catch (Exception ex)
            {
                asignaException(ex);
                return 0;
            }

        }

        /// <summary>
        /// Asigna los parámetros del error del sqlserver a las variables globales de error.
        /// </summary>
        private void asignaException(Exception ex)
        {
            Err = ex.Message;
            StackTrace = ex.StackTrace;
            if (ex.InnerException != null)
                InnerErr = ex.InnerException.Message;
        }

        /// <summary>
        /// Delimita un nombre de tabla o columna (admite nombres de varias partes separadas por punto).
        /// </summary>
        private static string nombreSql(string nombre)
        {
            // Splits on dots and wraps each part in brackets, doubling any ] inside: dbo.Fotos
            // becomes [dbo].[Fotos], and a]b becomes [a]]b].
            string[] partes = nombre.Trim().Split('.');
            for (int i = 0; i < partes.Length; i++)
            {
                string parte = partes[i].Trim();
                // A part already in brackets is unwrapped and its doubled ]] undone first, so
                // [Mi]]Tabla] comes out unchanged instead of being bracketed twice; the length
                // check stops a lone [ from counting as a wrapped name.
                if (parte.Length > 1 && parte.StartsWith("[") && parte.EndsWith("]"))
                    parte = parte.Substring(1, parte.Length - 2).Replace("]]", "]");
                partes[i] = "[" + parte.Replace("]", "]]") + "]";
            }
            return string.Join(".", partes);
        }

        /// <summary>
        /// Borra una imagen guardada en la base de datos
        /// </summary>
        /// <param name="rutaini">Ruta del archivo de configuración.</param>
        /// <param name="encabezado">Encabezado de la "instancia" donde buscará los datos de conexión dentro del archivo de configuración.</param>
        /// <param name="tabla">Tabla de donde se eliminará la imagen.</param>
        /// <param name="columnaimagen">Nombre de la columna donde se eliminará la imagen.</param>
        /// <param name="columnaext">Nombre de la columna dónde se limpiará la extensión de la imagen.</param>
        /// <param name="columnaid">Nombre de la columna principal de la que se va a referir en filtro "where".</param>
        /// <param name="id">Valor que contendrá el registro que se desea actualizar.</param>
        /// <returns></returns>
        public int eliminaImagen(string rutaini, string encabezado, string tabla, string columnaimagen, string columnaext, string columnaid, string id)
        {
            // Sets the image column to NULL and the extension column to an empty string on the
            // matching rows; like insertaImagen, it returns 1 even when no row matches.
            try
            {
                using (SqlConnection cn = new SqlConnection((new StringConnectionHandler(encabezado, rutaini)).getConnectionString()))
                {
                cn.Open();
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandText = "update " + nombreSql(tabla) + " set " + nombreSql(columnaimagen) + "=null," + nombreSql(columnaext) + "='' where " + nombreSql(columnaid) + "=@id";
                cmd.Parameters.AddWithValue("@id", id ?? string.Empty);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cn.Close();
                cn.Dispose();
                }
                return 1;

            }
            catch (Exception ex)
            {
                asignaException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Saca la imagen de la base de datos y la transforma en un archivo ubicado en la ruta especificada.
        /// </summary>
        /// <param name="rutaini">Ruta del archivo de configuración.</param>
        /// <param name="encabezado">Encabezado de la "instancia" donde buscará los datos de conexión dentro del archivo de configuración.</param>
        /// <param name="tabla">Tabla de donde se obtendrá la imagen.</param>
        /// <param name="columnaimagen">Nombre de la columna donde se encuentra la imagen.</param>
        /// <param name="columnaext">Nombre de la columna donde se encuentra la extensión de la imagen.</param>
        /// <param name="columnaid">Nombre de la columna principal de la que se va a referir en filtro "where".</param>
        /// <param name="id">Valor que contendrá el registro que se desea actualizar.</param>
        /// <param name="rutaimagen">Ruta donde se guardará la imagen sacada de la base de datos.</param>
        /// <returns></returns>
        public int generaImagen(string rutaini, string encabezado, string tabla, string columnaimagen, string columnaext, string columnaid, string id, string rutaimagen)
        {
            try
            {
                // Looks up the row and writes its image bytes to a file; if no row matches, no
                // file is written and 1 is still returned.
                string sext = System.IO.Path.GetExtension(rutaimagen);
                SqlConnection cn = new SqlConnection((new StringConnectionHandler(encabezado, rutaini)).getConnectionString());
                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = new SqlCommand("select " + nombreSql(columnaext) + "," + nombreSql(columnaimagen) + " from " + nombreSql(tabla) + " where " + nombreSql(columnaid) + "=@id", cn);
                da.SelectCommand.Parameters.AddWithValue("@id", id ?? string.Empty);
                DataTable tbl = new DataTable();
                // Fill opens and closes the connection itself, so no explicit Open or Close is
                // needed here or in the readers below.
                da.Fill(tbl);
                if (tbl.Rows.Count > 0)
                {
                    // Values are read by the names exactly as passed, so columnaimagen and
                    // columnaext must be bare result column names, e.g. Foto rather than [Foto] or
                    // t.Foto; the same holds below. A NULL image fails this cast, and the method
                    // returns 0.
                    byte[] mybyte = (byte[])tbl.Rows[0][columnaimagen];
                    // rutaimagen is used as a prefix, not a full file name: C:\tmp\ with id 15 and
                    // extension png gives C:\tmp\15_.png. FileMode.Create overwrites an existing
                    // file.
                    System.IO.FileStream fs = new System.IO.FileStream(
                        rutaimagen + id + "_" + "." + tbl.Rows[0][columnaext].ToString(), System.IO.FileMode.Create);
                    try
                    {
                        fs.Write(mybyte, 0, mybyte.Length);
                    }
                    finally
                    {
                        fs.Close();
                    }
                    fs = null;
                }

                return 1;
            }
            catch (Exception ex)
            {
                asignaException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Saca la imagen de la base de datos y la transforma en un archivo ubicado en la ruta especificada.
        /// </summary>
        /// <param name="rutaini">Ruta del archivo de configuración.</param>
        /// <param name="encabezado">Encabezado de la "instancia" donde buscará los datos de conexión dentro del archivo de configuración.</param>
        /// <param name="tabla">Tabla de donde se obtendrá la imagen.</param>
        /// <param name="columnaimagen">Nombre de la columna donde se encuentra la imagen.</param>
        /// <param name="columnaext">Nombre de la columna donde se encuentra la extensión de la imagen.</param>
        /// <param name="columnaid">Nombre de la columna principal de la que se va a referir en filtro "where".</param>
        /// <param name="id">Valor que contendrá el registro que se desea actualizar.</param>
        /// <returns></returns>
        public string generaImagenBase64(string rutaini, string encabezado, string tabla, string columnaimagen, string columnaext, string columnaid, string id)
        {
            // Returns the first matching row's image as Base64, e.g. the bytes FF D8 give /9g=. It
            // returns an empty string when no row matches or the image is NULL, and otherwise
            // throws, wrapping the cause and appending its message.
            try
            {

                SqlConnection cn = new SqlConnection((new StringConnectionHandler(encabezado, rutaini)).getConnectionString());
                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = new SqlCommand("select " + nombreSql(columnaext) + "," + nombreSql(columnaimagen) + " from " + nombreSql(tabla) + " where " + nombreSql(columnaid) + "=@id", cn);
                da.SelectCommand.Parameters.AddWithValue("@id", id ?? string.Empty);
                DataTable tbl = new DataTable();
                da.Fill(tbl);

                string images;
                if (tbl.Rows.Count > 0)
                {

                    if (tbl.Rows[0][columnaimagen] != System.DBNull.Value)
                    {

                        //Проверяем, имеется ли поле с изображением
                        byte[] mybyte = (byte[])tbl.Rows[0][columnaimagen];
                        images = Convert.ToBase64String(mybyte);
                        return images;
                    }
                    else
                    {
                        return string.Empty;
                    }//Кодируем из байтовой последовательности в символы  

                }
                else
                    return string.Empty;

            }
            catch (Exception e)
            {

                throw new Exception("Ocurrio un error al intentar obtener la imagen de la base de datos. " + e.Message, e);

            }

        }

        /// <summary>
        /// Reads every row of the table with no filter and returns a new table with string columns
        /// id, imagen and ext. Here columnaid comes before columnaext, the reverse of the other
        /// methods' parameter order.
        /// </summary>
        public DataTable generarImagenesBase64(string rutaini, string encabezado, string tabla, string columnaimagen, string columnaid, string columnaext)
        {
            DataTable laTabla = new DataTable();

            laTabla.Columns.Add("id", typeof(string));
            laTabla.Columns.Add("imagen", typeof(string));
            laTabla.Columns.Add("ext", typeof(string));

            try
            {

                SqlConnection cn = new SqlConnection((new StringConnectionHandler(encabezado, rutaini)).getConnectionString());
                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = new SqlCommand("select " + nombreSql(columnaext) + "," + nombreSql(columnaimagen) + "," + nombreSql(columnaid) + " from " + nombreSql(tabla), cn);
                DataTable tbl = new DataTable();
                da.Fill(tbl);


                // An empty source table yields the three-column table with no rows.
                if (tbl.Rows.Count > 0)
                {
                    foreach (DataRow dr in tbl.Rows)
                    {
                        DataRow row = laTabla.NewRow();
                        row["id"] = dr[columnaid].ToString();//registra el id

                        // A row without an image keeps its id but gets DBNull in imagen and ext,
                        // so the output has one row per source row.
                        if (dr[columnaimagen] != System.DBNull.Value)
                        {

                            //Проверяем, имеется ли поле с изображением
                            byte[] mybyte = (byte[])dr[columnaimagen];
                            row["imagen"] = Convert.ToBase64String(mybyte);
                            row["ext"] = dr[columnaext].ToString();

                        }
                        else
                        {

                            row["imagen"] = System.DBNull.Value;
                            row["ext"] = System.DBNull.Value;
                        }

                        laTabla.Rows.Add(row);

                    }

                }              


            }
            catch (Exception e)
            {

                // Errors are rethrown wrapped, so a partly filled result table is never returned.
                throw new Exception("Ocurrio un error al intentar obtener las imagenes de la base de datos. " + e.Message, e);

            }

            return laTabla;

        }

    }
}
