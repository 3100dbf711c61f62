/*
 * Exceptions that the admin Biz classes raise, each carrying a message. ServerConnectionException
 * also keeps the underlying failure as InnerException, so the original cause and stack trace stay
 * available to callers.
 */
using System;

namespace PELDEBEX.ServerCluster.Admin.Interface.Exceptions
{
    public class RoleDeleteException : Exception
    {
        public RoleDeleteException(string message) : base(message)
        {
        }
    }

    public class UserCreateException : Exception
    {
        public UserCreateException(string message) : base(message)
        {
        }
    }

    public class UserNotExistsException : Exception
    {
        public UserNotExistsException(string message) : base(message)
        {
        }
    }

    public class ServerConnectionException : Exception
    {
        public ServerConnectionException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
