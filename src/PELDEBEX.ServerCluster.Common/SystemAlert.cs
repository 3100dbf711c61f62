/*
 * A system alert: an Id and its message text.
 */
using System;

namespace PELDEBEX.ServerCluster.Common
{
    public class SystemAlert
    {
        public Guid Id { get; set; }

        public string Message { get; set; }
    }
}
