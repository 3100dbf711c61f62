/*
 * Works on the Session table through an Access that the caller supplies and disposes, so both
 * operations run inside whatever that Access spans.
 */
using System;
using System.Collections.Generic;
using PELDEBEX.ServerCluster.Database;

namespace PELDEBEX.ServerCluster.Session
{
    public class SessionLong
    {
        public Guid Id { get; set; }

        public Guid UserId { get; set; }
    }

    public static class SessionOps
    {
        public static void DeleteByUserId(Access access, Guid userId)
        {
            // Removes every session row of the user; a user with none simply affects no rows.
            access.Execute("delete from \"Session\" where \"UserId\" = $1", userId);
        }

        public static IList<SessionLong> ReadAll(Access access)
        {
            // Reads only the Id and UserId columns, for every session.
            return access.Query<SessionLong>("select \"Id\", \"UserId\" from \"Session\"");
        }
    }
}
