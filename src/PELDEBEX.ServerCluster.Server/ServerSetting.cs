/*
 * Server settings are string key and value pairs, read by key and written through one SaveOrUpdate
 * call. ServerType names the two server kinds.
 */
namespace PELDEBEX.ServerCluster.Server
{
    public enum ServerType
    {
        Application,
        AudioVisual
    }

    public class ServerSetting
    {
        public string Key { get; set; }

        public string Value { get; set; }
    }

    public interface IServerSettingDao
    {
        ServerSetting Get(string key);

        void SaveOrUpdate(ServerSetting serverSetting);
    }
}
