/*
 * Stores and reports how long each device ran per log date in player_runtime. Add acts as an
 * upsert keyed by device and exact logdate: Count checks for an existing row, then SetRuntime
 * overwrites it or a new row is inserted under a fresh Guid id. Find returns the raw rows for one
 * device. Statistics joins player to player_runtime, sums runtime per device per calendar day and
 * formats each total as a duration. All SQL runs through DbHelper on the caller's connection after
 * PrepareSql.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RendaDex.Media.IDAO;
using System.Data;
using System.Data.Common;
using RendaDex.DBUtility;
using RendaDex.Media.Model.DB;

namespace RendaDex.Media.DBDAO
{
    public class PlayerRuntimeDAO : BaseDAO,IPlayerRuntimeDAO
    {
        /// <summary>
        /// The existence check and the write are two separate statements. The model's Id is
        /// assigned only on insert, so after an update it keeps whatever value the caller set.
        /// </summary>
        public void Add(RendaDex.Media.Model.DB.PlayerRuntimeModel model, DbConnection connection)
        {
            long count = this.Count(model.DeviceId, model.LogDate, connection);
            if (count > 0)
            {
                // The stored runtime is replaced by the model's value, not added to it.
                this.SetRuntime(model.DeviceId, model.LogDate, model.Runtime, connection);
            }
            else
            {
                // Each inserted row gets a new Guid string as its id.
                model.Id = Guid.NewGuid().ToString();

                StringBuilder builder = new StringBuilder();
                builder.Append("insert into player_runtime (id,deviceid,logdate,runtime)");
                builder.Append(" values (@id,@did,@ldate,@rtime)");

                DbParameter[] parameters = new DbParameter[]{
                DbHelper.MakeInParameter("@id",DbType.String,64,model.Id),
                DbHelper.MakeInParameter("@did",DbType.String,64,model.DeviceId),
                DbHelper.MakeInParameter("@ldate",DbType.DateTime,0,model.LogDate),
                DbHelper.MakeInParameter("@rtime",DbType.Int64,4,model.Runtime)
            };

                DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(builder), parameters);
            }
        }

        /// <summary>
        /// Matches logdate exactly, so a row is updated only when the caller passes the same
        /// DateTime it was stored with; if no row matches, nothing changes.
        /// </summary>
        public void SetRuntime(string deviceId, DateTime ldate, long runtime, DbConnection connection)
        {
            string sql = "update player_runtime  set runtime=@rtime where deviceid=@did and logdate=@ldate";
            DbParameter[] parameters = new DbParameter[]{
                DbHelper.MakeInParameter("@did",DbType.String,64,deviceId),
                 DbHelper.MakeInParameter("@ldate",DbType.DateTime,0,ldate),
                DbHelper.MakeInParameter("@rtime",DbType.Int64,4,runtime)
            };
            DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sql), parameters);
        }

        /// <summary>
        /// Each model goes through the single-model Add, so a batch that mixes new and existing
        /// dates inserts some rows and updates others. The Id set here is kept only when the row
        /// already exists, because an insert draws a new Guid.
        /// </summary>
        public void Add(List<PlayerRuntimeModel> models, DbConnection connection)
        {
            foreach (PlayerRuntimeModel model in models)
            {
                model.Id = Guid.NewGuid().ToString();
                this.Add(model, connection);
            }
        }

        /// <summary>
        /// Returns the number of rows for the device at exactly that logdate; Add treats any value
        /// above zero as an existing row.
        /// </summary>
        public long Count(string deviceId, DateTime logdate, DbConnection connection)
        {
            string sql = "select count(*) from player_runtime where deviceid=@did and logdate=@ldate";

            DbParameter[] parameters = new DbParameter[]{
                DbHelper.MakeInParameter("@did",DbType.String,64,deviceId),
                DbHelper.MakeInParameter("@ldate",DbType.DateTime,64,logdate)
            };
            return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(sql), parameters));
        }

        /// <summary>
        /// Returns rows whose logdate is in the inclusive range. DeviceId comes from the argument,
        /// and a NULL runtime would make Int64.Parse throw.
        /// </summary>
        public List<RendaDex.Media.Model.DB.PlayerRuntimeModel> Find(string deviceId, DateTime start, DateTime end, DbConnection connection)
        {
            string sql = "select * from player_runtime where deviceid=@did and logdate between @start and @end";

            List<PlayerRuntimeModel> models = new List<PlayerRuntimeModel>();
            DbParameter[] parameters = new DbParameter[]{
                DbHelper.MakeInParameter("@did",DbType.String,64,deviceId),
                DbHelper.MakeInParameter("@start",DbType.DateTime,0,start),
                DbHelper.MakeInParameter("@end",DbType.DateTime,0,end)
            };

            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sql), parameters))
            {
                while (dr.Read())
                {
                    PlayerRuntimeModel model = new PlayerRuntimeModel();
                    model.Id = dr["id"].ToString();
                    model.DeviceId = deviceId;
                    model.LogDate = DateTime.Parse(dr["logdate"].ToString());
                    model.Runtime = Int64.Parse(dr["runtime"].ToString());
                    models.Add(model);
                }
            }

            return models;
        }

        /// <summary>
        /// A null deviceIds covers all players, and an empty list returns an empty result without
        /// querying. Players with no runtime rows in the range are dropped by the where on logdate.
        /// </summary>
        public List<RendaDex.Media.Model.DB.PlayerRuntimeResultModel> Statistics(List<string> deviceIds, DateTime start, DateTime end, DbConnection connection)
        {
            List<PlayerRuntimeResultModel> models = new List<PlayerRuntimeResultModel>();
            StringBuilder builder = new StringBuilder();

            builder.Append("select a.name,a.deviceid,DATE(logdate) as logdate,sum(b.runtime) as runtime");
            builder.Append(" from player as a");
            builder.Append(" left join player_runtime as b");
            builder.Append(" on a.deviceid=b.deviceid");
            builder.Append(" where logdate between @start and @end");

            if (deviceIds != null)
            {
                if (deviceIds.Count > 0)
                {
                    // deviceIds is joined as "A1,B2" and each device is matched against it with
                    // FIND_IN_SET.
                    builder.AppendFormat(" and FIND_IN_SET(a.deviceId, @deviceIds) ");
                }
                else
                {
                    return models;
                }
            }

            // Rows are grouped per device per calendar day, so several entries on one day add up
            // to a single total.
            builder.Append(" group by DATE(`logdate`),a.deviceid order by a.name asc,logdate asc");

            DbParameter[] parameters = new DbParameter[]{
                DbHelper.MakeInParameter("@start",DbType.DateTime,0,start),
                DbHelper.MakeInParameter("@end",DbType.DateTime,0,end),
                DbHelper.MakeInParameter("@deviceIds",DbType.String,0,string.Join(",",deviceIds==null?(new List<string>()).ToArray():deviceIds.ToArray()))
            };

            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(builder), parameters))
            {
                PlayerRuntimeResultModel model = null;
                while (dr.Read())
                {
                    model = new PlayerRuntimeResultModel();
                    model.PlayerName = dr["name"].ToString();
                    // Formats the day with the current culture's short date pattern.
                    model.LogDate = DateTime.Parse(dr["logdate"].ToString()).ToString("d");
                    // The summed runtime is read as milliseconds: 3600000 gives 01:00:00 in the
                    // "c" format, and 90000000 gives 1.01:00:00.
                    TimeSpan time = TimeSpan.FromMilliseconds(long.Parse(dr["runtime"].ToString()));
                    model.Runtime = time.ToString("c");
                    models.Add(model);
                }
            }

            return models;
        }
    }
}
