/*
 * Contracts for the server-side admin pages: configuration access for the application and
 * audio-visual servers, categories, form configs, index status, WordPress sync settings and
 * verification, SMS settings, the server overview, server settings, SMTP limits and system alerts.
 * Read methods return either typed lists or DataTables for the same records. Writes come either as
 * Save plus Update pairs or as a single SaveOrUpdate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PELDEBEX.ServerCluster.Common;
using PELDEBEX.ServerCluster.Email;
using PELDEBEX.ServerCluster.Entity;
using PELDEBEX.ServerCluster.Module;
using PELDEBEX.ServerCluster.Search;
using PELDEBEX.ServerCluster.Server;
using PELDEBEX.ServerCluster.Server.Config;
using PELDEBEX.ServerCluster.Sync.WordPress;

namespace PELDEBEX.ServerCluster.Admin.Interface.Servers
{
    public enum ServiceStatus
    {
    }

    public interface IApplicationServerBiz
    {
        IApplicationServerConfiguration Config { get; }
    }

    public interface IAudioVisualServerBiz
    {
        IAudioVisualServerConfiguration Config { get; }
    }

    public interface ICategoryBiz
    {
        IList<Category> LoadAll();

        Category FindById(Guid id);
    }

    public interface IChannelConfigurationBiz
    {
        /// <summary>
        /// The channel configuration is a single flag; Get returns the value that SaveOrUpdate
        /// stores.
        /// </summary>
        void SaveOrUpdate(bool useEncryptChannel);

        bool Get();
    }

    public interface IFormConfigBiz
    {
        FormConfig Get(Guid id);

        void Save(FormConfig formConfig);

        void Update(FormConfig formConfig);

        IList<FormConfig> LoadAll();

        void Delete(Guid id);
    }

    public interface IIndexStatusBiz
    {
        IList<IndexStatus> LoadAll();

        DataTable LoadAllDataTable();
    }

    public interface IInfoFloMobileConfigBiz
    {
        WordPressAccount Get();

        void SaveOrUpdate(WordPressAccount account);
    }

    public interface IInfoFloMobileVerifyBiz
    {
        /// <summary>
        /// Returns one VerifyResponse covering every record kind checked against the given
        /// WordPress configuration.
        /// </summary>
        VerifyResponse VerifyAll(WordPressConfig wordPressConfig);
    }

    public interface IInfoFloSMSServerBiz
    {
        InfoFloSMSSetting GetInfoFloSMSSetting();

        void SetInfoFloSMSSetting(InfoFloSMSSetting infoFloSMSSetting);

        SMSSetting GetSMSSetting();

        void SetSMSSetting(SMSSetting smsSetting);
    }

    public interface IServerOverviewBiz
    {
        DataTable GetAllServersDataTable();

        /// <summary>
        /// Both ports are set in one call for the server of the given type.
        /// </summary>
        void UpdateServerPort(ServerType serverType, int tcpPort, int httpPort);
    }

    public interface IServerSettingBiz
    {
        /// <summary>
        /// Settings are looked up by a string key.
        /// </summary>
        ServerSetting Get(string key);

        void SaveOrUpdate(ServerSetting serverSetting);
    }

    public interface ISmtpConfigurationBiz
    {
        DataTable GetAllDataTable();

        /// <summary>
        /// Has the same signature as ISmtpConfigurationDao.Update, keyed by server name.
        /// </summary>
        void Update(string serverName, int maxConcurrence);
    }

    public interface ISystemAlertBiz
    {
        IList<SystemAlert> LoadAll();

        DataTable LoadAllDataTable();
    }
}
