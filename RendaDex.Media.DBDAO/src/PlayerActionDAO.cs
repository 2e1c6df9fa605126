/*
 * Maps rows of the player_action table to and from PlayerActionModel objects, using parameterized
 * SQL that DbHelper runs on the DbConnection the caller passes in. Each method builds its
 * statement in a StringBuilder and passes it through PrepareSql before execution. Add, Modify and
 * Delete turn the affected row count into their result. FindById and FindAll read rows back,
 * copying every column as text and converting CreateTime back to a DateTime. The SortableColumns
 * array is the only shared state, and FindAll reads it to decide whether an order by clause is
 * appended.
 */
using System;
using System.Collections.Generic;
using System.Text;
using RendaDex.Media.Model.DB;
using System.Data;
using RendaDex.DBUtility;
using RendaDex.Media.IDAO;
using System.Data.Common;

namespace RendaDex.Media.DBDAO
{
    //Player_action:数据访问层
    public class PlayerActionDAO : BaseDAO, IPlayerActionDAO
    {
        /// <summary>
        /// 允许排序的列
        /// </summary>
        private static readonly string[] SortableColumns =
        {
            "Id", "ResponderId", "Action", "DeviceId", "ActionType", "ActionTime",
            "Content", "Target", "LocationX", "LocationY", "Ip", "CreateTime"
        };

        #region BasicMethod

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public string Add(PlayerActionModel model,DbConnection connection)
        {
            var sbSql = new StringBuilder();
            sbSql.Append("insert into player_action ");
            sbSql.Append("(Id,ResponderId,Action,DeviceId,ActionType,ActionTime,Content,Target,LocationX,LocationY,Ip,CreateTime) ");
            sbSql.Append(
                "values(@Id,@ResponderId,@Action,@DeviceId,@ActionType,@ActionTime,@Content,@Target,@LocationX,@LocationY,@Ip,@CreateTime) ");
            DbParameter[] parameters =
            {	
					DbHelper.MakeInParameter("@Id", DbType.String,765,model.Id),
					DbHelper.MakeInParameter("@ResponderId", DbType.String,300,model.ResponderId),
					DbHelper.MakeInParameter("@Action", DbType.String,300,model.Action),
					DbHelper.MakeInParameter("@DeviceId", DbType.String,240,model.DeviceId),
					DbHelper.MakeInParameter("@ActionType", DbType.String,240,model.ActionType),
					DbHelper.MakeInParameter("@ActionTime", DbType.String,96,model.ActionTime),
					DbHelper.MakeInParameter("@Content", DbType.String,765,model.Content),
					DbHelper.MakeInParameter("@Target", DbType.String,765,model.Target),
					DbHelper.MakeInParameter("@LocationX", DbType.String,30,model.LocationX),
					DbHelper.MakeInParameter("@LocationY", DbType.String,30,model.LocationY),
					DbHelper.MakeInParameter("@Ip", DbType.String,60,model.Ip),
					DbHelper.MakeInParameter("@CreateTime", DbType.DateTime,0,model.CreateTime)};

            // Returns the caller's model.Id only when exactly one row was inserted, and
            // string.Empty for any other count, so callers test for an empty string rather than
            // null. No key is generated here, so the model must arrive with its Id already set.
            if (DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sbSql), parameters) == 1)
                return model.Id;
            return string.Empty;
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string id,DbConnection connection)
        {

            var sbSql = new StringBuilder();
            sbSql.Append("delete from player_action where id=@id");
            DbParameter[] parameters = {DbHelper.MakeInParameter("@id", DbType.String, 64, id)};

            int rowCount = DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sbSql), parameters);

            // Success means exactly one row matched; an unknown id gives zero rows and so false.
            return rowCount == 1;
        }

        /// <summary>
        /// 修改一条数据 以主键为标识修改其他成员值
        /// </summary>    
        public bool Modify(PlayerActionModel model,DbConnection connection)
        {
            var sbSql = new StringBuilder();
            sbSql.Append("UPDATE player_action SET ");
            // Every column, Id included, is set from the model, and the WHERE clause below matches
            // on that same Id, so only the other columns of an existing row actually change.
            sbSql.Append(
                "Id=@Id,ResponderId=@ResponderId,Action=@Action,DeviceId=@DeviceId,ActionType=@ActionType,ActionTime=@ActionTime,Content=@Content,Target=@Target,LocationX=@LocationX,LocationY=@LocationY,Ip=@Ip,CreateTime=@CreateTime ");
            sbSql.Append(" WHERE");
            sbSql.Append(" Id = @Id ");
            DbParameter[] parameters =
            {	
					DbHelper.MakeInParameter("@Id", DbType.String,765,model.Id),
					DbHelper.MakeInParameter("@ResponderId", DbType.String,300,model.ResponderId),
					DbHelper.MakeInParameter("@Action", DbType.String,300,model.Action),
					DbHelper.MakeInParameter("@DeviceId", DbType.String,240,model.DeviceId),
					DbHelper.MakeInParameter("@ActionType", DbType.String,240,model.ActionType),
					DbHelper.MakeInParameter("@ActionTime", DbType.String,96,model.ActionTime),
					DbHelper.MakeInParameter("@Content", DbType.String,765,model.Content),
					DbHelper.MakeInParameter("@Target", DbType.String,765,model.Target),
					DbHelper.MakeInParameter("@LocationX", DbType.String,30,model.LocationX),
					DbHelper.MakeInParameter("@LocationY", DbType.String,30,model.LocationY),
					DbHelper.MakeInParameter("@Ip", DbType.String,60,model.Ip),
					DbHelper.MakeInParameter("@CreateTime", DbType.DateTime,0,model.CreateTime)};

            // Unlike Add and Delete, any positive count is taken as success.
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sbSql), parameters) > 0;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public PlayerActionModel FindById(string id,DbConnection connection)
        {

            var sbSql = new StringBuilder();
            sbSql.Append("select * from player_action ");
            sbSql.Append(" where id=@Id");
            DbParameter[] parameters = {DbHelper.MakeInParameter("@id", DbType.String, 64, id)};

            PlayerActionModel model = null;
            // Only the first row is read; when nothing matches, model stays null and null is
            // returned.
            using (DbDataReader rdr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sbSql), parameters))
            {
                if (rdr.Read())
                {
                    model = new PlayerActionModel();
                    model.Id = rdr["Id"].ToString();
                    model.ResponderId = rdr["ResponderId"].ToString();
                    model.Action = rdr["Action"].ToString();
                    model.DeviceId = rdr["DeviceId"].ToString();
                    model.ActionType = rdr["ActionType"].ToString();
                    model.ActionTime = rdr["ActionTime"].ToString();
                    model.Content = rdr["Content"].ToString();
                    model.Target = rdr["Target"].ToString();
                    model.LocationX = rdr["LocationX"].ToString();
                    model.LocationY = rdr["LocationY"].ToString();
                    model.Ip = rdr["Ip"].ToString();
                    // A database NULL reads as an empty string through ToString, and then
                    // CreateTime is set to the current local time instead of being left unset.
                    // Otherwise the text is parsed with Convert.ToDateTime under the current
                    // culture.
                    model.CreateTime = rdr["CreateTime"].ToString() != "" ? Convert.ToDateTime(rdr["CreateTime"].ToString()) : DateTime.Now;
                }
            }
            return model;
        }

        /// <summary>
        /// 获取玩家动作数根据开始limit-size,按照sort和direction进行排序。
        /// </summary>
        /// <param name="start">起始位置</param>
        /// <param name="limit">查询数据的数量</param>
        /// <param name="sort">排序的列</param>
        /// <param name="direction">排序规则：正序，倒叙</param>
        /// <returns></returns>
        public List<PlayerActionModel> FindAll(int start, int limit, string sort, string direction,DbConnection connection)
        {
            var sbSql = new StringBuilder();
            sbSql.Append("select * from player_action");
            // sort is used only when it equals one of SortableColumns, ignoring case. direction
            // becomes desc only for the text desc in any case, and anything else, null included,
            // becomes asc. For example, sort createtime with direction DESC appends order by
            // createtime desc, while sort Name appends nothing and rows come back in the
            // database's default order.
            if (!string.IsNullOrEmpty(sort) && Array.Exists(SortableColumns, c => string.Equals(c, sort, StringComparison.OrdinalIgnoreCase)))
                sbSql.Append(string.Format(" order by {0} {1}", sort,
                    string.Equals(direction, "desc", StringComparison.OrdinalIgnoreCase) ? "desc" : "asc"));
            // Offset-then-count form: start 20 with limit 10 skips 20 rows and returns at most the
            // next 10.
            sbSql.Append(" limit @start,@limit");
            DbParameter[] parameters =
            {
                DbHelper.MakeInParameter("@start",DbType.Int32,10, start),
                DbHelper.MakeInParameter("@limit",DbType.Int32,10, limit)
                                       };
            var lst = new List<PlayerActionModel>();
            // Each row is mapped as in FindById; an empty result gives an empty list, never null.
            using (DbDataReader rdr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sbSql), parameters))
            {
                while (rdr.Read())
                {
                    var model = new PlayerActionModel();
                    model.Id = rdr["Id"].ToString();
                    model.ResponderId = rdr["ResponderId"].ToString();
                    model.Action = rdr["Action"].ToString();
                    model.DeviceId = rdr["DeviceId"].ToString();
                    model.ActionType = rdr["ActionType"].ToString();
                    model.ActionTime = rdr["ActionTime"].ToString();
                    model.Content = rdr["Content"].ToString();
                    model.Target = rdr["Target"].ToString();
                    model.LocationX = rdr["LocationX"].ToString();
                    model.LocationY = rdr["LocationY"].ToString();
                    model.Ip = rdr["Ip"].ToString();
                    model.CreateTime = rdr["CreateTime"].ToString() != "" ? Convert.ToDateTime(rdr["CreateTime"].ToString()) : DateTime.Now;
                    lst.Add(model);
                }
             }
            return lst;
        }
        #endregion  BasicMethod
    }
}
