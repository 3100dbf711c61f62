/*
 * Remotable pass-through for server settings looked up by key. Get and SaveOrUpdate forward
 * straight to the injected IServerSettingDao with no checks of their own.
 */
using System;
using PELDEBEX.ServerCluster.Server;
using PELDEBEX.ServerCluster.Server.Config;

namespace PELDEBEX.ServerCluster.Admin.Impl.Servers
{
    public class ServerSettingBiz : MarshalByRefObject, PELDEBEX.ServerCluster.Admin.Interface.Servers.IServerSettingBiz
    {
        private readonly IServerSettingDao _serverSettingDao;

        public ServerSettingBiz(IServerSettingDao serverSettingDao)
        {
            _serverSettingDao = serverSettingDao;
        }

        public ServerSetting Get(string key)
        {
            return _serverSettingDao.Get(key);
        }

        public void SaveOrUpdate(ServerSetting serverSetting)
        {
            _serverSettingDao.SaveOrUpdate(serverSetting);
        }

        /// <summary>
        /// A null lease keeps this remoting object alive for the life of the host.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
