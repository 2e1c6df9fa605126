/*
 * Stores and reads LED send records in the led_send table through DbHelper, always on a connection
 * the caller opens and owns. Add generates the id and inserts one row. The state methods rewrite
 * only their own columns of one row picked by id. Every reader joins led on deviceId to attach the
 * device name, then maps each row to an LEDSendModel with the same null defaults. The four readers
 * differ only in their WHERE clause. Update and delete methods report success from the
 * affected-row count and do not throw when the id is missing.
 */
using NLog;
using RendaDex.DBUtility;
using RendaDex.Media.IDAO;
using RendaDex.Media.Model.DB;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;

namespace RendaDex.Media.DBDAO
{
    /// <summary>
    /// The class declares no fields. Ids come from NewID, and SQL text passes through PrepareSql
    /// from BaseDAO before execution.
    /// </summary>
    public class LEDSendDAO : BaseDAO, ILEDSendDAO
    {
        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public string Add(LEDSendModel model, DbConnection connection)
        {
            // The id is set on the model before the insert and stays there even if the insert
            // fails, so callers must judge success by the return value, not by model.Id.
            model.Id = NewID();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into led_send(");
            // Order is bracketed because ORDER is an SQL keyword; without the brackets the insert
            // would not parse. This column list and the values list below must stay in the same
            // order, twenty entries each.
            strSql.Append("id,programId,name,deviceId,type,sendState,checkState,len,beginTime,endTime,sendUserId,checkUserId,uncheckUserId,sendTime,checkTime,uncheckTime,data,priority,[order],batch");
            strSql.Append(")");
            strSql.Append(" values(");
            strSql.Append("@id,@programId,@name,@deviceId,@type,@sendState,@checkState,@len,@beginTime,@endTime,@sendUserId,@checkUserId,@uncheckUserId,@sendTime,@checkTime,@uncheckTime,@data,@priority,@order,@batch");
            strSql.Append(")");
            // Parameter names must match the placeholders in the values list exactly. Each one
            // carries its DbType and size.
            DbParameter[] parameters = new DbParameter[]{
                DbHelper.MakeInParameter("@id", DbType.String,64,model.Id ),
				DbHelper.MakeInParameter("@programId", DbType.String,64,model.ProgramId ),
				DbHelper.MakeInParameter("@name", DbType.String,128,model.Name ),
				DbHelper.MakeInParameter("@deviceId", DbType.String,64,model.DeviceId ),
				DbHelper.MakeInParameter("@type", DbType.String,16,model.Type ),
				DbHelper.MakeInParameter("@sendState", DbType.String,16,model.SendState ),
                DbHelper.MakeInParameter("@checkState", DbType.String,16,model.CheckState ),
                DbHelper.MakeInParameter("@len", DbType.Int32,50,model.Len ),
				DbHelper.MakeInParameter("@beginTime", DbType.DateTime,50,model.BeginTime ),
				DbHelper.MakeInParameter("@endTime", DbType.DateTime,50,model.EndTime ),
				DbHelper.MakeInParameter("@sendUserId", DbType.String,64,model.SendUserId ),
				DbHelper.MakeInParameter("@checkUserId", DbType.String,64,model.CheckUserId ),
				DbHelper.MakeInParameter("@uncheckUserId", DbType.String,64,model.UncheckUserId ),
				DbHelper.MakeInParameter("@sendTime", DbType.DateTime,50,model.SendTime ),
				DbHelper.MakeInParameter("@checkTime", DbType.DateTime,50,model.CheckTime ),
				DbHelper.MakeInParameter("@uncheckTime", DbType.DateTime,50,model.UncheckTime ),
				DbHelper.MakeInParameter("@data", DbType.String,4096,model.Data ),
				DbHelper.MakeInParameter("@priority", DbType.Int32,50,model.Priority ),
				DbHelper.MakeInParameter("@order", DbType.Int32,4096,model.Order ),
                DbHelper.MakeInParameter("@batch", DbType.String,64,model.Batch )
            };
            int rows = DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);
            // Success means exactly one affected row. Any other count returns an empty string
            // rather than throwing, so an empty return is the caller's failure signal.
            if (rows == 1)
                return model.Id;
            else
                return string.Empty;
        }


        /// <summary>
        /// Returns the records of one device whose whole window lies inside the range. A record
        /// running 08:00–18:00 is found for the range 00:00–23:59 but not for 09:00–23:59, because
        /// both bounds must be contained, not merely overlap. Rows with a NULL beginTime or endTime
        /// never match, since a comparison with NULL is not true.
        /// </summary>
        public List<LEDSendModel> FindByDateAndDeviceId(DateTime beginTime, DateTime endTime, string deviceId, DbConnection connection)
        {
            List<LEDSendModel> result = new List<LEDSendModel>();
            // The left join keeps send records whose device has no row in led; for those rows
            // ledName is NULL. Aliasing led.name keeps it apart from led_send.name in the same
            // row.
            string sql = "select led.name as 'ledName',led_send.* from led_send left join led on led_send.deviceId=led.deviceId where led_send.deviceId=@deviceId and led_send.beginTime>=@beginTime and led_send.endTime<=@endTime";
            DbParameter[] parameters = new DbParameter[] {
                DbHelper.MakeInParameter("@deviceId", DbType.String,64,deviceId),
                DbHelper.MakeInParameter("@beginTime", DbType.DateTime,50,beginTime),
                DbHelper.MakeInParameter("@endTime", DbType.DateTime,50,endTime),
            };
            // The using block disposes the reader even if mapping throws. The connection stays
            // open and remains the caller's to close.
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sql), parameters))
            {
                while (reader.Read())
                {
                    // The row mapping here is repeated in Find, FindById and FindByDeviceId, so a
                    // column change must be made in all four readers.
                    LEDSendModel model = new LEDSendModel();
                    model.Id = reader["id"].ToString();
                    // A NULL from the left join, like any NULL text column, becomes an empty
                    // string, because DBNull.ToString returns "".
                    model.LedName = reader["ledName"].ToString();
                    model.Name = reader["name"].ToString();
                    model.ProgramId = reader["programId"].ToString();
                    model.DeviceId = reader["deviceId"].ToString();
                    model.Type = reader["type"].ToString();
                    model.SendState = reader["sendState"].ToString();
                    model.CheckState = reader["checkState"].ToString();
                    // NULL date columns are replaced with the current time, not DateTime.MinValue.
                    // A mapped record therefore cannot tell an unset time from one set at the
                    // moment of reading.
                    model.BeginTime = reader["beginTime"] == DBNull.Value ? DateTime.Now : (DateTime)reader["beginTime"];
                    model.EndTime = reader["endTime"] == DBNull.Value ? DateTime.Now : (DateTime)reader["endTime"];
                    model.SendUserId = reader["sendUserId"].ToString();
                    model.CheckUserId = reader["checkUserId"].ToString();
                    model.UncheckUserId = reader["uncheckUserId"].ToString();
                    model.SendTime = reader["sendTime"] == DBNull.Value ? DateTime.Now : (DateTime)reader["sendTime"];
                    model.CheckTime = reader["checkTime"] == DBNull.Value ? DateTime.Now : (DateTime)reader["checkTime"];
                    model.UncheckTime = reader["uncheckTime"] == DBNull.Value ? DateTime.Now : (DateTime)reader["uncheckTime"];
                    model.Data = reader["data"].ToString();
                    // Numeric columns go through their string form. NULL gives "" and maps to 0,
                    // while a stored 5 gives "5" and Convert.ToInt32 yields 5.
                    model.Len = string.IsNullOrEmpty(reader["len"].ToString()) ? 0 : Convert.ToInt32(reader["len"].ToString());
                    model.Priority = string.IsNullOrEmpty(reader["priority"].ToString()) ? 0 : Convert.ToInt32(reader["priority"].ToString());
                    model.Order = string.IsNullOrEmpty(reader["order"].ToString()) ? 0 : Convert.ToInt32(reader["order"].ToString());
                    model.Batch = reader["batch"].ToString();
                    result.Add(model);
                }
            }


            return result;
        }


        /// <summary>
        /// Changes only sendState. Returns true when at least one row with the id was updated and
        /// false when none exists.
        /// </summary>
        public bool UpdateSendState(string id, string sendState, DbConnection connection)
        {
            string sql = "update led_send set sendState=@sendState where id=@id";
            DbParameter[] parameters = new DbParameter[]{
                DbHelper.MakeInParameter("@id", DbType.String,64,id ),
				DbHelper.MakeInParameter("@sendState", DbType.String,16,sendState )
            };
            return 0 < DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sql), parameters);
        }


        /// <summary>
        /// Lists send records with their device name. The filter is appended verbatim after WHERE,
        /// and sort and direction after ORDER BY, so each must be valid SQL for this joined query,
        /// for example sort "led_send.beginTime" with direction "desc". Columns present in both
        /// tables, such as name or deviceId, need a table prefix. An empty filter returns every
        /// row. An empty sort leaves the order to the database and ignores direction.
        /// </summary>
        public IList<LEDSendModel> Find(string sort, string direction, string filter, DbConnection connection)
        {

            List<LEDSendModel> result = new List<LEDSendModel>();
            StringBuilder sql = new StringBuilder("select led.name as 'ledName',led_send.* from led_send left join led on led_send.deviceId=led.deviceId");
            if (!string.IsNullOrEmpty(filter))
                sql.Append(" where " + filter);
            if (!string.IsNullOrEmpty(sort))
            {
                sql.AppendFormat(" order by {0} {1}", sort, direction);
            }
            // No parameters are passed, because the query text carries no placeholders.
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sql)))
            {
                while (reader.Read())
                {
                    LEDSendModel model = new LEDSendModel();
                    model.Id = reader["id"].ToString();
                    model.LedName = reader["ledName"].ToString();
                    model.Name = reader["name"].ToString();
                    model.ProgramId = reader["programId"].ToString();
                    model.DeviceId = reader["deviceId"].ToString();
                    model.Type = reader["type"].ToString();
                    model.SendState = reader["sendState"].ToString();
                    model.CheckState = reader["checkState"].ToString();
                    model.BeginTime = reader["beginTime"] == DBNull.Value ? DateTime.Now : (DateTime)reader["beginTime"];
                    model.EndTime = reader["endTime"] == DBNull.Value ? DateTime.Now : (DateTime)reader["endTime"];
                    model.SendUserId = reader["sendUserId"].ToString();
                    model.CheckUserId = reader["checkUserId"].ToString();
                    model.UncheckUserId = reader["uncheckUserId"].ToString();
                    model.SendTime = reader["sendTime"] == DBNull.Value ? DateTime.Now : (DateTime)reader["sendTime"];
                    model.CheckTime = reader["checkTime"] == DBNull.Value ? DateTime.Now : (DateTime)reader["checkTime"];
                    model.UncheckTime = reader["uncheckTime"] == DBNull.Value ? DateTime.Now : (DateTime)reader["uncheckTime"];
                    model.Data = reader["data"].ToString();
                    model.Len = string.IsNullOrEmpty(reader["len"].ToString()) ? 0 : Convert.ToInt32(reader["len"].ToString());
                    model.Priority = string.IsNullOrEmpty(reader["priority"].ToString()) ? 0 : Convert.ToInt32(reader["priority"].ToString());
                    model.Order = string.IsNullOrEmpty(reader["order"].ToString()) ? 0 : Convert.ToInt32(reader["order"].ToString());
                    model.Batch = reader["batch"].ToString();
                    result.Add(model);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the record with the id and its device name, or null when no row matches. The
        /// loop gathers every row, and FirstOrDefault takes the first should the id occur more than
        /// once.
        /// </summary>
        public LEDSendModel FindById(string id, DbConnection connection)
        {
            List<LEDSendModel> result = new List<LEDSendModel>();
            StringBuilder sql = new StringBuilder("select led.name as 'ledName',led_send.* from led_send left join led on led_send.deviceId=led.deviceId where led_send.id=@id");
            DbParameter[] parameters = new DbParameter[] {
                DbHelper.MakeInParameter("@id",DbType.String,64,id)
            };

            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sql), parameters))
            {
                while (reader.Read())
                {
                    LEDSendModel model = new LEDSendModel();
                    model.Id = reader["id"].ToString();
                    model.LedName = reader["ledName"].ToString();
                    model.Name = reader["name"].ToString();
                    model.ProgramId = reader["programId"].ToString();
                    model.DeviceId = reader["deviceId"].ToString();
                    model.Type = reader["type"].ToString();
                    model.SendState = reader["sendState"].ToString();
                    model.CheckState = reader["checkState"].ToString();
                    model.BeginTime = reader["beginTime"] == DBNull.Value ? DateTime.Now : (DateTime)reader["beginTime"];
                    model.EndTime = reader["endTime"] == DBNull.Value ? DateTime.Now : (DateTime)reader["endTime"];
                    model.SendUserId = reader["sendUserId"].ToString();
                    model.CheckUserId = reader["checkUserId"].ToString();
                    model.UncheckUserId = reader["uncheckUserId"].ToString();
                    model.SendTime = reader["sendTime"] == DBNull.Value ? DateTime.Now : (DateTime)reader["sendTime"];
                    model.CheckTime = reader["checkTime"] == DBNull.Value ? DateTime.Now : (DateTime)reader["checkTime"];
                    model.UncheckTime = reader["uncheckTime"] == DBNull.Value ? DateTime.Now : (DateTime)reader["uncheckTime"];
                    model.Data = reader["data"].ToString();
                    model.Len = string.IsNullOrEmpty(reader["len"].ToString()) ? 0 : Convert.ToInt32(reader["len"].ToString());
                    model.Priority = string.IsNullOrEmpty(reader["priority"].ToString()) ? 0 : Convert.ToInt32(reader["priority"].ToString());
                    model.Order = string.IsNullOrEmpty(reader["order"].ToString()) ? 0 : Convert.ToInt32(reader["order"].ToString());
                    model.Batch = reader["batch"].ToString();
                    result.Add(model);
                }
            }

            return result.FirstOrDefault();
        }

        /// <summary>
        /// Returns every send record of one device regardless of window, send state or check state.
        /// An unknown deviceId yields an empty list, not null.
        /// </summary>
        public List<LEDSendModel> FindByDeviceId(string deviceId, DbConnection connection)
        {
            List<LEDSendModel> result = new List<LEDSendModel>();
            StringBuilder sql = new StringBuilder("select led.name as 'ledName',led_send.* from led_send left join led on led_send.deviceId=led.deviceId");
            sql.Append(" where led_send.deviceId = @deviceId");
            DbParameter[] parameters = new DbParameter[] {
                DbHelper.MakeInParameter("@deviceId",DbType.String,64,deviceId)
            };

            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sql), parameters))
            {
                while (reader.Read())
                {
                    LEDSendModel model = new LEDSendModel();
                    model.Id = reader["id"].ToString();
                    model.LedName = reader["ledName"].ToString();
                    model.Name = reader["name"].ToString();
                    model.ProgramId = reader["programId"].ToString();
                    model.DeviceId = reader["deviceId"].ToString();
                    model.Type = reader["type"].ToString();
                    model.SendState = reader["sendState"].ToString();
                    model.CheckState = reader["checkState"].ToString();
                    model.BeginTime = reader["beginTime"] == DBNull.Value ? DateTime.Now : (DateTime)reader["beginTime"];
                    model.EndTime = reader["endTime"] == DBNull.Value ? DateTime.Now : (DateTime)reader["endTime"];
                    model.SendUserId = reader["sendUserId"].ToString();
                    model.CheckUserId = reader["checkUserId"].ToString();
                    model.UncheckUserId = reader["uncheckUserId"].ToString();
                    model.SendTime = reader["sendTime"] == DBNull.Value ? DateTime.Now : (DateTime)reader["sendTime"];
                    model.CheckTime = reader["checkTime"] == DBNull.Value ? DateTime.Now : (DateTime)reader["checkTime"];
                    model.UncheckTime = reader["uncheckTime"] == DBNull.Value ? DateTime.Now : (DateTime)reader["uncheckTime"];
                    model.Data = reader["data"].ToString();
                    model.Len = string.IsNullOrEmpty(reader["len"].ToString()) ? 0 : Convert.ToInt32(reader["len"].ToString());
                    model.Priority = string.IsNullOrEmpty(reader["priority"].ToString()) ? 0 : Convert.ToInt32(reader["priority"].ToString());
                    model.Order = string.IsNullOrEmpty(reader["order"].ToString()) ? 0 : Convert.ToInt32(reader["order"].ToString());
                    model.Batch = reader["batch"].ToString();
                    result.Add(model);
                }
            }
            return result;
        }



        /// <summary>
        /// Sets checkState to "unchecked" and records who did it and when. checkTime and
        /// checkUserId are left untouched, so a record keeps its last check data beside the uncheck
        /// data.
        /// </summary>
        public bool UncheckById(string id, string userId, DateTime dateTime, DbConnection connection)
        {
            string sql = "update led_send set checkState=@checkState,uncheckTime=@uncheckTime,uncheckUserId=@uncheckUserId where id=@id";
            DbParameter[] parameters = new DbParameter[]{
                DbHelper.MakeInParameter("@id", DbType.String,64,id ),
				DbHelper.MakeInParameter("@checkState", DbType.String,16,"unchecked"),
                DbHelper.MakeInParameter("@uncheckTime", DbType.DateTime,50, dateTime ),
                DbHelper.MakeInParameter("@uncheckUserId", DbType.String,64,userId )
            };
            return 0 < DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sql), parameters);
        }

        /// <summary>
        /// Mirrors UncheckById: sets checkState to "checked" with checkTime and checkUserId,
        /// leaving the uncheck columns unchanged. Returns false when no row has the id.
        /// </summary>
        public bool CheckById(string id, string userId, DateTime dateTime, DbConnection connection)
        {
            string sql = "update led_send set checkState=@checkState,checkTime=@checkTime,checkUserId=@checkUserId where id=@id";
            DbParameter[] parameters = new DbParameter[]{
                 DbHelper.MakeInParameter("@id", DbType.String,64,id ),
				DbHelper.MakeInParameter("@checkState", DbType.String,16,"checked"),
                DbHelper.MakeInParameter("@checkTime", DbType.DateTime,50, dateTime ),
                DbHelper.MakeInParameter("@checkUserId", DbType.String,64,userId )
            };
            return 0 < DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sql), parameters);
        }

        /// <summary>
        /// Removes the row by id. Returns true when at least one row was deleted and false when the
        /// id is unknown.
        /// </summary>
        public bool DeleteById(string id, DbConnection connection)
        {
            string sql = "delete from led_send where id=@id";
            DbParameter[] parameters = new DbParameter[]{
                DbHelper.MakeInParameter("@id", DbType.String,64,id )
            };
            return 0 < DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sql), parameters);
        }

    }
}
