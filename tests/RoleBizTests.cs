using System;
using System.Linq;
using PELDEBEX.ServerCluster.Admin.Impl.SecurityServices;
using PELDEBEX.ServerCluster.Admin.Interface.Exceptions;
using PELDEBEX.ServerCluster.Admin.Interface.SecurityServices;
using PELDEBEX.ServerCluster.Entity;
using Xunit;

namespace PELDEBEX.ServerCluster.Admin.Impl.Tests
{
    public class RoleBizTests
    {
        private readonly IRoleBiz m_roleBiz = new RoleBiz();

        public RoleBizTests()
        {
            Db.Run("delete from \"User\"");
            Db.Run("delete from \"Role\" where \"Id\" not in ($1, $2, $3, $4)",
                Constants.AdminRoleId, Constants.EditorRoleId, Constants.ContributorRoleId, Constants.ReaderRoleId);
        }

        [Fact]
        public void Delete_refuses_a_built_in_role()
        {
            Assert.Throws<RoleDeleteException>(() => m_roleBiz.Delete(Constants.EditorRoleId));

            Assert.Equal(4, m_roleBiz.LoadAll().Count);
        }
    }
}
