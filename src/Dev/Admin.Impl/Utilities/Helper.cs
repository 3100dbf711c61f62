/*
 * Gathers machine facts through ServerInfo for a named server and renders disk usage as HTML. Each
 * query wraps any exception, including parse errors, in a ServerConnectionException that carries
 * the original message. The parameterless overloads pass Environment.MachineName with no
 * credentials.
 */
using System;
using PELDEBEX.Library.WMIInfo;
using PELDEBEX.ServerCluster.Admin.Interface.CommonItems;
using PELDEBEX.ServerCluster.Admin.Interface.Exceptions;
using PELDEBEX.ServerCluster.Property;
using PELDEBEX.Utils.Common;

namespace PELDEBEX.ServerCluster.Admin.Impl.Utilities
{
    public static class Helper
    {
        public static DiskInfo[] GetHardDiskInfo()
        {
            var machineName = Environment.MachineName;
            return GetHardDiskInfo(machineName);
        }

        /// <summary>
        /// The username and password default to null and are passed through unchanged to
        /// ServerInfo.
        /// </summary>
        public static DiskInfo[] GetHardDiskInfo(string serverName, string username = null, string password = null)
        {
            try
            {
                var serverInfo = new ServerInfo();
                // Each entry is read by the keys Name, Size and FreeSpace. Size and FreeSpace are
                // parsed from text into floats, so a non-numeric value ends in the catch.
                var diskInfos = serverInfo.GetDiskInfo(serverName, username, password);
                var diskInfoValues = new DiskInfo[diskInfos.Count];
                for (var i = 0; i < diskInfos.Count; i++)
                {
                    var info = diskInfos[i];
                    var name = info["Name"];
                    var size = float.Parse(info["Size"]);
                    var freeDiskSpace = float.Parse(info["FreeSpace"]);
                    diskInfoValues[i] = new DiskInfo(name, size, freeDiskSpace);
                }
                return diskInfoValues;
            }
            catch (Exception ex)
            {
                throw new ServerConnectionException(ex.Message, ex);
            }
        }
  
        public static string GetMachineInfo()
        {
            var machineName = Environment.MachineName;
            return GetMachineInfo(machineName);
        }

        public static string GetMachineInfo(string serverName, string username = null, string password = null)
        {
            try
            {
                var serverInfo = new ServerInfo();
                return serverInfo.GetSystemInfo(serverName, username, password);
            }
            catch (Exception ex)
            {
                throw new ServerConnectionException(ex.Message, ex);
            }
        }

        public static string[] GetIps()
        {
            var machineName = Environment.MachineName;
            return GetIps(machineName);
        }

        public static string[] GetIps(string serverName, string username = null, string password = null)
        {
            try
            {
                var serverInfo = new ServerInfo();
                // The result is a comma-separated list that may include the entry "false".
                var resultString = serverInfo.GetIPs(serverName, username, password);
                var ips = resultString.Split(',');
                // When "false" appears, the array is rebuilt one slot shorter, keeping every other
                // entry in order. For example, "x,false" becomes just "x".
                if (resultString.IndexOf("false", StringComparison.Ordinal) > -1)
                {
                    var newResults = new string[ips.Length - 1];
                    var i = 0;
                    foreach (var ip in ips)
                    {
                        if (ip != "false")
                        {
                            newResults[i++] = ip;
                        }
                    }
                    ips = newResults;
                }
                return ips;
            }
            catch (Exception ex)
            {
                throw new ServerConnectionException(ex.Message, ex);
            }
        }

        /// <summary>
        /// show disk info
        /// </summary>
        /// <param name="diskInfos"></param>
        /// <returns></returns>
        public static string ShowDiskInfo(DiskInfo[] diskInfos)
        {
            var diskInfoString = string.Empty;
            // An empty array yields an empty string with no wrapping div.
            if (diskInfos.Length > 0)
            {
                diskInfoString = "<div>";
                for (var i = 0; i < diskInfos.Length; i++)
                {
                    // The used share is a whole percent, truncated. Size 200 and FreeDiskSpace 50
                    // give (150 / 200) * 100 = 75, so the bar is 75% wide and both remaining spans
                    // are 25%.
                    var usedDisk = (int)(((diskInfos[i].Size - diskInfos[i].FreeDiskSpace) / diskInfos[i].Size) * 100);
                    diskInfoString += "<span class=\"col-sd-stor\">";
                    // The drive name is followed by a backslash. The used and total sizes are
                    // converted to Int64 before Format.FormatSize renders them.
                    diskInfoString += diskInfos[i].Name + "\\ <b>" + (Format.FormatSize(Convert.ToInt64(diskInfos[i].Size - diskInfos[i].FreeDiskSpace))) + " used</b> (of " + (Format.FormatSize(Convert.ToInt64(diskInfos[i].Size))) + ")";
                    diskInfoString += "</span>";
                    diskInfoString += "<span class=\"progress fixed width-100\">";
                    diskInfoString += "<span class=\"meter\">";
                    diskInfoString += "<span class=\"bar\" style=\"width: " + usedDisk.ToString() + "%\">";
                    diskInfoString += "</span>";
                    diskInfoString += "<span class=\"bar-rest\" style=\"width: " + (100 - usedDisk).ToString() + "%\">";
                    diskInfoString += "</span>";
                    diskInfoString += "</span>";
                    diskInfoString += "<span class=\"bar-x\" style=\"width: " + (100 - usedDisk).ToString() + "%\">";
                    diskInfoString += "</span>";
                    diskInfoString += "</span>";
                }

                // The closing div is added only once, after all drives.
                diskInfoString += "</div>";
            }
            return diskInfoString;
        }

        public static string[] GetCountryList()
        {
            return Constants.CountryList;
        }
    }
}
