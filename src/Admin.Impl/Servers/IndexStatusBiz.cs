/*
 * Builds one status row per ResultType value by running two count queries for each type. One query
 * gives a total of rows whose status is 1, and the other gives the indexed figure. Rows whose
 * total is zero are dropped, and the DataTable method converts the same list for display.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PELDEBEX.ServerCluster.Admin.Interface.Servers;
using PELDEBEX.ServerCluster.Admin.Interface.Utilities;
using PELDEBEX.ServerCluster.Search;

namespace PELDEBEX.ServerCluster.Admin.Impl.Servers
{
    public class IndexStatusBiz : IIndexStatusBiz
    {
        #region Implements of IIndexStatusBiz


        public IList<IndexStatus> LoadAll()
        {
            // Both queries run for every type before types whose total comes back as 0 are
            // filtered out.
            return
                Enum.GetValues(typeof (ResultType)).Cast<ResultType>().Select(
                    e =>
                    {
                        // Indexed and Total are overwritten by the query results below before the
                        // row is returned.
                        var indexStatus = new IndexStatus()
                                          {
                                              Type = e,
                                              Indexed = 10,
                                              Total = 100
                                          };
                        // This name becomes the table name in both queries. Media maps to
                        // "MediaId" and Category to "Id", while every other type uses its enum
                        // name.
                        string guidField;
                        if (e == ResultType.Category)
                        {
                            guidField = "Id";
                        }
                        else if (e == ResultType.Media)
                        {
                            guidField = "MediaId";
                        }
                        else
                        {
                            guidField = e.ToString();
                        }
                        string statisticSql;
                        // For News and Docment, rows are counted only when they join to an Entity
                        // row through PostId and that entity has the given status. In the
                        // template, {0} is the table and {1} the status.
                        if (e == ResultType.News || e == ResultType.Docment)
                        {
                            statisticSql =
                                @"select count(i.*) from ""{0}"" i inner join ""Entity"" c on i.""PostId"" = c.""EntityId"" and c.""Status"" ={1}";
                        }
                        else
                        {
                            statisticSql = @"select count(*) from ""{0}"" where ""Status"" ={1}";
                        }
                        string sql;
                        // Every listed type and the default case build the same query. Only Media
                        // differs, counting Client rows whose matching Account has status 1.
                        if (e == ResultType.Category || e == ResultType.News || e == ResultType.Event || e == ResultType.Docment
                            || e == ResultType.Message || e == ResultType.Discussion || e == ResultType.Comment || e == ResultType.Normal || e == ResultType.Article)
                        {
                            sql = @"select count(*) from """ + guidField + @""" where ""Status""=1";
                        }
                        else if (e == ResultType.Media)
                        {
                            sql = @"select count(c.*) from ""Client"" c inner join ""Account"" a on c.""ClientId""=a.""AccountId"" where a.""Status""=1";
                        }
                        else
                        {
                            sql = @"select count(*) from """ + guidField + @""" where ""Status""=1";
                        }

                        // Each query opens and disposes its own access in the default query group.
                        using (var dao = Database.Access.NewAccess(Database.Access.DEFAULT_QUERY_GROUP))
                        {
                            // For News this gives: select count(i.*) from "News" i inner join
                            // "Entity" c on i."PostId" = c."EntityId" and c."Status" =1.
                            var total = string.Format(statisticSql, guidField, 1);
                            indexStatus.Total = Database.EntityDao.Load<int>(dao, total);
                        }
                        using (var dao = Database.Access.NewAccess(Database.Access.DEFAULT_QUERY_GROUP))
                        {
                            indexStatus.Indexed = Database.EntityDao.Load<int>(dao, sql);
                        }

                        return indexStatus;
                    }).Where(e=>e.Total>0).ToList();
        }

        /// <summary>
        /// Runs every count query again on each call.
        /// </summary>
        public DataTable LoadAllDataTable()
        {
            return Helper.ConvertObjectArrayToDataTable(LoadAll());
        }

        #endregion
    }
}
