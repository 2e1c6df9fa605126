/*
 * Maps rows of the scheduling table to SchedulingModel objects and back, running parameterised SQL
 * through DbHelper on a DbConnection the caller supplies. Add generates the row id, and Modify and
 * Delete match rows on that id. The three read methods share the same left outer join to category,
 * so each model also carries the category's name, which stays empty when no category row matches.
 * Write methods report success only when exactly one row is affected. A null or empty time column
 * is replaced by the current time rather than parsed.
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
    /// No connection is stored on the instance; every method takes it as an argument.
    /// </summary>
    public class SchedulingDAO : BaseDAO, ISchedulingDAO
    {
        /// <summary>
        /// 新增计划
        /// </summary>
        /// <param name="model">计划Model对象</param>
        /// <param name="connection">连接对象</param>
        /// <returns>新增计划ID</returns>
        public string Add(SchedulingModel model, DbConnection connection)
        {
            // The id is written onto the caller's model before the insert runs, so the model keeps
            // the new id even when the insert fails and an empty string is returned.
            model.Id = NewID();
            StringBuilder sb = new StringBuilder();
            sb.Append("insert into scheduling ");
            sb.Append("(id,name,createUserId,createTime,modifyUserId,modifyTime,remark,categoryId) ");
            sb.Append("values(@id,@name,@createUserId,@createTime,@modifyUserId,@modifyTime,@remark,@categoryId) ");

            // Parameter names must match the placeholders in the SQL text; the third argument is
            // the size passed to DbHelper: 64 for ids and times, 128 for name and 256 for remark.
            DbParameter[] parameters =
            {
                DbHelper.MakeInParameter("@id", DbType.String, 64, model.Id),
                DbHelper.MakeInParameter("@name", DbType.String, 128, model.Name),
                DbHelper.MakeInParameter("@createUserId", DbType.String, 64, model.CreateUserId),
                DbHelper.MakeInParameter("@createTime", DbType.DateTime, 64, model.CreateTime),
                DbHelper.MakeInParameter("@modifyUserId", DbType.String, 64, model.ModifyUserId),
                DbHelper.MakeInParameter("@modifyTime", DbType.DateTime, 64, model.ModifyTime),
                DbHelper.MakeInParameter("@remark", DbType.String, 256, model.Remark),
                DbHelper.MakeInParameter("@categoryId", DbType.String, 64, model.CategoryId)
            };

            // Only exactly one affected row counts as success; any other count yields
            // string.Empty, so callers test the result for emptiness.
            return (1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, sb.ToString(), parameters)) ? model.Id : string.Empty;
        }

        /// <summary>
        /// 根据计划编号删除计划
        /// </summary>
        /// <param name="id">计划编号</param>
        /// <param name="connection">连接对象</param>
        /// <returns>返回删除结果，true为删除成功，false为删除失败</returns>
        public bool Delete(string id, DbConnection connection)
        {
            string sqlStr = "delete from scheduling where id=@id";

            DbParameter[] parameters = { DbHelper.MakeInParameter("@id", DbType.String, 64, id) };

            // Returns false when no row has that id, for example an id that was already deleted.
            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, sqlStr, parameters);
        }

        /// <summary>
        /// 根据计划Model，修改数据库中该计划对象中的数据
        /// </summary>
        /// <param name="model">计划对象</param>
        /// <param name="connection">连接对象</param>
        /// <returns>返回修改结果，true为修改成功，false为修改失败</returns>
        public bool Modify(SchedulingModel model, DbConnection connection)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("update scheduling ");
            // id is set to the same @id value used in the where clause, so the key does not
            // change. Every other column, including the create fields, is overwritten from the
            // model, so the model must be fully populated before calling Modify.
            sb.Append("set id=@id,name=@name,createUserId=@createUserId,createTime=@createTime, ");
            sb.Append("modifyUserId=@modifyUserId,modifyTime=@modifyTime,remark=@remark,categoryId=@categoryId ");
            sb.Append("where id = @id");

            DbParameter[] parameters =
            {
                DbHelper.MakeInParameter("@id", DbType.String, 64, model.Id),
                DbHelper.MakeInParameter("@name", DbType.String, 128, model.Name),
                DbHelper.MakeInParameter("@createUserId", DbType.String, 64, model.CreateUserId),
                DbHelper.MakeInParameter("@createTime", DbType.DateTime, 64, model.CreateTime),
                DbHelper.MakeInParameter("@modifyUserId", DbType.String, 64, model.ModifyUserId),
                DbHelper.MakeInParameter("@modifyTime", DbType.DateTime, 64, model.ModifyTime),
                DbHelper.MakeInParameter("@remark", DbType.String, 256, model.Remark),
                DbHelper.MakeInParameter("@categoryId", DbType.String, 64, model.CategoryId)
            };

            // False when no row matches model.Id.
            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, sb.ToString(), parameters);
        }

        /// <summary>
        /// 获取计划信息列表
        /// </summary>
        /// <returns>返回计划信息列表</returns>
        public List<SchedulingModel> FindAll(DbConnection connection)
        {
            List<SchedulingModel> list = new List<SchedulingModel>();

            StringBuilder sb = new StringBuilder();

            // The left outer join keeps schedules whose categoryId points at no category; for
            // those rows categoryName is DBNull and maps to an empty string.
            sb.Append("select s.*,c.name as categoryName from scheduling s ");
            sb.Append("left outer join category c ");
            sb.Append("on s.categoryId =c.id ");
            // The using block disposes the reader once the loop ends, before the list is returned.
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, sb.ToString()))
            {
                while (dataReader.Read())
                {
                    SchedulingModel model = new SchedulingModel();
                    model.Id = dataReader["id"].ToString();
                    model.Name = dataReader["name"].ToString();
                    model.CategoryId = dataReader["categoryId"].ToString();
                    model.CategoryName = dataReader["categoryName"].ToString();
                    model.CreateUserId = dataReader["createUserId"].ToString();
                    // A DBNull column becomes an empty string through ToString, so a missing
                    // createTime is filled with DateTime.Now at read time. A non-empty value goes
                    // through DateTime.Parse with the current culture.
                    model.CreateTime = string.IsNullOrEmpty(dataReader["createTime"].ToString()) ? DateTime.Now : DateTime.Parse(dataReader["createTime"].ToString());
                    model.ModifyUserId = dataReader["modifyUserId"].ToString();
                    model.ModifyTime = string.IsNullOrEmpty(dataReader["modifyTime"].ToString()) ? DateTime.Now : DateTime.Parse(dataReader["modifyTime"].ToString());
                    model.Remark = dataReader["remark"].ToString();
                    list.Add(model);
                }
            }

            return list;
        }

        /// <summary>
        /// 获取计划信息列表
        /// </summary>
        /// <returns>返回计划信息列表</returns>
        public List<SchedulingModel> FindAllGroup(List<string> userIds, DbConnection connection)
        {
            List<SchedulingModel> list = new List<SchedulingModel>();
            // Runs one query per user id and appends the results in the order of userIds. An empty
            // list returns an empty list without touching the database, and a user id given twice
            // adds its schedules twice.
            foreach (string userId in userIds)
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("select s.*,c.name as categoryName from scheduling s ");
                sb.Append("left outer join category c ");
                sb.Append("on s.categoryId =c.id ");
                sb.Append("where s.createUserId = @userId");
                DbParameter[] parameters = { DbHelper.MakeInParameter("@userId", DbType.String, 64, userId) };

                // Each reader is disposed at the end of its iteration, before the next user's
                // query runs on the same connection.
                using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, sb.ToString(), parameters))
                {
                    while (dataReader.Read())
                    {
                        SchedulingModel model = new SchedulingModel();
                        model.Id = dataReader["id"].ToString();
                        model.Name = dataReader["name"].ToString();
                        model.CategoryId = dataReader["categoryId"].ToString();
                        model.CategoryName = dataReader["categoryName"].ToString();
                        model.CreateUserId = dataReader["createUserId"].ToString();
                        model.CreateTime = string.IsNullOrEmpty(dataReader["createTime"].ToString()) ? DateTime.Now : DateTime.Parse(dataReader["createTime"].ToString());
                        model.ModifyUserId = dataReader["modifyUserId"].ToString();
                        model.ModifyTime = string.IsNullOrEmpty(dataReader["modifyTime"].ToString()) ? DateTime.Now : DateTime.Parse(dataReader["modifyTime"].ToString());
                        model.Remark = dataReader["remark"].ToString();
                        list.Add(model);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 根据计划编号查询该计划信息
        /// </summary>
        /// <param name="id">计划编号</param>
        /// <param name="connection">连接对象</param>
        /// <returns>计划对象</returns>
        public SchedulingModel FindById(string id, DbConnection connection)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("select s.*,c.name as categoryName from scheduling s ");
            sb.Append("left outer join category c ");
            sb.Append("on s.categoryId =c.id ");
            sb.Append("where s.id = @id ");
            DbParameter[] parameters = { DbHelper.MakeInParameter("@id", DbType.String, 64, id) };

            // Stays null when no schedule has this id, so callers must check for null.
            SchedulingModel model = null;
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, sb.ToString(), parameters))
            {
                // Uses if rather than while, so only the first matching row is mapped.
                if (dataReader.Read())
                {
                    model = new SchedulingModel();
                    model.Id = dataReader["id"].ToString();
                    model.Name = dataReader["name"].ToString();
                    model.CategoryId = dataReader["categoryId"].ToString();
                    model.CategoryName = dataReader["categoryName"].ToString();
                    model.CreateUserId = dataReader["createUserId"].ToString();
                    model.CreateTime = string.IsNullOrEmpty(dataReader["createTime"].ToString()) ? DateTime.Now : DateTime.Parse(dataReader["createTime"].ToString());
                    model.ModifyUserId = dataReader["modifyUserId"].ToString();
                    model.ModifyTime = string.IsNullOrEmpty(dataReader["modifyTime"].ToString()) ? DateTime.Now : DateTime.Parse(dataReader["modifyTime"].ToString());
                    model.Remark = dataReader["remark"].ToString();
                }
            }

            return model;
        }
    }
}
