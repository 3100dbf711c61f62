using System;
using System.Linq;
using PELDEBEX.ServerCluster.Admin.Impl.Config;
using PELDEBEX.ServerCluster.Admin.Interface.Config;
using PELDEBEX.ServerCluster.Property;
using Xunit;

namespace PELDEBEX.ServerCluster.Admin.Impl.Tests
{
    public class ConfigBizTests
    {
        private readonly IDialingRulesBiz m_dialingRulesBiz = new DialingRulesBiz();

        public ConfigBizTests()
        {
            Db.Run("delete from \"ClientConfig\"");
        }

        private static DialingRules.AreaCodeRule Rule(string areaCode, string dialPrefix = "", bool includeAreaCodePrefix = false, string[] onlyPrefixes = null)
        {
            return new DialingRules.AreaCodeRule { AreaCode = areaCode, DialPrefix = dialPrefix, IncludeAreaCodePrefix = includeAreaCodePrefix, OnlyPrefixes = onlyPrefixes };
        }

        [Fact]
        public void Area_code_rules_are_added_updated_and_deleted_in_the_stored_dialing_rules()
        {
            Assert.Empty(m_dialingRulesBiz.DialingRules.AreaCodeRules);

            m_dialingRulesBiz.AddAreaCodeRule(m_dialingRulesBiz.DialingRules, Rule("030"));
            m_dialingRulesBiz.AddAreaCodeRule(m_dialingRulesBiz.DialingRules, Rule("040"));
            m_dialingRulesBiz.AddAreaCodeRule(m_dialingRulesBiz.DialingRules, Rule("089"));
            m_dialingRulesBiz.UpdateAreaCodeRule(m_dialingRulesBiz.DialingRules, 2, Rule("069"));
            m_dialingRulesBiz.DeleteAreaCodeRule(m_dialingRulesBiz.DialingRules, 1);

            var dialingRules = m_dialingRulesBiz.DialingRules;
            Assert.Equal(new[] { "030", "069" }, dialingRules.AreaCodeRules.Select(r => r.AreaCode));
            Assert.Equal("069", m_dialingRulesBiz.GetAreaCodeRule(dialingRules, 1).AreaCode);
            Assert.Contains("Germany", m_dialingRulesBiz.GetCountryList());
        }

        [Theory]
        [InlineData("9", true, "Prefix 9 and Area Code")]
        [InlineData("9", false, "Prefix 9")]
        [InlineData("", true, "Area Code")]
        [InlineData("", false, "None")]
        public void Area_code_rules_table_describes_the_dial_prefix(string dialPrefix, bool includeAreaCodePrefix, string expected)
        {
            var dialingRules = new DialingRules { AreaCodeRules = new[] { Rule("030", dialPrefix, includeAreaCodePrefix) } };

            var row = m_dialingRulesBiz.GetAreaCodeRules(dialingRules).Rows[0];

            Assert.Equal(expected, row["dialPrefix"]);
            Assert.Equal("No", row["onlyPrefixes"]);
        }

        [Fact]
        public void Area_code_rules_table_says_whether_a_rule_has_only_prefixes()
        {
            var dialingRules = new DialingRules { AreaCodeRules = new[] { Rule("030", onlyPrefixes: new[] { "1" }), Rule("040", onlyPrefixes: new string[0]) } };

            var table = m_dialingRulesBiz.GetAreaCodeRules(dialingRules);

            Assert.Equal(new object[] { "Yes", "No" }, table.Rows.Cast<System.Data.DataRow>().Select(r => r["onlyPrefixes"]));
            Assert.Equal(new object[] { 0, 1 }, table.Rows.Cast<System.Data.DataRow>().Select(r => r["ruleIndex"]));
        }

        [Fact]
        public void Each_save_raises_the_version_of_the_stored_config()
        {
            var dialingRules = m_dialingRulesBiz.DialingRules;
            m_dialingRulesBiz.Save(dialingRules);
            Assert.Equal(1, m_dialingRulesBiz.DialingRules.Version);

            m_dialingRulesBiz.Save(dialingRules);
            Assert.Equal(2, m_dialingRulesBiz.DialingRules.Version);
        }

        [Fact]
        public void Map_provider_gives_its_default_until_one_is_saved()
        {
            IMapProviderBiz mapProviderBiz = new MapProviderBiz();
            Assert.Equal("https://www.google.com/maps/search/{0}", mapProviderBiz.MapProvider.GoogleMapURL);

            mapProviderBiz.Save(new MapProvider { GoogleMapURL = "https://maps.example.com/?q={0}" });

            Assert.Equal("https://maps.example.com/?q={0}", mapProviderBiz.MapProvider.GoogleMapURL);
        }
    }
}
