/*
 * Role administration backed by the database. Each method opens its own Access from the same
 * PayloadLoader string, runs a single EntityDao call on Role, and disposes the access when it
 * returns. Delete checks two rules before removing anything. LoadAllTable reuses LoadAll, so the
 * list and table views always hold the same roles.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SecureLoader;
using PELDEBEX.ServerCluster.Admin.Interface.Exceptions;
using PELDEBEX.ServerCluster.Admin.Interface.Utilities;
using PELDEBEX.ServerCluster.Database;
using PELDEBEX.ServerCluster.Entity;
namespace PELDEBEX.ServerCluster.Admin.Impl.SecurityServices
{
    public class RoleBiz : PELDEBEX.ServerCluster.Admin.Interface.SecurityServices.IRoleBiz
    {
        public PELDEBEX.ServerCluster.Entity.Role Load(Guid id)
        {
            using Access access = Access.NewAccess(PayloadLoader.DecodeEncryptedString(8928));
            return EntityDao<PELDEBEX.ServerCluster.Entity.Role>.Read(access, id);
        }

        /// <summary>
        /// Save always inserts; it never updates an existing row. It returns the instance it was
        /// given, not a copy reloaded from the database.
        /// </summary>
        public PELDEBEX.ServerCluster.Entity.Role Save(PELDEBEX.ServerCluster.Entity.Role role)
        {
            using Access access = Access.NewAccess(PayloadLoader.DecodeEncryptedString(8928));
            EntityDao<PELDEBEX.ServerCluster.Entity.Role>.Insert(access, role);
            return role;
        }

        public PELDEBEX.ServerCluster.Entity.Role Update(PELDEBEX.ServerCluster.Entity.Role role)
        {
            using Access access = Access.NewAccess(PayloadLoader.DecodeEncryptedString(8928));
            EntityDao<PELDEBEX.ServerCluster.Entity.Role>.Update(access, role);
            return role;
        }

        public void Delete(Guid roleId)
        {
            using Access access = Access.NewAccess(PayloadLoader.DecodeEncryptedString(8928));
            // The four built-in roles from Constants can never be deleted, whatever their user
            // count. This check runs before the user check, so a built-in role that still has
            // users gets this first message.
            if (roleId == Constants.AdminRoleId || roleId == Constants.EditorRoleId || roleId == Constants.ContributorRoleId || roleId == Constants.ReaderRoleId)
            {
                throw new RoleDeleteException(PayloadLoader.DecodeEncryptedString(8952));
            }
            // A role still assigned to at least one user is refused. This keeps this method from
            // leaving users pointing at a removed role.
            if (RoleOps.HasUsers(access, roleId))
            {
                throw new RoleDeleteException(PayloadLoader.DecodeEncryptedString(9026));
            }
            EntityDao<PELDEBEX.ServerCluster.Entity.Role>.Delete(access, roleId);
        }

        public IList<PELDEBEX.ServerCluster.Entity.Role> LoadAll()
        {
            using Access access = Access.NewAccess(PayloadLoader.DecodeEncryptedString(8928));
            return EntityDao<PELDEBEX.ServerCluster.Entity.Role>.LoadAll(access, 120);
        }

        /// <summary>
        /// Goes through LoadAll, so each call opens a fresh access and queries again.
        /// </summary>
        public DataTable LoadAllTable()
        {
            return Helper.ConvertObjectArrayToDataTable(LoadAll());
        }
    }
}
