/*
 * Writes a list of entities as rows of their mapped table ([Table] name, else the class name) inside
 * the caller's transaction: one parameterised INSERT per item with every mapped property, the key
 * included, and [NotMapped] ones left out. Returns false, after logging, when a row fails.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using NLog;
using ServiceSRAPP.Contexto;

namespace ServiceSRAPP.Consultas
{
    public static class InsercionMasiva
    {
        static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Returns true only once every item's INSERT has run. The first failing row stops the
        /// loop, and rows already sent stay in the caller's transaction for the caller to commit or
        /// roll back. An empty list runs nothing and returns true.
        /// </summary>
        public static bool ExecuteBulkInsert<T>(ContextDB db, ref List<T> items, bool identityInsert, DbContextTransaction transaction, string tableName)
        {
            try
            {
                Type type = typeof(T);
                // A null or empty tableName falls back to the mapped name. For example, a class
                // Foo marked [Table("foos")] gives foos, and an unmarked Foo gives Foo.
                string table = string.IsNullOrEmpty(tableName) ? (type.GetCustomAttribute<TableAttribute>()?.Name ?? type.Name) : tableName;
                // Indexers and non-scalar properties, such as navigation collections, are left
                // out.
                List<PropertyInfo> columns = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.CanRead && p.CanWrite && p.GetCustomAttribute<NotMappedAttribute>() == null && p.GetIndexParameters().Length == 0)
                    .Where(p => IsScalar(p.PropertyType))
                    .ToList();
                // Placeholder numbers follow column order. For example, columns Id and Name give
                // "INSERT INTO [t] ([Id], [Name]) VALUES (@p0, @p1)".
                string sql = "INSERT INTO [" + table + "] (" + string.Join(", ", columns.Select(c => "[" + (c.GetCustomAttribute<ColumnAttribute>()?.Name ?? c.Name) + "]"))
                    + ") VALUES (" + string.Join(", ", columns.Select((c, i) => "@p" + i)) + ")";
                var connection = (SqlConnection)db.Database.Connection;
                foreach (T item in items)
                {
                    // The transaction's underlying object must be a SqlTransaction, or the cast
                    // throws into the catch.
                    using (var command = new SqlCommand(sql, connection, (SqlTransaction)transaction.UnderlyingTransaction))
                    {
                        for (int i = 0; i < columns.Count; i++)
                        {
                            // A null property value is sent as DBNull.Value, which SQL Server
                            // stores as NULL.
                            command.Parameters.AddWithValue("@p" + i, columns[i].GetValue(item) ?? DBNull.Value);
                        }
                        command.ExecuteNonQuery();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Error al insertar registros de " + typeof(T).Name + ". Metodo: ExecuteBulkInsert()");
                return false;
            }
        }

        static bool IsScalar(Type t)
        {
            // Nullable types unwrap first, so int? is treated like int.
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(Guid) || t == typeof(byte[]);
        }
    }
}
