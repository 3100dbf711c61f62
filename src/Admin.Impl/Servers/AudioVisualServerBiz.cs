/*
 * Specialises the shared server administration base for the audio visual server. The constructor
 * fixes the service name and server type, and the two properties expose that server's
 * configuration store and its typed configuration.
 */
using PELDEBEX.ServerCluster.Admin.Interface.Servers;
using PELDEBEX.ServerCluster.Server;
using PELDEBEX.ServerCluster.Server.Config;

namespace PELDEBEX.ServerCluster.Admin.Impl.Servers
{
    public sealed class AudioVisualServerBiz : ServerBaseBiz, IAudioVisualServerBiz
    {
        public AudioVisualServerBiz(IConfigurationManager configurationManager) 
            : base(configurationManager)
        {
            // The name of Audio Visual Server service.
            m_serviceName = "PELDEBEX Server Cluster AudioVisual Server";
            m_serverType = ServerType.AudioVisual;
        }

        #region Overrides of ServerBaseBiz

        protected override IServerConfigDB ServerConfigDB
        {
            // Resolved from m_cfm on first access and kept in the inherited field, so later reads
            // reuse the same store.
            get { return m_serverConfigDB ?? (m_serverConfigDB = m_cfm.AudioVisualServerDB); }
        }

        #endregion

        #region Implements of IAudioVisualServerBiz
        public IAudioVisualServerConfiguration Config
        {
            // The cast requires ServerConfigDB to yield an IAudioVisualServerDB.
            get { return ((IAudioVisualServerDB)ServerConfigDB).Config; }
        }

        #endregion
    }
}
