/*
 * Wraps one open Npgsql connection with an optional current transaction. Every command is built
 * through CreateCommand, which attaches that transaction and the CommandTimeout. Parameters bind
 * by position as $1, $2 and so on. Query maps result columns onto properties of T by exact name.
 * Enums travel as ints in both directions, and SQL nulls leave the target property at its default.
 * Dispose rolls back any transaction not yet committed and closes the connection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Npgsql;

namespace PELDEBEX.ServerCluster.Database
{
    public enum IsolationLevel
    {
        RepeatableRead
    }

    /// <summary>
    /// One open connection to the PELDEBEX database; the query group it is opened with is only a label.
    /// </summary>
    public class Access : IDisposable
    {
        public const string PRIMARY_QUERY_GROUP = "Primary";

        public const string DEFAULT_QUERY_GROUP = "Default";

        /// <summary>
        /// Read once per process from PELDEBEX_DB; without that variable a local default is used.
        /// </summary>
        private static readonly string ConnectionString = Environment.GetEnvironmentVariable("PELDEBEX_DB")
            ?? "Host=localhost;Username=postgres;Password=postgres;Database=peldebex";

        private readonly NpgsqlConnection m_connection;

        private NpgsqlTransaction m_transaction;

        private Access()
        {
            // The connection opens here, so NewAccess fails at once if the database can't be
            // reached.
            m_connection = new NpgsqlConnection(ConnectionString);
            m_connection.Open();
        }

        /// <summary>
        /// Seconds that each command of this access may run.
        /// </summary>
        internal int CommandTimeout { get; set; } = 30;

        /// <summary>
        /// The queryGroup argument is not read; each call opens a new connection.
        /// </summary>
        public static Access NewAccess(string queryGroup)
        {
            return new Access();
        }

        public void BeginTransaction(IsolationLevel isolationLevel)
        {
            // Maps to the ADO.NET RepeatableRead level, the only member of this enum.
            m_transaction = m_connection.BeginTransaction(System.Data.IsolationLevel.RepeatableRead);
        }

        public void CommitTransaction()
        {
            // Requires BeginTransaction to have come first, otherwise m_transaction is null and
            // this throws NullReferenceException.
            m_transaction.Commit();
            // Clearing the field keeps Dispose from rolling back a committed transaction and makes
            // later commands run outside a transaction.
            m_transaction = null;
        }

        /// <summary>
        /// Runs the sql with $1, $2, ... bound to the values, and returns the rows it changed.
        /// </summary>
        internal int Execute(string sql, params object[] values)
        {
            using var command = CreateCommand(sql, values);
            // ExecuteNonQuery returns the number of rows affected, for example 1 for an update
            // that matches one row.
            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Runs the sql and makes one T of each row, setting each property that a column is named after.
        /// </summary>
        internal IList<T> Query<T>(string sql, params object[] values) where T : new()
        {
            var results = new List<T>();
            using var command = CreateCommand(sql, values);
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                var item = new T();
                for (var i = 0; i < reader.FieldCount; i++)
                {
                    // GetProperty is case-sensitive, so a column named id does not fill Id;
                    // columns with no matching writable property are skipped.
                    var property = typeof(T).GetProperty(reader.GetName(i));
                    // A SQL null leaves the property at the value new T() gave it.
                    if (property != null && property.CanWrite && !reader.IsDBNull(i))
                    {
                        property.SetValue(item, ToPropertyType(reader.GetValue(i), property));
                    }
                }
                results.Add(item);
            }
            return results;
        }

        internal object Scalar(string sql, params object[] values)
        {
            using var command = CreateCommand(sql, values);
            // Null when the query returns no rows, DBNull.Value when the first column is null.
            return command.ExecuteScalar();
        }

        public void Dispose()
        {
            // An open transaction is rolled back, so work done without CommitTransaction is
            // discarded.
            m_transaction?.Rollback();
            m_connection.Dispose();
        }

        private NpgsqlCommand CreateCommand(string sql, object[] values)
        {
            // The timeout is read when the command is built, so a change to CommandTimeout applies
            // to commands created after it.
            var command = new NpgsqlCommand(sql, m_connection, m_transaction) { CommandTimeout = CommandTimeout };
            foreach (var value in values)
            {
                // Unnamed parameters bind in order: the first value is $1.
                command.Parameters.Add(new NpgsqlParameter { Value = ToDbValue(value) });
            }
            return command;
        }

        private static object ToDbValue(object value)
        {
            if (value == null)
            {
                return DBNull.Value;
            }
            // An enum goes as its int value; for example ClientFeatureType.Video is sent as 1.
            return value is Enum ? Convert.ToInt32(value) : value;
        }

        private static object ToPropertyType(object value, PropertyInfo property)
        {
            var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            if (type.IsEnum)
            {
                // A stored int turns back into the enum member with that value, even one the enum
                // does not declare.
                return Enum.ToObject(type, value);
            }
            // Values that already fit are kept as they are; others go through Convert.ChangeType,
            // so a bigint 5 becomes int 5 and a value too large for int throws OverflowException.
            return type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
        }
    }
}
