/*
 * Contracts for editing dialing rules and the map provider. The area-code rule methods take the
 * DialingRules object to change as an argument, and Save is a separate call. Each contract also
 * exposes its current object through a property.
 */
using System.Data;
using PELDEBEX.ServerCluster.Property;

namespace PELDEBEX.ServerCluster.Admin.Interface.Config
{
    public interface IDialingRulesBiz
    {
        void Save(DialingRules dialingRules);

        /// <summary>
        /// The same DialingRules instance that goes to the rule methods is the one to pass to Save.
        /// </summary>
        void AddAreaCodeRule(DialingRules dialingRules, DialingRules.AreaCodeRule areaCodeRule);

        void DeleteAreaCodeRule(DialingRules dialingRules, int i);

        DataTable GetAreaCodeRules(DialingRules dialingRules);

        DialingRules.AreaCodeRule GetAreaCodeRule(DialingRules dialingRules, int i);

        void UpdateAreaCodeRule(DialingRules dialingRules, int i, DialingRules.AreaCodeRule areaCodeRule);

        string[] GetCountryList();

        DialingRules DialingRules { get; }
    }

    public interface IMapProviderBiz
    {
        void Save(MapProvider mapProvider);

        MapProvider MapProvider { get; }
    }
}
