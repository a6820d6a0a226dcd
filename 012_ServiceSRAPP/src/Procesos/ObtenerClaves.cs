/*
 * Reads appSettings values and connection strings from a .config file and opens that file again on
 * every call. It uses the file beside this assembly when ConfigurationLocation is empty, and
 * otherwise the one for that path. Any failure, including a missing key, returns null instead of
 * throwing.
 */
using System;
using System.Configuration;

namespace ServiceSRAPP.Procesos
{
    class ObtenerClaves
    {
        /// <summary>
        /// Static and shared by every caller, so setting it before the first read points both
        /// methods at another executable's configuration.
        /// </summary>
        public static string ConfigurationLocation { get; set; }
        public static string Setting(string key)
        {
            try
            {
                Configuration config = null;
                if (string.IsNullOrEmpty(ConfigurationLocation)) {
                    config = ConfigurationManager.OpenExeConfiguration(typeof(ObtenerClaves).Assembly.Location);
                }
                else
                {
                    config = ConfigurationManager.OpenExeConfiguration(ConfigurationLocation);
                }
                AppSettingsSection appSettings = (AppSettingsSection)config.GetSection("appSettings");
                return appSettings.Settings[key].Value;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string Connectionstring(string key)
        {
            try
            {
                Configuration config = null;
                if (string.IsNullOrEmpty(ConfigurationLocation))
                {
                    config = ConfigurationManager.OpenExeConfiguration(typeof(ObtenerClaves).Assembly.Location);
                }
                else
                {
                    config = ConfigurationManager.OpenExeConfiguration(ConfigurationLocation);
                }

                ConnectionStringsSection connectionSettings = (ConnectionStringsSection)config.GetSection("connectionStrings");

                ConnectionStringSettings settings = connectionSettings.ConnectionStrings[key];

                // The replacement is ordinal and case-sensitive and hits every occurrence, so
                // "Server=a;Password=b" becomes "Server=a;PWD=b", while "password=b" is left
                // unchanged.
                return settings.ConnectionString.Replace("Password", "PWD");
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
