/*
 * Copies a server's type, TCP port and HTTP port out of an IServerShort when constructed. The
 * properties are read-only, so reassigning the source's properties later does not change this
 * copy.
 */
using PELDEBEX.ServerCluster.Server;
using PELDEBEX.ServerCluster.Server.Config;

namespace PELDEBEX.ServerCluster.Admin.Interface.Servers
{
    public class ServerConfigLong
    {
        public ServerConfigLong(IServerShort serverShort)
        {
            ServerType = serverShort.ServerType;
            TcpPort = serverShort.TcpPort;
            HttpPort = serverShort.HttpPort;
        }

        public ServerType ServerType { get; }

        public int TcpPort { get; }

        public int HttpPort { get; }
    }
}
