using System;
using System.IO;
using System.Linq;
using PELDEBEX.ServerCluster.Admin.Impl.Utilities;
using PELDEBEX.ServerCluster.Admin.Interface;
using PELDEBEX.ServerCluster.Admin.Interface.CommonItems;
using PELDEBEX.ServerCluster.Admin.Interface.Exceptions;
using Xunit;

namespace PELDEBEX.ServerCluster.Admin.Impl.Tests
{
    public class MachineTests
    {
        [Fact]
        public void Helper_reports_this_machine()
        {
            var root = Helper.GetHardDiskInfo().Single(d => d.Name == "/");

            Assert.True(root.Size > 0 && root.FreeDiskSpace <= root.Size);
            Assert.Contains("127.0.0.1", Helper.GetIps());
            Assert.Contains(Environment.MachineName, Helper.GetMachineInfo());
            Assert.Contains("Germany", Helper.GetCountryList());
        }

        [Fact]
        public void Helper_wraps_an_unreachable_server_in_ServerConnectionException()
        {
            Assert.Throws<ServerConnectionException>(() => Helper.GetHardDiskInfo("unreachable"));
            Assert.Throws<ServerConnectionException>(() => Helper.GetMachineInfo("unreachable"));
            Assert.Throws<ServerConnectionException>(() => Helper.GetIps("unreachable"));
        }

        [Fact]
        public void Disk_html_shows_the_used_space_of_the_total()
        {
            var html = Helper.ShowDiskInfo(new[] { new DiskInfo("C:", 100f * 1024 * 1024 * 1024, 25f * 1024 * 1024 * 1024) });

            Assert.Contains("C:\\ <b>75.0 GB used</b> (of 100.0 GB)", html);
            Assert.Contains("class=\"bar\" style=\"width: 75%\"", html);
            Assert.Contains("class=\"bar-rest\" style=\"width: 25%\"", html);
            Assert.Equal("", Helper.ShowDiskInfo(new DiskInfo[0]));
        }

        [Fact]
        public void Directories_are_created_listed_renamed_and_deleted()
        {
            IDirectoryProvider directoryProvider = new LocalDirectoryProvider();
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            var child = Path.Combine(folder, "a");
            var renamed = Path.Combine(folder, "b");

            directoryProvider.CreateDirectory(child);
            Assert.Equal(new[] { child }, directoryProvider.GetChilds(folder));
            directoryProvider.Rename(child, renamed);
            Assert.Equal(new[] { renamed }, directoryProvider.GetChilds(folder));
            Assert.Equal(folder, directoryProvider.GetParent(renamed));
            Assert.Null(directoryProvider.GetParent("/"));
            Assert.Contains("/", directoryProvider.Drives);
            directoryProvider.Delete(folder);
            Assert.False(Directory.Exists(folder));
        }
    }
}
