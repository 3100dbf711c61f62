/*
 * Read-only record of one disk's name, size and free space, all fixed by the constructor.
 */
namespace PELDEBEX.ServerCluster.Admin.Interface.CommonItems
{
    public class DiskInfo
    {
        public DiskInfo(string name, float size, float freeDiskSpace)
        {
            Name = name;
            Size = size;
            FreeDiskSpace = freeDiskSpace;
        }

        public string Name { get; }

        public float Size { get; }

        public float FreeDiskSpace { get; }
    }
}
