/*
 * Edits the area code rules of a DialingRules object and saves the whole object through
 * ClientConfigOps, with each read or write in its own named database Access. Callers take the
 * current rules from the DialingRules property and pass that object to the add, update or delete
 * methods. Those methods change the object in place and then call Save at once. GetAreaCodeRules
 * and GetAreaCodeRule only read, and they refer to each rule by its position in AreaCodeRules.
 */
namespace PELDEBEX.ServerCluster.Admin.Impl.Config
{
  using System;
  using System.Data;
  using Database;
  using Module;
  using Property;
  using Utilities;

  /// <summary>
  /// Summary description for DialingRulesBiz.
  /// </summary>
  public class DialingRulesBiz : MarshalByRefObject, Interface.Config.IDialingRulesBiz
  {
    /// <summary>
    /// Save the given dialingRules into the database.  Updates version even if not changed.
    /// </summary>
    /// <param name="dialingRules">The server config to save.</param>
    public void Save(DialingRules dialingRules) 
    {
      using Access access = Access.NewAccess("Save Dialing Rules");
      // The whole DialingRules object is written, not just the changed rules, and the using
      // declaration disposes the Access when the method ends.
      ClientConfigOps.WriteConfig(access, dialingRules);
    }

    public void AddAreaCodeRule(DialingRules dialingRules, DialingRules.AreaCodeRule areaCodeRule)
    {
      // Arrays are fixed size, so adding builds a copy one slot longer: three rules give a
      // four-slot array with slots 0 to 2 copied and the new rule put in slot 3.
      DialingRules.AreaCodeRule[] tempAreaCodeRuleList = new DialingRules.AreaCodeRule[dialingRules.AreaCodeRules.Length + 1];

      for (int i = 0; i < dialingRules.AreaCodeRules.Length; i++)
      {
        tempAreaCodeRuleList[i] = dialingRules.AreaCodeRules[i];
      }

      DialingRules.AreaCodeRule newAreaCodeRule;
      // Copying field by field means later changes to the caller's object don't reach the stored
      // list.
      newAreaCodeRule = new DialingRules.AreaCodeRule
      {
        AreaCode = areaCodeRule.AreaCode,
        DialPrefix = areaCodeRule.DialPrefix,
        IncludeAreaCodePrefix = areaCodeRule.IncludeAreaCodePrefix,
        OnlyPrefixes = areaCodeRule.OnlyPrefixes
      };

      tempAreaCodeRuleList[tempAreaCodeRuleList.Length - 1] = newAreaCodeRule;
      dialingRules.AreaCodeRules = tempAreaCodeRuleList;
      this.Save(dialingRules);
    }

    public void DeleteAreaCodeRule(DialingRules dialingRules, int i)
    {
      // Requires at least one rule and i in range. Entry i is skipped and later ones shift down:
      // four rules with i = 1 keep slot 0, drop slot 1, and move 2 and 3 into slots 1 and 2.
      DialingRules.AreaCodeRule[] tempAreaCodeRuleList = new DialingRules.AreaCodeRule[dialingRules.AreaCodeRules.Length - 1];
      for (int j = 0; j < dialingRules.AreaCodeRules.Length; j++)
      {
        if (j < i)
        {
          tempAreaCodeRuleList[j] = dialingRules.AreaCodeRules[j];
        }
        else if (j > i)
        {
          tempAreaCodeRuleList[j - 1] = dialingRules.AreaCodeRules[j];
        }
      }

      dialingRules.AreaCodeRules = tempAreaCodeRuleList;
      this.Save(dialingRules);
    }

    /// <summary>
    /// Builds a table describing the area code rules of the given dialing rules.
    /// </summary>
    /// <param name="dialingRules">Dialing rules to describe.</param>
    /// <returns>One row per area code rule.</returns>
    public DataTable GetAreaCodeRules(DialingRules dialingRules)
    {
      DataTable rulesTable = new DataTable();

      // ruleIndex is the position that GetAreaCodeRule, UpdateAreaCodeRule and DeleteAreaCodeRule
      // take as i.
      DataColumn col = new DataColumn("ruleIndex", typeof(int)) { Unique = true };
      rulesTable.Columns.Add(col);

      col = new DataColumn("areaCode", typeof(string));
      rulesTable.Columns.Add(col);

      col = new DataColumn("onlyPrefixes", typeof(string));
      rulesTable.Columns.Add(col);

      col = new DataColumn("dialPrefix", typeof(string));
      rulesTable.Columns.Add(col);

      for (int i = 0; i < dialingRules.AreaCodeRules.Length; i++)
      {
        DataRow row = rulesTable.NewRow();
        row["ruleIndex"] = i;
        row["areaCode"] = dialingRules.AreaCodeRules[i].AreaCode;

        if (dialingRules.AreaCodeRules[i].OnlyPrefixes != null && dialingRules.AreaCodeRules[i].OnlyPrefixes.Length > 0)
        {
          row["onlyPrefixes"] = "Yes";
        }
        else
        {
          row["onlyPrefixes"] = "No";
        }

        // For example, DialPrefix "9" with IncludeAreaCodePrefix set shows "Prefix 9 and Area
        // Code", "9" alone shows "Prefix 9", an empty prefix with the flag shows "Area Code", and
        // neither shows "None".
        if (dialingRules.AreaCodeRules[i].DialPrefix.Length > 0 && dialingRules.AreaCodeRules[i].IncludeAreaCodePrefix)
        {
          row["dialPrefix"] = "Prefix " + dialingRules.AreaCodeRules[i].DialPrefix + " and Area Code";
        }
        else if (dialingRules.AreaCodeRules[i].DialPrefix.Length > 0)
        {
          row["dialPrefix"] = "Prefix " + dialingRules.AreaCodeRules[i].DialPrefix;
        }
        else if (dialingRules.AreaCodeRules[i].IncludeAreaCodePrefix)
        {
          row["dialPrefix"] = "Area Code";
        }
        else
        {
          row["dialPrefix"] = "None";
        }

        rulesTable.Rows.Add(row);
      }

      return rulesTable;
    }

    public DialingRules.AreaCodeRule GetAreaCodeRule(DialingRules dialingRules, int i)
    {
      // Returns a copy, so edits to it take effect only when passed to UpdateAreaCodeRule with the
      // same index.
      return new DialingRules.AreaCodeRule
      {
        AreaCode = dialingRules.AreaCodeRules[i].AreaCode,
        OnlyPrefixes = dialingRules.AreaCodeRules[i].OnlyPrefixes,
        DialPrefix = dialingRules.AreaCodeRules[i].DialPrefix,
        IncludeAreaCodePrefix = dialingRules.AreaCodeRules[i].IncludeAreaCodePrefix
      };
    }

    public void UpdateAreaCodeRule(DialingRules dialingRules, int i, DialingRules.AreaCodeRule areaCodeRule)
    {
      DialingRules.AreaCodeRule rule = new DialingRules.AreaCodeRule
      {
        AreaCode = areaCodeRule.AreaCode,
        DialPrefix = areaCodeRule.DialPrefix,
        IncludeAreaCodePrefix = areaCodeRule.IncludeAreaCodePrefix,
        OnlyPrefixes = areaCodeRule.OnlyPrefixes
      };
      // Replaces the slot in place, keeping the array's length and order, then saves.
      dialingRules.AreaCodeRules[i] = rule;
      this.Save(dialingRules);
    }

    public string[] GetCountryList() => Helper.GetCountryList();

    public override object InitializeLifetimeService() => null;

    public DialingRules DialingRules
    {
      get 
      {
        using Access access = Access.NewAccess("Get Dialing Rules");
        // The as cast gives null both when nothing is stored and when the stored object is another
        // type; either way an unsaved default with empty strings is returned.
        DialingRules dialingRules = ClientConfigOps.ReadConfig(access, ClientConfigType.DialingRules) as DialingRules;

        if (dialingRules == null) 
        {
          dialingRules = new DialingRules 
          {
            Country = string.Empty,
            AreaCode = string.Empty,
            OutsideLineDial = string.Empty
          };
        }
      
        return dialingRules;
      }
    }
  }
}
