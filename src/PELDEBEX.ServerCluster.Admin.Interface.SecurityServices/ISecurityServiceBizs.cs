/*
 * Contracts for roles, user extensions, users' SMS numbers and users. Several read methods come in
 * two forms, a typed list and a DataTable holding the same data. Each per-user read takes the
 * owning user's Guid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PELDEBEX.ServerCluster.Client;
using PELDEBEX.ServerCluster.Entity;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Property;

namespace PELDEBEX.ServerCluster.Admin.Interface.SecurityServices
{
    public interface IRoleBiz
    {
        Role Load(Guid id);

        /// <summary>
        /// The returned role is the one to read the Id from; Program takes the Id of a newly saved
        /// role from this result.
        /// </summary>
        Role Save(Role role);

        Role Update(Role role);

        void Delete(Guid roleId);

        IList<Role> LoadAll();

        DataTable LoadAllTable();
    }

    public interface IUserExtensionBiz
    {
        UserExtension Read(Guid id);

        void Save(UserExtension userExtension);

        void Update(UserExtension userExtension);

        void Delete(Guid id);

        IList<UserExtension> ReadAll(Guid userId);

        /// <summary>
        /// Same records as ReadAll, laid out as a table.
        /// </summary>
        DataTable ReadAllDataTable(Guid userId);
    }

    public interface IUserSMSNumberBiz
    {
        IList<string> LoadAllSMSNumbers();

        UserSMSNumber Get(Guid id);

        IList<UserSMSNumber> GetByUserId(Guid userId);

        /// <summary>
        /// One call both inserts and updates.
        /// </summary>
        void SaveOrUpdate(UserSMSNumber userSMSNumber);

        void Delete(Guid id);
    }

    public interface IUserBiz
    {
        bool HasAdmin();

        DataTable GetUserListDataTable(bool includeDisabled);

        DataTable GetOnlineUserListDataTable();

        IList<UserShort> GetUserList(bool includeDisabled);

        /// <summary>
        /// Both create methods return the new user's Id.
        /// </summary>
        Guid CreateInitializeUser(UserLong userLong);

        Guid Create(UserLong userLong);

        void Update(UserLong userLong);

        UserLong FindById(Guid userId);
    }
}
