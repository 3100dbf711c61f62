/*
 * Shared base for per-server admin objects. It holds the configuration manager plus fields that
 * subclasses fill in, and it routes ServerInfo and SaveConfig through the overridable
 * ServerConfigDB property. The constructor only sets m_cfm, so m_serverConfigDB stays unassigned
 * until a subclass sets it or overrides ServerConfigDB.
 */
using System;

namespace PELDEBEX.ServerCluster.Admin.Impl.Servers
{
    public abstract class ServerBaseBiz : MarshalByRefObject
    {
        protected PELDEBEX.ServerCluster.Server.Config.IConfigurationManager m_cfm;

        protected PELDEBEX.ServerCluster.Server.Config.IServerConfigDB m_serverConfigDB;

        protected PELDEBEX.ServerCluster.Server.ServerType m_serverType;

        protected string m_serviceName;

        protected PELDEBEX.ServerCluster.Admin.Interface.Servers.ServiceStatus m_serviceStatus;

        /// <summary>
        /// This property is virtual so a subclass can supply the config DB in another way.
        /// ServerInfo and SaveConfig both read through it rather than through the field.
        /// </summary>
        protected virtual PELDEBEX.ServerCluster.Server.Config.IServerConfigDB ServerConfigDB => m_serverConfigDB;

        public PELDEBEX.ServerCluster.Server.Config.IConfigurationItem ServerInfo => ServerConfigDB.ConfigurationItem;

        protected ServerBaseBiz(PELDEBEX.ServerCluster.Server.Config.IConfigurationManager configurationManager)
        {
            m_cfm = configurationManager;
        }

        public void SaveConfig(PELDEBEX.ServerCluster.Server.Config.IServerConfiguration serverConfiguration)
        {
            ServerConfigDB.SaveConfig(serverConfiguration);
        }

        /// <summary>
        /// A null lease means instances of every derived server object never expire.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
