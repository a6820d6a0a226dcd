/*
 * Gives the repositories one lazily opened database connection, with helpers for non-query, scalar
 * and object-mapping calls. The connection string is read from the INI file named by
 * ConfigurationFilePath and ConfigurationHeader the first time any helper runs, so both must be
 * set before then. The connection then stays open until Dispose. Each helper calls
 * EnsureConnection and builds its command through SqlDbConnection.CreateCommand, which enlists it
 * in the current transaction, if any.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;

namespace AxInterface.Data
{
    public class SqlDbContext : IDisposable
    {
        private bool _disposed;
        private SqlDbConnection _connection;

        /// <summary>
        /// Indica si el objeto ha sido eliminado.
        /// </summary>
        public bool IsDisposed
        {
            get { return _disposed; }
        }

        /// <summary>
        /// Obtiene o establece la ruta del archivo de configuración.
        /// </summary>
        public string ConfigurationFilePath { private get; set; }

        /// <summary>
        /// Obtiene o establece la sección del archivo de configuración
        /// que contiene los datos de la conexión.
        /// </summary>
        public string ConfigurationHeader { private get; set; }

        public DbTransaction CreateTransaction()
        {
            EnsureConnection();
            return _connection.BeginTransaction();
        }

        public int ExcecuteQuery(string query, params Parameter[] parameters)
        {
            EnsureConnection();
            var command = _connection.CreateCommand(query, parameters);
            // Returns the affected row count reported by ExecuteNonQuery.
            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns the first column of the first row, converted to TValue. NULL or no row gives
        /// default(TValue), which is null for string and 0 for long. A value already of type TValue
        /// is cast directly; any other goes through Convert.ChangeType, so an int 7 requested as
        /// string becomes "7".
        /// </summary>
        public TValue GetScalar<TValue>(string query, params Parameter[] parameters)
        {
            EnsureConnection();
            var command = _connection.CreateCommand(query, parameters);
            var result = command.ExecuteScalar();
            if (result == null || result == DBNull.Value)
            {
                return default(TValue);
            }
            else if (result is TValue)
            {
                return (TValue)result;
            }
            else
            {
                return (TValue)Convert.ChangeType(result, typeof(TValue));
            }
        }

        /// <summary>
        /// Loads all rows into a DataTable first. It then creates one TObject per row with its
        /// parameterless constructor and copies each column onto the public instance property of
        /// the same name, ignoring case. Columns without a property, or holding NULL, are skipped
        /// and leave the property at its default; values of another type are converted with
        /// Convert.ChangeType.
        /// </summary>
        public IEnumerable<TObject> GetWithQuery<TObject>(string query, params Parameter[] parameters)
        {
            // Obtener los datos
            EnsureConnection();
            var command = _connection.CreateCommand(query, parameters);
            var dataReader = command.ExecuteReader();
            DataTable rows = new DataTable();
            rows.Load(dataReader);

            // Convertir los datos
            IList<TObject> objects = new List<TObject>();

            foreach (DataRow row in rows.Rows)
            {
                TObject newObject = Activator.CreateInstance<TObject>();

                foreach (DataColumn col in rows.Columns)
                {
                    PropertyInfo prop = newObject.GetType().GetProperty(col.ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    if (prop != null && row[col] != DBNull.Value)
                    {
                        if (prop.PropertyType.Equals(row[col].GetType()))
                        {
                            prop.SetValue(newObject, row[col], null);
                        }
                        else
                        {
                            prop.SetValue(newObject, Convert.ChangeType(row[col], Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType), null);
                        }
                    }
                }

                objects.Add(newObject);
            }

            return objects;
        }

        /// <summary>
        /// Builds the connection from the INI settings only once and opens it whenever it is not
        /// marked open. A blank ConfigurationFilePath fails before any file is read.
        /// </summary>
        protected void EnsureConnection()
        {
            if (_connection == null)
            {
                if (string.IsNullOrWhiteSpace(ConfigurationFilePath))
                    throw new InvalidOperationException("No se especificó la ruta del archivo de configuración.");

                var helper = new SqlAssist();
                var connectionString = helper.GetIniConnectionString(ConfigurationFilePath, ConfigurationHeader);
                _connection = new SqlDbConnection(connectionString);
            }

            if (!_connection.OpenedConnection)
            {
                _connection.Open();
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    if (_connection != null)
                    {
                        _connection.Dispose();
                    }
                    _connection = null;
                }

                _disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
