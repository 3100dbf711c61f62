/*
 * Checks the admin Biz classes for servers, server settings, forms, SMTP, the InfoFlo mobile
 * account and SMS. Each Biz gets either a ConfigurationManager or this test class itself as its
 * service. The explicit interface members at the end back those services with dictionaries, a call
 * log and single fields. Each test then asserts that a Biz passes objects through unchanged
 * (Assert.Same) or calls its service with the expected arguments. xUnit builds a new instance for
 * each test, so that state starts empty every time, and some members throw on a missing or
 * duplicate key, which fixes the order of calls inside a test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PELDEBEX.ServerCluster.Admin.Impl.SecurityServices;
using PELDEBEX.ServerCluster.Admin.Impl.Servers;
using PELDEBEX.ServerCluster.Admin.Interface.SecurityServices;
using PELDEBEX.ServerCluster.Admin.Interface.Servers;
using PELDEBEX.ServerCluster.Email;
using PELDEBEX.ServerCluster.Module;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Server;
using PELDEBEX.ServerCluster.Server.Config;
using PELDEBEX.ServerCluster.Sync.WordPress;
using Xunit;

namespace PELDEBEX.ServerCluster.Admin.Impl.Tests
{
    /// <summary>
    /// The Biz classes that work through the services the admin service hands in.
    /// </summary>
    public class ServerBizTests : IServerSettingDao, IFormConfigDao, ISmtpConfigurationDao, IWordPressConfigService,
        IInfoFloSMSSettingService, ISMSSettingService, IUserSMSNumberService, ISMSPhoneNumberService
    {
        /// <summary>
        /// Server configuration that both server Biz classes read from; the tests then check its
        /// Saved and Saves members to see which server entry a Biz wrote to.
        /// </summary>
        private readonly ConfigurationManager m_cfm = new ConfigurationManager();
        /// <summary>
        /// Backs IServerSettingDao by key; its indexer throws on an unknown key, so a test must put
        /// a key in before a Biz reads it.
        /// </summary>
        private readonly Dictionary<string, ServerSetting> m_settings = new Dictionary<string, ServerSetting>();
        private readonly Dictionary<Guid, FormConfig> m_formConfigs = new Dictionary<Guid, FormConfig>();
        /// <summary>
        /// Backs IUserSMSNumberService by id.
        /// </summary>
        private readonly Dictionary<Guid, UserSMSNumber> m_smsNumbers = new Dictionary<Guid, UserSMSNumber>();
        /// <summary>
        /// Records each ISmtpConfigurationDao.Update call as text, so the SMTP test can assert the
        /// exact arguments that reached the service.
        /// </summary>
        private readonly List<string> m_calls = new List<string>();
        /// <summary>
        /// Single slots holding the last value saved through the WordPress, InfoFlo SMS and SMS
        /// services; they start null.
        /// </summary>
        private WordPressAccount m_account;
        private InfoFloSMSSetting m_infoFloSMSSetting;
        private SMSSetting m_smsSetting;

        [Fact]
        public void Application_and_AudioVisual_server_bizs_work_on_their_own_server()
        {
            IApplicationServerBiz applicationServerBiz = new ApplicationServerBiz(m_cfm);
            IAudioVisualServerBiz audioVisualServerBiz = new AudioVisualServerBiz(m_cfm);

            // Each Biz must expose the very configuration object of its own server, not another
            // one, and the application Biz must expose its server entry as ServerInfo.
            Assert.Same(m_cfm.Application.Configuration, applicationServerBiz.Config);
            Assert.Same(m_cfm.AudioVisual.Configuration, audioVisualServerBiz.Config);
            Assert.Same(m_cfm.Application, ((ServerBaseBiz)applicationServerBiz).ServerInfo);
            ((ServerBaseBiz)audioVisualServerBiz).SaveConfig(audioVisualServerBiz.Config);
            Assert.Same(m_cfm.AudioVisual.Configuration, m_cfm.AudioVisual.Saved);
            Assert.Null(m_cfm.Application.Saved);
        }

        [Fact]
        public void Server_overview_lists_the_servers_and_updates_the_http_port_of_the_application_server_only()
        {
            IServerOverviewBiz serverOverviewBiz = new ServerOverviewBiz(m_cfm);

            // Both servers get a port and an HTTP port, but the table keeps the HTTP port only for
            // the application server: Application reads 9000 and 8080, AudioVisual reads 9001 and
            // 0, while each server is still saved exactly once.
            serverOverviewBiz.UpdateServerPort(ServerType.Application, 9000, 8080);
            serverOverviewBiz.UpdateServerPort(ServerType.AudioVisual, 9001, 8081);

            var table = serverOverviewBiz.GetAllServersDataTable();
            Assert.Equal(new object[] { (int)ServerType.Application, 9000, 8080 }, table.Rows[0].ItemArray);
            Assert.Equal(new object[] { (int)ServerType.AudioVisual, 9001, 0 }, table.Rows[1].ItemArray);
            Assert.Equal(1, m_cfm.Application.Saves);
            Assert.Equal(1, m_cfm.AudioVisual.Saves);
        }

        [Fact]
        public void Server_settings_are_saved_and_read_by_key()
        {
            // The Biz gets this class as its IServerSettingDao, so the value goes into m_settings
            // and comes back under key "a".
            IServerSettingBiz serverSettingBiz = new ServerSettingBiz(this);

            serverSettingBiz.SaveOrUpdate(new ServerSetting { Key = "a", Value = "1" });

            Assert.Equal("1", serverSettingBiz.Get("a").Value);
        }

        [Theory]
        [InlineData(null, true)]
        [InlineData("false", false)]
        public void Encrypted_channel_setting_reads_its_value_or_the_default(string value, bool expected)
        {
            IChannelConfigurationBiz channelConfigurationBiz = new ChannelConfigurationBiz(new ServerSettingBiz(this));
            // The key is stored before Get because the dictionary indexer throws on a missing key;
            // a null value yields the default true, "false" yields false, and saving the opposite
            // must then read back as the opposite.
            m_settings["use.encrypt.channel"] = new ServerSetting { Key = "use.encrypt.channel", Value = value };

            Assert.Equal(expected, channelConfigurationBiz.Get());
            channelConfigurationBiz.SaveOrUpdate(!expected);
            Assert.Equal(!expected, channelConfigurationBiz.Get());
        }

        [Fact]
        public void Form_configurations_are_saved_updated_listed_and_deleted()
        {
            IFormConfigBiz formConfigBiz = new FormConfigBiz(this);
            var formConfig = new FormConfig { Id = Guid.NewGuid() };

            // Save has to come first because the backing Dictionary.Add throws on an existing id,
            // while Update overwrites by id; after Delete the list is empty.
            formConfigBiz.Save(formConfig);
            formConfigBiz.Update(formConfig);
            Assert.Same(formConfig, formConfigBiz.Get(formConfig.Id));
            Assert.Single(formConfigBiz.LoadAll());
            formConfigBiz.Delete(formConfig.Id);
            Assert.Empty(formConfigBiz.LoadAll());
        }

        [Fact]
        public void Smtp_configurations_are_listed_as_a_table_and_updated()
        {
            ISmtpConfigurationBiz smtpConfigurationBiz = new SmtpConfigurationBiz(this);

            // The service always lists one configuration named mail1, so row 0 shows it; Update
            // must reach the service once with the same name and limit, logged as "update mail1
            // 4".
            smtpConfigurationBiz.Update("mail1", 4);

            Assert.Equal("mail1", smtpConfigurationBiz.GetAllDataTable().Rows[0]["ServerName"]);
            Assert.Equal(new[] { "update mail1 4" }, m_calls);
        }

        [Fact]
        public void InfoFlo_mobile_account_is_saved_and_read()
        {
            IInfoFloMobileConfigBiz infoFloMobileConfigBiz = new InfoFloMobileConfigBiz(this);
            var account = new WordPressAccount();

            infoFloMobileConfigBiz.SaveOrUpdate(account);

            Assert.Same(account, infoFloMobileConfigBiz.Get());
        }

        [Fact]
        public void InfoFlo_SMS_and_SMS_settings_are_saved_and_read()
        {
            // Gets this class for both setting services, so each setting lands in its own field
            // and must come back as the same object.
            IInfoFloSMSServerBiz infoFloSMSServerBiz = new InfoFloSMSServerBiz(this, this);
            var infoFloSMSSetting = new InfoFloSMSSetting();
            var smsSetting = new SMSSetting();

            infoFloSMSServerBiz.SetInfoFloSMSSetting(infoFloSMSSetting);
            infoFloSMSServerBiz.SetSMSSetting(smsSetting);

            Assert.Same(infoFloSMSSetting, infoFloSMSServerBiz.GetInfoFloSMSSetting());
            Assert.Same(smsSetting, infoFloSMSServerBiz.GetSMSSetting());
        }

        [Fact]
        public void User_SMS_numbers_are_saved_read_and_deleted()
        {
            // This class serves as both the user SMS number service and the phone number service.
            IUserSMSNumberBiz userSMSNumberBiz = new UserSMSNumberBiz(this, this);
            var number = new UserSMSNumber { Id = Guid.NewGuid() };

            userSMSNumberBiz.SaveOrUpdate(number);
            Assert.Same(number, userSMSNumberBiz.Get(number.Id));
            // The service ignores the user id and returns every stored number, so a fresh id still
            // finds the one saved number; the phone number list is the fixed single entry
            // +4930123.
            Assert.Same(number, userSMSNumberBiz.GetByUserId(Guid.NewGuid()).Single());
            Assert.Equal(new[] { "+4930123" }, userSMSNumberBiz.LoadAllSMSNumbers());
            userSMSNumberBiz.Delete(number.Id);
            // Get after Delete is null because the service uses GetValueOrDefault instead of
            // throwing on a missing id.
            Assert.Null(userSMSNumberBiz.Get(number.Id));
        }

        #region The services handed in

        /// <summary>
        /// Throws KeyNotFoundException for an unknown key.
        /// </summary>
        ServerSetting IServerSettingDao.Get(string key) => m_settings[key];

        void IServerSettingDao.SaveOrUpdate(ServerSetting serverSetting) => m_settings[serverSetting.Key] = serverSetting;

        FormConfig IFormConfigDao.Get(Guid id) => m_formConfigs[id];

        /// <summary>
        /// Add throws ArgumentException when the id is already present.
        /// </summary>
        void IFormConfigDao.Save(FormConfig formConfig) => m_formConfigs.Add(formConfig.Id, formConfig);

        void IFormConfigDao.Update(FormConfig formConfig) => m_formConfigs[formConfig.Id] = formConfig;

        IList<FormConfig> IFormConfigDao.LoadAll() => m_formConfigs.Values.ToList();

        void IFormConfigDao.Delete(Guid id) => m_formConfigs.Remove(id);

        /// <summary>
        /// Returns a new single-item list on each call, unaffected by Update.
        /// </summary>
        IList<SmtpConfiguration> ISmtpConfigurationDao.LoadAll() => new[] { new SmtpConfiguration { ServerName = "mail1" } };

        void ISmtpConfigurationDao.Update(string serverName, int maxConcurrence) => m_calls.Add($"update {serverName} {maxConcurrence}");

        WordPressAccount IWordPressConfigService.Get() => m_account;

        void IWordPressConfigService.SaveOrUpdate(WordPressAccount account) => m_account = account;

        /// <summary>
        /// Task.FromResult hands back an already completed task, so these asynchronous members
        /// finish synchronously; SaveOrUpdate assigns the field inside that call.
        /// </summary>
        Task<InfoFloSMSSetting> IInfoFloSMSSettingService.Get() => Task.FromResult(m_infoFloSMSSetting);

        Task IInfoFloSMSSettingService.SaveOrUpdate(InfoFloSMSSetting infoFloSMSSetting) => Task.FromResult(m_infoFloSMSSetting = infoFloSMSSetting);

        Task<SMSSetting> ISMSSettingService.Get() => Task.FromResult(m_smsSetting);

        Task ISMSSettingService.SaveOrUpdate(SMSSetting smsSetting) => Task.FromResult(m_smsSetting = smsSetting);

        UserSMSNumber IUserSMSNumberService.Get(Guid id) => m_smsNumbers.GetValueOrDefault(id);

        /// <summary>
        /// Ignores userId and returns all stored numbers.
        /// </summary>
        Task<IList<UserSMSNumber>> IUserSMSNumberService.LoadAllByUserId(Guid userId) => Task.FromResult<IList<UserSMSNumber>>(m_smsNumbers.Values.ToList());

        void IUserSMSNumberService.SaveOrUpdate(UserSMSNumber userSMSNumber) => m_smsNumbers[userSMSNumber.Id] = userSMSNumber;

        void IUserSMSNumberService.Delete(Guid id) => m_smsNumbers.Remove(id);

        Task<IList<string>> ISMSPhoneNumberService.LoadAll() => Task.FromResult<IList<string>>(new[] { "+4930123" });

        #endregion
    }
}
