/*
 * Writes, queries and deletes rows of the actionlog table through DbHelper, on a DbConnection the
 * caller supplies. Add inserts one ActionLogModel. Find and delete use the same filter: a time
 * window whose end is widened by one day, plus optional equality conditions on Type and Account,
 * all bound as parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.Data;
using RendaDex.Media.IDAO;
using RendaDex.Media.Model.File;
using RendaDex.DBUtility;
using RendaDex.Media.Model.Order;

namespace RendaDex.Media.DBDAO
{
    /// <summary>
    /// 操作日志数据处理类。
    /// </summary>
    public class ActionLogDAO : IActionLogDAO
    {
        /// <summary>
        /// 添加操作日值信息。
        /// </summary>
        /// <param name="model">操作日值实体类</param>
        /// <returns>新增操作日值的标识</returns>
        public string Add(DbConnection connection, ActionLogModel model)
        {
            // The caller supplies the id. The database's Now() fills createTime, while the time
            // column takes the model's own timestamp.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" insert into actionlog ");
            strSql.Append(" (`id`, `type`, `account`, `userName`, `ip`, `actions`, `time`, `createTime`) ");
            strSql.Append(" values(@id,@type,@account,@userName,@ip,@actions,@time,Now()) ");

            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@id", DbType.String, 100, model.Id),
                DbHelper.MakeInParameter("@type", DbType.String, 100, model.Type),
                DbHelper.MakeInParameter("@account", DbType.String, 100, model.Account),
                DbHelper.MakeInParameter("@userName", DbType.String, 100, model.UserName),
                DbHelper.MakeInParameter("@ip", DbType.String, 100, model.Ip),
                DbHelper.MakeInParameter("@actions", DbType.String, 100, model.Actions),
                DbHelper.MakeInParameter("@time", DbType.DateTime, 100, model.Time)
            };
            // Success means exactly one affected row, and then the caller's id is returned. Any
            // other count returns an empty string, which tells the caller the insert did not take.
            if (DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql.ToString(), parameters) == 1)
                return model.Id;

            return string.Empty;
        }

        /// <summary>
        /// 按用户名查找操作日志信息。
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <returns>操作日志实体列表</returns>
        public List<ActionLogModel> FindByUserName(string userName)
        {
            return null;
        }

        public List<ActionLogModel> Find(DbConnection connection, string businessTypes, DateTime beginDate, DateTime endDate, string uname = "")
        {
            var result = new List<ActionLogModel>();
            var strSql = new StringBuilder();
            // The where 1=1 lets each optional condition below start with and, whatever
            // combination of conditions is present.
            strSql.Append(" select * from actionlog where 1=1 ");
            List<DbParameter> paras = new List<DbParameter>();
            strSql.Append(" and time between @beginDate and @endDate ");
            paras.Add(DbHelper.MakeInParameter("@beginDate", DbType.DateTime, 100, beginDate));
            // The upper bound is endDate plus one day. When endDate is a midnight value, rows
            // logged at any time on that day fall inside the range. Because between is inclusive,
            // a row stamped exactly at the next midnight also matches.
            paras.Add(DbHelper.MakeInParameter("@endDate", DbType.DateTime, 100, endDate.AddDays(1)));
            // A null, empty or whitespace type skips this condition, so rows of every type are
            // returned.
            if (!string.IsNullOrWhiteSpace(businessTypes))
            {
                strSql.Append(" and Type=@businessTypes ");
                paras.Add(DbHelper.MakeInParameter("@businessTypes", DbType.String, 100, businessTypes));
            }
            if (!string.IsNullOrWhiteSpace(uname))
            {
                // The format string has no placeholder, so uname is not written into the SQL text.
                // It reaches the query only as the @account parameter.
                strSql.AppendFormat(" and Account=@account ", uname);
                paras.Add(DbHelper.MakeInParameter("@account", DbType.String, 100, uname));
            }
            // Newest entries come first.
            strSql.Append(" order by time desc ");
            using (var rd = DbHelper.ExecuteReader(connection, CommandType.Text, strSql.ToString(), paras.ToArray()))
            {
                while (rd.Read())
                {
                    var model = new ActionLogModel();
                    model.Id = rd["id"].ToString();
                    model.Type = rd["type"].ToString();
                    model.Account = rd["account"].ToString();
                    model.UserName = rd["userName"].ToString();
                    model.Ip = rd["ip"].ToString();
                    model.Actions = rd["actions"].ToString();
                    // The time column goes to a string and is parsed back. A NULL time gives an
                    // empty string, so DateTime.Parse throws FormatException. NULL text columns
                    // simply become empty strings.
                    model.Time = DateTime.Parse(rd["time"].ToString());
                    result.Add(model);
                }
            }
            return result;
        }

        /// <summary>
        /// Uses the same filters as Find. With blank businessTypes and uname, every row in the
        /// widened time window is removed.
        /// </summary>
        public bool delete(DbConnection connection, string businessTypes, DateTime beginDate, DateTime endDate, string uname = "")
        {
            var strSql = new StringBuilder();
            strSql.Append(" delete from actionlog where 1=1 ");
            List<DbParameter> paras = new List<DbParameter>();
            strSql.AppendFormat(" and time between @beginDate and @endDate ", beginDate, endDate.AddDays(1));
            paras.Add(DbHelper.MakeInParameter("@beginDate", DbType.DateTime, 100, beginDate));
            paras.Add(DbHelper.MakeInParameter("@endDate", DbType.DateTime, 100, endDate.AddDays(1)));
            if (!string.IsNullOrWhiteSpace(businessTypes))
            {
                strSql.AppendFormat(" and Type=@businessTypes ", businessTypes);
                paras.Add(DbHelper.MakeInParameter("@businessTypes", DbType.String, 100, businessTypes));
            }
            if (!string.IsNullOrWhiteSpace(uname))
            {
                strSql.AppendFormat(" and Account=@account ", uname);
                paras.Add(DbHelper.MakeInParameter("@account", DbType.String, 100, uname));
            }
            // Only a negative count reports failure, so deleting zero rows still returns true.
            if (DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql.ToString(), paras.ToArray()) < 0)
            {
                return false;
            }
            return true;
        }

        public List<ActionLogModel> Find(string keyWord, DateTime beginDate, DateTime endDate, string uname = "")
        {
            return null;
        }
    }
}
