/*
 * The database helper that the shift-closing code opens and queries: abrebd opens SQL Server
 * with the connection string that StringConnectionHandler builds from section encabezado of the
 * INI file rutaini, seleccionasqlds runs a SELECT into a DataSet whose first table holds the
 * rows, and cerrarsql closes the connection. It runs through PelmeLia.DatabaseHandler.
 */
using System;
using System.Data;
using PelmeLia;

namespace ConexionDB
{
    public class conectiondb
    {
        private DatabaseHandler db;

        /// <summary>
        /// Opens the connection; false when the INI file or the server cannot be used.
        /// </summary>
        public bool abrebd(string rutaini, string encabezado)
        {
            try
            {
                db = new DatabaseHandler(new StringConnectionHandler(encabezado, rutaini).getConnectionString());
                db.openConnection();
                return true;
            }
            catch (Exception)
            {
                db = null;
                return false;
            }
        }

        /// <summary>
        /// Runs the query on the open connection. Errors are thrown as DatabaseHandler throws them.
        /// </summary>
        public DataSet seleccionasqlds(string sql)
        {
            DataTable tabla = null;
            db.selectSQL(sql, ref tabla);
            DataSet ds = new DataSet();
            ds.Tables.Add(tabla);
            return ds;
        }

        public void cerrarsql()
        {
            db.closeConnection();
        }
    }
}
