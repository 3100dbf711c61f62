/*
 * Stores and reads a single on/off flag under the key "use.encrypt.channel" through the server
 * setting service passed to the constructor.
 */
using System;
using PELDEBEX.ServerCluster.Admin.Interface.Servers;
using PELDEBEX.ServerCluster.Server;

namespace PELDEBEX.ServerCluster.Admin.Impl.Servers
{
    /// <summary>
    /// ChannelConfigurationBiz
    /// </summary>
    public class ChannelConfigurationBiz : MarshalByRefObject, IChannelConfigurationBiz
    {
        #region Private Member

        private readonly IServerSettingBiz m_serverSettingBiz;

        #endregion

        #region Constructor

        public ChannelConfigurationBiz(IServerSettingBiz serverSettingBiz)
        {
            m_serverSettingBiz = serverSettingBiz;
        }

        #endregion

        #region Implements of IChannelConfigurationBiz


        public void SaveOrUpdate(bool useEncryptChannel)
        {
            // Saved as lowercase text, so true is stored as "true" rather than the "True" that
            // bool.ToString gives.
            var setting = new ServerSetting()
            {
                Key = "use.encrypt.channel",
                Value = useEncryptChannel.ToString().ToLowerInvariant()
            };
            m_serverSettingBiz.SaveOrUpdate(setting);
        }


        public bool Get()
        {
            var useEncryptChannelSetting = m_serverSettingBiz.Get("use.encrypt.channel");
            // A stored value counts as on only if it equals "true" ignoring case. With no stored
            // value, the result falls back to whether Constants.UserUpperLimit exceeds 1.
            return useEncryptChannelSetting.Value != null
                ? string.Compare(useEncryptChannelSetting.Value, "true", StringComparison.OrdinalIgnoreCase) == 0 :
                Constants.UserUpperLimit > 1;
        }


        #endregion

        #region Others

        /// <summary>
        /// A null lease keeps this remoted instance alive indefinitely.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        #endregion
    }
}
