/*
 * Reads and writes rows of the player_update_task table through DbHelper, on a connection the
 * caller supplies, and turns each reader row into a PlayerUpdateTaskModel. Rows fall into two
 * groups by the bak0 column. The package-list queries select bak0 = '1', while the per-player task
 * queries exclude those rows. Queries that need the player's name inner-join player on mac =
 * deviceId, so a task with no matching player row is left out of their results. The Set* methods
 * move the state column to 1, 2 or 3 and stamp finishTime with the current time, while
 * GetUnfinishedTaskByMac looks only for state 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using RendaDex.DBUtility;
using RendaDex.Media.Constant;
using RendaDex.Media.IDAO;
using RendaDex.Media.Model.DB;
using NLog;
using System.Data.Odbc;

namespace RendaDex.Media.DBDAO
{
    public class PlayerUpdateTaskDAO : BaseDAO, IPlayerUpdateTaskDAO
    {
        #region IPlayerUpdateTaskDAO 成员

        /// <summary>
        /// Returns the newest task with state 0 for the given mac, or null when there is none. Rows
        /// are ordered by createTime descending and only the first row is read. Because of the
        /// inner join, an unfinished task whose mac matches no player deviceId is not found.
        /// </summary>
        public PlayerUpdateTaskModel GetUnfinishedTaskByMac(string mac, DbConnection connection)
        {
            StringBuilder sqlstr = new StringBuilder();
            sqlstr.Append("select pt.* ,p.name");
            sqlstr.Append(" from player_update_task as pt ");
            sqlstr.Append(" inner join player as p ");
            sqlstr.Append(" on pt.mac = p.deviceId ");
            sqlstr.Append(" where pt.[state]=0 and mac=@mac order by createTime DESC");
            DbParameter[] parameters = {
                                           DbHelper.MakeInParameter("@mac", DbType.String, 50, mac)
                                       };

            PlayerUpdateTaskModel model = null;

            // The using block disposes the reader after at most one Read, so the older rows of the
            // ordered result are never fetched.
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sqlstr), parameters))
            {
                if (dr.Read())
                {
                    model = new PlayerUpdateTaskModel();
                    model.Id = dr["id"].ToString();
                    model.Mac = dr["mac"].ToString();
                    model.PlayerName = dr["name"].ToString();
                    model.PackageName = dr["packageName"].ToString();
                    // A DBNull column gives an empty string from ToString, so a missing createTime
                    // is reported as the current time, never as null. For example, a row with
                    // createTime NULL read at 10:00 yields CreateTime 10:00. A non-empty value is
                    // parsed from its string form by Convert.ToDateTime, which follows the current
                    // culture.
                    model.CreateTime = string.IsNullOrEmpty(dr["createTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["createTime"].ToString());
                    model.FinishTime = string.IsNullOrEmpty(dr["finishTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["finishTime"].ToString());
                    // When the state column is null, the model keeps whatever State it had after
                    // construction.
                    if (!(dr["state"] is DBNull))
                        model.State = Convert.ToInt32(dr["state"]);
                    model.Remark = dr["remark"].ToString();
                    model.Bak0 = dr["bak0"].ToString();
                    model.Bak1 = dr["bak1"].ToString();
                    model.Bak2 = dr["bak2"].ToString();
                }
            }

            return model;
        }

        /// <summary>
        /// Writes state 3 and stamps finishTime with the current local time. Returns the number of
        /// rows changed, which is 0 when no task has that id.
        /// </summary>
        public int SetTaskUnkown(string taskID, DbConnection connection)
        {
            StringBuilder sqlstr = new StringBuilder(string.Empty);
            sqlstr.Append("UPDATE player_update_task set state=3, finishTime=@finishTime where id=@id");
            DbParameter[] parameters = {
                                        DbHelper.MakeInParameter("@id", DbType.String, 50, taskID),
                                        DbHelper.MakeInParameter("@finishTime", DbType.DateTime, 50, DateTime.Now),
                                    };

            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sqlstr), parameters);
        }
        /// <summary>
        /// SetTaskFinished
        /// </summary>
        /// <param name="taskID"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public int SetTaskFinished(string taskID, DbConnection connection)
        {
            // Same statement shape as SetTaskUnkown, but writes state 1; the result is again the
            // count of rows changed.
            StringBuilder sqlstr = new StringBuilder(string.Empty);
            sqlstr.Append("UPDATE player_update_task set state=1, finishTime=@finishTime where id=@id");
            DbParameter[] parameters = {
                                        DbHelper.MakeInParameter("@id", DbType.String, 50, taskID),
                                        DbHelper.MakeInParameter("@finishTime", DbType.DateTime, 50, DateTime.Now),
                                    };

            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sqlstr), parameters);
        }
        /// <summary>
        /// SetTaskError
        /// </summary>
        /// <param name="taskID"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public int SetTaskError(string taskID, DbConnection connection)
        {
            // Same as the other state setters, but writes state 2 together with the current time
            // as finishTime.
            StringBuilder sqlstr = new StringBuilder(string.Empty);
            sqlstr.Append("UPDATE player_update_task set state=2, finishTime=@finishTime where id=@id");
            DbParameter[] parameters = {
                                        DbHelper.MakeInParameter("@id", DbType.String, 50, taskID),
                                        DbHelper.MakeInParameter("@finishTime", DbType.DateTime, 50, DateTime.Now),
                                    };
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sqlstr), parameters);
        }

        /// <summary>
        /// FindByID
        /// </summary>
        /// <param name="id"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public PlayerUpdateTaskModel FindByID(string id, DbConnection connection)
        {
            // Looks up one task by id together with its player's name. Returns null when the id is
            // absent, and also when the task's mac matches no player deviceId, since the join is
            // an inner join.
            StringBuilder sqlstr = new StringBuilder();
            sqlstr.Append("select pt.* ,p.name");
            sqlstr.Append(" from player_update_task as pt ");
            sqlstr.Append(" inner join player as p ");
            sqlstr.Append(" on pt.mac = p.deviceId ");
            sqlstr.Append(" where pt.id=@id");
            DbParameter[] parameters = {
                                           DbHelper.MakeInParameter("@id", DbType.String, 50, id)
                                       };

            PlayerUpdateTaskModel model = null;

            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sqlstr), parameters))
            {
                if (dr.Read())
                {
                    model = new PlayerUpdateTaskModel();
                    model.Id = dr["id"].ToString();
                    model.Mac = dr["mac"].ToString();
                    model.PlayerName = dr["name"].ToString();
                    model.PackageName = dr["packageName"].ToString();
                    model.CreateTime = string.IsNullOrEmpty(dr["createTime"].ToString()) ? DateTime.Now:Convert.ToDateTime(dr["createTime"].ToString());
                    model.FinishTime = string.IsNullOrEmpty(dr["finishTime"].ToString()) ? DateTime.Now:Convert.ToDateTime(dr["finishTime"].ToString());
                    if (!(dr["state"] is DBNull))
                        model.State = Convert.ToInt32(dr["state"]);
                    model.Remark = dr["remark"].ToString();
                    model.Bak0 = dr["bak0"].ToString();
                    model.Bak1 = dr["bak1"].ToString();
                    model.Bak2 = dr["bak2"].ToString();
                }
            }

            return model;
        }

        /// <summary>
        /// FindByPackageName
        /// </summary>
        /// <param name="packageName"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public PlayerUpdateTaskModel FindByPackageName(string packageName, DbConnection connection)
        {
            // Unlike the joined lookups, reads player_update_task alone, so PlayerName is never
            // filled here. Only rows with bak0 = '1' are considered. Only the first row read is
            // used, and with no order by, the database decides which row that is.
            StringBuilder sqlstr = new StringBuilder();
            sqlstr.Append("select *");
            sqlstr.Append(" from player_update_task");
            sqlstr.Append(" where packageName=@packageName and bak0 = '1'");
            DbParameter[] parameters = {
                                           DbHelper.MakeInParameter("@packageName", DbType.String, 1000, packageName)
                                       };
            
            PlayerUpdateTaskModel model = null;

            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sqlstr), parameters))
            {
                if (dr.Read())
                {
                    model = new PlayerUpdateTaskModel();
                    model.Id = dr["id"].ToString();
                    model.Mac = dr["mac"].ToString();
                    model.PackageName = dr["packageName"].ToString();
                    model.CreateTime = string.IsNullOrEmpty(dr["createTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["createTime"].ToString());
                    model.FinishTime = string.IsNullOrEmpty(dr["finishTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["finishTime"].ToString());
                    if (!(dr["state"] is DBNull))
                        model.State = Convert.ToInt32(dr["state"]);
                    model.Remark = dr["remark"].ToString();
                    model.Bak0 = dr["bak0"].ToString();
                    model.Bak1 = dr["bak1"].ToString();
                    model.Bak2 = dr["bak2"].ToString();
                }
            }

            return model;
        }

        /// <summary>
        /// Add
        /// </summary>
        /// <param name="model"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public string Add(PlayerUpdateTaskModel model, DbConnection connection)
        {
            // Inserts under an id taken from NewID, so model.Id is not used. Returns that id when
            // exactly one row was inserted, and string.Empty otherwise, so callers test for an
            // empty result.
            string newGUID = NewID();
            StringBuilder sqlstr = new StringBuilder();
            sqlstr.Append("insert into player_update_task(");
            sqlstr.Append("id,mac,packageName,createTime,finishTime,state,remark,bak0,bak1,bak2");
            sqlstr.Append(")");
            sqlstr.Append(" values(");
            sqlstr.Append("@id,@mac,@packageName,@createTime,@finishTime,@state,@remark,@bak0,@bak1,@bak2");
            sqlstr.Append(")");
            DbParameter[] parameters = {                        
                                        DbHelper.MakeInParameter("@id", DbType.String, 50, newGUID),
                                        DbHelper.MakeInParameter("@mac", DbType.String, 50, model.Mac),
                                        DbHelper.MakeInParameter("@packageName", DbType.String, 50, model.PackageName),
                                        DbHelper.MakeInParameter("@createTime", DbType.DateTime, 50, model.CreateTime),
                                        DbHelper.MakeInParameter("@finishTime", DbType.DateTime, 50, model.FinishTime),
                                        DbHelper.MakeInParameter("@state", DbType.Int32, 50, model.State),
                                        DbHelper.MakeInParameter("@remark", DbType.String, 50, model.Remark),
                                        DbHelper.MakeInParameter("@bak0", DbType.String, 50, model.Bak0),
                                        DbHelper.MakeInParameter("@bak1", DbType.String, 50, model.Bak1),
                                        DbHelper.MakeInParameter("@bak2", DbType.String, 50, model.Bak2)
                                    };

            if (1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, this.PrepareSql(sqlstr), parameters))
                return newGUID;
            else
                return string.Empty;
        }

        public int Count(DbConnection connection)
        {
            // Counts every task row in both bak0 groups, with no join. The result can therefore
            // exceed the number of rows PageFind can page through.
            string sqlstring = "select count(id) from player_update_task";
            object res = DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(sqlstring));
            return Convert.ToInt32(res);
        }

        /// <summary>
        /// 分页查找
        /// </summary>
        /// <param name="start">起始位置</param>
        /// <param name="limit">记录条数</param>
        /// <param name="sort">排序字段</param>
        /// <param name="direction">升序(ASC)或降序(DESC)</param>
        /// <returns></returns>
        public IList<PlayerUpdateTaskModel> PageFind(int start, int limit, string sort, string direction, DbConnection connection)
        {
            // Pages over all tasks that have a matching player, in both bak0 groups. An empty page
            // comes back as an empty list.
            StringBuilder sqlstr = new StringBuilder();
            sqlstr.Append("select pt.* ,p.name");
            sqlstr.Append(" from player_update_task as pt ");
            sqlstr.Append(" inner join player as p ");
            sqlstr.Append(" on pt.mac = p.deviceId ");
            // The sort column is spliced into the SQL text, so it is used only when every
            // character is a letter, digit, underscore or dot. For example, 'pt.createTime' is
            // kept, but 'createTime desc' contains a space, so that page comes back with no order
            // by.
            if (!string.IsNullOrEmpty(sort) && IsSafeSortField(sort))
                sqlstr.Append(string.Format(" order by {0} {1}", sort, SafeDirection(direction)));
            // MySQL offset,count form: start 20 with limit 10 returns the 21st to 30th joined rows
            // of the chosen order.
            sqlstr.Append(" limit @start,@limit");
            DbParameter[] parameters = {                                
									   DbHelper.MakeInParameter("@start", DbType.Int32, 60, start),
									   DbHelper.MakeInParameter("@limit", DbType.Int32, 60, limit)
			                        };

            List<PlayerUpdateTaskModel> result = new List<PlayerUpdateTaskModel>();

            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sqlstr), parameters))
            {
                while (dr.Read())
                {
                    PlayerUpdateTaskModel model = new PlayerUpdateTaskModel();
                    model.Id = dr["id"].ToString();
                    model.Mac = dr["mac"].ToString();
                    model.PlayerName = dr["name"].ToString();
                    model.PackageName = dr["packageName"].ToString();
                    model.CreateTime = string.IsNullOrEmpty(dr["createTime"].ToString()) ? DateTime.Now:Convert.ToDateTime(dr["createTime"].ToString());
                    model.FinishTime = string.IsNullOrEmpty(dr["finishTime"].ToString()) ? DateTime.Now:Convert.ToDateTime(dr["finishTime"].ToString());
                    if (!(dr["state"] is DBNull))
                        model.State = Convert.ToInt32(dr["state"]);
                    model.Remark = dr["remark"].ToString();
                    model.Bak0 = dr["bak0"].ToString();
                    model.Bak1 = dr["bak1"].ToString();
                    model.Bak2 = dr["bak2"].ToString();
                    result.Add(model);
                }
            }

            return result;
        }

        /// <summary>
        /// Also returns true for an empty string, since the loop has nothing to reject; PageFind
        /// screens out empty sort values before it calls this.
        /// </summary>
        private static bool IsSafeSortField(string sort)
        {
            foreach (char c in sort)
            {
                if (!(char.IsLetterOrDigit(c) || c == '_' || c == '.'))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Normalizes the direction to exactly DESC or ASC, ignoring case and surrounding spaces;
        /// for example, ' desc ' gives DESC. Null or any other text gives an empty string, which
        /// leaves the database's default ascending order.
        /// </summary>
        private static string SafeDirection(string direction)
        {
            string value = direction == null ? null : direction.Trim();
            if ("DESC".Equals(value, StringComparison.OrdinalIgnoreCase))
                return "DESC";
            if ("ASC".Equals(value, StringComparison.OrdinalIgnoreCase))
                return "ASC";
            return string.Empty;
        }

        public int DeleteByIDSet(List<string> idSet, DbConnection connection)
        {
            StringBuilder sqlstr = new StringBuilder(string.Empty);
            // Deletes every task whose id appears in the comma-joined list, using MySQL
            // FIND_IN_SET. For example, ids a1 and b2 become the single parameter 'a1,b2'. An
            // empty list gives an empty set and deletes nothing, and a null list throws at ToArray
            // before any SQL runs. Returns the number of rows removed.
            sqlstr.Append("delete from player_update_task where FIND_IN_SET(id, @idSet) ");
            DbParameter[] parameters = {
                                           DbHelper.MakeInParameter("@idSet", DbType.String, 1000, string.Join(",",idSet.ToArray())),
                                       };
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sqlstr), parameters);
        }

        public IList<PlayerUpdateTaskModel> GetUpdatePackList(DbConnection connection)
        {
            // Returns every bak0 = '1' row ordered by packageName, without the player join, so
            // PlayerName stays unset. An empty table gives an empty list, never null.
            StringBuilder sqlstr = new StringBuilder();
            sqlstr.Append("select *");
            sqlstr.Append(" from player_update_task where bak0='1'");
            sqlstr.Append(" order by packageName");

            List<PlayerUpdateTaskModel> result = new List<PlayerUpdateTaskModel>();

            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sqlstr)))
            {
                while (dr.Read())
                {
                    PlayerUpdateTaskModel model = new PlayerUpdateTaskModel();
                    model.Id = dr["id"].ToString();
                    model.Mac = dr["mac"].ToString();
                    model.PackageName = dr["packageName"].ToString();
                    model.CreateTime = string.IsNullOrEmpty(dr["createTime"].ToString()) ? DateTime.Now:Convert.ToDateTime(dr["createTime"].ToString());
                    model.FinishTime = string.IsNullOrEmpty(dr["finishTime"].ToString()) ? DateTime.Now:Convert.ToDateTime(dr["finishTime"].ToString());
                    if (!(dr["state"] is DBNull))
                        model.State = Convert.ToInt32(dr["state"]);
                    model.Remark = dr["remark"].ToString();
                    model.Bak0 = dr["bak0"].ToString();
                    model.Bak1 = dr["bak1"].ToString();
                    model.Bak2 = dr["bak2"].ToString();                   
                    result.Add(model);
                }
            }

            return result;
        }

        /// <summary>
        /// 按照升级包的名称统计升级任务数量
        /// </summary>
        /// <param name="packPath">升级包的名称</param>
        /// <param name="filterString">附加过滤条件</param>
        /// <param name="parameters">查询参数</param>
        /// <param name="connection">数据库连接</param>
        /// <returns>升级任务数量</returns>
        public int GetByPackPathCount(string packPath, string filterString, DbParameter[] parameters, DbConnection connection)
        {
            // Counts joined tasks for one package outside the bak0 = '1' group. The @packageName
            // value comes only from the caller's parameters array, which must also hold every
            // parameter that filterString names.
            StringBuilder sqlstr = new StringBuilder();
            sqlstr.Append("select count(*)");
            sqlstr.Append(" from player_update_task as pt ");
            sqlstr.Append(" inner join player as p ");
            sqlstr.Append(" on pt.mac = p.deviceId ");
            sqlstr.Append(" where pt.packageName=@packageName and bak0 != '1' ");
            if(!string.IsNullOrEmpty(filterString))
            {
                // filterString is appended straight after the where clause, so it must begin with
                // a connective such as ' and ' to form valid SQL. Passing the same filterString
                // and parameters to FindPageByPackPath makes this count match the rows paged
                // there.
                sqlstr.Append(filterString);
            }
            sqlstr.Append(" order by pt.packageName");

            return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(sqlstr), parameters));
        }

        /// <summary>
        /// 按照升级包的名称分页查找
        /// </summary>
        /// <param name="packageName">升级包的名称</param>
        /// <param name="filterString">附加过滤条件</param>
        /// <param name="start">分页起始位置</param>
        /// <param name="limit">分页大小</param>
        /// <param name="parameters">查询参数</param>
        /// <param name="connection">数据库连接</param>
        /// <returns>升级任务对象列表</returns>
        public List<PlayerUpdateTaskModel> FindPageByPackPath(string packageName, string filterString, int start, int limit, 
            DbParameter[] parameters, DbConnection connection)
        {
            // Uses the same where clause as GetByPackPathCount plus paging. The caller's
            // parameters array must supply @packageName, @start and @limit, because none are built
            // in this method.
            List<PlayerUpdateTaskModel> result = new List<PlayerUpdateTaskModel>();
            StringBuilder sqlstr = new StringBuilder();
            sqlstr.Append("select pt.* ,p.name");
            sqlstr.Append(" from player_update_task as pt ");
            sqlstr.Append(" inner join player as p ");
            sqlstr.Append(" on pt.mac = p.deviceId ");
            sqlstr.Append(" where pt.packageName=@packageName and bak0 != '1' ");
            if (!string.IsNullOrEmpty(filterString))
            {
                sqlstr.Append(filterString);
            }
            // The order is by packageName, which the where clause fixes to one value, so the order
            // of rows within and across pages is left to the database.
            sqlstr.Append(" order by pt.packageName");
            sqlstr.Append(" limit @start,@limit");
            
            PlayerUpdateTaskModel model = null;
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sqlstr), parameters))
            {
                // Each joined row becomes a new model added to the list; when nothing matches, the
                // list is empty rather than null.
                while (dr.Read())
                {
                    model = new PlayerUpdateTaskModel();
                    model.Id = dr["id"].ToString();
                    model.Mac = dr["mac"].ToString();
                    model.PlayerName = dr["name"].ToString();
                    model.PackageName = dr["packageName"].ToString();
                    model.CreateTime = string.IsNullOrEmpty(dr["createTime"].ToString()) ? DateTime.Now:Convert.ToDateTime(dr["createTime"].ToString());
                    model.FinishTime = string.IsNullOrEmpty(dr["finishTime"].ToString()) ? DateTime.Now:Convert.ToDateTime(dr["finishTime"].ToString());
                    if (!(dr["state"] is DBNull))
                        model.State = Convert.ToInt32(dr["state"]);
                    model.Remark = dr["remark"].ToString();
                    model.Bak0 = dr["bak0"].ToString();
                    model.Bak1 = dr["bak1"].ToString();
                    model.Bak2 = dr["bak2"].ToString();
                    result.Add(model);
                }
            }

            return result;
        }

        /// <summary>
        /// 按照升级包的名称查找
        /// </summary>
        /// <param name="packageName">升级包的名称</param>
        /// <param name="connection">数据库连接</param>
        /// <returns>升级任务对象列表</returns>
        public List<PlayerUpdateTaskModel> FindAllByPackageName(string packageName, DbConnection connection)
        {
            List<PlayerUpdateTaskModel> result = new List<PlayerUpdateTaskModel>();
            // Prefix match: concat(@packageName,'%') makes 'v2' match 'v2' and 'v2.1.zip' alike,
            // in both bak0 groups. A '%' or '_' inside packageName also acts as a LIKE wildcard.
            // PlayerName is not read because there is no join.
            string sqlstr = "SELECT * FROM player_update_task where packageName like concat(@packageName,'%')";
            DbParameter[] parameters = {                                            
									   DbHelper.MakeInParameter("@packageName", DbType.String, 200, packageName)
			                        };

            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, sqlstr, parameters))
            {
                PlayerUpdateTaskModel model = null;
                while (dr.Read())
                {
                    model = new PlayerUpdateTaskModel();
                    model.Id = dr["id"].ToString();
                    model.Mac = dr["mac"].ToString();
                    model.PackageName = dr["packageName"].ToString();
                    model.CreateTime = string.IsNullOrEmpty(dr["createTime"].ToString()) ? DateTime.Now:Convert.ToDateTime(dr["createTime"].ToString());
                    model.FinishTime = string.IsNullOrEmpty(dr["finishTime"].ToString()) ? DateTime.Now:Convert.ToDateTime(dr["finishTime"].ToString());
                    if (!(dr["state"] is DBNull))
                        model.State = Convert.ToInt32(dr["state"]);
                    model.Remark = dr["remark"].ToString();
                    model.Bak0 = dr["bak0"].ToString();
                    model.Bak1 = dr["bak1"].ToString();
                    model.Bak2 = dr["bak2"].ToString();
                    result.Add(model);
                }
            }
            return result;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="modes"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public int Update(List<PlayerUpdateTaskModel> modes, DbConnection connection)
        {
            // Runs one UPDATE per model, keyed on Id, and returns the total of rows changed. For
            // example, three models of which one id is unknown give 2; an empty list gives 0.
            int result = 0;

            foreach (PlayerUpdateTaskModel model in modes)
            {
                StringBuilder sqlstr = new StringBuilder();
                sqlstr.Append("UPDATE player_update_task SET ");
                sqlstr.Append("mac=@mac, packageName=@packageName, createTime=@createTime,finishTime=@finishTime");
                sqlstr.Append(",state=@state,remark=@remark, bak0=@bak0, bak1=@bak1,bak2=@bak2");
                sqlstr.Append(" WHERE Id=@id");
                // packageName is stored lower-cased, so a null PackageName throws
                // NullReferenceException before that model's statement runs. The statements of
                // earlier models have already been executed on the connection by then.
                DbParameter[] parameters = {                                    
                                            DbHelper.MakeInParameter("@id", DbType.String, 64, model.Id),  
                                            DbHelper.MakeInParameter("@mac", DbType.String, 40, model.Mac),
                                            DbHelper.MakeInParameter("@packageName", DbType.String, 300, model.PackageName.ToLower()),
                                            DbHelper.MakeInParameter("@createTime", DbType.DateTime, 0, model.CreateTime),
                                        	DbHelper.MakeInParameter("@finishTime", DbType.DateTime, 0, model.FinishTime),
                                        	DbHelper.MakeInParameter("@state", DbType.Int32, 11, model.State),
                                        	DbHelper.MakeInParameter("@remark", DbType.String, 300, model.Remark),
                                            DbHelper.MakeInParameter("@bak0", DbType.String, 300, model.Bak0),
                                        	DbHelper.MakeInParameter("@bak1", DbType.String, 300, model.Bak1),
                                        	DbHelper.MakeInParameter("@bak2", DbType.String, 300, model.Bak2),
			                        };

                result += DbHelper.ExecuteNonQuery(connection, CommandType.Text, sqlstr.ToString(), parameters);
            }
            return result;
        }

        public PlayerUpdateTaskModel FindLastUpdateTaskByDeviceId(string deviceId, DbConnection connection)
        {
            // Returns the newest task for the device outside the bak0 = '1' group, picked by
            // createTime desc with limit 1, or null when there is none. There is no join, so
            // PlayerName is unset. Here bak0 is compared with the number 1, not the string '1'.
            StringBuilder sqlstr = new StringBuilder();
            sqlstr.Append("select *");
            sqlstr.Append(" from player_update_task ");
            sqlstr.Append(" where mac=@deviceId and bak0!=1 order by createTime desc limit 1");
            DbParameter[] parameters = {
                                           DbHelper.MakeInParameter("@deviceId", DbType.String, 50, deviceId)
                                       };

            PlayerUpdateTaskModel model = null;

            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sqlstr), parameters))
            {
                if (dr.Read())
                {
                    model = new PlayerUpdateTaskModel();
                    model.Id = dr["id"].ToString();
                    model.Mac = dr["mac"].ToString();
                    model.PackageName = dr["packageName"].ToString();
                    model.CreateTime = string.IsNullOrEmpty(dr["createTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["createTime"].ToString());
                    model.FinishTime = string.IsNullOrEmpty(dr["finishTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["finishTime"].ToString());
                    if (!(dr["state"] is DBNull))
                        model.State = Convert.ToInt32(dr["state"]);
                    model.Remark = dr["remark"].ToString();
                    model.Bak0 = dr["bak0"].ToString();
                    model.Bak1 = dr["bak1"].ToString();
                    model.Bak2 = dr["bak2"].ToString();
                }
            }

            return model;
        }
        #endregion
    }
}
