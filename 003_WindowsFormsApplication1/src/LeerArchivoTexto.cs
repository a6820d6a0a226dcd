using System.IO;

namespace ActualizadorSRM
{
    /// <summary>
    /// Lee archivos de texto (versiones, informacion de la aplicacion, log de cambios).
    /// </summary>
    public class LeerArchivoTexto
    {
        /// <summary>
        /// Devuelve todo el texto del archivo, o "" si no existe o no se puede leer.
        /// </summary>
        public string LeeArchivo(string path)
        {
            try
            {
                return File.ReadAllText(path);
            }
            catch (IOException)
            {
                return "";
            }
            catch (System.UnauthorizedAccessException)
            {
                return "";
            }
        }
    }
}
