/*
 * Reads and writes player_attribute rows, each a name and value pair tied to a player id, using
 * parameterized SQL that DbHelper runs on a caller-supplied connection. Rows can be found by one
 * player id, by a list of player ids, or by the deviceId of the owning row in the player table,
 * which several queries reach through a join or a subquery. One FindListByPlayerId overload copies
 * known attribute names onto the fields of a PlayerModel instead of returning rows.
 * UpdateAttributes turns a deviceId into a player id and hands off to UpdateAttributesByPid, which
 * picks an update or an insert for each name and runs them together as one batch. GetPlayerId
 * checks whether an attribute exists, and SetTerminalAttribute updates a single value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using RendaDex.DBUtility;
using RendaDex.Media.Model.DB;
using System.Data;
using RendaDex.Media.IDAO;
using System.Data.Common;

namespace RendaDex.Media.DBDAO
{
    //PlayerAttribute:数据访问层
    /// <summary>
    /// 类PlayerAttributeDAO.
    /// </summary>
    public class PlayerAttributeDAO : BaseDAO, IPlayerAttributeDAO
    {
        /// <summary>
        /// 根据玩家Id集合查询玩家属性集合
        /// </summary>
        /// <param name="playerIds"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<PlayerAttributeModel> FindListByPlayerIds(List<string> playerIds, DbConnection connection)
        {
            var sbSql = new StringBuilder();
            sbSql.Append("select * from player_attribute where FIND_IN_SET(playerId, @playerIds)");
            // FIND_IN_SET matches playerId against one comma-separated string, so the list is
            // joined into a single parameter declared with size 1000. Ids a and b become the
            // string a,b, and rows for either player are returned. An empty list becomes an empty
            // string and matches nothing, and a null list makes string.Join throw.
            DbParameter[] parameters =
                       {	
					DbHelper.MakeInParameter("@playerIds", DbType.String,1000,string.Join(",",playerIds))
                       };
            var lst = new List<PlayerAttributeModel>();
            using (DbDataReader rdr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sbSql), parameters))
            {
                while (rdr.Read())
                {
                    var model = new PlayerAttributeModel();
                    //玩家属性表
                    model.Id = rdr["id"].ToString();
                    model.PlayerId = rdr["playerId"].ToString();
                    model.Name = rdr["name"].ToString();
                    model.Value = rdr["value"].ToString();
                    model.Remark = rdr["remark"].ToString();
                    lst.Add(model);
                }
            }
            return lst;
        }


        /// <summary>
        /// 根据玩家id查询玩家属性,如果player为空，默认查找所有玩家属性
        /// </summary>
        /// <param name="playerId">终端在终端属性表中主键，生成在终端属性表属性表中外键</param>
        /// <returns></returns>
        public List<PlayerAttributeModel> FindListByPlayerId(string playerId,DbConnection connection,PlayerModel player = null)
        {
            var sbSql = new StringBuilder();
            sbSql.Append("select * from player_attribute where");
            sbSql.Append(" playerId=@playerId");
            DbParameter[] parameters =
                       {	
					DbHelper.MakeInParameter("@playerId", DbType.String,50,playerId)
                       };
            var lst = new List<PlayerAttributeModel>();
            using (DbDataReader rdr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sbSql), parameters))
            {
                // When player is null, every attribute row for playerId is returned as a model.
                // When a player is given, the rows are copied onto its fields by name and the
                // returned list stays empty, so the caller must read the results from player.
                if (player == null)
                {
                    while (rdr.Read())
                    {
                        var model = new PlayerAttributeModel();
                        //玩家属性表
                        model.Id = rdr["id"].ToString();
                        model.PlayerId = rdr["playerId"].ToString();
                        model.Name = rdr["name"].ToString();
                        model.Value = rdr["value"].ToString();
                        model.Remark = rdr["remark"].ToString();
                        lst.Add(model);
                    }
                }
                else {
                    // These locals outlive single rows because a player can have several uptime or
                    // switch rows, and player_network_ip has to keep the last accepted value.
                    string upTimeString = "";
                    string switchString = "";
                    string player_network_ip = "";
                    while (rdr.Read())
                    {
                        // Names are lowercased before matching, so Switch and SWITCH both reach
                        // the switch case; a name with no matching case is skipped.
                        string name = rdr["name"].ToString().ToLower();
                        switch (name)
                        {
                            case "uptime":
                                // Each uptime value is appended with a trailing space and the
                                // running string is assigned again. Rows 08:00 and 18:00, read in
                                // that order, leave player.uptime as 08:00 18:00 with a space at
                                // the end; switch builds the same way.
                                upTimeString = upTimeString + rdr["value"].ToString() + " ";
                                player.uptime = upTimeString;
                                break;
                            case "switch":
                                switchString = switchString + rdr["value"].ToString() + " ";
                                player.@switch = switchString;
                                break;
                            case "player_network_ip":
                                // A value of 30 or more characters is not taken, and the field
                                // then gets the last shorter value seen, or an empty string if
                                // none came before it.
                                if (rdr["value"].ToString().Length < 30)
                                {
                                    player_network_ip = rdr["value"].ToString();
                                }
                                player.player_network_ip = player_network_ip;
                                break;
                            // Some names map to fields with different names, such as platform to
                            // playerplatform and store_address to address.
                            case "platform":
                                player.playerplatform = rdr["value"].ToString();
                                break;
                            case "playerprograminfo":
                                player.playerprograminfo = rdr["value"].ToString();
                                break;
                            case "playerdownloadinfo":
                                player.playerdownloadinfo = rdr["value"].ToString();
                                break;
                            case "playerscreeninfo":
                                player.playerscreeninfo = rdr["value"].ToString();
                                break;
                            case "version":
                                player.version = rdr["value"].ToString();
                                break;
                            case "receiver_version":
                                player.receiver_version = rdr["value"].ToString();
                                break;
                            case "firmware_version":
                                player.firmware_version = rdr["value"].ToString();
                                break;
                            case "lastonlinetime":
                                player.lastonlinetime = rdr["value"].ToString();
                                break;
                            case "mac":
                                player.mac = rdr["value"].ToString();
                                break;
                            case "player_local_ip":
                                player.player_local_ip = rdr["value"].ToString();
                                break;
                            case "server_ip":
                                player.server_ip = rdr["value"].ToString();
                                break;
                            case "playersystemruntime":
                                player.playersystemruntime = rdr["value"].ToString();
                                break;
                            case "network_statu":
                                player.network_statu = rdr["value"].ToString();
                                break;
                            case "downloadthreshold":
                                player.downloadthreshold = rdr["value"].ToString();
                                break;
                            case "downloadtime":
                                player.downloadtime = rdr["value"].ToString();
                                break;
                            case "registered":
                                player.registered = rdr["value"].ToString();
                                break;
                            case "remark":
                                player.remark = rdr["value"].ToString();
                                break;
                            case "password":
                                player.password = rdr["value"].ToString();
                                break;
                            case "weatherarea":
                                player.weatherArea = rdr["value"].ToString();
                                break;
                            case "code":
                                player.code = rdr["value"].ToString();
                                break;
                            case "number":
                                player.number = rdr["value"].ToString();
                                break;
                            case "identifier":
                                player.identifier = rdr["value"].ToString();
                                break;
                            case "store_address":
                                player.address = rdr["value"].ToString();
                                break;
                        }
                    }
                }
            }
            return lst;
        }

        /// <summary>
        /// 根据玩家ID查询属性，根据需要显示是否显示备注
        /// </summary>
        /// <param name="playerId">终端在终端属性表中主键，生成在终端属性表属性表中外键</param>
        /// <param name="needRemark">是否需要备注； true - 需要，  false - 不需要</param>
        /// <returns></returns>
        public List<PlayerAttributeModel> FindListByPlayerId(string playerId, bool needRemark,DbConnection connection)
        {
            var sbSql = new StringBuilder();
            sbSql.Append("select * from player_attribute where");
            sbSql.Append(" playerId=@playerId");
            // When remarks are not wanted, rows whose name is the literal remark are left out. The
            // @remark parameter is passed either way but is only referenced when this clause is
            // added.
            if (!needRemark)
            {
                sbSql.AppendFormat(" and name <> @remark");
            }
            DbParameter[] parameters =
            {	
			    DbHelper.MakeInParameter("@playerId", DbType.String,50,playerId),
                DbHelper.MakeInParameter("@remark", DbType.String,50,"remark")
            };
            var lst = new List<PlayerAttributeModel>();
            using (DbDataReader rdr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sbSql), parameters))
            {
                while (rdr.Read())
                {
                    var model = new PlayerAttributeModel();
                    //玩家属性表
                    model.Id = rdr["id"].ToString();
                    model.PlayerId = rdr["playerId"].ToString();
                    model.Name = rdr["name"].ToString();
                    model.Value = rdr["value"].ToString();
                    model.Remark = rdr["remark"].ToString();
                    lst.Add(model);
                }
            }
            return lst;
        }


        /// <summary>
        /// 修改数据
        /// </summary>
        public bool Modify(PlayerAttributeModel model,DbConnection connection)
        {
            var sbSql = new StringBuilder(100);
            sbSql.Append("UPDATE player_attribute SET ");
            sbSql.Append(" playerId=@playerId,name=@name,value=@value,remark=@remark");
            sbSql.Append(" WHERE");
            sbSql.Append(" id=@id");
            DbParameter[] parameters =
            {
					DbHelper.MakeInParameter("@id", DbType.String,50,model.Id),
					DbHelper.MakeInParameter("@name", DbType.String,50,model.Name),
					DbHelper.MakeInParameter("@value", DbType.String,50,model.Value),
					DbHelper.MakeInParameter("@remark", DbType.String,50,model.Remark),
				    DbHelper.MakeInParameter("@playerId", DbType.String,50,model.PlayerId)};

            // Rewrites playerId, name, value and remark of the row whose id is model.Id; true when
            // any row changed.
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sbSql), parameters) > 0;
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        public string Add(PlayerAttributeModel model,DbConnection connection)
        {
            // Any Id the caller set is replaced by a value from NewID before the insert, so the
            // caller's model carries the new key afterwards.
            model.Id = NewID();
            var sbSql = new StringBuilder(100);
            sbSql.Append("insert into player_attribute ");
            sbSql.Append("(id,playerId,name,value,remark) ");
            sbSql.Append("VALUES ");
            sbSql.Append("(@id,@playerId,@name,@value,@remark)");
            DbParameter[] parameters =
            {
					DbHelper.MakeInParameter("@id", DbType.String,50,model.Id),
					DbHelper.MakeInParameter("@name", DbType.String,50,model.Name),
					DbHelper.MakeInParameter("@value", DbType.String,50,model.Value),
					DbHelper.MakeInParameter("@remark", DbType.String,50,model.Remark),
				    DbHelper.MakeInParameter("@playerId", DbType.String,50,model.PlayerId)
            };

            // Returns the new Id when at least one row was inserted, and string.Empty otherwise.
            if (DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sbSql), parameters) > 0)
                return model.Id;
            return string.Empty;
        }

        /// <summary>
        /// 根据终端id删除
        /// </summary>
        /// <param name="playerId"></param>
        /// <returns></returns>
        public bool DeleteByPlayerId(string playerId,DbConnection connection)
        {
            var sbSql = @"delete from player_attribute where playerId=@playerId";
            DbParameter[] parameters = { DbHelper.MakeInParameter("@playerId", DbType.String, 64, playerId) };
            int rowCount = DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sbSql), parameters);
            // Any non-negative count, zero included, returns true, so a player with no attributes
            // still reports success; DeleteById below instead needs at least one deleted row.
            return rowCount >= 0;

        }

        /// <summary>
        /// 根据ID删除实体
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool DeleteById(string id,DbConnection connection)
        {
            var sbSql = @"delete from player_attribute where id=@id";
            DbParameter[] parameters = { DbHelper.MakeInParameter("@id", DbType.String, 64, id) };
            int rowCount = DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sbSql), parameters);
            // False when no row had this id.
            return rowCount > 0;

        }

        /// <summary>
        /// 根据终端唯一标识与属性名称得到一个对象实体
        /// </summary>
        public PlayerAttributeModel FindByDeviceIdAndName(string deviceId, string name,DbConnection connection)
        {
            var sbSql = new StringBuilder();
            sbSql.Append("select pa.* from player_attribute as pa ");
            sbSql.Append("INNER JOIN player as p ");
            sbSql.Append("on pa.playerId=p.id ");
            // Attribute rows hold no deviceId, so the player table is joined to match the device;
            // only the first matching row is mapped, and null is returned when none match.
            sbSql.Append("where pa.name=@name and p.deviceId=@deviceId");
            DbParameter[] parameters = {
                                           DbHelper.MakeInParameter("@deviceId", DbType.String, 64,deviceId),
                                           DbHelper.MakeInParameter("@name", DbType.String, 100, name)
                                       };
            PlayerAttributeModel model = null;
            using (DbDataReader rdr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sbSql), parameters))
            {

                if (rdr.Read())
                {
                    model = new PlayerAttributeModel();
                    //玩家属性表
                    model.Id = rdr["id"].ToString();
                    model.PlayerId = rdr["playerId"].ToString();
                    model.Name = rdr["name"].ToString();
                    model.Value = rdr["value"].ToString();
                    model.Remark = rdr["remark"].ToString();
                }
            }
            return model;
        }

        /// <summary>
        /// 根据终端属性主键与属性名称得到一个对象实体
        /// </summary>
        /// <param name="playerId"></param>
        /// <param name="name"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public PlayerAttributeModel FindByPlayerIdAndName(string playerId, string name, DbConnection connection)
        {
            var sbSql = new StringBuilder();
            sbSql.Append("select * from player_attribute where playerId=@playerId and name=@name");
            DbParameter[] parameters = {
                                           DbHelper.MakeInParameter("@playerId", DbType.String, 64,playerId),
                                           DbHelper.MakeInParameter("@name", DbType.String, 100, name)
                                       };
            PlayerAttributeModel model = null;
            using (
                DbDataReader rdr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sbSql), parameters))
            {

                // Same mapping as FindByDeviceIdAndName, but matched on playerId directly; first
                // row only, and null when nothing matches.
                if (rdr.Read())
                {
                    model = new PlayerAttributeModel();
                    //玩家属性表
                    model.Id = rdr["id"].ToString();
                    model.PlayerId = rdr["playerId"].ToString();
                    model.Name = rdr["name"].ToString();
                    model.Value = rdr["value"].ToString();
                    model.Remark = rdr["remark"].ToString();
                }
            }
            return model;
        }

        /// <summary>
        /// 根据终端唯一标识与属性名称删除实体
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="name"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public bool DeleteByDeviceIdAndName(string deviceId, string name, DbConnection connection)
        {
            var sbSql = new StringBuilder(100);
            sbSql.Append("delete from player_attribute ");
            sbSql.Append("where name=@name and playerId in ");
            // The subquery turns the deviceId into the ids of the matching players; true only when
            // at least one row was deleted.
            sbSql.Append("(select id from player where deviceId=@deviceId)");
            DbParameter[] parameters = {
                                           DbHelper.MakeInParameter("@name", DbType.String, 64, name),
                                           DbHelper.MakeInParameter("@deviceId", DbType.String, 64, deviceId)
                                       };
            int rowCount = DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sbSql), parameters);
            return rowCount > 0;
        }

        /// <summary>
        /// 根据终端属性主键与属性名称删除实体
        /// </summary>
        /// <param name="playerId"></param>
        /// <param name="name"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public bool DeleteByPlayerIdAndName(string playerId, string name, DbConnection connection)
        {
            var sbSql = new StringBuilder(100);
            sbSql.Append("delete from player_attribute ");
            // Removes every row with this name for the player; true only if any row was deleted.
            sbSql.Append("where name=@name and playerId=@playerId");
            DbParameter[] parameters = {
                                           DbHelper.MakeInParameter("@name", DbType.String, 64, name),
                                           DbHelper.MakeInParameter("@playerId", DbType.String, 64, playerId)
                                       };
            int rowCount = DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sbSql), parameters);
            return rowCount > 0;
        }

        /// <summary>
        /// 根据玩家Id、玩家属性名批量更新终端属性值（一条记录）
        /// </summary>
        /// <param name="playerId">玩家Id</param>
        /// <param name="keys">属性名</param>
        /// <param name="values">属性值</param>
        /// <param name="connection"></param>
        /// <returns></returns>
        private bool UpdateAttributesByPid(string playerId, string[] keys, string[] values,DbConnection connection)
        {
            // An empty player id, unequal key and value counts, or no keys at all return false
            // without touching the database; null arrays are not checked and would throw on
            // Length.
            if (string.IsNullOrEmpty(playerId) || keys.Length != values.Length || keys.Length == 0) return false;

            string sqlUpdate = "UPDATE player_attribute SET value=@value where playerId=@pid and name=@name";
            string sqlQuery = "select id from player_attribute where playerId=@pid and name=@name";
            // The insert's id is formatted into the SQL text as a quoted literal, while the other
            // values stay parameters; {0} is filled for each key with a new lowercase Guid.
            string sqlInsert = "insert into player_attribute(id,playerId,name,value) values('{0}',@pid,@name,@value)";

            var paramList = new List<DbParameter[]>();
            var sqlList = new List<string>();
            string sql = null;
            DbParameter[] parameters = null;
            for (int i = 0; i < keys.Length; i++)
            {
                // A new parameter array is built for each key and serves both the existence query
                // and the statement chosen for that key, since all three texts use the same
                // parameter names.
                parameters = new[]{
                                      DbHelper.MakeInParameter("@value", DbType.String, 50,values[i]),
                                      DbHelper.MakeInParameter("@pid", DbType.String, 50,playerId),
                                      DbHelper.MakeInParameter("@name", DbType.String, 50, keys[i])
                                  };
                // The existence check runs right away through the ExecuteScalar overload that
                // takes no connection, while the writes are only collected for later. For keys
                // volume and switch where only volume already exists, the batch holds one UPDATE
                // and one INSERT, in key order.
                if (DbHelper.ExecuteScalar(CommandType.Text, sqlQuery, parameters) != null)
                {
                    sql = sqlUpdate;
                }
                else
                {
                    sql = string.Format(sqlInsert, Guid.NewGuid().ToString().ToLower());
                }
                sqlList.Add(sql);
                paramList.Add(parameters);
            }

            // All collected statements run together through ExecuteNoneQueryBat on the given
            // connection, and its result becomes this method's result.
            return DbHelper.ExecuteNoneQueryBat(connection, sqlList, paramList);
        }

        /// <summary>
        /// 根据设备ID批量更新终端属性值（一条记录）
        /// </summary>
        /// <param name="deviceId">设备ID</param>
        /// <param name="keys">属性名</param>
        /// <param name="values">属性值</param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public bool UpdateAttributes(string deviceId, string[] keys, string[] values, DbConnection connection)
        {
            string sql = @"select * from player where deviceId=@did";
            DbParameter[] parameters = new[]{
                                      DbHelper.MakeInParameter("@did", DbType.String, 50,deviceId)
                                  };
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sql), parameters))
            {
                if (dr.Read())
                {
                    string id = dr["id"].ToString();
                    // Only the first player row for this deviceId is used. The reader is closed
                    // before handing off, so the connection is free for the commands
                    // UpdateAttributesByPid issues.
                    dr.Close();
                    return UpdateAttributesByPid(id, keys, values,connection);
                }
            } 
            // Reached when no player has this deviceId.
            return false;
        }

        /// <summary>
        /// 根据设备deviceId获取所有的开机时间
        /// </summary>
        /// <param name="deviceid"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<string> FindSwitchTimes(string deviceid, DbConnection connection)
        {
            var sbSql = new StringBuilder();
            // Collects the value of every switch attribute whose player has this deviceid, one
            // string per row; the list is empty when none match.
            sbSql.Append("select * from player_attribute left join player on player_attribute.playerid=player.id where");
            sbSql.Append(" player.deviceid=@deviceid and player_attribute.name='switch'");
            DbParameter[] parameters =
            {
				DbHelper.MakeInParameter("@deviceid", DbType.String,50,deviceid)
            };
            var lst = new List<string>();
            using (DbDataReader rdr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sbSql), parameters))
            {
                while (rdr.Read())
                {
                    lst.Add(rdr["value"].ToString());
                }
            }
            return lst;
        }


        /// <summary>
        /// 通过终端ID获取终端唯一标识；如有错误抛出异常
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="terminalId">终端ID</param>
        /// <param name="attrName">属性名称</param>
        /// <param name="isExist">属性是否存在</param>
        /// <returns>设备或者终端唯一标识 如错误则返回空字符串</returns>
        public string GetPlayerId(DbConnection connection, string terminalId, string attrName, out bool isExist)
        {
            string playerId = "";
            isExist = false;

            string sql = "select id from player where deviceId  = @deviceId ";
            DbParameter[] parameters =
                    {
                DbHelper.MakeInParameter("@deviceId", DbType.String,100, terminalId)        
                };
            // The player id is looked up by deviceId first. If the scalar comes back null,
            // ToString throws and the empty catch leaves playerId as an empty string, so an
            // unknown device returns an empty string with isExist false.
            object playerIdObj = DbHelper.ExecuteScalar(connection, CommandType.Text, sql, parameters);
            try
            {
                playerId = playerIdObj.ToString();
            }
            catch (Exception)
            {
            }

            // An id that is empty or only whitespace counts as not found, and the count query is
            // skipped.
            if (!string.IsNullOrWhiteSpace(playerId))
            {
                sql = "select count(*) from player_attribute where playerId = @playerId and name = @name ";
                parameters =
                    new DbParameter[]{
                DbHelper.MakeInParameter("@playerId", DbType.String,100, playerId),
                     DbHelper.MakeInParameter("@name", DbType.String,100, attrName) 
                    };
                object attrCountObj = DbHelper.ExecuteScalar(connection, CommandType.Text, sql, parameters);
                int attrCount = 0;
                try
                {
                    // A count that cannot be read as an integer stays 0, so isExist is true only
                    // for a positive count; two duplicate rows still give true.
                    attrCount = Convert.ToInt32(attrCountObj.ToString());

                }
                catch (Exception)
                {
                }
                isExist = (attrCount > 0);
            }
            return playerId;
        }

        /// <summary>
        /// 终端属性更新操作，如果失败则抛出异常
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="playerId">终端唯一标识</param>
        /// <param name="attrName">属性属性</param>
        /// <param name="attrValue">属性值</param>
        /// <returns></returns>
        public bool SetTerminalAttribute(DbConnection connection, string playerId, string attrName, string attrValue)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" update player_attribute set value = @value where playerId = @playerId and name = @name ");
            DbParameter[] parameters =
                    new DbParameter[]{
                DbHelper.MakeInParameter("@playerId", DbType.String,100, playerId),
                     DbHelper.MakeInParameter("@name", DbType.String,50, attrName),
                     DbHelper.MakeInParameter("@value", DbType.String,100, attrValue)
                    };
            // Any non-negative row count is success, so a name with no row for this player changes
            // nothing and still returns true; GetPlayerId's isExist shows beforehand whether that
            // row is there.
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, sb.ToString(), parameters) > -1;
        }
    }
}
