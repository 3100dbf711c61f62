/*
 * Declares a single operation, InitCache, for preparing permission data.
 */
namespace PELDEBEX.ServerCluster.Permission
{
    public interface IPermissionService
    {
        void InitCache();
    }
}
