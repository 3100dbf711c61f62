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
        public void Roles_are_saved_updated_listed_and_deleted()
        {
            var role = m_roleBiz.Save(new Role { Name = "Operator" });
            role.Name = "Operators";
            m_roleBiz.Update(role);

            Assert.Equal("Operators", m_roleBiz.Load(role.Id).Name);
            Assert.Equal(new[] { "Administrator", "Contributor", "Editor", "Operators", "Reader" },
                m_roleBiz.LoadAllTable().Rows.Cast<System.Data.DataRow>().Select(r => (string)r["Name"]).OrderBy(n => n));
            m_roleBiz.Delete(role.Id);
            Assert.Null(m_roleBiz.Load(role.Id));
        }

        [Fact]
        public void Delete_refuses_a_built_in_role()
        {
            Assert.Throws<RoleDeleteException>(() => m_roleBiz.Delete(Constants.EditorRoleId));

            Assert.Equal(4, m_roleBiz.LoadAll().Count);
        }

        [Fact]
        public void Delete_refuses_a_role_that_a_user_has()
        {
            var role = m_roleBiz.Save(new Role { Name = "Operator" });
            Db.Run("insert into \"User\" (\"Id\", \"Username\", \"RoleId\", \"IsEnabled\", \"Version\", \"IsRemoved\") values ($1, 'a@b.c', $2, true, 0, false)",
                Guid.NewGuid(), role.Id);

            Assert.Throws<RoleDeleteException>(() => m_roleBiz.Delete(role.Id));

            Assert.NotNull(m_roleBiz.Load(role.Id));
        }
    }
}
