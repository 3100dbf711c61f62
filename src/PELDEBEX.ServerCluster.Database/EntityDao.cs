/*
 * Builds CRUD statements for the table named after T. The table name and the list of read-write
 * properties are computed once per T. Insert and Update take their columns and their values from
 * that same Properties array, so column and parameter positions always line up. T needs a writable
 * Guid property named Id; Insert and Update throw without one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PELDEBEX.ServerCluster.Database
{
    /// <summary>
    /// Reads and writes the table named after T, one quoted column per public read-write property, keyed by "Id".
    /// </summary>
    public static class EntityDao<T> where T : new()
    {
        private static readonly string Table = "\"" + typeof(T).Name + "\"";

        private static readonly System.Reflection.PropertyInfo[] Properties =
            typeof(T).GetProperties().Where(p => p.CanRead && p.CanWrite).ToArray();

        public static T Read(Access access, Guid id)
        {
            // Gives default(T), null for a class, when no row has this Id.
            return access.Query<T>("select * from " + Table + " where \"Id\" = $1", id).FirstOrDefault();
        }

        public static void Insert(Access access, T entity)
        {
            var id = typeof(T).GetProperty("Id");
            // An empty Id is replaced by a new Guid on the entity itself, so the caller sees the
            // stored key afterwards.
            if ((Guid)id.GetValue(entity) == Guid.Empty)
            {
                id.SetValue(entity, Guid.NewGuid());
            }
            var columns = string.Join(", ", Properties.Select(p => "\"" + p.Name + "\""));
            var parameters = string.Join(", ", Properties.Select((p, i) => "$" + (i + 1)));
            // For Role this runs insert into "Role" ("Id", "Name") values ($1, $2), with the
            // columns in the order of Properties.
            access.Execute("insert into " + Table + " (" + columns + ") values (" + parameters + ")", Values(entity));
        }

        public static void Update(Access access, T entity)
        {
            var assignments = string.Join(", ", Properties.Select((p, i) => "\"" + p.Name + "\" = $" + (i + 1)));
            // The Id is appended after the property values, so for Role the statement is set "Id"
            // = $1, "Name" = $2 where "Id" = $3.
            var values = Values(entity).Append(typeof(T).GetProperty("Id").GetValue(entity)).ToArray();
            access.Execute("update " + Table + " set " + assignments + " where \"Id\" = $" + values.Length, values);
        }

        public static void Delete(Access access, Guid id)
        {
            access.Execute("delete from " + Table + " where \"Id\" = $1", id);
        }

        /// <summary>
        /// Loads every row; timeout is the command timeout in seconds.
        /// </summary>
        public static IList<T> LoadAll(Access access, int timeout)
        {
            // The timeout stays set on this access, so later commands on it use it too.
            access.CommandTimeout = timeout;
            return access.Query<T>("select * from " + Table);
        }

        private static object[] Values(T entity)
        {
            return Properties.Select(p => p.GetValue(entity)).ToArray();
        }
    }

    public static class EntityDao
    {
        /// <summary>
        /// The first column of the first row, converted to T.
        /// </summary>
        public static T Load<T>(Access access, string sql)
        {
            // If the query gives no row or a null value, the cast fails with InvalidCastException
            // when T is a value type.
            return (T)Convert.ChangeType(access.Scalar(sql), typeof(T));
        }
    }
}
