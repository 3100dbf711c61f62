using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PELDEBEX.ServerCluster.License;
using PELDEBEX.ServerCluster.Module;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Permission;
using PELDEBEX.ServerCluster.Server;
using PELDEBEX.ServerCluster.Server.Config;

namespace PELDEBEX.ServerCluster.Admin.Impl.Tests
{
    /// <summary>
    /// A licence proxy of the tests' own: it grants the given number of users and client features.
    /// </summary>
    public class GrantingLicenseProxy : ILicenseProxy
    {
        private readonly int m_userLimit;

        public GrantingLicenseProxy(int userLimit, params ClientFeature[] clientFeatures)
        {
            m_userLimit = userLimit;
            LicenseFileItem = new LicenseFileItem { ClientFeatures = clientFeatures, ServerFeatures = new List<ServerFeature>() };
        }

        public LicenseFileItem LicenseFileItem { get; }

        public LicenseFileItem GetLicenseFileItem() => LicenseFileItem;

        public bool ValidateUserLimit(int userCount) => userCount < m_userLimit;
    }

    public class UserLicenseService : IUserLicenseService
    {
        public readonly Dictionary<Guid, UserLicense> Licenses = new Dictionary<Guid, UserLicense>();

        public UserLicense LoadByUserId(Guid userId) => Licenses.GetValueOrDefault(userId);

        public IEnumerable<UserLicense> LoadAll() => Licenses.Values;

        public void Save(UserLicense userLicense) => Licenses.Add(userLicense.UserId, userLicense);

        public void Update(UserLicense userLicense) => Licenses[userLicense.UserId] = userLicense;

        public void Delete(UserLicense userLicense) => Licenses.Remove(userLicense.UserId);

        public void DeleteByUserId(Guid userId) => Licenses.Remove(userId);
    }

    public class PermissionService : IPermissionService
    {
        public void InitCache()
        {
        }
    }

    public class Account : AccountBase
    {
    }

    public class AccountAggregateService : IAccountAggregateService
    {
        public readonly List<AccountBase> Accounts = new List<AccountBase>();

        public UpdateBag<AccountBase> LastUpdate;

        public IList<AccountBase> LoadAll(Guid userId, bool returnAll) => Accounts.Where(a => returnAll || a.Enabled).ToList();

        public Task Update(UpdateBag<AccountBase> updateBag)
        {
            LastUpdate = updateBag;
            return Task.CompletedTask;
        }
    }

    public class ServerConfiguration : IApplicationServerConfiguration, IAudioVisualServerConfiguration
    {
        public int TcpPort { get; set; }

        public int HttpPort { get; set; }
    }

    public class ServerDB : IApplicationServerDB, IAudioVisualServerDB, IServerShort, IConfigurationItem
    {
        public readonly ServerConfiguration Configuration = new ServerConfiguration();

        public int Saves;

        public ServerDB(ServerType serverType)
        {
            ServerType = serverType;
        }

        public ServerType ServerType { get; }

        public int TcpPort => Configuration.TcpPort;

        public int HttpPort => Configuration.HttpPort;

        public IConfigurationItem ConfigurationItem => this;

        public IServerConfiguration ConfigBase => Configuration;

        public IServerConfiguration Saved;

        IApplicationServerConfiguration IApplicationServerDB.Config => Configuration;

        IAudioVisualServerConfiguration IAudioVisualServerDB.Config => Configuration;

        public void SaveConfig(IServerConfiguration serverConfiguration) => Saved = serverConfiguration;

        public void SaveConfig() => Saves++;
    }

    public class ConfigurationManager : IConfigurationManager
    {
        public readonly ServerDB Application = new ServerDB(ServerType.Application);

        public readonly ServerDB AudioVisual = new ServerDB(ServerType.AudioVisual);

        public IApplicationServerDB ApplicationServerDB => Application;

        public IAudioVisualServerDB AudioVisualServerDB => AudioVisual;

        public IServerShort[] GetAllServers() => new IServerShort[] { Application, AudioVisual };

        public IServerConfigDB GetServer(ServerType serverType) => serverType == ServerType.Application ? Application : AudioVisual;
    }
}
