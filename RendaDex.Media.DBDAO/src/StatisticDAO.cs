/*
 * Reads playback and usage statistics from a MySQL database and maps the rows into model lists or
 * counts. It holds no state of its own: every method takes an open DbConnection from the caller
 * and runs one command on it through DbHelper. Some methods build SQL text over the logs_day and
 * logs_hour tables and match devices with FIND_IN_SET against a comma-joined id list. The rest
 * call stored procedures and read their first result set. GetFindDayCount and FindDayPage use the
 * same filter and grouping, as do GetStatCount and StatPage, so each count matches the total
 * number of rows its paged query can return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using RendaDex.Media.Model;
using RendaDex.DBUtility;
using System.Data.Common;
using RendaDex.Media.Model.DB;

namespace RendaDex.Media.DBDAO
{

    /// <summary>
    /// Implements IDAO.IStatisticDAO on top of BaseDAO. PrepareSql from the base class is applied
    /// to every SQL text built here before it is executed. Stored-procedure parameters are named
    /// with a "?" prefix, while the SQL-text parameters use "@".
    /// </summary>
    public class StatisticDAO : BaseDAO, IDAO.IStatisticDAO
    {
        /// <summary>
        /// 统计到小时
        /// </summary>
        public int Statistic_Hour(DateTime start, DateTime end, DbConnection connection)
        {
            // Runs the procedure with the range as given; this method does not round the times to
            // whole hours.
            string sql = "proc_statistic_hour";
            int effCount = 0;
            // The output parameter must stay at index 2, because the count is read back from
            // paras[2] after the call.
            DbParameter[] paras = new DbParameter[] { DbHelper.MakeInParameter("?begin_time", DbType.DateTime, 0, start),
                DbHelper.MakeInParameter("?end_time",DbType.DateTime, 0, end),
            DbHelper.MakeOutParameter("?effect_count",DbType.Int32, 0)};
            // The scalar result is ignored. paras is passed by ref so the output value can be read
            // from the array afterwards.
            DbHelper.ExecuteScalar(connection, CommandType.StoredProcedure, sql, ref paras);
            // If the output value does not parse, effCount stays 0. DBNull, for example, renders
            // as an empty string and gives 0.
            int.TryParse(paras[2].Value.ToString(), out effCount);
            return effCount;
        }

        /// <summary>
        /// 统计到天
        /// </summary>
        public int Statistic_Day(DateTime start, DateTime end, DbConnection connection)
        {
            // Same call pattern as Statistic_Hour, with a different procedure. The count again
            // comes only from the output parameter at index 2.
            string sql = "proc_statistic_day";
            int effCount = 0;
            DbParameter[] paras = new DbParameter[] { DbHelper.MakeInParameter("?begin_time", DbType.DateTime, 0, start),
                DbHelper.MakeInParameter("?end_time",DbType.DateTime, 0, end),
            DbHelper.MakeOutParameter("?effect_count",DbType.Int32, 0)};
            DbHelper.ExecuteScalar(connection, CommandType.StoredProcedure, sql, ref paras);
            int.TryParse(paras[2].Value.ToString(), out effCount);
            return effCount;
        }

        /// <summary>
        /// Counts the distinct items that FindDay or FindDayPage would return for the same
        /// arguments, which gives the total for paging. deviceIds must not be null. An empty list
        /// joins to an empty string, FIND_IN_SET then matches nothing, and the count is 0.
        /// </summary>
        public int GetFindDayCount(List<string> deviceIds, DateTime start, DateTime end, string type, DbConnection connection)
        {
            List<StatisticsModel> sInfo = new List<StatisticsModel>();
            StringBuilder oStringBuilder = new StringBuilder();
            oStringBuilder.Append("select count(*) from (select item from logs_day ");
            // FIND_IN_SET returns the 1-based position of deviceId within the comma list, or 0 if
            // it is absent. With ids ["A","B"] the parameter is "A,B", and device "B" matches at
            // position 2.
            oStringBuilder.Append(" where FIND_IN_SET(deviceId, @deviceIds) ");
            oStringBuilder.Append(" and logdate between @begin and @end");
            // A null or empty type adds no itemtype filter, so items of every type are counted.
            if (!string.IsNullOrEmpty(type))
            {
                oStringBuilder.Append(" and itemtype=@type");
            }
            oStringBuilder.Append(" group by item) as a");

            DbParameter[] paras = new DbParameter[] { DbHelper.MakeInParameter("@begin", DbType.DateTime, 0, start),
                DbHelper.MakeInParameter("@end",DbType.DateTime, 0, end),
                DbHelper.MakeInParameter("@type",DbType.String, 64, (type ?? string.Empty).ToLower()),
                DbHelper.MakeInParameter("@deviceIds",DbType.String, 1000, string.Join(",", deviceIds.ToArray()))};

            // The query returns a single row, so Convert.ToInt32 turns the boxed count into the
            // result.
            var countObj = DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(oStringBuilder), paras);
            return Convert.ToInt32(countObj);
        }


        /// <summary>
        /// Returns one row per item with len and times summed over the selected devices and the
        /// date range. It is the unpaged counterpart of FindDayPage.
        /// </summary>
        public List<StatisticsModel> FindDay(List<string> deviceIds, DateTime start, DateTime end, string type, DbConnection connection)
        {
            List<StatisticsModel> sInfo = new List<StatisticsModel>();
            StringBuilder oStringBuilder = new StringBuilder();
            oStringBuilder.Append("select logdate,item,itemtype,sum(len) as len,sum(times) as times from logs_day ");
            oStringBuilder.Append(" where FIND_IN_SET(deviceId, @deviceIds) ");
            oStringBuilder.Append(" and logdate between @begin and @end");
            if (!string.IsNullOrEmpty(type))
            {
                oStringBuilder.Append(" and itemtype=@type");
            }
            // Rows are grouped by item only, so each item produces one row no matter how many
            // devices or days contributed to it.
            oStringBuilder.Append(" group by item");

            DbParameter[] paras = new DbParameter[] { DbHelper.MakeInParameter("@begin", DbType.DateTime, 0, start),
                DbHelper.MakeInParameter("@end",DbType.DateTime, 0, end),
                DbHelper.MakeInParameter("@type",DbType.String, 64, (type ?? string.Empty).ToLower()),
                DbHelper.MakeInParameter("@deviceIds",DbType.String, 1000, string.Join(",", deviceIds.ToArray()))};
            StatisticsModel oInfo = null;
            using (var reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(oStringBuilder), paras))
            {
                DateTime dtDate = DateTime.MinValue;
                // Label used for "runapk" rows: the short dates of start and end joined by " -- ".
                // The "d" format follows the current culture.
                string strDate = start.ToString("d") + " -- " + end.Date.ToString("d");
                while (reader.Read())
                {
                    oInfo = new StatisticsModel();

                    dtDate = DateTime.Parse(reader["logdate"].ToString());
                    // This compares the type exactly as passed, while the SQL filter uses its
                    // lower-cased form. Only a caller passing exactly "runapk" gets the range
                    // label; any other type gets the row's own logdate.
                    if (type == "runapk")
                    {
                        oInfo.LogDate = strDate;
                    }
                    else
                    {
                        oInfo.LogDate = dtDate.ToString("d");
                    }
                    oInfo.Type = reader["itemtype"].ToString();
                    // Sums are parsed as long from their text form; the returned row has no other
                    // source for these values.
                    oInfo.Len = long.Parse(reader["len"].ToString());
                    oInfo.Times = long.Parse(reader["times"].ToString());
                    // The item column is stored in Url.
                    oInfo.Url = reader["item"].ToString();
                    sInfo.Add(oInfo);
                }
            }
            return sInfo;
        }



        /// <summary>
        /// Same query as FindDay, plus a page window. startDate/endDate bound logdate, while start
        /// and limit are the row offset and row count of the page.
        /// </summary>
        public List<StatisticsModel> FindDayPage(List<string> deviceIds, DateTime startDate, DateTime endDate, string type, int start, int limit, DbConnection connection)
        {
            List<StatisticsModel> sInfo = new List<StatisticsModel>();
            StringBuilder oStringBuilder = new StringBuilder();
            oStringBuilder.Append("select logdate,item,itemtype,sum(len) as len,sum(times) as times from logs_day ");
            oStringBuilder.Append(" where FIND_IN_SET(deviceId, @deviceIds) ");
            oStringBuilder.Append(" and logdate between @begin and @end");
            if (!string.IsNullOrEmpty(type))
            {
                oStringBuilder.Append(" and itemtype=@type");
            }
            oStringBuilder.Append(" group by item");
            // MySQL "limit offset,count": start=20 with limit=10 returns the 21st through the 30th
            // grouped rows. Both values are ints written into the SQL text rather than passed as
            // parameters.
            oStringBuilder.Append(string.Format(" limit {0},{1}", start, limit));

            DbParameter[] paras = new DbParameter[] { DbHelper.MakeInParameter("@begin", DbType.DateTime, 0, startDate),
                DbHelper.MakeInParameter("@end",DbType.DateTime, 0, endDate),
                DbHelper.MakeInParameter("@type",DbType.String, 64, (type ?? string.Empty).ToLower()),
                DbHelper.MakeInParameter("@deviceIds",DbType.String, 1000, string.Join(",", deviceIds.ToArray()))};
            StatisticsModel oInfo = null;
            using (var reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(oStringBuilder), paras))
            {
                DateTime dtDate = DateTime.MinValue;
                // The range label uses startDate and endDate, not the paging offsets.
                string strDate = startDate.ToString("d") + " -- " + endDate.Date.ToString("d");
                while (reader.Read())
                {
                    oInfo = new StatisticsModel();

                    dtDate = DateTime.Parse(reader["logdate"].ToString());
                    if (type == "runapk")
                    {
                        oInfo.LogDate = strDate;
                    }
                    else
                    {
                        oInfo.LogDate = dtDate.ToString("d");
                    }
                    oInfo.Type = reader["itemtype"].ToString();
                    oInfo.Len = long.Parse(reader["len"].ToString());
                    oInfo.Times = long.Parse(reader["times"].ToString());
                    oInfo.Url = reader["item"].ToString();
                    sInfo.Add(oInfo);
                }
            }
            return sInfo;
        }

        /// <summary>
        /// Same as FindDay but over logs_hour, with the hour added to each non-"runapk" label.
        /// </summary>
        public List<StatisticsModel> FindHour(List<string> deviceIds, DateTime start, DateTime end, string type, DbConnection connection)
        {
            List<StatisticsModel> sInfo = new List<StatisticsModel>();
            StringBuilder oStringBuilder = new StringBuilder();
            oStringBuilder.Append("select logdate,loghour,item,itemtype,sum(len) as len,sum(times) as times from logs_hour ");
            oStringBuilder.Append(" where FIND_IN_SET(deviceId, @deviceIds) ");
            oStringBuilder.Append(" and logdate between @begin and @end");
            if (!string.IsNullOrEmpty(type))
            {
                oStringBuilder.Append(" and itemtype=@type");
            }
            // Grouped by item only, as in FindDay, so each item yields one row.
            oStringBuilder.Append(" group by item");
            DbParameter[] paras = new DbParameter[] { DbHelper.MakeInParameter("@begin", DbType.DateTime, 0, start),
                DbHelper.MakeInParameter("@end",DbType.DateTime, 0, end),
                DbHelper.MakeInParameter("@type",DbType.String, 64, (type ?? string.Empty).ToLower()),
                DbHelper.MakeInParameter("@deviceIds",DbType.String, 1000, string.Join(",", deviceIds.ToArray()))};
            StatisticsModel oInfo = null;
            using (var reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(oStringBuilder), paras))
            {
                DateTime dtDate = DateTime.MinValue;
                string strDate = start.ToString("d") + " -- " + end.Date.ToString("d");
                while (reader.Read())
                {
                    oInfo = new StatisticsModel();
                    if (type == "runapk")
                    {
                        oInfo.LogDate = strDate;
                    }
                    else
                    {
                        // Builds "<short date> <loghour>" and then a fixed suffix character. For
                        // loghour 14 the label is the row's short date, a space, "14", then the
                        // suffix.
                        oInfo.LogDate = DateTime.Parse(reader["logdate"].ToString()).ToString("d") + " " + reader["loghour"].ToString() + "时";
                    }

                    oInfo.Type = reader["itemtype"].ToString();
                    oInfo.Len = long.Parse(reader["len"].ToString());
                    oInfo.Times = long.Parse(reader["times"].ToString());
                    oInfo.Url = reader["item"].ToString();
                    sInfo.Add(oInfo);
                }
            }
            return sInfo;
        }


        /// <summary>
        /// 获取总支数
        /// </summary>
        public int GetStatCount(List<string> deviceIds, List<string> resources, DateTime startDate, DateTime endDate, DbConnection connection)
        {
            #region
            List<LogModel> pInfo = new List<LogModel>();

            // The range is widened to whole days. startDate drops to midnight, and endDate moves
            // to the last millisecond of its day: an end at 15:30 becomes 23:59:59.999 on the same
            // day, so "between" includes the whole end day.
            startDate = startDate.Date;
            endDate = endDate.Date.AddDays(1).AddMilliseconds(-1.00);




            StringBuilder oStringBuilder = new StringBuilder();
            oStringBuilder.AppendFormat("select count(*) from (select deviceId,programId,item from logs_day ");
            oStringBuilder.Append(" where FIND_IN_SET(deviceId, @deviceIds) ");
            oStringBuilder.Append(" and logdate between @begin and @end");
            List<DbParameter> resourceParas = new List<DbParameter>();
            // An empty resources list adds no filter. Each entry is expected in the form
            // "programId|item".
            if (resources.Count > 0)
            {
                // The condition starts with the always-false "1!=1" so every pair can be appended
                // as "or (...)". If no entry is valid, the group is just "(1!=1 )", which matches
                // nothing, and the count is 0.
                oStringBuilder.Append(" and (1!=1 ");
                foreach (var item in resources)
                {

                    string[] subItems = item.Split('|');
                    // An entry that does not split into exactly two parts is skipped silently:
                    // "p1" gives one part and "p1|a|b" gives three.
                    if (subItems.Length == 2)
                    {
                        string programId = subItems[0];
                        string span = subItems[1];
                        // Each valid entry adds two parameters, so halving the count gives the
                        // next pair number. For ["p1|a", "bad", "p2|b"] the pairs are numbered 0
                        // and 1, because "bad" adds none.
                        int index = resourceParas.Count / 2;
                        oStringBuilder.AppendFormat("or (programId=@programId{0} and item=@item{0})", index);
                        resourceParas.Add(DbHelper.MakeInParameter("@programId" + index, DbType.String, 1000, programId));
                        resourceParas.Add(DbHelper.MakeInParameter("@item" + index, DbType.String, 1000, span));
                    }

                }

                oStringBuilder.Append(")");
            }

            oStringBuilder.Append(" group by deviceId,programId,item) as temp");


            DbParameter[] paras = new DbParameter[] { DbHelper.MakeInParameter("@begin", DbType.DateTime, 0, startDate),
                DbHelper.MakeInParameter("@end",DbType.DateTime, 0, endDate),
                DbHelper.MakeInParameter("@deviceIds",DbType.String, 1000, string.Join(",", deviceIds.ToArray()))};

            // The base parameters come first, followed by the numbered pairs. The numbered pairs
            // must match the names already written into the SQL text.
            var countObj = DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(oStringBuilder), paras.Concat(resourceParas).ToArray());

            #endregion
            return Convert.ToInt32(countObj);
        }

        /// <summary>
        /// 显示统计分页
        /// </summary>
        public List<LogStatModel> StatPage(List<string> deviceIds, List<string> resources, DateTime startDate, DateTime endDate, int start, int limit, DbConnection connection)
        {
            #region
            List<LogStatModel> pInfo = new List<LogStatModel>();

            // Whole-day widening, the same as in GetStatCount.
            startDate = startDate.Date;
            endDate = endDate.Date.AddDays(1).AddMilliseconds(-1.00);




            StringBuilder oStringBuilder = new StringBuilder();
            oStringBuilder.Append("select programid,deviceid,item,sum(len) as len,sum(times) as times");
            oStringBuilder.AppendFormat(" from logs_day");
            oStringBuilder.Append(" where FIND_IN_SET(deviceId, @deviceIds) ");
            oStringBuilder.Append(" and logDate between @begin and @end");
            List<DbParameter> resourceParas = new List<DbParameter>();
            // Same "programId|item" filter as in GetStatCount, including the "1!=1" seed and the
            // pair numbering.
            if (resources.Count > 0)
            {
                oStringBuilder.Append(" and (1!=1 ");
                foreach (var item in resources)
                {

                    string[] subItems = item.Split('|');
                    if (subItems.Length == 2)
                    {
                        string programId = subItems[0];
                        string span = subItems[1];
                        int index = resourceParas.Count / 2;
                        oStringBuilder.AppendFormat("or (programId=@programId{0} and item=@item{0})", index);
                        resourceParas.Add(DbHelper.MakeInParameter("@programId" + index, DbType.String, 1000, programId));
                        resourceParas.Add(DbHelper.MakeInParameter("@item" + index, DbType.String, 1000, span));
                    }

                }

                oStringBuilder.Append(")");
            }
            // Sorting happens before the limit, so each page is a slice of the full ordering by
            // len.
            oStringBuilder.Append(" group by deviceid,programid,item order by len desc");
            oStringBuilder.Append(string.Format(" limit {0},{1}", start, limit));

            DbParameter[] paras = new DbParameter[] { DbHelper.MakeInParameter("@begin", DbType.DateTime, 0, startDate),
                DbHelper.MakeInParameter("@end",DbType.DateTime, 0, endDate),
                DbHelper.MakeInParameter("@deviceIds",DbType.String, 1000, string.Join(",", deviceIds.ToArray()))};
            LogStatModel oInfo = null;
            using (var reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(oStringBuilder), paras.Concat(resourceParas).ToArray()))
            {
                while (reader.Read())
                {
                    oInfo = new LogStatModel();
                    oInfo.DeviceId = reader["deviceid"].ToString();
                    oInfo.ProgramId = reader["programId"].ToString();
                    oInfo.Item = reader["item"].ToString();
                    // Unlike FindDay, which parses len and times as long, these values are parsed
                    // as int.
                    oInfo.Len = int.Parse(reader["len"].ToString());
                    oInfo.Times = int.Parse(reader["times"].ToString());
                    pInfo.Add(oInfo);
                }
            }

            #endregion
            return pInfo;
        }
        /// <summary>
        /// 显示统计
        /// </summary>
        public List<LogStatModel> Stat(List<string> deviceIds, List<string> resources, DateTime startDate, DateTime endDate, DbConnection connection)
        {
            #region
            List<LogStatModel> pInfo = new List<LogStatModel>();

            startDate = startDate.Date;
            endDate = endDate.Date.AddDays(1).AddMilliseconds(-1.00);
            StringBuilder oStringBuilder = new StringBuilder();
            // Correlated subqueries look up the program name by id and the player name by device
            // id for each grouped row. The outer table is aliased d so the subqueries can refer to
            // it.
            oStringBuilder.Append("select programid,(select name from program where id=d.programID) programName,(select name from player where deviceID=d.deviceID) playerName,deviceid,item,sum(len) as len,sum(times) as times");
            oStringBuilder.AppendFormat(" from logs_day d");
            oStringBuilder.Append(" where FIND_IN_SET(deviceId, @deviceIds) ");
            oStringBuilder.Append(" and logDate between @begin and @end");
            List<DbParameter> resourceParas = new List<DbParameter>();
            // Same "programId|item" filter and pair numbering as in GetStatCount and StatPage.
            if (resources.Count > 0)
            {
                oStringBuilder.Append(" and (1!=1 ");
                foreach (var item in resources)
                {
                    string[] subItems = item.Split('|');
                    if (subItems.Length == 2)
                    {
                        string programId = subItems[0];
                        string span = subItems[1];
                        int index = resourceParas.Count / 2;
                        oStringBuilder.AppendFormat("or (programId=@programId{0} and item=@item{0})", index);
                        resourceParas.Add(DbHelper.MakeInParameter("@programId" + index, DbType.String, 1000, programId));
                        resourceParas.Add(DbHelper.MakeInParameter("@item" + index, DbType.String, 1000, span));
                    }
                }
                oStringBuilder.Append(")");
            }
            oStringBuilder.Append(" group by deviceid,programid,item order by len desc");

            DbParameter[] paras = new DbParameter[] { DbHelper.MakeInParameter("@begin", DbType.DateTime, 0, startDate),
                DbHelper.MakeInParameter("@end",DbType.DateTime, 0, endDate),
                DbHelper.MakeInParameter("@deviceIds",DbType.String, 1000, string.Join(",", deviceIds.ToArray()))};
            LogStatModel oInfo = null;
            using (var reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(oStringBuilder), paras.Concat(resourceParas).ToArray()))
            {
                while (reader.Read())
                {
                    oInfo = new LogStatModel();
                    oInfo.DeviceId = reader["deviceid"].ToString();
                    oInfo.PlayerName = reader["playerName"].ToString();
                    oInfo.ProgramName = reader["programName"].ToString();
                    oInfo.ProgramId = reader["programId"].ToString();
                    oInfo.Item = reader["item"].ToString();
                    oInfo.Len = int.Parse(reader["len"].ToString());
                    oInfo.Times = int.Parse(reader["times"].ToString());

                    pInfo.Add(oInfo);
                }
            }

            #endregion
            return pInfo;
        }

        /// <summary>
        /// Calls the item-type procedure with paging set wide enough to return every row. Each row
        /// of the first table becomes a StatModel.
        /// </summary>
        public List<StatModel> StatItemType(List<string> deviceIds, DateTime startDate, DateTime endDate, DbConnection connection)
        {
            List<StatModel> stats = new List<StatModel>();
            // A copy of the caller's list has each id wrapped in single quotes, as the procedure
            // matches them; the caller's list is left as it is. The other procedures here receive
            // the ids unquoted.
            deviceIds = new List<string>(deviceIds);
            for (int i = 0; i < deviceIds.Count; i++)
            {
                deviceIds[i] = string.Format("'{0}'", deviceIds[i]);
            }
            string sql = "proc_face_stat_itemType";
            // The parameter is created with MakeInParameter and then switched to Output. Its
            // totalCount value is not read back.
            DbParameter paraOut = DbHelper.MakeInParameter("?totalCount", DbType.Int32, 0, 0);
            paraOut.Direction = ParameterDirection.Output;
            DbParameter[] paras = new DbParameter[] { DbHelper.MakeInParameter("?deviceIds",DbType.String, 60000, string.Join(",",deviceIds)),
            DbHelper.MakeInParameter("?beginDate",DbType.DateTime, 0, startDate),
            DbHelper.MakeInParameter("?endDate",DbType.DateTime, 0, endDate),
            DbHelper.MakeInParameter("?startIndex",DbType.Int32, 0, 0),
            DbHelper.MakeInParameter("?limitSize",DbType.Int32, 0, int.MaxValue),
            paraOut };
            var dataset = DbHelper.ExecuteDataset(connection, CommandType.StoredProcedure, sql, paras);
            // A null dataset or a dataset with no tables gives an empty list.
            if (dataset != null && dataset.Tables.Count > 0)
            {
                DataTable dt = dataset.Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    StatModel stat = new StatModel();
                    // Columns are read by position: the type, then three counts that are parsed as
                    // int.
                    stat.Type = dr[0].ToString();
                    stat.Count1 = int.Parse(dr[1].ToString());
                    stat.Count2 = int.Parse(dr[2].ToString());
                    stat.Count3 = int.Parse(dr[3].ToString());
                    stats.Add(stat);
                }
            }
            return stats;
        }

        /// <summary>
        /// Runs the action-log procedure. dataType selects how each row is mapped: "0" reads
        /// per-user summary rows with a login count, and "1" reads detailed action rows. Any other
        /// value returns an empty list even if rows come back.
        /// </summary>
        public List<StatModel> StatActionlog(DateTime startDate, DateTime endDate, string dataType, string account, string likeUserName, DbConnection connection)
        {
            List<StatModel> stats = new List<StatModel>();
            string sql = "proc_stat_actionlog";
            DbParameter[] paras = new DbParameter[] { DbHelper.MakeInParameter("?i_beginDate",DbType.DateTime, 0, startDate),
            DbHelper.MakeInParameter("?i_endDate",DbType.DateTime, 0, endDate),
            DbHelper.MakeInParameter("?i_dataType",DbType.String, 10, dataType),
            DbHelper.MakeInParameter("?i_Account",DbType.String, 10, account),
            DbHelper.MakeInParameter("?i_likeUserName",DbType.String, 10, likeUserName)};
            var dataset = DbHelper.ExecuteDataset(connection, CommandType.StoredProcedure, sql, paras);
            if (dataset != null && dataset.Tables.Count > 0)
            {
                DataTable dt = dataset.Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    // Two separate ifs rather than an else, but a row can match at most one of
                    // them because dataType holds a single value.
                    if (dataType == "0")
                    {
                        StatModel stat = new StatModel();
                        stat.Bk1 = dr["Actions"].ToString();
                        stat.Count1 = int.Parse(dr["loginCount"].ToString());
                        stat.Bk2 = dr["Account"].ToString();
                        stat.Bk3 = dr["UserName"].ToString();
                        // Bk4 joins the account and the user name with an underscore: account "u1"
                        // and name "Li" give "u1_Li".
                        stat.Bk4 = string.Format("{0}_{1}", dr["Account"].ToString(), dr["UserName"].ToString());
                        stats.Add(stat);
                    }
                    if (dataType == "1")
                    {
                        StatModel stat = new StatModel();
                        stat.Bk1 = dr["UserName"].ToString();
                        stat.Bk2 = dr["Actions"].ToString();
                        stat.Bk3 = dr["Time"].ToString();
                        stat.Bk4 = dr["Account"].ToString();
                        stats.Add(stat);
                    }
                }
            }
            return stats;
        }
        /// <summary>
        /// Runs the player-action procedure. Device ids and action contents are each joined into an
        /// unquoted comma list, and neither list may be null. dataType "0" gives click counts per
        /// content, "1" gives detailed action rows, and any other value gives an empty list.
        /// </summary>
        public List<StatModel> StatPlayerAction(List<string> deviceIds, DateTime startDate, DateTime endDate, string dataType, List<string> actionContents, string likeActionContent, DbConnection connection)
        {
            List<StatModel> stats = new List<StatModel>();
            string sql = "proc_stat_player_action";
            DbParameter[] paras = new DbParameter[] { DbHelper.MakeInParameter("?i_deviceIds",DbType.String, 60000,string.Join(",",deviceIds)),
            DbHelper.MakeInParameter("?i_actionContents",DbType.String, 60000,string.Join(",",actionContents)),
            DbHelper.MakeInParameter("?i_beginDate",DbType.DateTime, 0, startDate),
            DbHelper.MakeInParameter("?i_endDate",DbType.DateTime, 0, endDate),
            DbHelper.MakeInParameter("?i_dataType",DbType.String, 10, dataType),
            DbHelper.MakeInParameter("?i_likeActionContent",DbType.String, 10, likeActionContent)};
            var dataset = DbHelper.ExecuteDataset(connection, CommandType.StoredProcedure, sql, paras);
            if (dataset != null && dataset.Tables.Count > 0)
            {
                DataTable dt = dataset.Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    if (dataType == "0")
                    {
                        StatModel stat = new StatModel();
                        // Summary shape: the content text, with its click count parsed as int into
                        // Count1.
                        stat.Bk1 = dr["content"].ToString();
                        stat.Count1 = int.Parse(dr["clickCount"].ToString());
                        stats.Add(stat);
                    }
                    if (dataType == "1")
                    {
                        StatModel stat = new StatModel();
                        // Detail shape: device id, name, content, action time and ip are kept as
                        // text in Bk1 through Bk5.
                        stat.Bk1 = dr["deviceId"].ToString();
                        stat.Bk2 = dr["name"].ToString();
                        stat.Bk3 = dr["content"].ToString();
                        stat.Bk4 = dr["ActionTime"].ToString();
                        stat.Bk5 = dr["ip"].ToString();
                        stats.Add(stat);
                    }
                }
            }
            return stats;
        }
        /// <summary>
        /// Runs the program-send-log procedure for the given devices and accounts, both joined as
        /// comma lists. dataType "0" gives per-sender program counts, "1" gives individual sends,
        /// and any other value gives an empty list.
        /// </summary>
        public List<StatModel> StatProgramSendLog(List<string> deviceIds, DateTime startDate, DateTime endDate, string dataType, List<string> accountList, DbConnection connection)
        {
            List<StatModel> stats = new List<StatModel>();
            string sql = "proc_stat_program_send_log";
            DbParameter[] paras = new DbParameter[] { DbHelper.MakeInParameter("?i_deviceIds",DbType.String, 60000,string.Join(",",deviceIds)),
            DbHelper.MakeInParameter("?i_accounts",DbType.String, 60000,string.Join(",",accountList)),
                DbHelper.MakeInParameter("?i_beginDate",DbType.DateTime, 0, startDate),
            DbHelper.MakeInParameter("?i_endDate",DbType.DateTime, 0, endDate),
            DbHelper.MakeInParameter("?i_dataType",DbType.String, 10, dataType)};

            var dataset = DbHelper.ExecuteDataset(connection, CommandType.StoredProcedure, sql, paras);
            if (dataset != null && dataset.Tables.Count > 0)
            {
                DataTable dt = dataset.Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    if (dataType == "0")
                    {
                        StatModel stat = new StatModel();
                        stat.Bk1 = dr["sendUserAccount"].ToString();
                        stat.Bk2 = dr["sendUserName"].ToString();
                        // Only the summary shape carries a number, the updateProgramCount parsed
                        // as int into Count1.
                        stat.Count1 = int.Parse(dr["updateProgramCount"].ToString());

                        stats.Add(stat);
                    }
                    if (dataType == "1")
                    {
                        StatModel stat = new StatModel();
                        stat.Bk1 = dr["sendUserAccount"].ToString();
                        stat.Bk2 = dr["sendUserName"].ToString();
                        stat.Bk3 = dr["programName"].ToString();
                        // The send time is kept as the text that ToString produces, not as a
                        // DateTime.
                        stat.Bk4 = dr["sendTime"].ToString();
                        stats.Add(stat);
                    }
                }
            }
            return stats;
        }

        /// <summary>
        /// Reads the player-group tree as a flat list of nodes from a procedure that takes no
        /// parameters. ParentId links each node to its parent, and every field, including the
        /// IsGroup and IsChecked flags, is copied as text.
        /// </summary>
        public List<ExtPlayerStatTreeNodeModel> GetStatPlayerGroup(DbConnection connection)
        {
            List<ExtPlayerStatTreeNodeModel> list = new List<ExtPlayerStatTreeNodeModel>();
            string sql = "proc_stat_player_group";
            using (var reader = DbHelper.ExecuteReader(connection, CommandType.StoredProcedure, sql))
            {
                while (reader.Read())
                {
                    ExtPlayerStatTreeNodeModel node = new ExtPlayerStatTreeNodeModel();
                    node.Id = reader["id"].ToString();
                    node.ParentId = reader["ParentId"].ToString();
                    node.Name = reader["Name"].ToString();
                    node.IsGroup = reader["IsGroup"].ToString();
                    node.IsChecked = reader["IsChecked"].ToString();
                    node.Code = reader["Code"].ToString();
                    list.Add(node);
                }
            }
            return list;
        }


        /// <summary>
        /// Reads each device's online data for one day. Blank online times and log dates are filled
        /// with defaults.
        /// </summary>
        public List<StatModel> GetOnlineOffLineBaseData(List<string> deviceIds, DateTime i_day, DbConnection connection)
        {
            List<StatModel> stats = new List<StatModel>();
            string sql = "proc_stat_player_online_offline";
            DbParameter[] paras = new DbParameter[] { DbHelper.MakeInParameter("?i_deviceIds",DbType.String, 60000,string.Join(",",deviceIds)),
            DbHelper.MakeInParameter("?i_day",DbType.DateTime, 0, i_day)};
            var dataset = DbHelper.ExecuteDataset(connection, CommandType.StoredProcedure, sql, paras);
            if (dataset != null && dataset.Tables.Count > 0)
            {
                DataTable dt = dataset.Tables[0];
                foreach (DataRow dr in dt.Rows)
                {

                    StatModel stat = new StatModel();
                    stat.Bk1 = dr["deviceId"].ToString();
                    stat.Bk2 = dr["name"].ToString();
                    // A NULL column renders as an empty string, so a device with no online time
                    // gets 0 instead of a parse failure.
                    stat.Count1 = string.IsNullOrWhiteSpace(dr["onlineTime"].ToString()) ? 0 : int.Parse(dr["onlineTime"].ToString());
                    stat.Bk3 = dr["isQualified"].ToString();
                    // A missing log date falls back to the requested day in yyyy-MM-dd form, so
                    // every row carries a date.
                    stat.Bk4 = string.IsNullOrWhiteSpace(dr["logDate"].ToString()) ? i_day.ToString("yyyy-MM-dd") : dr["logDate"].ToString();
                    stats.Add(stat);

                }
            }
            return stats;
        }



        /// <summary>
        /// Reads flat rows, each pairing a main group (id, name, code, level) with a downGroupId
        /// and one device. The values are stored in Bk1 through Bk7 in that order, all as text.
        /// </summary>
        public System.Collections.Generic.List<StatModel> GetStatPlayerGroup2(DbConnection connection)
        {
            List<StatModel> list = new List<StatModel>();
            string sql = "proc_stat_player_group2";
            using (var reader = DbHelper.ExecuteReader(connection, CommandType.StoredProcedure, sql))
            {
                while (reader.Read())
                {
                    StatModel node = new StatModel();
                    node.Bk1 = reader["mainGroupId"].ToString();
                    node.Bk2 = reader["mainGroupName"].ToString();
                    node.Bk3 = reader["mainGroupCode"].ToString();
                    node.Bk4 = reader["mainGroupLevel"].ToString();
                    node.Bk5 = reader["downGroupId"].ToString();
                    node.Bk6 = reader["deviceId"].ToString();
                    node.Bk7 = reader["deviceName"].ToString();
                    list.Add(node);
                }
            }
            return list;
        }

    }

}
