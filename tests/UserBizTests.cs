/*
 * Checks UserBiz against the database: creating the first admin, creating, finding, updating and
 * listing users, the licence user limit, unique e-mail addresses, and what disabling and enabling
 * a user does to its sessions, licence record and accounts. Every test builds UserBiz through
 * NewUserBiz with a GrantingLicenseProxy whose constructor argument the tests treat as the user
 * limit. All of them share one UserLicenseService and one AccountAggregateService, so they can
 * inspect licence records and account updates afterwards. The constructor empties the user and
 * session tables before each test.
 */
using System;
using System.Linq;
using PELDEBEX.ServerCluster.Admin.Impl.LicenseManagement;
using PELDEBEX.ServerCluster.Admin.Impl.SecurityServices;
using PELDEBEX.ServerCluster.Admin.Interface.Exceptions;
using PELDEBEX.ServerCluster.Admin.Interface.SecurityServices;
using PELDEBEX.ServerCluster.Client;
using PELDEBEX.ServerCluster.License;
using Xunit;

namespace PELDEBEX.ServerCluster.Admin.Impl.Tests
{
    public class UserBizTests
    {
        /// <summary>
        /// Shared with UserBiz and the client access licence manager, so the tests can look up a
        /// user's licence record.
        /// </summary>
        private readonly UserLicenseService m_licenses = new UserLicenseService();
        /// <summary>
        /// Also shared with UserBiz; the tests add accounts to it and read LastUpdate to see which
        /// accounts UserBiz changed.
        /// </summary>
        private readonly AccountAggregateService m_accounts = new AccountAggregateService();

        public UserBizTests()
        {
            Db.Run("delete from \"User\"");
            Db.Run("delete from \"Session\"");
        }

        private IUserBiz NewUserBiz(ILicenseProxy licenseProxy)
        {
            // The same licence proxy goes to UserBiz and to the ClientAccessLicenseManager, so
            // both see one licence state.
            return new UserBiz(m_licenses, licenseProxy, new ClientAccessLicenseManager(licenseProxy, m_licenses), new PermissionService(), m_accounts);
        }

        private static UserLong NewUser(string emailAddress, Guid roleId)
        {
            return new UserLong { EmailAddress = emailAddress, Password = "secret", RoleId = roleId, FirstName = "Ann", LastName = "Lee", IsEnabled = true };
        }

        [Fact]
        public void Users_are_created_found_updated_and_listed()
        {
            var userBiz = NewUserBiz(new GrantingLicenseProxy(10));

            Assert.False(userBiz.HasAdmin());
            // CreateInitializeUser returns the new id here because no user exists yet; HasAdmin
            // turns true only after it.
            var adminId = userBiz.CreateInitializeUser(NewUser("admin@example.com", Constants.AdminRoleId));
            var userId = userBiz.Create(NewUser("ann@example.com", Constants.ReaderRoleId));
            var ann = userBiz.FindById(userId);
            ann.FirstName = "Anna";
            userBiz.Update(ann);
            // A session row for Ann is what makes her appear in the online user table.
            Db.Run("insert into \"Session\" (\"Id\", \"UserId\") values ($1, $2)", Guid.NewGuid(), userId);

            Assert.True(userBiz.HasAdmin());
            Assert.Equal("Anna", userBiz.FindById(userId).FirstName);
            // Ids are sorted on both sides because the list order is not asserted.
            Assert.Equal(new[] { adminId, userId }.OrderBy(i => i), userBiz.GetUserList(false).Select(u => u.Id).OrderBy(i => i));
            Assert.Equal(2, userBiz.GetUserListDataTable(false).Rows.Count);
            Assert.Equal(userId, userBiz.GetOnlineUserListDataTable().Rows[0]["UserId"]);
            Assert.NotNull(m_licenses.LoadByUserId(userId));
        }

        [Fact]
        public void Initial_admin_is_refused_when_a_user_exists_or_the_licence_is_offline()
        {
            var offline = new GrantingLicenseProxy(10);
            offline.LicenseFileItem.IsOffline = true;
            // An offline licence makes CreateInitializeUser return Guid.Empty instead of an id.
            Assert.Equal(Guid.Empty, NewUserBiz(offline).CreateInitializeUser(NewUser("admin@example.com", Constants.AdminRoleId)));

            var userBiz = NewUserBiz(new GrantingLicenseProxy(10));
            userBiz.CreateInitializeUser(NewUser("admin@example.com", Constants.AdminRoleId));
            // Once any user exists, a second initial admin is refused the same way, and only the
            // first is stored.
            Assert.Equal(Guid.Empty, userBiz.CreateInitializeUser(NewUser("root@example.com", Constants.AdminRoleId)));
            Assert.Single(userBiz.GetUserList(true));
        }

        [Fact]
        public void Create_is_refused_past_the_licence_user_limit()
        {
            // With a limit of 1 the first Create fits, the second throws with the licence message,
            // and CreateInitializeUser also yields Guid.Empty.
            var userBiz = NewUserBiz(new GrantingLicenseProxy(1));
            userBiz.Create(NewUser("ann@example.com", Constants.ReaderRoleId));

            var refused = Assert.Throws<UserCreateException>(() => userBiz.Create(NewUser("bob@example.com", Constants.ReaderRoleId)));

            Assert.Equal("The user limit of the licence has been reached.", refused.Message);
            Assert.Equal(Guid.Empty, userBiz.CreateInitializeUser(NewUser("root@example.com", Constants.AdminRoleId)));
            Assert.Single(userBiz.GetUserList(true));
        }

        [Fact]
        public void Create_and_Update_refuse_an_e_mail_address_that_another_user_has()
        {
            var userBiz = NewUserBiz(new GrantingLicenseProxy(10));
            var annId = userBiz.Create(NewUser("ann@example.com", Constants.ReaderRoleId));
            var bob = userBiz.FindById(userBiz.Create(NewUser("bob@example.com", Constants.ReaderRoleId)));
            bob.EmailAddress = "ann@example.com";

            var refused = Assert.Throws<UserCreateException>(() => userBiz.Create(NewUser("ann@example.com", Constants.ReaderRoleId)));
            Assert.Contains("ann@example.com", refused.Message);
            refused = Assert.Throws<UserCreateException>(() => userBiz.Update(bob));
            // For Update the message names the id of the user who already holds the address.
            Assert.Contains(annId.ToString(), refused.Message);
            Assert.Equal("bob@example.com", userBiz.FindById(bob.Id).EmailAddress);
        }

        [Fact]
        public void Disabling_a_user_ends_its_sessions_licence_and_accounts_and_enabling_brings_its_accounts_back()
        {
            var userBiz = NewUserBiz(new GrantingLicenseProxy(10));
            var ann = userBiz.FindById(userBiz.Create(NewUser("ann@example.com", Constants.ReaderRoleId)));
            // Gives Ann an open session and an enabled account before she is disabled.
            Db.Run("insert into \"Session\" (\"Id\", \"UserId\") values ($1, $2)", Guid.NewGuid(), ann.Id);
            var account = new Account { Enabled = true };
            m_accounts.Accounts.Add(account);

            // Disabling through Update must remove her sessions and licence record, disable the
            // account and report exactly that account as updated; GetUserList(false) then leaves
            // her out while GetUserList(true) keeps her, and enabling again turns the same account
            // back on.
            ann.IsEnabled = false;
            userBiz.Update(ann);

            Assert.Equal(0, userBiz.GetOnlineUserListDataTable().Rows.Count);
            Assert.Null(m_licenses.LoadByUserId(ann.Id));
            Assert.False(account.Enabled);
            Assert.Same(account, m_accounts.LastUpdate.UpdatedItems.Single());
            Assert.Empty(userBiz.GetUserList(false));
            Assert.Single(userBiz.GetUserList(true));

            ann.IsEnabled = true;
            userBiz.Update(ann);

            Assert.True(account.Enabled);
            Assert.Same(account, m_accounts.LastUpdate.UpdatedItems.Single());
        }

        [Fact]
        public void FindById_refuses_an_unknown_user()
        {
            Assert.Throws<UserNotExistsException>(() => NewUserBiz(new GrantingLicenseProxy(10)).FindById(Guid.NewGuid()));
        }
    }
}
