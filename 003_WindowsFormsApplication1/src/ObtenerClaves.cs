using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;

namespace ActualizadorSRM
{
    /// <summary>
    /// Lee valores de appSettings de ServiceSRAPP.dll.config, el archivo de las librerias delivery instaladas junto al
    /// actualizador (el zip de delivery lo reemplaza); null si falla o no existe la clave.
    /// </summary>
    class ObtenerClaves
    {
        public static string Setting(string key)
        {
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(Path.Combine(Application.StartupPath, "ServiceSRAPP.dll"));
                AppSettingsSection appSettings = (AppSettingsSection)config.GetSection("appSettings");
                return appSettings.Settings[key].Value;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
