/*
 * Wraps one SqlConnection together with at most one live transaction. SqlDbContext opens it, may
 * start a transaction, and then asks for commands. CreateCommand enlists each command in that
 * transaction while it is still live, so every statement of a repository batch runs inside it
 * without the caller passing the transaction around. Open state is tracked in OpenedConnection
 * rather than read from the connection.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;

namespace AxInterface.Data
{
    public class SqlDbConnection : IDisposable
    {
        /// <summary>
        /// Seconds each command may run before it times out.
        /// </summary>
        const int CommandTimeOut = 120;
        
        private readonly string _connectionString;

        private DbConnection _connection;
        private DbTransaction _transaction;
        private bool _disposed;

        public SqlDbConnection(string connectionString)
        {
            _connectionString = connectionString;
            _connection = new SqlConnection(_connectionString);
        }

        /// <summary>
        /// Indica que la conexión ha sido establecida.
        /// </summary>
        public bool OpenedConnection { get; private set; }

        public void Open()
        {
            if (_connection == null)
                throw new NullReferenceException("La conexión no fue asignada correctamente.");

            // Calling Open twice is harmless; only the first call opens the connection.
            if (!OpenedConnection)
            {
                _connection.Open();
                OpenedConnection = true;
            }
        }

        public void Close()
        {
            if (_connection == null)
                return;

            if (OpenedConnection)
            {
                _connection.Close();
                OpenedConnection = false;
            }

            // Forgets the transaction so that a later BeginTransaction is not blocked by it.
            _transaction = null;
        }

        public DbTransaction BeginTransaction()
        {
            // A transaction whose Connection is null has already been committed or rolled back, so
            // only a live one blocks a new start. This is what lets each repository batch begin
            // its own transaction on the same connection.
            if (_transaction != null && _transaction.Connection != null)
                throw new InvalidOperationException("Una transacción fue iniciada previamente.");

            if (_connection == null)
                throw new NullReferenceException("La conexión no fue asignada correctamente.");

            if (!OpenedConnection)
                throw new InvalidOperationException("No se ha abierto la conexión.");

            _transaction = _connection.BeginTransaction();

            return _transaction;
        }

        internal DbCommand CreateCommand(string sqlQuery, IEnumerable<Parameter> parameters)
        {
            // Crear el comando con base en la connexión abierta
            DbCommand command = new SqlCommand(sqlQuery, (SqlConnection)_connection);
            command.CommandTimeout = CommandTimeOut;

            // Si existe una transacción activa asignarla al comando.
            if (_transaction != null && _transaction.Connection != null)
            {
                // SqlClient rejects a command on a connection with a pending local transaction
                // unless the command carries that transaction.
                command.Transaction = _transaction;
            }

            // Añadirle los parámetros al comando.
            foreach (Parameter parameter in parameters)
            {
                DbParameter param = command.CreateParameter();
                param.ParameterName = parameter.Name;
                // ADO.NET needs DBNull.Value, not null, to send SQL NULL.
                param.Value = parameter.Value ?? DBNull.Value;
                command.Parameters.Add(param);
            }

            return command;
        }

        /// <summary>
        /// Closes and disposes the connection only on the first Dispose; later calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _transaction = null;
                    if (_connection != null)
                    {
                        if (OpenedConnection) _connection.Close();
                        _connection.Dispose();
                        _connection = null;
                    }
                    OpenedConnection = false;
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
