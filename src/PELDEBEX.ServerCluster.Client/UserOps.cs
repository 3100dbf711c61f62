/*
 * Issues the insert and update statements for users, binding values by position.
 */
using System;
using PELDEBEX.ServerCluster.Database;

namespace PELDEBEX.ServerCluster.Client
{
    /// <summary>
    /// Writes a UserLong into "User"; its e-mail address is the user name.
    /// </summary>
    public static class UserOps
    {
        public static Guid Insert(Access access, UserLong userLong)
        {
            // A new Id is always made, and userLong.Id is neither read nor set; the caller gets
            // the Id only from the return value.
            var id = Guid.NewGuid();
            // The column order matches the order in Values, so $1 is Username taken from
            // EmailAddress and $10 is the Id.
            access.Execute("insert into \"User\" (\"Username\", \"Password\", \"RoleId\", \"FirstName\", \"LastName\", \"IsEnabled\", \"Version\", \"Timestamp\", \"IsRemoved\", \"Id\") " +
                           "values ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10)", Values(userLong, id));
            return id;
        }

        public static void Update(Access access, UserLong userLong)
        {
            // Uses the same $1 to $9 as the insert, and $10 becomes the key, taken from
            // userLong.Id, so Id must already be set.
            access.Execute("update \"User\" set \"Username\" = $1, \"Password\" = $2, \"RoleId\" = $3, \"FirstName\" = $4, \"LastName\" = $5, " +
                           "\"IsEnabled\" = $6, \"Version\" = $7, \"Timestamp\" = $8, \"IsRemoved\" = $9 where \"Id\" = $10", Values(userLong, userLong.Id));
        }

        /// <summary>
        /// Both statements depend on this order; changing it needs both column lists changed with
        /// it.
        /// </summary>
        private static object[] Values(UserLong userLong, Guid id)
        {
            return new object[] { userLong.EmailAddress, userLong.Password, userLong.RoleId, userLong.FirstName, userLong.LastName,
                userLong.IsEnabled, userLong.Version, userLong.Timestamp, userLong.IsRemoved, id };
        }
    }
}
