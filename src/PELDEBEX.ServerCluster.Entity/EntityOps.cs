/*
 * Hand-written queries over the "Category" and "User" tables. Each method runs its query on an
 * Access the caller supplies and has no state of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELDEBEX.ServerCluster.Database;

namespace PELDEBEX.ServerCluster.Entity
{
    public static class CategoryOps
    {
        public static IEnumerable<Category> ListAllCategories(Access access)
        {
            return access.Query<Category>("select * from \"Category\"");
        }
    }

    public static class RoleOps
    {
        public static bool HasUsers(Access access, Guid roleId)
        {
            // exists(...) always yields one boolean row, so the cast does not meet null.
            return (bool)access.Scalar("select exists(select 1 from \"User\" where \"RoleId\" = $1)", roleId);
        }

        public static bool HasAdmin(Access access)
        {
            // Counts any user holding the administrator role, with no filter on IsEnabled or
            // IsRemoved.
            return HasUsers(access, Constants.AdminRoleId);
        }
    }

    public static class UserOps
    {
        /// <summary>
        /// The alias lets Query fill EmailAddress from Username; the trailing space keeps the
        /// appended where clause apart from the table name.
        /// </summary>
        private const string SelectUserShort = "select \"Id\", \"Username\" as \"EmailAddress\" from \"User\" ";

        public static IList<UserShort> ReadAll(Access access, bool includeDisabled)
        {
            // With includeDisabled true the condition matches every row; with false only rows
            // where IsEnabled is true.
            return access.Query<UserShort>(SelectUserShort + "where \"IsEnabled\" or $1", includeDisabled);
        }

        public static UserShort UserFromEmailAddress(Access access, string emailAddress)
        {
            // Null when no user has that address; if several have it, the first row returned is
            // taken.
            return access.Query<UserShort>(SelectUserShort + "where \"Username\" = $1", emailAddress).FirstOrDefault();
        }
    }
}
