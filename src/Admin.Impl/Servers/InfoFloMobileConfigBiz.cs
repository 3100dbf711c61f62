/*
 * Lets remote callers read and save the WordPress account settings by delegating both calls to the
 * injected WordPress configuration service.
 */
using System;
using PELDEBEX.ServerCluster.Admin.Interface.Servers;
using PELDEBEX.ServerCluster.Module;
using PELDEBEX.ServerCluster.Server;
using PELDEBEX.ServerCluster.Sync.WordPress;

namespace PELDEBEX.ServerCluster.Admin.Impl.Servers
{
    public class InfoFloMobileConfigBiz : MarshalByRefObject, IInfoFloMobileConfigBiz
    {
        #region Private Member

        private readonly IWordPressConfigService m_wordPressConfigService;

        #endregion

        #region Constructor

        /// <summary>
        /// Both Get and SaveOrUpdate use this service without a null check.
        /// </summary>
        public InfoFloMobileConfigBiz(IWordPressConfigService wordPressConfigService)
        {
            m_wordPressConfigService = wordPressConfigService;
        }

        #endregion


        /// <summary>
        /// Null means an unlimited remoting lease, which keeps this instance alive while idle.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public WordPressAccount Get()
        {
            return m_wordPressConfigService.Get();
        }

        public void SaveOrUpdate(WordPressAccount account)
        {
            m_wordPressConfigService.SaveOrUpdate(account);
        }
    }
}
