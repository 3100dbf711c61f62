/*
 * Entity classes filled by Access.Query, which matches their property names to column names. User
 * has the same columns that the client-side UserOps writes. UserShort pairs a user's Id with the
 * address stored as Username.
 */
using System;

namespace PELDEBEX.ServerCluster.Entity
{
    public class Category
    {
        public Guid Id { get; set; }

        public string Path { get; set; }
    }

    public class Role
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }

    public class User
    {
        public Guid Id { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public Guid RoleId { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public bool IsEnabled { get; set; }

        public int Version { get; set; }

        public DateTime Timestamp { get; set; }

        public bool IsRemoved { get; set; }
    }

    public class UserShort
    {
        public Guid Id { get; set; }

        public string EmailAddress { get; set; }
    }
}
