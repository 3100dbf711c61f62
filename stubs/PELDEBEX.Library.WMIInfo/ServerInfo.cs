// Stand-in for the WMI library (PELDEBEX.Library.WMIInfo), which queries Windows machines.
// It answers for this machine only, from .NET; any other server name fails as an unreachable host would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace PELDEBEX.Library.WMIInfo
{
    public class ServerInfo
    {
        public IList<IDictionary<string, string>> GetDiskInfo(string serverName, string username, string password)
        {
            CheckServer(serverName);
            return DriveInfo.GetDrives()
                .Where(d => d.IsReady && d.DriveType == DriveType.Fixed)
                .Select(d => (IDictionary<string, string>)new Dictionary<string, string>
                {
                    { "Name", d.Name },
                    { "Size", d.TotalSize.ToString(CultureInfo.InvariantCulture) },
                    { "FreeSpace", d.AvailableFreeSpace.ToString(CultureInfo.InvariantCulture) }
                })
                .ToList();
        }

        public string GetSystemInfo(string serverName, string username, string password)
        {
            CheckServer(serverName);
            return $"{Environment.MachineName}: {RuntimeInformation.OSDescription} ({RuntimeInformation.OSArchitecture}), " +
                   $"{Environment.ProcessorCount} processors, {RuntimeInformation.FrameworkDescription}";
        }

        public string GetIPs(string serverName, string username, string password)
        {
            CheckServer(serverName);
            return string.Join(",", NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork)
                .Select(a => a.Address.ToString()));
        }

        private static void CheckServer(string serverName)
        {
            if (!string.Equals(serverName, Environment.MachineName, StringComparison.OrdinalIgnoreCase)
                && !string.Equals(serverName, "localhost", StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException($"The server {serverName} can not be reached.");
            }
        }
    }
}
