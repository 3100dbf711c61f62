/*
 * Loads the custom-field definitions for contacts, companies, projects, tasks and opportunities
 * from the "EntityMeta" table, filtered by kind. Each property read opens its own connection and
 * runs the query again, with nothing cached between reads. Query builds the full result list
 * before the connection is disposed, so the returned list stays usable afterwards.
 */
using System.Collections.Generic;
using PELDEBEX.ServerCluster.Database;
using PELDEBEX.ServerCluster.MetaData;

namespace PELDEBEX.ServerCluster.Extension
{
    /// <summary>
    /// One custom field: its description, data type and allowed values.
    /// </summary>
    public class EntityMeta : IEntityMeta
    {
        public string Description { get; set; }

        public DataType DataType { get; set; }

        public IEnumerable<string> DataValues { get; set; }
    }

    /// <summary>
    /// Reads the custom-field definitions of each entity kind from "EntityMeta".
    /// </summary>
    public static class ExtensionDaoFactory
    {
        public static IEnumerable<IEntityMeta> ContactMetas => LoadMetas("Contact");

        public static IEnumerable<IEntityMeta> CompanyMetas => LoadMetas("Company");

        public static IEnumerable<IEntityMeta> ProjectMetas => LoadMetas("Project");

        public static IEnumerable<IEntityMeta> TaskMetas => LoadMetas("Task");

        public static IEnumerable<IEntityMeta> OpportunityMetas => LoadMetas("Opportunity");

        private static IEnumerable<IEntityMeta> LoadMetas(string kind)
        {
            // The label has no effect on the connection; the using declaration closes the
            // connection when the method returns.
            using var access = Access.NewAccess("Load " + kind + " Metas");
            return access.Query<EntityMeta>("select \"Description\", \"DataType\", \"DataValues\" from \"EntityMeta\" where \"Kind\" = $1", kind);
        }
    }
}
