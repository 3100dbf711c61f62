/*
 * Reads and writes two settings objects for SMS sending, the InfoFlo-specific one and the general
 * SMS one, each through its own injected service. Getters block on .Result and setters on .Wait().
 * Either way, the remoting call only returns once the service's task has finished.
 */
using System;

namespace PELDEBEX.ServerCluster.Admin.Impl.Servers
{
    public sealed class InfoFloSMSServerBiz : MarshalByRefObject, PELDEBEX.ServerCluster.Admin.Interface.Servers.IInfoFloSMSServerBiz
    {
        private readonly PELDEBEX.ServerCluster.Module.IInfoFloSMSSettingService m_infoFloSMSSettingService;

        private readonly PELDEBEX.ServerCluster.Module.ISMSSettingService m_smsSettingService;

        public InfoFloSMSServerBiz(PELDEBEX.ServerCluster.Module.IInfoFloSMSSettingService infoFloSMSSettingService, PELDEBEX.ServerCluster.Module.ISMSSettingService smsSettingService)
        {
            m_infoFloSMSSettingService = infoFloSMSSettingService;
            m_smsSettingService = smsSettingService;
        }

        public PELDEBEX.ServerCluster.Module.InfoFloSMSSetting GetInfoFloSMSSetting()
        {
            return m_infoFloSMSSettingService.Get().Result;
        }

        public void SetInfoFloSMSSetting(PELDEBEX.ServerCluster.Module.InfoFloSMSSetting infoFloSMSSetting)
        {
            // Waiting here means a failed save reaches the admin caller as an exception instead of
            // being dropped.
            m_infoFloSMSSettingService.SaveOrUpdate(infoFloSMSSetting).Wait();
        }

        public PELDEBEX.ServerCluster.Module.SMSSetting GetSMSSetting()
        {
            return m_smsSettingService.Get().Result;
        }

        public void SetSMSSetting(PELDEBEX.ServerCluster.Module.SMSSetting smsSetting)
        {
            // Same pattern as SetInfoFloSMSSetting, but for the general SMS settings service.
            m_smsSettingService.SaveOrUpdate(smsSetting).Wait();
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
