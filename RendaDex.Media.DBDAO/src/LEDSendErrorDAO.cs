/*
 * Records and reads errors from LED sends in the led_sendError table through DbHelper, on a
 * connection the caller owns. Each error carries the LED and program names as plain text rather
 * than ids, so readers query this table alone with no join. Both readers return rows newest first
 * and map them the same way: text columns through ToString and CreatedTime by a direct cast. Add
 * generates the id, and DeleteById removes one row by it.
 */
using NLog;
using RendaDex.DBUtility;
using RendaDex.Media.IDAO;
using RendaDex.Media.Model.DB;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;

namespace RendaDex.Media.DBDAO
{
    public class LEDSendErrorDAO : BaseDAO, ILEDSendErrorDAO
    {
        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public string Add(LedSendErrorModel model, DbConnection connection)
        {
            // The id stays on the model even if the insert fails. The return value is that id only
            // when exactly one row was inserted, otherwise an empty string.
            model.ID = NewID();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into led_sendError(");
            strSql.Append("id,LedName,ProgramName,ErrorType,ErrorContent,CreatedTime");
            strSql.Append(")");
            strSql.Append(" values(");
            strSql.Append("@id,@LedName,@ProgramName,@ErrorType,@ErrorContent,@CreatedTime");
            strSql.Append(")");
            DbParameter[] parameters = new DbParameter[]{
                DbHelper.MakeInParameter("@id", DbType.String,64,model.ID ),
				DbHelper.MakeInParameter("@LedName", DbType.String,64,model.LedName ),
				DbHelper.MakeInParameter("@ProgramName", DbType.String,128,model.ProgramName ),
				DbHelper.MakeInParameter("@ErrorType", DbType.String,64,model.ErrorType ),
				DbHelper.MakeInParameter("@ErrorContent", DbType.String,16,model.ErrorContent ),
                DbHelper.MakeInParameter("@CreatedTime", DbType.DateTime,50,model.CreatedTime )
            };
            int rows = DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);
            if (rows == 1)
                return model.ID;
            else
                return string.Empty;
        }

        public IList<LedSendErrorModel> FindByDate(DateTime date, DbConnection connection)
        {
            List<LedSendErrorModel> result = new List<LedSendErrorModel>();
            string sql = "select * from led_sendError where CreatedTime>=DATE(@date) and CreatedTime<=@date order by CreatedTime desc";
            DbParameter[] parameters = new DbParameter[]{                
                 DbHelper.MakeInParameter("@date", DbType.DateTime,50, date.AddHours(23).AddMinutes(59).AddSeconds(59) )
            };
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sql), parameters))
            {
                while (reader.Read())
                {
                    LedSendErrorModel model = new LedSendErrorModel();
                    model.ID = reader["id"].ToString();
                    model.LedName = reader["ledName"].ToString();
                    model.ProgramName = reader["ProgramName"].ToString();
                    model.ErrorType = reader["ErrorType"].ToString();
                    model.ErrorContent = reader["ErrorContent"].ToString();
                    // CreatedTime must be non-null here, since a NULL cannot be cast to DateTime
                    // and the cast would throw.
                    model.CreatedTime = (DateTime)reader["CreatedTime"];
                    result.Add(model);
                }
            }


            return result;
        }

        /// <summary>
        /// Returns every error row, newest first, with no limit or filter.
        /// </summary>
        public IList<LedSendErrorModel> Find(DbConnection connection)
        {

            List<LedSendErrorModel> result = new List<LedSendErrorModel>();
            StringBuilder sql = new StringBuilder("select * from led_sendError order by CreatedTime desc");
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sql)))
            {
                while (reader.Read())
                {
                    LedSendErrorModel model = new LedSendErrorModel();
                    model.ID = reader["id"].ToString();
                    model.LedName = reader["ledName"].ToString();
                    model.ProgramName = reader["ProgramName"].ToString();
                    model.ErrorType = reader["ErrorType"].ToString();
                    model.ErrorContent = reader["ErrorContent"].ToString();
                    model.CreatedTime = (DateTime)reader["CreatedTime"];
                    result.Add(model);
                }
            }
            return result;
        }


        /// <summary>
        /// Returns true when at least one row was deleted and false when the id is unknown.
        /// </summary>
        public bool DeleteById(string id, DbConnection connection)
        {
            string sql = "delete from led_sendError where id=@id";
            DbParameter[] parameters = new DbParameter[]{
                DbHelper.MakeInParameter("@id", DbType.String,64,id )
            };
            return 0 < DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sql), parameters);
        }
    }
}
