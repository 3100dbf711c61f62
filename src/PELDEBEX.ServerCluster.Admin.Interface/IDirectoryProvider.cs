/*
 * Contract for browsing and changing a directory tree by path strings: drives, children, parent,
 * create, rename and delete.
 */
namespace PELDEBEX.ServerCluster.Admin.Interface
{
    public interface IDirectoryProvider
    {
        string[] Drives { get; }

        string[] GetChilds(string directoryName);

        string GetParent(string directoryName);

        void CreateDirectory(string directoryName);

        /// <summary>
        /// The old and the new name are both full directory names.
        /// </summary>
        void Rename(string directoryName, string newDirectoryName);

        void Delete(string directoryName);
    }
}
