/*
 * Builds a SQL Server connection string from one section of an INI file.
 */
using System;
using System.Data.SqlClient;
using System.Text;

namespace AxInterface.Data
{
    public class SqlAssist
    {
        /// <summary>
        /// Reads DataSource, Catalog, User, Pwd and autenticacion from the given section. Pwd is
        /// stored as Base64 and decoded as UTF-8 text, and autenticacion equal to "1" turns on
        /// integrated security. Any failure, such as invalid Base64, is wrapped in an
        /// InvalidOperationException that keeps the original as its inner exception.
        /// </summary>
        public string GetIniConnectionString(string path, string header)
        {
            SqlConnectionStringBuilder cadConexion = new SqlConnectionStringBuilder();
            try
            {
                IniFile ini = new IniFile(path);
                cadConexion.DataSource = ini.Read("DataSource", header);
                cadConexion.InitialCatalog = ini.Read("Catalog", header);
                cadConexion.UserID = ini.Read("User", header);
                cadConexion.Password = Encoding.UTF8.GetString(Convert.FromBase64String(ini.Read("Pwd", header)));
                cadConexion.PersistSecurityInfo = false;
                cadConexion.IntegratedSecurity = ini.Read("autenticacion", header) == "1";
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("No se pudo obtener la cadena de conexión.", ex);
            }
            return cadConexion.ToString();
        }
    }
}
