/*
 * Stores and reads the latest weather observation for each city in the currentWeather table, one
 * set of SQL statements per method, each run on the connection the caller passes in. Reads map a
 * row onto CurrentWeatherModel by column name, and the by-city lookup can first swap the city id
 * for one stored against a device. AddRange is the upsert path: per model it counts the city's
 * rows and then updates, inserts, or deletes and re-inserts, so each city ends with one row. The
 * other writes insert or delete without that check.
 */
using System;
using System.Collections.Generic;
using RendaDex.Media.Model.BLL;
using RendaDex.Media.Model.SecondaryDB;
using System.Data;
using RendaDex.DBUtility;
using System.Data.Common;

namespace RendaDex.Media.DBDAO
{
    public class CurrentWeatherDAO : BaseDAO, IDAO.ICurrentWeatherDAO
    {
        /// <summary>
        /// Inserts one row from every model field and returns true only when the statement reports
        /// exactly one affected row.
        /// </summary>
        public bool Add(CurrentWeatherModel model, DbConnection connection)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("insert into currentWeather ");
            strSql.Append("(id,cityId,windDirection,windLevel,humidity,temperature,collectTime,issueTime,displayName) ");
            strSql.Append("values (@id,@cityId,@windDirection,@windLevel,@humidity,@temperature,@collectTime,@issueTime,@displayName)");
            DbParameter[] parameters = {
					DbHelper.MakeInParameter("@id", DbType.String,64,model.Id),
					DbHelper.MakeInParameter("@cityId", DbType.String,64,model.CityId),
					DbHelper.MakeInParameter("@windDirection", DbType.String,20,model.WindDirection),
					DbHelper.MakeInParameter("@windLevel", DbType.Int32,4,model.WindLevel),
					DbHelper.MakeInParameter("@humidity",DbType.String,64,model.Humidity),
					DbHelper.MakeInParameter("@temperature", DbType.Int32,4,model.Temperature),
					DbHelper.MakeInParameter("@collectTime", DbType.DateTime,0,model.CollectTime),
					DbHelper.MakeInParameter("@issueTime", DbType.DateTime,0,model.IssueTime),
					DbHelper.MakeInParameter("@displayName", DbType.String,64,model.DisplayName)
            };

            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);
        }

        /// <summary>
        /// Reads the whole table into a new list, in the order the database returns rows, with an
        /// empty list for an empty table.
        /// </summary>
        public List<CurrentWeatherModel> LoadAll(DbConnection connection)
        {
            List<CurrentWeatherModel> models = new List<CurrentWeatherModel>();

            string sql = "select id,cityId,windDirection,windLevel,humidity,temperature,collectTime,issueTime,displayName from currentWeather";
            using (DbDataReader sdr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sql)))
            {
                while (sdr.Read())
                {
                    CurrentWeatherModel model = new CurrentWeatherModel();
                    model.Id = sdr["id"].ToString();
                    model.CityId = sdr["cityId"].ToString();
                    model.WindDirection = sdr["windDirection"].ToString();
                    // A NULL in windLevel, collectTime or issueTime becomes an empty string
                    // through ToString, and the matching Parse then throws, ending the whole load.
                    model.WindLevel = int.Parse(sdr["windLevel"].ToString());
                    model.Humidity = sdr["humidity"].ToString();
                    model.Temperature = sdr["temperature"].ToString();
                    model.CollectTime = DateTime.Parse(sdr["collectTime"].ToString());
                    model.DisplayName = sdr["displayName"].ToString();
                    model.IssueTime = DateTime.Parse(sdr["issueTime"].ToString());
                    models.Add(model);
                }
            }

            return models;
        }

        /// <summary>
        /// Removes every row for the given city and returns true when at least one row went, so a
        /// city with no row gives false.
        /// </summary>
        public bool DeleteByCityID(string id, DbConnection connection)
        {
            string sql = "delete from currentWeather where cityId=@id";
            DbParameter[] parameters ={
					DbHelper.MakeInParameter("@id", DbType.String,64,id)
			};

            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sql), parameters) > 0;
        }

        /// <summary>
        /// When devideId is set, the city comes from the device's stored weatherArea attribute
        /// rather than from id; otherwise id is used as given. Returns the first matching row, or
        /// null when none matches.
        /// </summary>
        public CurrentWeatherModel FindByCityId(string id, DbConnection connection, string devideId = null)
        {
            if (!string.IsNullOrEmpty(devideId))
            {
                string sql = "SELECT A.`value` FROM player_attribute A,player B WHERE A.playerId=b.id AND B.deviceId=@deviceId AND A.`name`='weatherArea' ";
                DbParameter[] dbParameters ={
                    DbHelper.MakeInParameter("@deviceId", DbType.String,64, devideId),
                };
                var res = DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(sql), dbParameters);
                // The city id is kept only when the attribute value has at least one '$': a value
                // like "A$B" replaces id with "A". A missing value, or one without '$', leaves the
                // id the caller passed.
                if (null != res && res.ToString().Split('$').Length > 1)
                {
                    id = res.ToString().Split('$')[0];
                }
            }
            string strId = "select id,cityId,windDirection,windLevel,humidity,temperature,collectTime,issueTime,displayName from currentWeather where cityID=@id";
            DbParameter[] parameters ={
					DbHelper.MakeInParameter("@id", DbType.String,64,id)
			};
            CurrentWeatherModel model = null;
            using (DbDataReader sdr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strId), parameters))
            {
                // Only the first row is read, so if a city has more than one row, which row comes
                // back depends on the database's ordering.
                if (sdr.Read())
                {
                    model = new CurrentWeatherModel();
                    model.Id = sdr["id"].ToString();
                    model.CityId = sdr["cityId"].ToString();
                    model.WindDirection = sdr["windDirection"].ToString();
                    model.WindLevel = int.Parse(sdr["windLevel"].ToString());
                    model.Humidity = sdr["humidity"].ToString();
                    model.Temperature = sdr["temperature"].ToString();
                    model.CollectTime = DateTime.Parse(sdr["collectTime"].ToString());
                    model.DisplayName = sdr["displayName"].ToString();
                    model.IssueTime = DateTime.Parse(sdr["issueTime"].ToString());
                }
            }
            return model;
        }

        /// <summary>
        /// Deletes every row and returns true only if at least one existed, so clearing an empty
        /// table gives false.
        /// </summary>
        public bool Clear(DbConnection connection)
        {
            string strSql = "delete from currentWeather";
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql) > 0;
        }

        /// <summary>
        /// The scalar count is converted to int and returned as the number of rows in the table.
        /// </summary>
        public int Count(DbConnection connection)
        {
            string strSql = "select count(*) from currentWeather";
            return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(strSql)));
        }

        /// <summary>
        /// For each model the city's row count picks the statement: 1 updates that row, 0 inserts,
        /// and more than 1 deletes them all and inserts, leaving one row per city. Results are not
        /// checked and the method always returns true. Models are handled one at a time with no
        /// transaction here, so an exception partway leaves the earlier models written.
        /// </summary>
        public bool AddRange(List<CurrentWeatherModel> models, DbConnection connection)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            foreach (var model in models)
            {
                // The count uses its own parameter object for @cid, separate from the one in the
                // write parameters below.
                string countSql = "select count(*) from currentWeather where cityId=@cid";
                DbParameter[] countParams = { DbHelper.MakeInParameter("@cid", DbType.String, 64, model.CityId) };

                // The update and the insert both use this one array. @cid is both the value
                // written to cityId and, for the update, the WHERE key.
                DbParameter[] parameters ={
					DbHelper.MakeInParameter("@id", DbType.String,64,model.Id),
					DbHelper.MakeInParameter("@cid", DbType.String,64,model.CityId),
					DbHelper.MakeInParameter("@windDirection", DbType.String,20,model.WindDirection),
					DbHelper.MakeInParameter("@windLevel", DbType.Int32,4,model.WindLevel),
					DbHelper.MakeInParameter("@humidity",DbType.String,64,model.Humidity),
					DbHelper.MakeInParameter("@temperature", DbType.String, 10, model.Temperature),
					DbHelper.MakeInParameter("@collectTime", DbType.DateTime,0,model.CollectTime),
					DbHelper.MakeInParameter("@issueTime", DbType.DateTime,0,model.IssueTime),
					DbHelper.MakeInParameter("@displayName", DbType.String,64,model.DisplayName)
			};
                int count = 0;
                var res = DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(countSql), countParams);
                // If the count can't be parsed, count stays 0 and the insert path is taken.
                int.TryParse(res.ToString(), out count);
                if (count == 1)
                {
                    // The builder is shared across loop passes, so each branch clears it before
                    // writing its statement.
                    strSql.Clear();
                    strSql.Append("update currentWeather ");
                    strSql.Append("set id=@id,cityId=@cid,windDirection=@windDirection,windLevel=@windLevel,humidity=@humidity,temperature=@temperature,");
                    strSql.Append("collectTime=@collectTime,issueTime=@issueTime,displayName=@displayName where cityId=@cid");
                }
                else if (count == 0)
                {
                    strSql.Clear();
                    strSql.Append("insert into currentWeather ");
                    strSql.Append("(id,cityId,windDirection,windLevel,humidity,temperature,collectTime,issueTime,displayName) ");
                    strSql.Append("values (@id,@cid,@windDirection,@windLevel,@humidity,@temperature,@collectTime,@issueTime,@displayName)");
                }
                else
                {
                    // More than one row for the city: all of them are removed first so the insert
                    // below leaves a single row.
                    string sqlDel = string.Format("delete from currentWeather where cityId=@cid");
                    DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sqlDel),
                        new DbParameter[] { DbHelper.MakeInParameter("@cid", DbType.String, 64, model.CityId) });
                    strSql.Clear();
                    strSql.Append("insert into currentWeather ");
                    strSql.Append("(id,cityId,windDirection,windLevel,humidity,temperature,collectTime,issueTime,displayName) ");
                    strSql.Append("values (@id,@cid,@windDirection,@windLevel,@humidity,@temperature,@collectTime,@issueTime,@displayName)");
                }


                DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);
            }
            return true;
        }


        /// <summary>
        /// Deletes the rows for many cities in one statement by passing the ids as a comma-joined
        /// list to MySQL's FIND_IN_SET. An empty list returns false without a query.
        /// </summary>
        public bool DeleteByCityID(List<string> ids, DbConnection connection)
        {
            if (ids.Count == 0) return false;
            string sql = "delete from currentWeather where FIND_IN_SET(cityId, @ids)";
            DbParameter[] parameters ={
					DbHelper.MakeInParameter("@ids", DbType.String,1000,string.Join(",",ids.ToArray()))
			};

            // True only when the rows deleted equal the number of ids. For ["a","b"] with one row
            // each, 2 == 2 gives true. A city with no row, one with two rows, or a repeated id
            // makes the counts differ and gives false, even though the rows were still deleted.
            return ids.Count == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sql), parameters);
        }

    }
}
