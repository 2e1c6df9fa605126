/*
 * Reads per-device online-time records from the player_online table and rolls them up into daily
 * per-player totals for reporting. Both methods build parameterized SQL, pass it through the
 * inherited PrepareSql and run it through DbHelper on a connection the caller supplies. Find
 * returns the raw rows for one device. Statistics joins player to player_online, sums onlineTime
 * per device per calendar day and turns each millisecond sum into a display string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RendaDex.Media.IDAO;
using RendaDex.DBUtility;
using System.Data.Common;
using System.Data;
using RendaDex.Media.Model.DB;

namespace RendaDex.Media.DBDAO
{
    public class PlayerOnlineDAO : BaseDAO, IPlayerOnlineDAO
    {
        /// <summary>
        /// Returns every row for the device whose logdate falls in the inclusive range start..end,
        /// in the order the database yields them, or an empty list when none match.
        /// </summary>
        public List<RendaDex.Media.Model.DB.PlayerOnlineModel> Find(string deviceId, DateTime start, DateTime end, DbConnection connection)
        {
            string sql = "select * from player_online where deviceid=@did and logdate between @start and @end";

            List<PlayerOnlineModel> models = new List<PlayerOnlineModel>();
            DbParameter[] parameters = new DbParameter[]{
                DbHelper.MakeInParameter("@did",DbType.String,64,deviceId),
                DbHelper.MakeInParameter("@start",DbType.DateTime,0,start),
                DbHelper.MakeInParameter("@end",DbType.DateTime,0,end)
            };

            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sql), parameters))
            {
                while (dr.Read())
                {
                    PlayerOnlineModel model = new PlayerOnlineModel();
                    model.Id = dr["id"].ToString();
                    // The device id is copied from the argument, since the where clause guarantees
                    // every row has it.
                    model.DeviceId = deviceId;
                    model.LogDate = DateTime.Parse(dr["logdate"].ToString());
                    // onlineTime is parsed from its text form, so a NULL column would make
                    // Int64.Parse throw.
                    model.OnlineTime = Int64.Parse(dr["onlineTime"].ToString());
                    models.Add(model);
                }
            }

            return models;

        }

        /// <summary>
        /// A null deviceIds means every player, while an empty list returns an empty result without
        /// querying.
        /// </summary>
        public List<RendaDex.Media.Model.DB.PlayerOnlineResultModel> Statistics(List<string> deviceIds, DateTime start, DateTime end, DbConnection connection)
        {
            List<PlayerOnlineResultModel> models = new List<PlayerOnlineResultModel>();
            StringBuilder builder = new StringBuilder();

            builder.Append("select a.name,a.deviceid,DATE(logdate) as logdate,sum(b.onlineTime) as onlineTime");
            builder.Append(" from player as a");
            builder.Append(" left join player_online as b");
            builder.Append(" on a.deviceid=b.deviceid");
            // This filter is on the joined table's logdate, so players with no online rows in the
            // range drop out instead of appearing with a NULL total.
            builder.Append(" where logdate between @start and @end");

            if (deviceIds != null)
            {
                if (deviceIds.Count > 0)
                {
                    // FIND_IN_SET matches the device against the comma-joined list bound to
                    // @deviceIds, so ["A1","B2"] becomes "A1,B2" and an id containing a comma
                    // would split into two entries.
                    builder.AppendFormat(" and FIND_IN_SET(a.deviceId, @deviceIds) ");
                }
                else
                {
                    return models;
                }




            }

            builder.Append(" group by DATE(`logdate`),a.deviceid order by a.name asc,logdate asc");

            // @deviceIds is bound even when the null branch leaves it out of the SQL, and in that
            // case it holds an empty string.
            DbParameter[] parameters = new DbParameter[]{
                DbHelper.MakeInParameter("@start",DbType.DateTime,0,start),
                DbHelper.MakeInParameter("@end",DbType.DateTime,0,end),
                DbHelper.MakeInParameter("@deviceIds",DbType.String,1000,string.Join(",",deviceIds==null?(new List<string>()).ToArray():deviceIds.ToArray()))
            };

            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(builder), parameters))
            {
                PlayerOnlineResultModel model = null;
                while (dr.Read())
                {
                    model = new PlayerOnlineResultModel();
                    model.PlayerName = dr["name"].ToString();
                    // Formats the day with the current culture's short date pattern.
                    model.LogDate = DateTime.Parse(dr["logdate"].ToString()).ToString("d");
                    // The summed onlineTime is read as milliseconds: 5400000 gives 01:30:00 in the
                    // "c" format, and 95400000 gives 1.02:30:00.
                    TimeSpan time = TimeSpan.FromMilliseconds(long.Parse(dr["onlinetime"].ToString()));
                    model.OnlineTime = time.ToString("c");
                    models.Add(model);
                }
            }

            return models;
        }
    }
}
