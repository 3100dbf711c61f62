/*
 * Reads and writes rows that link a user id to an extension number. Every method opens its own
 * Access, named for the operation, and disposes it on return, so no two calls share an Access and
 * callers pass no connection in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELDEBEX.ServerCluster.Database;

namespace PELDEBEX.ServerCluster.Property
{
    public class UserExtension
    {
        public Guid Id { get; set; }

        public Guid UserId { get; set; }

        public string Extension { get; set; }
    }

    /// <summary>
    /// Extension numbers are unique across users.
    /// </summary>
    public static class UserExtensionOps
    {
        /// <summary>
        /// The row that holds the extension number, whoever's it is.
        /// </summary>
        public static UserExtension Read(Guid userId, string extension)
        {
            using var access = Access.NewAccess("Read User Extension");
            // Matches on the extension alone and returns the first row, or null when there is
            // none. A caller can compare the row's UserId with its own to tell whether another
            // user holds the number.
            return access.Query<UserExtension>("select * from \"UserExtension\" where \"Extension\" = $1", extension).FirstOrDefault();
        }

        public static IList<UserExtension> Read(Guid userId)
        {
            using var access = Access.NewAccess("Read User Extensions");
            // Returns every row for the user, which is an empty list when the user has none.
            return access.Query<UserExtension>("select * from \"UserExtension\" where \"UserId\" = $1", userId);
        }

        public static void Insert(UserExtension userExtension)
        {
            using var access = Access.NewAccess("Insert User Extension");
            EntityDao<UserExtension>.Insert(access, userExtension);
        }

        public static void Update(UserExtension userExtension)
        {
            using var access = Access.NewAccess("Update User Extension");
            EntityDao<UserExtension>.Update(access, userExtension);
        }
    }
}
