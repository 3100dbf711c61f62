/*
 * Declares how server configuration is reached. IConfigurationManager exposes the application and
 * audio-visual stores directly, lists all servers in short form, and returns a store by
 * ServerType. Each store offers its item, a base configuration and two SaveConfig forms, one
 * taking a configuration and one taking none. The two derived stores add a Config typed for their
 * server. Form configs have their own DAO keyed by Guid, with separate Save and Update.
 */
using System;
using System.Collections.Generic;

namespace PELDEBEX.ServerCluster.Server.Config
{
    public interface IConfigurationManager
    {
        IApplicationServerDB ApplicationServerDB { get; }

        IAudioVisualServerDB AudioVisualServerDB { get; }

        IServerShort[] GetAllServers();

        /// <summary>
        /// ServerType has two members, Application and AudioVisual, matching the two typed stores
        /// exposed above.
        /// </summary>
        IServerConfigDB GetServer(ServerType serverType);
    }

    public interface IServerConfigDB
    {
        IConfigurationItem ConfigurationItem { get; }

        IServerConfiguration ConfigBase { get; }

        void SaveConfig(IServerConfiguration serverConfiguration);

        void SaveConfig();
    }

    public interface IApplicationServerDB : IServerConfigDB
    {
        IApplicationServerConfiguration Config { get; }
    }

    public interface IAudioVisualServerDB : IServerConfigDB
    {
        IAudioVisualServerConfiguration Config { get; }
    }

    public interface IServerConfiguration
    {
        int TcpPort { get; set; }
    }

    public interface IApplicationServerConfiguration : IServerConfiguration
    {
        int HttpPort { get; set; }
    }

    public interface IAudioVisualServerConfiguration : IServerConfiguration
    {
    }

    public interface IConfigurationItem
    {
    }

    public interface IServerShort
    {
        ServerType ServerType { get; }

        int TcpPort { get; }

        /// <summary>
        /// The short form carries HttpPort for every server, though only the application
        /// configuration declares one.
        /// </summary>
        int HttpPort { get; }
    }

    public class FormConfig
    {
        public Guid Id { get; set; }
    }

    public interface IFormConfigDao
    {
        FormConfig Get(Guid id);

        void Save(FormConfig formConfig);

        void Update(FormConfig formConfig);

        IList<FormConfig> LoadAll();

        void Delete(Guid id);
    }
}
