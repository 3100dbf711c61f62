/*
 * Manages user extension records and keeps each user to one record per Extension value. Read and
 * Delete go straight to EntityDao with a fresh Access. Save, Update and the list reads go through
 * UserExtensionOps, which takes no Access here. Only the two write paths carry the uniqueness
 * check.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SecureLoader;
using PELDEBEX.ServerCluster.Admin.Interface.Utilities;
using PELDEBEX.ServerCluster.Database;
using PELDEBEX.ServerCluster.Property;

namespace PELDEBEX.ServerCluster.Admin.Impl.SecurityServices
{
    public class UserExtensionBiz : MarshalByRefObject, PELDEBEX.ServerCluster.Admin.Interface.SecurityServices.IUserExtensionBiz
    {
        public UserExtension Read(Guid id)
        {
            using Access access = Access.NewAccess(PayloadLoader.DecodeEncryptedString(9584));
            return EntityDao<UserExtension>.Read(access, id);
        }

        public void Save(UserExtension userExtension)
        {
            // Any existing record with the same user and extension blocks the insert. A second
            // Save of the same pair throws ApplicationException before UserExtensionOps.Insert
            // runs.
            if (UserExtensionOps.Read(userExtension.UserId, userExtension.Extension) != null)
            {
                throw new ApplicationException(PayloadLoader.DecodeEncryptedString(9620));
            }
            UserExtensionOps.Insert(userExtension);
        }

        public void Update(UserExtension userExtension)
        {
            UserExtension existingExtension = UserExtensionOps.Read(userExtension.UserId, userExtension.Extension);
            // A match is allowed when it is the record being edited, that is, when the Id is the
            // same. Re-saving a record unchanged succeeds, but moving it onto another record's
            // extension throws.
            if (existingExtension != null && existingExtension.Id != userExtension.Id)
            {
                throw new ApplicationException(PayloadLoader.DecodeEncryptedString(9620));
            }
            UserExtensionOps.Update(userExtension);
        }

        public void Delete(Guid id)
        {
            using Access access = Access.NewAccess(PayloadLoader.DecodeEncryptedString(9584));
            EntityDao<UserExtension>.Delete(access, id);
        }

        public IList<UserExtension> ReadAll(Guid userId)
        {
            return UserExtensionOps.Read(userId);
        }

        public DataTable ReadAllDataTable(Guid userId)
        {
            return Helper.ConvertObjectArrayToDataTable(ReadAll(userId));
        }

        /// <summary>
        /// Returning null gives this remoting object an unlimited lease, so the server does not
        /// discard it while clients still hold it.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
