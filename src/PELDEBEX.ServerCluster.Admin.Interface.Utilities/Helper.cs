/*
 * Turns a list of objects into a DataTable for display.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace PELDEBEX.ServerCluster.Admin.Interface.Utilities
{
    public static class Helper
    {
        /// <summary>
        /// One column per public property of T, one row per item.
        /// </summary>
        public static DataTable ConvertObjectArrayToDataTable<T>(IList<T> objects)
        {
            // The table takes the name of T; for UserShort the columns are Id of type Guid and
            // EmailAddress of type string.
            var table = new DataTable(typeof(T).Name);
            var properties = typeof(T).GetProperties();
            foreach (var property in properties)
            {
                // A DataTable column cannot have a Nullable type, so int? becomes an int column
                // and its null values are stored as DBNull below.
                table.Columns.Add(property.Name, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType);
            }
            // An empty list gives a table with all its columns and no rows.
            foreach (var item in objects)
            {
                var row = table.NewRow();
                foreach (var property in properties)
                {
                    row[property.Name] = property.GetValue(item) ?? DBNull.Value;
                }
                table.Rows.Add(row);
            }
            return table;
        }
    }
}
