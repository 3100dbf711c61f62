/*
 * Browses and changes the local file system. Drive names come from the local machine's disk query,
 * and the other members act on a path passed in and return full paths.
 */
using System.IO;
using PELDEBEX.ServerCluster.Admin.Impl.Utilities;
using PELDEBEX.ServerCluster.Admin.Interface;
using PELDEBEX.ServerCluster.Admin.Interface.Exceptions;

namespace PELDEBEX.ServerCluster.Admin.Impl
{
    public class LocalDirectoryProvider : IDirectoryProvider
    {
        #region Implements of IDirectoryProvider

        public string[] Drives
        {
            get
            {
                // Any failure in the disk query surfaces here as a ServerConnectionException
                // thrown from Helper.
                var infos = Helper.GetHardDiskInfo();
                var results = new string[infos.Length];
                var i = 0;
                foreach (var info in infos)
                {
                    results[i++] = info.Name;
                }
                return results;
            }
        }

        public string[] GetChilds(string directoryName)
        {
            var info = new DirectoryInfo(directoryName);
            // Only immediate subdirectories are listed, and a directory that does not exist makes
            // GetDirectories throw.
            var dirs = info.GetDirectories();
            var results = new string[dirs.Length];
            var i = 0;
            foreach (var dir in dirs)
            {
                results[i++] = dir.FullName;
            }
            return results;
        }

        public string GetParent(string directoryName)
        {
            var info = new DirectoryInfo(directoryName);
            // A root such as a drive has no parent, so null is returned.
            return info.Parent != null ? info.Parent.FullName : null;
        }

        public void CreateDirectory(string directoryName)
        {
            Directory.CreateDirectory(directoryName);
        }

        public void Rename(string directoryName, string newDirectoryName)
        {
            var info = new DirectoryInfo(directoryName);
            // MoveTo can also relocate the directory to another path, not just rename it in place.
            info.MoveTo(newDirectoryName);
        }

        public void Delete(string directoryName)
        {
            // The true flag removes all files and subdirectories as well.
            Directory.Delete(directoryName, true);
        }

        #endregion
    }
}
