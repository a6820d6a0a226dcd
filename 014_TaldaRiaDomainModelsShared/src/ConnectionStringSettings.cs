/*
 * Turns a semicolon-separated connection string into a DatabaseSettings by the position of each
 * part, not by its key name.
 */
using System;

namespace TaldaRia.Domain.Models.Shared
{
    public class ConnectionStringSettings
    {
        /// <summary>
        /// Convertir una cadena de conexion en datos de acceso a base de datos
        /// </summary>
        /// <param name="stringConnection"></param>
        /// <returns></returns>
        public static DatabaseSettings ConvertToDatabaseSettings(string stringConnection)
        {
            // Each segment's value goes to data at that segment's own index, so an empty segment,
            // as after a trailing semicolon, just leaves its slot null.
            var varStringArray = (stringConnection.Split(';'));
            var data = new string[varStringArray.Length];
            for (int i = 0; i < varStringArray.Length; i++)
            {
                if (varStringArray[i].Length > 0)
                {
                    var param = varStringArray[i].Replace(";", "");
                    var par = param.Split(new[] { '=' }, 2); 
                    // A non-empty segment without '=' has no par[1] and throws
                    // IndexOutOfRangeException.
                    data[i] =par[1];
                }
            }
            // The order is fixed as Server;Database;User;Password, e.g. "Server=a;Database=b;User
            // Id=c;Password=d" gives Server a, DataBase b, UserName c and Password d; fewer than
            // four segments throws.
            var databaseSettings = new DatabaseSettings()
            {
                DataBase = data[1],
                Password = data[3],
                Server = data[0],
                UserName = data[2]

            };

            return databaseSettings;
        }
    }

    public class DatabaseSettings
    {
        public string Server { get; set; }

        public string DataBase { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }

}
