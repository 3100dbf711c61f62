using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using PELDEBEX.ServerCluster.Admin.Impl.Servers;
using PELDEBEX.ServerCluster.Admin.Interface;
using PELDEBEX.ServerCluster.Admin.Interface.Servers;
using PELDEBEX.ServerCluster.MetaData;
using PELDEBEX.ServerCluster.Module;
using PELDEBEX.ServerCluster.Sync.WordPress;
using Xunit;

namespace PELDEBEX.ServerCluster.Admin.Impl.Tests
{
    public class InfoFloMobileVerifyBizTests : IWordPressApiService, IWordPressCompanyCustomFieldService, IWordPressContactCustomFieldService,
        IWordPressProjectCustomFieldService, IWordPressTaskCustomFieldService, IWordPressOpportunityCustomFieldService
    {
        private static readonly string[] UserLabels = { "表单-标题", "开始日期", "条目名称", "结束日期", "条目链接" };
        private static readonly string[] CustomFieldLabels =
            { "From Title", "Form Description", "End Date", "Entry Name", "Start Date", "Entry Link", "Edit Link", "Entry Summary", "全选" };

        private readonly Dictionary<int, string> m_forms = new Dictionary<int, string>();
        private readonly List<WordPressCustomField> m_customFields = new List<WordPressCustomField>();
        private readonly IInfoFloMobileVerifyBiz m_verifyBiz;

        public InfoFloMobileVerifyBizTests()
        {
            m_verifyBiz = new InfoFloMobileVerifyBiz(this, this, this, this, this, this);
            Db.Run("delete from \"EntityMeta\"");
            Db.Run("insert into \"EntityMeta\" (\"Kind\", \"Description\", \"DataType\") values ('Contact', 'Birthday', $1)", (int)DataType.Date);
        }

        private static string Form(IEnumerable<string> labels)
        {
            return JsonSerializer.Serialize(new { formData = new { fields = labels.Select((l, i) => new { id = i + 1, label = l, adminLabel = "" }) } });
        }

        private VerifyResponse VerifyUserForm(params string[] labels)
        {
            m_forms[1] = Form(labels);
            return m_verifyBiz.VerifyAll(new WordPressConfig { UserFormId = 1 });
        }

        private VerifyResponse VerifyContactCustomFields(WordPressCustomFieldType birthdayType)
        {
            m_forms[2] = Form(CustomFieldLabels);
            m_customFields.Add(new WordPressCustomField { FieldName = "birthday", DataType = birthdayType });
            return m_verifyBiz.VerifyAll(new WordPressConfig { ContactCustomFieldFormId = 2 });
        }

        [Fact]
        public void Forms_with_their_required_labels_and_matching_custom_fields_pass()
        {
            Assert.True(VerifyUserForm(UserLabels).ValidUser);

            var response = VerifyContactCustomFields(WordPressCustomFieldType.Date);
            Assert.True(response.ValidContactCustomField);
            Assert.True(response.Valid);
            Assert.Contains("这类自定义字段验证通过", response.Message);
        }

        [Fact]
        public void A_form_with_a_duplicate_label_fails()
        {
            var response = VerifyUserForm(UserLabels.Append("开始日期").ToArray());

            Assert.False(response.ValidUser);
            Assert.Contains("开始日期 重复值有6", response.Message);
        }

        [Fact]
        public void A_form_without_a_required_label_fails()
        {
            var response = VerifyUserForm(UserLabels.Take(4).ToArray());

            Assert.False(response.ValidUser);
            Assert.Contains("没有找到属性为 条目链接 的字段", response.Message);
        }

        [Fact]
        public void A_form_that_cannot_be_read_fails()
        {
            var response = m_verifyBiz.VerifyAll(new WordPressConfig { UserFormId = 3 });

            Assert.False(response.ValidUser);
            Assert.Contains("验证3 出现错误", response.Message);
        }

        [Fact]
        public void A_custom_field_of_the_wrong_type_fails()
        {
            var response = VerifyContactCustomFields(WordPressCustomFieldType.Text);

            Assert.False(response.ValidContactCustomField);
            Assert.Contains("WordPress 字段Birthday的类型为Text，而该系统自定义字段的类型为Date", response.Message);
        }

        string IWordPressApiService.GetForm(WordPressConfig wordPressConfig, int formId) => m_forms[formId];

        IList<WordPressCustomField> IWordPressCompanyCustomFieldService.LoadAll(WordPressConfig wordPressConfig, DateTime since) => m_customFields;

        IList<WordPressCustomField> IWordPressContactCustomFieldService.LoadAll(WordPressConfig wordPressConfig, DateTime since) => m_customFields;

        IList<WordPressCustomField> IWordPressProjectCustomFieldService.LoadAll(WordPressConfig wordPressConfig, DateTime since) => m_customFields;

        IList<WordPressCustomField> IWordPressTaskCustomFieldService.LoadAll(WordPressConfig wordPressConfig, DateTime since) => m_customFields;

        IList<WordPressCustomField> IWordPressOpportunityCustomFieldService.LoadAll(WordPressConfig wordPressConfig, DateTime since) => m_customFields;
    }
}
