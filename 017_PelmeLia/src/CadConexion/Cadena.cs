/*
 * The connection-string builder under the name that the web services, the updater and the sync
 * service use: new CadConexion.Cadena("DBSOFTRESTAURANT", iniPath).getConnectionString(). It is
 * PelmeLia.StringConnectionHandler itself, reading the same INI section and keys.
 */
namespace CadConexion
{
    public class Cadena : PelmeLia.StringConnectionHandler
    {
        public Cadena(string iniHeader, string filePath) : base(iniHeader, filePath)
        {
        }
    }
}
