/*
 * Specialises the shared server administration base for the application server. The constructor
 * fixes the service name and server type, and the two properties expose that server's
 * configuration store and its typed configuration.
 */
using PELDEBEX.ServerCluster.Admin.Interface.Servers;
using PELDEBEX.ServerCluster.Server;
using PELDEBEX.ServerCluster.Server.Config;

namespace PELDEBEX.ServerCluster.Admin.Impl.Servers
{
    public sealed class ApplicationServerBiz : ServerBaseBiz, IApplicationServerBiz
    {
        public ApplicationServerBiz(IConfigurationManager configurationManager)
            : base(configurationManager)
        {
            // The name of App Server service.
            m_serviceName = "PELDEBEX Server Cluster App Server";
            m_serverType = ServerType.Application;
        }

        #region Overrides of ServerBaseBiz

        protected override IServerConfigDB ServerConfigDB
        {
            // Resolved from m_cfm on first access and kept in the inherited field, so later reads
            // reuse the same store.
            get { return m_serverConfigDB ?? (m_serverConfigDB = m_cfm.ApplicationServerDB); }
        }

        #endregion

        #region Implements of IApplicationServerBiz
        public IApplicationServerConfiguration Config
        {
            // The cast requires ServerConfigDB to yield an IApplicationServerDB.
            get { return ((IApplicationServerDB)ServerConfigDB).Config; }
        }

        #endregion
    }
}
