/*
 * Reads and writes rows of the shiftmanager table as ShiftManagerModel objects, passing each SQL
 * string through PrepareSql before DbHelper runs it on the caller's connection. Lookups by id and
 * by terminal name plus week return a single model or null. GetPage and GetCount read rows and
 * totals, while Build, Modify and the DeleteById overloads change rows. Build takes the ID from
 * the model instead of generating one, and CreateTime is parsed directly with no fallback value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using RendaDex.DBUtility;
using RendaDex.Media.IDAO;
using RendaDex.Media.Model.DB;

namespace RendaDex.Media.DBDAO
{
    /// <summary>
    /// Holds no state; every method takes the connection as an argument.
    /// </summary>
    public class ShiftManagerDAO : BaseDAO, IShiftManagerDAO
    {
        /// <summary>
        /// 查询排班
        /// </summary>
        public ShiftManagerModel GetShiftById(DbConnection connection, string id)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@"select * from shiftmanager where ID= @id ");
            DbParameter[] parameters = { DbHelper.MakeInParameter("@id", DbType.String, 200, id) };
            ShiftManagerModel model = null;
            // Uses while rather than if: when several rows match, each replaces the previous
            // model, so the last row read is returned. The result is null when none match.
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sb), parameters))
            {
                while (dataReader.Read())
                {
                    model = new ShiftManagerModel();
                    model.ID = dataReader["ID"].ToString();
                    model.Name = dataReader["Name"].ToString();
                    model.Photo = dataReader["Photo"].ToString();
                    model.TerminalName = dataReader["TerminalName"].ToString();
                    model.Week = dataReader["Week"].ToString();
                    // A DBNull CreateTime becomes an empty string, which DateTime.Parse rejects
                    // with a FormatException.
                    model.CreateTime = DateTime.Parse(dataReader["CreateTime"].ToString());
                }
            }
            return model;
        }
        /// <summary>
        /// 获取排班信息
        /// </summary>
        /// <param name="start">起始位置</param>
        /// <param name="limit">每页数量</param>
        /// <param name="connection">连接</param>
        /// <returns>排班列表</returns>
        public IList<ShiftManagerModel> GetPage(int start,int limit, DbConnection connection)
        {
            IList<ShiftManagerModel> list = new List<ShiftManagerModel>();
            StringBuilder sb = new StringBuilder();
            sb.Append("select * from shiftmanager ");
            // start is the zero-based offset and limit the row count, both formatted into the SQL
            // as integers. For example, start 20 and limit 10 give "limit 20,10", the 21st to 30th
            // rows returned.
            sb.Append(string.Format("limit {0},{1}",start,limit));
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sb)))
            {
                while (dataReader.Read())
                {
                    ShiftManagerModel model = new ShiftManagerModel();
                    model.ID = dataReader["ID"].ToString();
                    model.Name = dataReader["Name"].ToString();
                    model.Photo = dataReader["Photo"].ToString();
                    model.TerminalName = dataReader["TerminalName"].ToString();
                    model.Week = dataReader["Week"].ToString();
                    model.CreateTime = DateTime.Parse(dataReader["CreateTime"].ToString());
                    list.Add(model);
                }
            }
            return list;
        }

        /// <summary>
        /// 根据终端与周查询信息
        /// </summary>
        /// <param name="connection">连接</param>
        /// <param name="terminalName">终端名称</param>
        /// <param name="week">周</param>
        public ShiftManagerModel GetByWeekAndTerminalName(DbConnection connection, string terminalName, string week)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("select * from shiftmanager where TerminalName= @terminalName and Week = @week");
            // A row is returned only when both terminal name and week match.
            DbParameter[] parameters = { DbHelper.MakeInParameter("@terminalName", DbType.String, 200, terminalName), DbHelper.MakeInParameter("@week", DbType.String, 200, week) };
            ShiftManagerModel model = null;
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sb), parameters))
            {
                // As in GetShiftById, the last matching row wins.
                while (dataReader.Read())
                {
                    model = new ShiftManagerModel();
                    model.ID = dataReader["ID"].ToString();
                    model.Name = dataReader["Name"].ToString();
                    model.Photo = dataReader["Photo"].ToString();
                    model.TerminalName = dataReader["TerminalName"].ToString();
                    model.Week = dataReader["Week"].ToString();
                    model.CreateTime = DateTime.Parse(dataReader["CreateTime"].ToString());
                }
            }
            return model;
        }

        /// <summary>
        ///  根据排班编号删除排班
        /// </summary>
        public bool DeleteById(IList<string> idList,DbConnection conn)
        {
            // Each id is deleted by its own statement and the per-id results are ignored. The
            // method returns true whether or not any row was removed, including for an empty list.
            foreach (string id in idList)
                DeleteById(id, conn);
            return true;
        }

        /// <summary>
        /// 根据排班编号删除排班
        /// </summary>
        public bool DeleteById(string id, DbConnection conn)
        {
            string sqlStr = @"delete from shiftmanager where id=@id";

            DbParameter[] parameters = { DbHelper.MakeInParameter("@id", DbType.String, 200, id) };

            // True only when exactly one row had this id.
            return 1 == DbHelper.ExecuteNonQuery(conn, CommandType.Text, PrepareSql(sqlStr), parameters);
        }

        /// <summary>
        /// 获取计数
        /// </summary>
        public int GetCount(DbConnection connection)
        {
            string sqlStr = "select count(id) from shiftmanager";

            // count(id) counts rows whose id is not null; the scalar result is converted to int.
            return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(sqlStr)));
        }

        /// <summary>
        /// 新增排班
        /// </summary>
        public int Build(ShiftManagerModel model, DbConnection connection)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("insert into shiftmanager ");
            sb.Append("(ID,Week,TerminalName,Name,Photo,CreateTime) ");
            sb.Append(@"values (@ID,@Week,@TerminalName,@Name,@Photo,@CreateTime)");
            DbParameter[] parameters = { DbHelper.MakeInParameter("@ID", DbType.String, 64, model.ID), 
            DbHelper.MakeInParameter("@Week", DbType.String, 64, model.Week), 
            DbHelper.MakeInParameter("@TerminalName", DbType.String, 64, model.TerminalName), 
            DbHelper.MakeInParameter("@Name", DbType.String, 64, model.Name), 
            DbHelper.MakeInParameter("@Photo", DbType.String, 64, model.Photo),
            DbHelper.MakeInParameter("@CreateTime", DbType.DateTime, 16, model.CreateTime) };
            // Returns the affected row count (1 on a normal insert) rather than a bool. The ID
            // comes from the model, so the caller must set it first.
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sb), parameters);
        }

        /// <summary>
        /// 修改排班信息
        /// </summary>
        /// <param name="model">排班MODEL</param>
        /// <param name="conn">连接对象</param>
        public bool Modify(ShiftManagerModel model, DbConnection conn)
        {
            StringBuilder sb = new StringBuilder();
            // Only Name and Photo are updated; Week, TerminalName and CreateTime keep their stored
            // values.
            sb.Append("update shiftmanager set ");
            sb.Append(@"Name=@Name,Photo=@Photo");
            sb.Append(" where ID=@ID");
            //定义参数集合
            DbParameter[] parameters = {
                        DbHelper.MakeInParameter("@ID", DbType.String,64,model.ID),
                        DbHelper.MakeInParameter("@Name", DbType.String,64,model.Name),
                        DbHelper.MakeInParameter("@Week", DbType.String,128,model.Week),
                        DbHelper.MakeInParameter("@TerminalName", DbType.String,1,model.TerminalName),
                        DbHelper.MakeInParameter("@Photo", DbType.String,128,model.Photo)};

            // False when no row has model.ID.
            return 1 == DbHelper.ExecuteNonQuery(conn, CommandType.Text, PrepareSql(sb), parameters);
        }
    }
}
