/*
 * Lists every server in the cluster and changes server ports. GetAllServersDataTable asks the
 * configuration manager for all servers, wraps each short record in a ServerConfigLong, and
 * converts the array into a DataTable for display. UpdateServerPort looks up one server's config
 * by type, sets its ports, and saves through that same config object.
 */
using System;
using System.Data;
using PELDEBEX.ServerCluster.Admin.Interface.Servers;
using PELDEBEX.ServerCluster.Admin.Interface.Utilities;
using PELDEBEX.ServerCluster.Server;
using PELDEBEX.ServerCluster.Server.Config;

namespace PELDEBEX.ServerCluster.Admin.Impl.Servers
{
    public class ServerOverviewBiz : MarshalByRefObject, PELDEBEX.ServerCluster.Admin.Interface.Servers.IServerOverviewBiz
    {
        private readonly PELDEBEX.ServerCluster.Server.Config.IConfigurationManager _configurationManager;

        public ServerOverviewBiz(PELDEBEX.ServerCluster.Server.Config.IConfigurationManager cfm)
        {
            _configurationManager = cfm;
        }

        public DataTable GetAllServersDataTable()
        {
            return Helper.ConvertObjectArrayToDataTable(GetServerLongLists());
        }

        public void UpdateServerPort(ServerType serverType, int tcpPort, int httpPort)
        {
            // Only the Application server gets an HTTP port. For every other type httpPort is
            // ignored and only TcpPort changes.
            if (serverType == ServerType.Application)
            {
                // The cast assumes GetServer returns an IApplicationServerDB for
                // ServerType.Application; any other object throws InvalidCastException here.
                PELDEBEX.ServerCluster.Server.Config.IApplicationServerDB applicationServerDB = (PELDEBEX.ServerCluster.Server.Config.IApplicationServerDB)GetServerConfig(serverType);
                applicationServerDB.Config.HttpPort = httpPort;
                applicationServerDB.ConfigBase.TcpPort = tcpPort;
                // Saving after both assignments writes the HTTP and TCP ports in a single
                // SaveConfig call.
                applicationServerDB.SaveConfig();
            }
            else
            {
                PELDEBEX.ServerCluster.Server.Config.IServerConfigDB server = GetServerConfig(serverType);
                server.ConfigBase.TcpPort = tcpPort;
                server.SaveConfig();
            }
        }

        private ServerConfigLong[] GetServerLongLists()
        {
            PELDEBEX.ServerCluster.Server.Config.IServerShort[] allServers = _configurationManager.GetAllServers();
            // One entry per server, in the order GetAllServers returned them; with zero servers
            // the array is empty.
            ServerConfigLong[] serverConfigs = new ServerConfigLong[allServers.Length];
            for (int i = 0; i < allServers.Length; i++)
            {
                serverConfigs[i] = new ServerConfigLong(allServers[i]);
            }
            return serverConfigs;
        }

        private PELDEBEX.ServerCluster.Server.Config.IServerConfigDB GetServerConfig(ServerType serverType)
        {
            return _configurationManager.GetServer(serverType);
        }

        /// <summary>
        /// A null lease keeps this remoting object from expiring.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
