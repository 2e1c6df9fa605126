/*
 * Stores and reads per-city weather forecast rows in the weather table, each WeatherModel carrying
 * day and night conditions, a temperature range, wind, and collection and issue times. Add writes
 * a single row. AddRange replaces each city's rows by deleting them before inserting the new list.
 * FindByCityId returns every row for a city and can first resolve that city from a device's player
 * attribute. LoadAll returns the whole table. Both readers parse dates and temperatures back from
 * the reader's string form, and every call runs on a connection supplied by the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RendaDex.Media.Model.SecondaryDB;
using System.Data.Common;
using RendaDex.DBUtility;
using System.Data;
using RendaDex.Media.IDAO;

namespace RendaDex.Media.DBDAO
{
    public class WeatherDAO : BaseDAO, IWeatherDAO
    {
        #region IWeather 成员

        /// <summary>
        /// 增加天气数据
        /// </summary>
        /// <param name="model">天气实体</param>
        /// <param name="connection">数据库连接对象</param>
        public bool Add(WeatherModel model, DbConnection connection)
        {
            // True only when exactly one row was inserted.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into weather ");
            strSql.Append("(id,cityId,date,dayWeather,nightWeather,maxTemperature,minTemperature,wind,windDescription,collectTime,issueTime,displayName) ");
            strSql.Append("values (@id,@cityId,@date,@dayWeather,@nightWeather,@maxTemperature,@minTemperature,@wind,@windDescription,@collectTime,@issueTime,@displayName)");

            DbParameter[] parameters = { 
                                           DbHelper.MakeInParameter("@id",DbType.String,64,model.Id),
                                           DbHelper.MakeInParameter("@cityId",DbType.String,64,model.CityId),
                                           DbHelper.MakeInParameter("@date",DbType.DateTime,0,model.Date),
                                           DbHelper.MakeInParameter("@dayWeather",DbType.String,64,model.DayWeather),
                                           DbHelper.MakeInParameter("@nightWeather",DbType.String,64,model.NightWeather),
                                           DbHelper.MakeInParameter("@maxTemperature",DbType.String,64,model.MaxTemperature),
                                           DbHelper.MakeInParameter("@minTemperature",DbType.String,64,model.MinTemperature),
                                           DbHelper.MakeInParameter("@wind",DbType.String,64,model.Wind),
                                           DbHelper.MakeInParameter("@windDescription",DbType.String,64,model.WindDescription),
                                           DbHelper.MakeInParameter("@collectTime",DbType.DateTime,0,model.CollectTime),
                                           DbHelper.MakeInParameter("@issueTime",DbType.DateTime,0,model.IssueTime),
                                           DbHelper.MakeInParameter("@displayName",DbType.String,64,model.DisplayName)
			                       };
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters) == 1;
        }

        /// <summary>
        /// Each inner list is treated as one city's forecast. The first element's cityId selects
        /// the rows to delete, and then every model in the list is inserted. For [[A1,A2],[B1]]
        /// this deletes city A's rows, inserts A1 and A2, then deletes B's rows and inserts B1. A
        /// model whose cityId differs from the first element's is still inserted, but its own
        /// city's old rows are not deleted.
        /// </summary>
        public bool AddRange(List<List<WeatherModel>> lstModels, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into weather ");
            strSql.Append("(id,cityId,date,dayWeather,nightWeather,maxTemperature,minTemperature,wind,windDescription,collectTime,issueTime,displayName) ");
            strSql.Append("values (@id,@cityId,@date,@dayWeather,@nightWeather,@maxTemperature,@minTemperature,@wind,@windDescription,@collectTime,@issueTime,@displayName)");

            foreach (List<WeatherModel> lstWeather in lstModels)
            {
                // Skipped because an empty list has no first element to take the cityId from.
                if (lstWeather.Count == 0)
                { continue; }

                string sql = "delete from weather where cityId=@CityId";
                DbParameter[] parameters = { 
					DbHelper.MakeInParameter("@CityId", DbType.String, 64,lstWeather[0].CityId)
			    };
                // The delete must come before the inserts, so the new list replaces the city's
                // stored rows rather than adding to them.
                DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sql), parameters);

                foreach (WeatherModel model in lstWeather)
                {
                    // The same insert text is reused and only the parameter array is rebuilt per
                    // model. Temperatures are bound as 32-bit integers.
                    parameters = new DbParameter[]{ 
                                           DbHelper.MakeInParameter("@id",DbType.String,64,model.Id),
                                           DbHelper.MakeInParameter("@cityId",DbType.String,64,model.CityId),
                                           DbHelper.MakeInParameter("@date",DbType.DateTime,0,model.Date),
                                           DbHelper.MakeInParameter("@dayWeather",DbType.String,64,model.DayWeather),
                                           DbHelper.MakeInParameter("@nightWeather",DbType.String,64,model.NightWeather),
                                           DbHelper.MakeInParameter("@maxTemperature",DbType.Int32,4,model.MaxTemperature),
                                           DbHelper.MakeInParameter("@minTemperature",DbType.Int32,4,model.MinTemperature),
                                           DbHelper.MakeInParameter("@wind",DbType.String,64,model.Wind),
                                           DbHelper.MakeInParameter("@windDescription",DbType.String,64,model.WindDescription),
                                           DbHelper.MakeInParameter("@collectTime",DbType.DateTime,0,model.CollectTime),
                                           DbHelper.MakeInParameter("@issueTime",DbType.DateTime,0,model.IssueTime),
                                           DbHelper.MakeInParameter("@displayName",DbType.String,64,model.DisplayName)
			                       };
                    // The returned row count is not checked.
                    DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);
                }

            }
            // Returns true whenever the loops complete, including for an empty outer list.
            return true;
        }

        /// <summary>
        /// 清除天气数据
        /// </summary>
        public bool Clear(DbConnection connection)
        {
            // True when at least one row was deleted, so clearing an already empty table returns
            // false.
            string strSql = "delete from weather ";
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql) > 0;
        }

        /// <summary>
        /// Counts all weather rows regardless of city.
        /// </summary>
        public int Count(DbConnection connection)
        {
            string strSql = "select count(*) from weather";
            return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, strSql));
        }

        public bool DeleteByCityId(string id, DbConnection connection)
        {
            // True when any forecast row for this city was deleted, so a city with no rows gives
            // false.
            string strSql = "delete from weather where cityId =@id ";
            DbParameter[] parameters = {
					DbHelper.MakeInParameter("@id", DbType.String,64 , id)
					};

            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters) > 0;
        }

        public bool DeleteByCityId(List<string> ids, DbConnection connection)
        {
            // An empty list returns false without touching the database.
            if (ids.Count == 0) { return false; }

            // City ids are joined with commas and matched with MySQL's FIND_IN_SET, so ids must
            // not contain commas. The joined text is declared with size 1000.
            string strSql = "delete from weather where FIND_IN_SET(cityId, @ids) ";
            DbParameter[] parameters = {
					DbHelper.MakeInParameter("@ids", DbType.String,1000 ,string.Join(",",ids.ToArray()))
			};
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql, parameters) > 0;
        }

        public List<WeatherModel> FindByCityId(string id, DbConnection connection, string devideId = null)
        {
            // When a device id is given, the device's player setting may override the city. The
            // query reads the value of the attribute named weatherArea for the player whose
            // deviceId matches.
            if (!string.IsNullOrEmpty(devideId))
            {
                string strSql1 = "SELECT A.`value` FROM player_attribute A,player B WHERE A.playerId=b.id AND B.deviceId=@deviceId AND A.`name`='weatherArea' ";
                DbParameter[] parameters = {
					DbHelper.MakeInParameter("@deviceId", DbType.String,64 , devideId)
			};

                object areaObj = DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(strSql1), parameters);

                // ExecuteScalar returns null when no attribute row exists. The value is used only
                // when it contains at least one '$'. In that case the part before the first '$'
                // becomes the city id, so "X$Y" gives "X". Otherwise the id passed in stays.
                if (areaObj != null && areaObj.ToString().Split('$').Length > 1)
                {
                    id = areaObj.ToString().Split('$')[0];
                }

            }

            List<WeatherModel> weatherList = new List<WeatherModel>();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,cityId,date,dayWeather,nightWeather,maxTemperature,minTemperature,wind,windDescription,collectTime,issueTime,displayName from weather where ");
            strSql.AppendFormat("cityId=@id");

            DbParameter[] parameters1 = { 
			                     DbHelper.MakeInParameter("@id", DbType.String, 64,id)
				               };

            // Each column is read as a string and then parsed with DateTime.Parse or int.Parse.
            // The date, time and temperature columns must hold values those parsers accept, and a
            // NULL column (an empty string) throws.
            using (DbDataReader sdr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), parameters1))
            {
                while (sdr.Read())
                {
                    WeatherModel model = new WeatherModel();
                    model.Id = sdr["id"].ToString();
                    model.CityId = sdr["cityId"].ToString();
                    model.Date = DateTime.Parse(sdr["date"].ToString());
                    model.DayWeather = sdr["dayWeather"].ToString();
                    model.NightWeather = sdr["nightWeather"].ToString();
                    model.MaxTemperature = int.Parse(sdr["maxTemperature"].ToString());
                    model.MinTemperature = int.Parse(sdr["minTemperature"].ToString());
                    model.Wind = sdr["wind"].ToString();
                    model.WindDescription = sdr["windDescription"].ToString();
                    model.CollectTime = DateTime.Parse(sdr["collectTime"].ToString());
                    model.IssueTime = DateTime.Parse(sdr["issueTime"].ToString());
                    model.DisplayName = sdr["displayName"].ToString();
                    weatherList.Add(model);
                }
            }
            // Returns an empty list when the city has no rows.
            return weatherList;
        }

        /// <summary>
        /// 加载所有的天气数据
        /// <param name="connection">数据库连接对象</param>
        /// </summary>
        public List<WeatherModel> LoadAll(DbConnection connection)
        {
            // Loads every row of the table with no filter or order, mapping columns the same way
            // FindByCityId does.
            string strSql = "select id,cityId,date,dayWeather,nightWeather,maxTemperature,minTemperature,wind,windDescription,collectTime,issueTime,displayName from weather";
            List<WeatherModel> weatherList = new List<WeatherModel>();
            using (DbDataReader sdr = DbHelper.ExecuteReader(connection, CommandType.Text, strSql))
            {
                while (sdr.Read())
                {
                    WeatherModel model = new WeatherModel();
                    model.Id = sdr["id"].ToString();
                    model.CityId = sdr["cityId"].ToString();
                    model.Date = DateTime.Parse(sdr["date"].ToString());
                    model.DayWeather = sdr["dayWeather"].ToString();
                    model.NightWeather = sdr["nightWeather"].ToString();
                    model.MaxTemperature = int.Parse(sdr["maxTemperature"].ToString());
                    model.MinTemperature = int.Parse(sdr["minTemperature"].ToString());
                    model.Wind = sdr["wind"].ToString();
                    model.WindDescription = sdr["windDescription"].ToString();
                    model.CollectTime = DateTime.Parse(sdr["collectTime"].ToString());
                    model.IssueTime = DateTime.Parse(sdr["issueTime"].ToString());
                    model.DisplayName = sdr["displayName"].ToString();
                    weatherList.Add(model);
                }
            }
            return weatherList;
        }
        #endregion
    }
}
