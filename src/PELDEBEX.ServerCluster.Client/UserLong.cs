/*
 * A full user record with its password, role, names, enabled flag, version, timestamp and removal
 * flag. Its fields match the "User" columns, and EmailAddress is written to "Username".
 */
using System;

namespace PELDEBEX.ServerCluster.Client
{
    public class UserLong
    {
        public Guid Id { get; set; }

        public string EmailAddress { get; set; }

        public string Password { get; set; }

        public Guid RoleId { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public bool IsEnabled { get; set; }

        public int Version { get; set; }

        public DateTime Timestamp { get; set; }

        public bool IsRemoved { get; set; }
    }
}
