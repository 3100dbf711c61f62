/*
 * Runs the admin Biz classes one after another: it lists, adds and removes roles, adds an
 * area-code rule and prints the rule table, prints the map URL, tries to create a user, and prints
 * disk, IP and directory information. The licence side is wired by hand from the nested in-process
 * services. One proxy instance and one user-licence store are shared by the user Biz and the
 * client-access licence manager. Only RoleDeleteException and UserCreateException are caught, each
 * around one call, so any other exception ends Main at the step that threw it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading.Tasks;
using PELDEBEX.ServerCluster.Admin.Impl;
using PELDEBEX.ServerCluster.Admin.Impl.Config;
using PELDEBEX.ServerCluster.Admin.Impl.LicenseManagement;
using PELDEBEX.ServerCluster.Admin.Impl.SecurityServices;
using PELDEBEX.ServerCluster.Admin.Impl.Utilities;
using PELDEBEX.ServerCluster.Admin.Interface;
using PELDEBEX.ServerCluster.Admin.Interface.Config;
using PELDEBEX.ServerCluster.Admin.Interface.Exceptions;
using PELDEBEX.ServerCluster.Admin.Interface.SecurityServices;
using PELDEBEX.ServerCluster.Client;
using PELDEBEX.ServerCluster.Entity;
using PELDEBEX.ServerCluster.License;
using PELDEBEX.ServerCluster.Module;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Permission;
using PELDEBEX.ServerCluster.Property;

namespace PELDEBEX.ServerCluster.Example
{
    /// <summary>
    /// Does the admin service's part: creates the Biz classes, hands them their services and calls them.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            IRoleBiz roleBiz = new RoleBiz();
            Console.WriteLine("Roles:");
            foreach (var role in roleBiz.LoadAll())
            {
                Console.WriteLine($"  {role.Id} {role.Name}");
            }
            // The Role passed in sets only Name; the returned role is the one whose Id the Load
            // and Delete calls below use.
            var operators = roleBiz.Save(new Role { Name = "Operator" });
            // A non-null Load is the check that the save took effect; after the Delete on the next
            // line the same lookup is expected to give null.
            Console.WriteLine($"Saved role {operators.Name}: {roleBiz.Load(operators.Id) != null}");
            roleBiz.Delete(operators.Id);
            Console.WriteLine($"Deleted role {operators.Name}: {roleBiz.Load(operators.Id) == null}");
            try
            {
                // Deleting the administrator role is expected to be refused with
                // RoleDeleteException, which is printed rather than rethrown.
                roleBiz.Delete(Constants.AdminRoleId);
            }
            catch (RoleDeleteException e)
            {
                Console.WriteLine($"Deleting Administrator is refused: {e.Message}");
            }

            IDialingRulesBiz dialingRulesBiz = new DialingRulesBiz();
            var dialingRules = dialingRulesBiz.DialingRules;
            dialingRulesBiz.AddAreaCodeRule(dialingRules, new DialingRules.AreaCodeRule { AreaCode = "030", DialPrefix = "0", IncludeAreaCodePrefix = true });
            Console.WriteLine("Area-code rules:");
            // The rows are read by the column names ruleIndex, areaCode, onlyPrefixes and
            // dialPrefix; a table lacking any of them makes the row indexer throw.
            foreach (DataRow row in dialingRulesBiz.GetAreaCodeRules(dialingRulesBiz.DialingRules).Rows)
            {
                Console.WriteLine($"  {row["ruleIndex"]}: {row["areaCode"]}, only prefixes: {row["onlyPrefixes"]}, dial: {row["dialPrefix"]}");
            }

            IMapProviderBiz mapProviderBiz = new MapProviderBiz();
            Console.WriteLine($"Map URL: {mapProviderBiz.MapProvider.GoogleMapURL}");

            // The same proxy goes both to UserBiz and to ClientAccessLicenseManager, and so does
            // userLicenseService, so both objects work on one licence state.
            var licenseProxy = new RefusingLicenseProxy();
            var userLicenseService = new UserLicenseService();
            IUserBiz userBiz = new UserBiz(userLicenseService, licenseProxy, new ClientAccessLicenseManager(licenseProxy, userLicenseService),
                new PermissionService(), new AccountAggregateService());
            try
            {
                // RefusingLicenseProxy answers false to every user-limit check, so this create is
                // expected to be refused with UserCreateException.
                userBiz.Create(new UserLong { EmailAddress = "ann@example.com", FirstName = "Ann", IsEnabled = true, RoleId = Constants.ReaderRoleId });
            }
            catch (UserCreateException e)
            {
                Console.WriteLine($"Creating a user is refused: {e.Message}");
            }

            var disks = Helper.GetHardDiskInfo();
            Console.WriteLine($"Disks: {Helper.ShowDiskInfo(disks)}");
            Console.WriteLine($"IPs: {string.Join(", ", Helper.GetIps())}");

            IDirectoryProvider directoryProvider = new LocalDirectoryProvider();
            Console.WriteLine($"Children of {Directory.GetCurrentDirectory()}:");
            // GetChilds is given the same working-directory path that the line above prints.
            foreach (var child in directoryProvider.GetChilds(Directory.GetCurrentDirectory()))
            {
                Console.WriteLine($"  {child}");
            }
        }

        /// <summary>
        /// Speaks for a licence server that grants no users.
        /// </summary>
        private class RefusingLicenseProxy : ILicenseProxy
        {
            public LicenseFileItem GetLicenseFileItem()
            {
                // Empty collections rather than null, so code that enumerates client or server
                // features finds zero items instead of a null reference.
                return new LicenseFileItem { ClientFeatures = new ClientFeature[0], ServerFeatures = new List<ServerFeature>() };
            }

            public bool ValidateUserLimit(int userCount)
            {
                // False for every count, zero included.
                return false;
            }
        }

        private class UserLicenseService : IUserLicenseService
        {
            /// <summary>
            /// Holds one licence per user, keyed by UserId, in memory only for the life of this
            /// object.
            /// </summary>
            private readonly Dictionary<Guid, UserLicense> m_licenses = new Dictionary<Guid, UserLicense>();

            /// <summary>
            /// GetValueOrDefault yields null for a user with no stored licence.
            /// </summary>
            public UserLicense LoadByUserId(Guid userId) => m_licenses.GetValueOrDefault(userId);

            /// <summary>
            /// Returns the dictionary's live Values view; saving or deleting while a caller
            /// enumerates it throws InvalidOperationException.
            /// </summary>
            public IEnumerable<UserLicense> LoadAll() => m_licenses.Values;

            /// <summary>
            /// Save and Update both assign by key, so a second licence saved for the same user
            /// replaces the first instead of adding one.
            /// </summary>
            public void Save(UserLicense userLicense) => m_licenses[userLicense.UserId] = userLicense;

            public void Update(UserLicense userLicense) => m_licenses[userLicense.UserId] = userLicense;

            /// <summary>
            /// Removal goes by UserId alone, so any licence object with that UserId removes the
            /// stored one; an unknown user is a no-op.
            /// </summary>
            public void Delete(UserLicense userLicense) => m_licenses.Remove(userLicense.UserId);

            public void DeleteByUserId(Guid userId) => m_licenses.Remove(userId);
        }

        private class PermissionService : IPermissionService
        {
            /// <summary>
            /// Does nothing, so there is no permission cache to fill.
            /// </summary>
            public void InitCache()
            {
            }
        }

        private class AccountAggregateService : IAccountAggregateService
        {
            /// <summary>
            /// Always a new empty list, whatever userId and returnAll are.
            /// </summary>
            public IList<AccountBase> LoadAll(Guid userId, bool returnAll) => new List<AccountBase>();

            /// <summary>
            /// Returns an already completed task without applying the bag.
            /// </summary>
            public Task Update(UpdateBag<AccountBase> updateBag) => Task.CompletedTask;
        }
    }
}
