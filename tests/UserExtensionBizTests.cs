/*
 * Checks UserExtensionBiz against the database: the full save, read, update and delete cycle, and
 * that an extension number is held by at most one record across all users, on Save as well as on
 * Update. The constructor empties the UserExtension table before each test, and two fresh user ids
 * stand for two users.
 */
using System;
using PELDEBEX.ServerCluster.Admin.Impl.SecurityServices;
using PELDEBEX.ServerCluster.Admin.Interface.SecurityServices;
using PELDEBEX.ServerCluster.Property;
using Xunit;

namespace PELDEBEX.ServerCluster.Admin.Impl.Tests
{
    public class UserExtensionBizTests
    {
        private readonly IUserExtensionBiz m_userExtensionBiz = new UserExtensionBiz();
        private readonly Guid m_ann = Guid.NewGuid();
        private readonly Guid m_bob = Guid.NewGuid();

        public UserExtensionBizTests()
        {
            Db.Run("delete from \"UserExtension\"");
        }

        [Fact]
        public void Extensions_are_saved_read_updated_and_deleted()
        {
            var extension = new UserExtension { UserId = m_ann, Extension = "201" };
            m_userExtensionBiz.Save(extension);
            // Update writes the changed number, so both Read and the per-user table show 202,
            // while Bob has no records.
            extension.Extension = "202";
            m_userExtensionBiz.Update(extension);

            Assert.Equal("202", m_userExtensionBiz.Read(extension.Id).Extension);
            Assert.Equal("202", m_userExtensionBiz.ReadAllDataTable(m_ann).Rows[0]["Extension"]);
            Assert.Empty(m_userExtensionBiz.ReadAll(m_bob));
            m_userExtensionBiz.Delete(extension.Id);
            Assert.Null(m_userExtensionBiz.Read(extension.Id));
        }

        [Fact]
        public void Save_refuses_a_taken_extension()
        {
            m_userExtensionBiz.Save(new UserExtension { UserId = m_ann, Extension = "201" });

            // The same number is refused for another user and for the same user, and neither
            // refused record is stored.
            Assert.Throws<ApplicationException>(() => m_userExtensionBiz.Save(new UserExtension { UserId = m_bob, Extension = "201" }));
            Assert.Throws<ApplicationException>(() => m_userExtensionBiz.Save(new UserExtension { UserId = m_ann, Extension = "201" }));
            Assert.Single(m_userExtensionBiz.ReadAll(m_ann));
        }

        [Fact]
        public void Update_refuses_an_extension_that_another_record_holds()
        {
            m_userExtensionBiz.Save(new UserExtension { UserId = m_ann, Extension = "201" });
            var bobs = new UserExtension { UserId = m_bob, Extension = "301" };
            m_userExtensionBiz.Save(bobs);
            // Both objects now ask for 201, which Ann's first record holds; each Update throws and
            // the stored numbers stay 301 and 202.
            bobs.Extension = "201";
            var anns = new UserExtension { UserId = m_ann, Extension = "202" };
            m_userExtensionBiz.Save(anns);
            anns.Extension = "201";

            Assert.Throws<ApplicationException>(() => m_userExtensionBiz.Update(bobs));
            Assert.Equal("301", m_userExtensionBiz.Read(bobs.Id).Extension);
            Assert.Throws<ApplicationException>(() => m_userExtensionBiz.Update(anns));
            Assert.Equal("202", m_userExtensionBiz.Read(anns.Id).Extension);
        }
    }
}
