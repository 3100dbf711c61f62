/*
 * Keeps client configurations in the ClientConfig table, one row per ClientConfigType, with the
 * body as JSON and a version counter beside it. WriteConfig serializes the concrete object and
 * upserts its row. ReadConfig loads the row, chooses the concrete class from the type, and copies
 * the row's counter into Version, so the counter in the row is the one readers see.
 */
using System;
using System.Linq;
using System.Text.Json;
using PELDEBEX.ServerCluster.Database;

namespace PELDEBEX.ServerCluster.Property
{
    public enum ClientConfigType
    {
        DialingRules,
        MapProvider
    }

    /// <summary>
    /// A configuration that the clients read, kept as one row of "ClientConfig" per type.
    /// </summary>
    public abstract class ClientConfig
    {
        public abstract ClientConfigType Type { get; }

        public int Version { get; set; }
    }

    public class DialingRules : ClientConfig
    {
        public override ClientConfigType Type => ClientConfigType.DialingRules;

        public string Country { get; set; }

        public string AreaCode { get; set; }

        public string OutsideLineDial { get; set; }

        /// <summary>
        /// Starts as an empty array, so a new DialingRules has no null rule list unless one is set.
        /// </summary>
        public AreaCodeRule[] AreaCodeRules { get; set; } = new AreaCodeRule[0];

        public class AreaCodeRule
        {
            public string AreaCode { get; set; }

            public string DialPrefix { get; set; } = "";

            public bool IncludeAreaCodePrefix { get; set; }

            public string[] OnlyPrefixes { get; set; }
        }
    }

    public class MapProvider : ClientConfig
    {
        public override ClientConfigType Type => ClientConfigType.MapProvider;

        public string GoogleMapURL { get; set; }
    }

    public static class ClientConfigOps
    {
        /// <summary>
        /// Shape of ReadConfig's query result: the row's counter and its JSON text.
        /// </summary>
        private class Row
        {
            public int Version { get; set; }

            public string Data { get; set; }
        }

        /// <summary>
        /// Stores the config and raises its version, changed or not.
        /// </summary>
        public static void WriteConfig(Access access, ClientConfig config)
        {
            // The first write of a type inserts version 1, and each later write adds 1 through the
            // conflict branch, so three writes leave version 3. Serializing with GetType() writes
            // the subclass's own properties, such as Country or GoogleMapURL, and not only the
            // base class's. The $2::jsonb cast stores the text as jsonb.
            access.Execute("insert into \"ClientConfig\" (\"Type\", \"Version\", \"Data\") values ($1, 1, $2::jsonb) " +
                           "on conflict (\"Type\") do update set \"Version\" = \"ClientConfig\".\"Version\" + 1, \"Data\" = excluded.\"Data\"",
                config.Type, JsonSerializer.Serialize(config, config.GetType()));
        }

        /// <summary>
        /// The stored config of that type, or null when there is none.
        /// </summary>
        public static ClientConfig ReadConfig(Access access, ClientConfigType type)
        {
            var row = access.Query<Row>("select \"Version\", \"Data\" from \"ClientConfig\" where \"Type\" = $1", type).FirstOrDefault();
            if (row == null)
            {
                return null;
            }
            // Any type other than DialingRules is read as MapProvider, so a new ClientConfigType
            // needs its own branch here.
            var config = (ClientConfig)JsonSerializer.Deserialize(row.Data, type == ClientConfigType.DialingRules ? typeof(DialingRules) : typeof(MapProvider));
            // The row's counter replaces the Version inside the JSON, which holds whatever the
            // object had when it was written.
            config.Version = row.Version;
            return config;
        }
    }
}
