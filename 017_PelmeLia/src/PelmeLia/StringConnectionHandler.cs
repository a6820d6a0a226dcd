/*
 * Builds a SQL Server connection string from one section of an INI file. The constructor only
 * stores the section name and file path. getConnectionString reads the keys through IniFile on
 * every call, decodes the password from Base64 and returns the builder's text.
 */
using System;
using System.Text;
using System.Data.SqlClient;

namespace PelmeLia
{
    public class StringConnectionHandler
    {

        private string inifile = string.Empty;
        private string iniheader = string.Empty;

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        /// <param name="iniHeader">La parte que contiene los datos de la conexión</param>
        /// <param name="filePath">Dirección de archivo inicial</param>
        /// <parameters>La parte "iniheader" es la que se usará para extraer los parámetros desde el archivo de texto. "filePath" es el archivo con los datos de configuración inicial.</parameters
        public StringConnectionHandler(string iniHeader, string filePath)
        {
            inifile = filePath;
            iniheader = iniHeader;

        }

        /// <summary>
        /// Returns the Connection String
        /// </summary>
        /// <returns></returns>
        public string getConnectionString()
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            try
            {
                IniFile ini = new IniFile(inifile);

                builder.DataSource = ini.IniReadValue(iniheader, "DataSource"); //Servidor
                builder.InitialCatalog = ini.IniReadValue(iniheader, "Catalog"); //Base de datos 
                builder.UserID = ini.IniReadValue(iniheader, "User"); //Usuario
                // The Pwd key holds the password as Base64 of its UTF-8 bytes; a missing key or
                // text that is not valid Base64 gives an empty password rather than an error.
                builder.Password = Base64_Decode(ini.IniReadValue(iniheader, "Pwd")); //Password   
                string autentica = ini.IniReadValue(iniheader, "autenticacion");
                // Only the exact value 1 turns on Windows authentication, and then SqlClient
                // ignores the user and password set above; any other value, including a missing
                // key, uses SQL login.
                if (autentica == "1")
                {
                    builder.PersistSecurityInfo = false;
                    builder.IntegratedSecurity = true;
                }
                else
                {
                    builder.PersistSecurityInfo = false;
                    builder.IntegratedSecurity = false;
                }


            }
            catch (Exception ex)
            {
                // Wraps any failure with a Spanish message and keeps the cause as InnerException.
                throw new Exception("Se ha producido un error al generar la cadena de conexión.", ex);
            }

            return builder.ToString();


        }
        string Base64_Decode(string str)
        {
            try
            {
                byte[] decbuff = Convert.FromBase64String(str);
                return System.Text.Encoding.UTF8.GetString(decbuff);
            }
            catch
            {
                return "";
            }
        }
    }
}
