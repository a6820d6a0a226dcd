using System;
using System.Configuration;

namespace ActualizadorSRM
{
    /// <summary>
    /// Lee valores de appSettings del archivo .config junto a este ensamblado; null si falla o no existe la clave.
    /// </summary>
    class ObtenerClaves
    {
        public static string Setting(string key)
        {
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(typeof(ObtenerClaves).Assembly.Location);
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
