using System;
using System.Linq;
using PELDEBEX.ServerCluster.Admin.Impl.Servers;
using PELDEBEX.ServerCluster.Admin.Interface.Servers;
using PELDEBEX.ServerCluster.Search;
using Xunit;

namespace PELDEBEX.ServerCluster.Admin.Impl.Tests
{
    public class ContentBizTests
    {
        public ContentBizTests()
        {
            foreach (var table in new[] { "Category", "SystemAlert", "Id", "MediaId", "News", "Docment", "Event", "Message", "Discussion",
                         "Comment", "Normal", "Article", "Entity", "Client", "Account" })
            {
                Db.Run($"delete from \"{table}\"");
            }
        }

        [Fact]
        public void Categories_are_listed_by_path_and_found_by_id()
        {
            var news = Guid.NewGuid();
            Db.Run("insert into \"Category\" (\"Id\", \"Path\") values ($1, '/news'), ($2, '/about')", news, Guid.NewGuid());
            ICategoryBiz categoryBiz = new CategoryBiz();

            Assert.Equal(new[] { "/about", "/news" }, categoryBiz.LoadAll().Select(c => c.Path));
            Assert.Equal("/news", categoryBiz.FindById(news).Path);
        }

        [Fact]
        public void System_alerts_are_listed()
        {
            Db.Run("insert into \"SystemAlert\" (\"Id\", \"Message\") values ($1, 'Disk full')", Guid.NewGuid());
            ISystemAlertBiz systemAlertBiz = new SystemAlertBiz();

            Assert.Equal("Disk full", systemAlertBiz.LoadAll().Single().Message);
            Assert.Equal("Disk full", systemAlertBiz.LoadAllDataTable().Rows[0]["Message"]);
        }

        [Fact]
        public void Index_status_counts_the_active_rows_of_each_type_and_leaves_out_types_with_none()
        {
            var post = Guid.NewGuid();
            Db.Run("insert into \"Event\" (\"Status\") values (1), (1), ($1)", (int)ResultType.Event);
            Db.Run("insert into \"News\" (\"PostId\", \"Status\") values ($1, 1)", post);
            Db.Run("insert into \"Entity\" (\"EntityId\", \"Status\") values ($1, 1)", post);
            IIndexStatusBiz indexStatusBiz = new IndexStatusBiz();

            var statuses = indexStatusBiz.LoadAll();

            Assert.Equal(new[] { ResultType.News, ResultType.Event }, statuses.Select(s => s.Type));
            Assert.Equal(new[] { 1, 2 }, statuses.Select(s => s.Total));
            Assert.Equal(new[] { 1, 2 }, statuses.Select(s => s.Indexed));
            Assert.Equal(2, indexStatusBiz.LoadAllDataTable().Rows.Count);
        }
    }
}
