/*
 * Reads all system alerts for the admin client. LoadAll fetches SystemAlert entities through
 * EntityDao with a fresh Access, and LoadAllDataTable converts that same list into a DataTable. No
 * filtering or sorting happens here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SecureLoader;
using PELDEBEX.ServerCluster.Admin.Interface.Servers;
using PELDEBEX.ServerCluster.Admin.Interface.Utilities;
using PELDEBEX.ServerCluster.Common;
using PELDEBEX.ServerCluster.Database;
using PELDEBEX.ServerCluster.Server;

namespace PELDEBEX.ServerCluster.Admin.Impl.Servers
{
    public class SystemAlertBiz : MarshalByRefObject, PELDEBEX.ServerCluster.Admin.Interface.Servers.ISystemAlertBiz
    {
        public IList<PELDEBEX.ServerCluster.Common.SystemAlert> LoadAll()
        {
            using Access access = Access.NewAccess(PayloadLoader.DecodeEncryptedString(8898));
            // Passes the same 120 argument that RoleBiz.LoadAll uses.
            return EntityDao<SystemAlert>.LoadAll(access, 120);
        }

        /// <summary>
        /// Each call queries the database again through LoadAll; nothing is cached between calls.
        /// </summary>
        public DataTable LoadAllDataTable()
        {
            return Helper.ConvertObjectArrayToDataTable(LoadAll());
        }

        /// <summary>
        /// A null lease keeps this remoting object from expiring.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
