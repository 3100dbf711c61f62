/*
 * Reads categories for remote callers. Each call opens a fresh database access in the primary
 * query group and disposes it before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELDEBEX.ServerCluster.Admin.Interface.Servers;
using PELDEBEX.ServerCluster.Database;
using PELDEBEX.ServerCluster.Entity;

namespace PELDEBEX.ServerCluster.Admin.Impl.Servers
{
    public class CategoryBiz : MarshalByRefObject, ICategoryBiz
    {
        #region Implements of ICategoryBiz

        public IList<Category> LoadAll()
        {
            using (var dao = Database.Access.NewAccess(Database.Access.PRIMARY_QUERY_GROUP))
            {
                // Sorted by Path and materialised with ToList, so enumeration finishes while the
                // access is still open.
                return CategoryOps.ListAllCategories(dao).OrderBy(e=>e.Path).ToList();
            }
        }

        public Category FindById(System.Guid id)
        {
            using (var dao = Database.Access.NewAccess(Database.Access.PRIMARY_QUERY_GROUP))
            {
                return EntityDao<Category>.Read(dao, id);
            }
        }

        #endregion

        #region Others

        /// <summary>
        /// Returning null gives this remoted object an unlimited lease, so the remoting runtime
        /// does not discard it while idle.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        #endregion
    }
}
