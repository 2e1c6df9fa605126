/*
 * Stores sync groups and their player memberships as rows of the shared sysconfig key/value table,
 * and tells the two kinds apart only by the tagkey prefix: SycGroup- for groups and
 * SycGroupPlayer- for memberships. A group row keeps the group name in name. A membership row
 * keeps the group's full tagkey in name and a player deviceId in value. Membership queries
 * therefore filter on name equal to the group key, and they join player on value equal to
 * deviceId. Every method works on the caller's connection through DbHelper, and writes report
 * success as at least one affected row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using RendaDex.Media.IDAO;
using System.Data;
using System.Data.Common;
using RendaDex.DBUtility;
using RendaDex.Media.Model.DB;
using RendaDex.Media.Constant;

namespace RendaDex.Media.DBDAO
{

    public class SycGroupDAO : BaseDAO, ISycGroupDAO
    {

        /// <summary>
        /// 同步组前缀
        /// </summary>
        const string _SYCGROUPPREFIX = "SycGroup-";

        /// <summary>
        /// 同步组拥有的播放器前缀
        /// </summary>
        const string _SYCGROUPPLAYERPREFIX = "SycGroupPlayer-";

        #region ISycGroupDAO 成员

        /// <summary>
        /// 查询出所有的同步组
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<SycGroupModel> FindAllSycGroup(DbConnection connection)
        {
            StringBuilder sb = new StringBuilder();
            // The hyphen in the prefix keeps membership rows out of this list: 'SycGroupPlayer-x'
            // fails LIKE 'SycGroup-%' because its ninth character is 'P', not '-'.
            sb.Append(string.Format("SELECT * FROM sysconfig WHERE `tagkey` like '{0}%'",_SYCGROUPPREFIX));
            
            List<SycGroupModel> sycGroupList = new List<SycGroupModel>();
            // The using block disposes the reader when the loop ends or a mapping step throws, so
            // the caller's connection is free for its next command.
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sb)))
            {
                while (reader.Read())
                {
                    SycGroupModel model = new SycGroupModel();
                    model.TagKey = reader["tagkey"].ToString();
                    model.Value = reader["value"].ToString();
                    model.Name = reader["name"].ToString();
                    model.State = reader["state"].ToString();
                    model.Remark = reader["remark"].ToString();
                    // The null check uses ordinals 7 and 8, while the values are read by name.
                    // This relies on createTime and modifyTime being the eighth and ninth columns
                    // that SELECT * returns. A null or empty timestamp becomes DateTime.MinValue
                    // instead of throwing in Convert.
                    model.CreateTime = (!reader.IsDBNull(7) && !string.IsNullOrEmpty(reader["createTime"].ToString())) ? Convert.ToDateTime(reader["createTime"].ToString()) : DateTime.MinValue;
                    model.ModifyTime = (!reader.IsDBNull(8) && !string.IsNullOrEmpty(reader["modifyTime"].ToString())) ? Convert.ToDateTime(reader["modifyTime"].ToString()) : DateTime.MinValue;
                    model.CreateUserId = reader["createUserId"].ToString();
                    model.ModifyUserId = reader["modifyUserId"].ToString();
                    sycGroupList.Add(model);

                }

            }

            return sycGroupList;

        }

        /// <summary>
        /// 根据同步组id查询出同步组实体
        /// </summary> 
        /// <param name="groupId"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public SycGroupModel FindSycGroupByGroupId(string groupId, DbConnection connection)
        {
            StringBuilder sql = new StringBuilder();
            // The match on tagkey is exact, so groupId must be the full key with its SycGroup-
            // prefix, as AddSycGroup generates it.
            sql.AppendFormat("select * from sysconfig  where `tagkey` =@tagkey", _SYCGROUPPREFIX);
            DbParameter[] parameter = new DbParameter[] { 
            DbHelper.MakeInParameter("@tagkey", DbType.String,200,groupId)
            };
            // The model exists before any row is read, so an unknown id returns an empty model
            // rather than null. Callers must test TagKey to tell whether a group was found. If
            // several rows came back, the last one read would win.
            SycGroupModel model = new SycGroupModel();
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sql), parameter))
            {
                while (reader.Read())
                {
                    model.TagKey = reader["tagkey"].ToString();
                    model.Value = reader["value"].ToString();
                    model.Name = reader["name"].ToString();
                    model.State = reader["state"].ToString();
                    model.Remark = reader["remark"].ToString();
                    model.CreateTime = (!reader.IsDBNull(7) && !string.IsNullOrEmpty(reader["createTime"].ToString())) ? Convert.ToDateTime(reader["createTime"].ToString()) : DateTime.MinValue;
                    model.ModifyTime = (!reader.IsDBNull(8) && !string.IsNullOrEmpty(reader["modifyTime"].ToString())) ? Convert.ToDateTime(reader["modifyTime"].ToString()) : DateTime.MinValue;
                    model.CreateUserId = reader["createUserId"].ToString();
                    model.ModifyUserId = reader["modifyUserId"].ToString();

                }
            }
            return model;
        }

        /// <summary>
        /// 添加同步组信息
        /// </summary>
        /// <param name="model"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public bool AddSycGroup(SycGroupModel model, DbConnection connection)
        {
            // Any TagKey the caller set is replaced. Because the model is changed in place, the
            // caller can read the new group key from it after the insert.
            model.TagKey = _SYCGROUPPREFIX+ IDHelper.NewID();
            StringBuilder sql = new StringBuilder();
            sql.Append(@"INSERT into sysconfig (`tagkey`,`value`,`name`,`state`,`remark`,`createTime`,`modifyTime`,`createUserId`,`modifyUserId`) ");
            sql.Append(" VALUES (@tagkey,@value,@name,@state,@remark,@createTime,@modifyTime,@createUserId,@modifyUserId)");
            // The sizes here, such as 50 for tagkey and 2 for state, are the declared parameter
            // lengths given to DbHelper for each column.
            DbParameter[] parameters ={
					DbHelper.MakeInParameter("@tagkey",DbType.String,50,model.TagKey),
					DbHelper.MakeInParameter("@value",DbType.String,200,model.Value),
					DbHelper.MakeInParameter("@name",DbType.String,200,model.Name),
					DbHelper.MakeInParameter("@state",DbType.String,2,model.State),
					DbHelper.MakeInParameter("@remark",DbType.String,4000,model.Remark),
					DbHelper.MakeInParameter("@createTime",DbType.DateTime,64,model.CreateTime),
					DbHelper.MakeInParameter("@modifyTime",DbType.DateTime,64,model.ModifyTime),
					DbHelper.MakeInParameter("@createUserId",DbType.String,64,model.CreateUserId),
					DbHelper.MakeInParameter("@modifyUserId",DbType.String,64,model.ModifyUserId),
			};

            // The method returns true only when the INSERT reports at least one inserted row.
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sql), parameters) > 0;

        }

        /// <summary>
        /// 保存同步组信息
        /// </summary>
        /// <param name="model"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public bool SaveSycGroup(SycGroupModel model, DbConnection connection)
        {
            // A key is generated only when none is given, and the generated key carries the
            // membership prefix, not the group prefix. A supplied key is kept as it is.
            if (string.IsNullOrEmpty(model.TagKey))
            {
                model.TagKey = _SYCGROUPPLAYERPREFIX + IDHelper.NewID();
            }

            // The statement is a plain INSERT, so an existing row with the same key is never
            // updated here.
            StringBuilder sql = new StringBuilder();
            sql.Append(@"INSERT into sysconfig (`tagkey`,`value`,`name`,`state`,`remark`,`createTime`,`modifyTime`,`createUserId`,`modifyUserId`) ");
            sql.Append(" VALUES (@tagkey,@value,@name,@state,@remark,@createTime,@modifyTime,@createUserId,@modifyUserId)");
            DbParameter[] parameters ={
					DbHelper.MakeInParameter("@tagkey",DbType.String,50,model.TagKey),
					DbHelper.MakeInParameter("@value",DbType.String,200,model.Value),
					DbHelper.MakeInParameter("@name",DbType.String,200,model.Name),
					DbHelper.MakeInParameter("@state",DbType.String,2,model.State),
					DbHelper.MakeInParameter("@remark",DbType.String,4000,model.Remark),
					DbHelper.MakeInParameter("@createTime",DbType.DateTime,64,model.CreateTime),
					DbHelper.MakeInParameter("@modifyTime",DbType.DateTime,64,model.ModifyTime),
					DbHelper.MakeInParameter("@createUserId",DbType.String,64,model.CreateUserId),
					DbHelper.MakeInParameter("@modifyUserId",DbType.String,64,model.ModifyUserId),
			};

            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sql), parameters) > 0;
        }

        /// <summary>
        /// 删除同步组
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public bool DeleteSycGroupByGroupId(string groupId, DbConnection connection)
        {
            StringBuilder sql = new StringBuilder();
            // Only the row whose tagkey equals groupId is removed. The membership rows that name
            // this group stay until DeletePlayerByGroupId removes them.
            sql.Append("delete from sysconfig where `tagkey`=@tagkey");
            DbParameter[] parameters ={
					DbHelper.MakeInParameter("@tagkey",DbType.String,50,groupId)
			};

            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sql), parameters) > 0;
        }


        /// <summary>
        /// 删除同步组中的播放器
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="deviceIdList"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public bool DeletePlayerByDeviceIds(string groupId, List<string> deviceIdList, DbConnection connection)
        {
            StringBuilder sql = new StringBuilder();
            // The prefix goes in as a parameter and is concatenated with '%' on the server, so
            // only membership rows of this group can match.
            sql.Append("delete from sysconfig where `tagkey` like concat(@_SYCGROUPPLAYERPREFIX,'%') and `name`=@name");
            // FIND_IN_SET looks for value in a comma-separated list. For example, ids ["A1","B2"]
            // are joined into "A1,B2", which deletes the rows whose value is A1 or B2. An empty
            // list joins to "", which matches nothing, so the method returns false.
            sql.AppendFormat(" and FIND_IN_SET(`value`, @deviceIdList) ");
            DbParameter[] parameters ={
					DbHelper.MakeInParameter("@name",DbType.String,200,groupId),
                    DbHelper.MakeInParameter("@_SYCGROUPPLAYERPREFIX",DbType.String,50,_SYCGROUPPLAYERPREFIX),
					DbHelper.MakeInParameter("@deviceIdList",DbType.String,1000,string.Join(",",deviceIdList.ToArray()))
			};

            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sql), parameters) > 0;
        }

        /// <summary>
        /// 删除同步组中的所有播放器
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public bool DeletePlayerByGroupId(string groupId, DbConnection connection)
        {
            StringBuilder sql = new StringBuilder();
            // Every membership row of the group is deleted, whatever its device or state. The
            // result is false when the group had no players.
            sql.Append("delete from sysconfig where `tagkey` like concat(@_SYCGROUPPLAYERPREFIX,'%') and name=@name");
            
            DbParameter[] parameters ={
					DbHelper.MakeInParameter("@name",DbType.String,200,groupId),
                    DbHelper.MakeInParameter("@_SYCGROUPPLAYERPREFIX",DbType.String,50,_SYCGROUPPLAYERPREFIX),
					
			};

            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sql), parameters) > 0;
        }

        /// <summary>
        /// 根据同步组Id获取同步组所拥有的播放器总数
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="filter"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public int GetCountByGroupId(string groupId, string filter, DbConnection connection)
        {
            // The prefix and group parameters give the same membership row set that
            // FindPlayerPageByGroupId pages through, so the two results line up for paging.
            string sql = "select count(*) from sysconfig where `tagkey` like concat(@_SYCGROUPPLAYERPREFIX,'%') and name=@name ";
            if (!string.IsNullOrEmpty(filter))
            {
                // The filter is appended verbatim after the name condition, so it has to start
                // with a connective such as "and" to form valid SQL.
                sql += " " + filter;
                
            }
            DbParameter[] parameters = new DbParameter[] {
                    DbHelper.MakeInParameter("@name",DbType.String,200,groupId),
                    DbHelper.MakeInParameter("@_SYCGROUPPLAYERPREFIX",DbType.String,50,_SYCGROUPPLAYERPREFIX)
            };
            // COUNT(*) comes back as a provider numeric object, and Convert.ToInt32 turns it into
            // the int the caller expects.
            return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, sql, parameters));
        }


        /// <summary>
        /// 根据同步组Id获取同步组所拥有的播放器分页列表
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<SycGroupModel> FindPlayerPageByGroupId(string groupId, int start, int limit, string sort, string direction, string filter, DbConnection connection)
        {
            StringBuilder sql = new StringBuilder();
            // The left join keeps membership rows whose deviceId has no player row. For those rows
            // playerId and playerName are null and map to empty strings.
            sql.Append("select p.id as `playerId`,p.name as `playerName`, s.* from sysconfig as s left join player as p on s.`value`=p.`deviceId` where `tagkey` like concat(@_SYCGROUPPLAYERPREFIX,'%')");
            sql.Append(" and s.name=@name ");
            if (!string.IsNullOrEmpty(filter)) sql.Append(" " + filter);
            // The sort column cannot be a parameter, so it is spliced in only if it holds word
            // characters, dots and backticks. Any other text drops the ORDER BY clause entirely.
            if (!string.IsNullOrEmpty(sort) && Regex.IsMatch(sort, @"^[\w.`]+$"))
            {
                // The direction is reduced to a fixed token. For example, sort "p.name" with
                // direction "DESC" appends " order by p.name desc ", and an unknown direction
                // leaves it empty, which falls back to the database default.
                string safeDirection = string.Equals(direction, "desc", StringComparison.OrdinalIgnoreCase) ? "desc" : (string.Equals(direction, "asc", StringComparison.OrdinalIgnoreCase) ? "asc" : string.Empty);
                sql.Append(string.Format(" order by {0} {1} ", sort, safeDirection));
            }
            // start is a zero-based row offset, not a page number. For example, start 20 and limit
            // 10 return the 21st through 30th rows.
            sql.Append(" limit @start,@limit");
            DbParameter[] parameters ={
                    DbHelper.MakeInParameter("@name",DbType.String,200,groupId),
                    DbHelper.MakeInParameter("@_SYCGROUPPLAYERPREFIX",DbType.String,50,_SYCGROUPPLAYERPREFIX),
                    DbHelper.MakeInParameter("@start",DbType.Int32,50,start),
					DbHelper.MakeInParameter("@limit",DbType.Int32,50,limit)
			};
            List<SycGroupModel> playerPageList = new List<SycGroupModel>();
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sql), parameters))
            {

                while (reader.Read())
                {
                    SycGroupModel model = new SycGroupModel();
                    model.PlayerId = reader["playerId"].ToString();
                    model.PlayerName = reader["playerName"].ToString();


                    model.TagKey = reader["tagkey"].ToString();
                    model.Value = reader["value"].ToString();
                    model.Name = reader["name"].ToString();
                    model.State = reader["state"].ToString();
                    model.Remark = reader["remark"].ToString();
                    // The two joined columns, playerId and playerName, come before s.*, so
                    // createTime and modifyTime move from ordinals 7 and 8 to 9 and 10.
                    model.CreateTime = (!reader.IsDBNull(9) && !string.IsNullOrEmpty(reader["createTime"].ToString())) ? Convert.ToDateTime(reader["createTime"].ToString()) : DateTime.MinValue;
                    model.ModifyTime = (!reader.IsDBNull(10) && !string.IsNullOrEmpty(reader["modifyTime"].ToString())) ? Convert.ToDateTime(reader["modifyTime"].ToString()) : DateTime.MinValue;
                    model.CreateUserId = reader["createUserId"].ToString();
                    model.ModifyUserId = reader["modifyUserId"].ToString();
                    playerPageList.Add(model);
                }
            }
            return playerPageList;

        }

        /// <summary>
        /// 根据设备Id查询出同步组播放器实体
        /// </summary> 
        /// <param name="deviceId"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public SycGroupModel FindPlayerByDeviceId(string deviceId, DbConnection connection)
        {
            StringBuilder sql = new StringBuilder();
            // The lookup searches the membership rows of every group. A device that belongs to
            // several groups returns whichever row the reader delivers last, and an unknown device
            // returns an empty model.
            sql.Append("select * from sysconfig  where `tagkey` like concat(@_SYCGROUPPLAYERPREFIX,'%') and value=@value");
            DbParameter[] parameter = new DbParameter[] { 
            DbHelper.MakeInParameter("@value", DbType.String,200,deviceId),
            DbHelper.MakeInParameter("@_SYCGROUPPLAYERPREFIX", DbType.String,200,_SYCGROUPPLAYERPREFIX)
            };
            SycGroupModel model = new SycGroupModel();
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sql), parameter))
            {
                while (reader.Read())
                {
                    model.TagKey = reader["tagkey"].ToString();
                    model.Value = reader["value"].ToString();
                    model.Name = reader["name"].ToString();
                    model.State = reader["state"].ToString();
                    model.Remark = reader["remark"].ToString();
                    model.CreateTime = (!reader.IsDBNull(7) && !string.IsNullOrEmpty(reader["createTime"].ToString())) ? Convert.ToDateTime(reader["createTime"].ToString()) : DateTime.MinValue;
                    model.ModifyTime = (!reader.IsDBNull(8) && !string.IsNullOrEmpty(reader["modifyTime"].ToString())) ? Convert.ToDateTime(reader["modifyTime"].ToString()) : DateTime.MinValue;
                    model.CreateUserId = reader["createUserId"].ToString();
                    model.ModifyUserId = reader["modifyUserId"].ToString();

                }
            }
            return model;
        }

        /// <summary>
        /// 根据同步组Id获取同步组所拥有的播放器
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<SycGroupModel> FindPlayersByGroupId(string groupId, DbConnection connection)
        {
            StringBuilder sql = new StringBuilder();
            // Rows are ordered by state descending, so players with the higher state string come
            // first in the returned list.
            sql.Append("select * from sysconfig  where `tagkey` like concat(@_SYCGROUPPLAYERPREFIX,'%') and name=@name order by state desc");
            DbParameter[] parameters = new DbParameter[] {
                    DbHelper.MakeInParameter("@name",DbType.String,200,groupId),
                    DbHelper.MakeInParameter("@_SYCGROUPPLAYERPREFIX",DbType.String,200,_SYCGROUPPLAYERPREFIX)
            };
            List<SycGroupModel> playerList = new List<SycGroupModel>();
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sql), parameters))
            {

                while (reader.Read())
                {
                    SycGroupModel model = new SycGroupModel();
                    model.TagKey = reader["tagkey"].ToString();
                    model.Value = reader["value"].ToString();
                    model.Name = reader["name"].ToString();
                    model.State = reader["state"].ToString();
                    model.Remark = reader["remark"].ToString();
                    model.CreateTime = (!reader.IsDBNull(7) && !string.IsNullOrEmpty(reader["createTime"].ToString())) ? Convert.ToDateTime(reader["createTime"].ToString()) : DateTime.MinValue;
                    model.ModifyTime = (!reader.IsDBNull(8) && !string.IsNullOrEmpty(reader["modifyTime"].ToString())) ? Convert.ToDateTime(reader["modifyTime"].ToString()) : DateTime.MinValue;
                    model.CreateUserId = reader["createUserId"].ToString();
                    model.ModifyUserId = reader["modifyUserId"].ToString();
                    playerList.Add(model);
                }
            }
            return playerList;
        }

        /// <summary>
        /// 查询医疗平台中同步组中的播放器
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<SycGroupModel> FindSyncMedicalPlayersByGroupId(string groupId, DbConnection connection)
        {
            StringBuilder sql = new StringBuilder();
            // For each player, playerIP is built from its player_local_ip attribute and its ip
            // attribute, combined with UNION. Membership rows with no matching player get a null
            // playerIP.
            sql.Append("select s.*,((select `value` from player_attribute where playerId=p.id and name=@PlayerLocalIP limit 1) union select `value` from player_attribute where playerId=p.id and name=@IP limit 1) as playerIP from sysconfig as s left join player as p on s.value=p.deviceId where `tagkey` like concat(@_SYCGROUPPLAYERPREFIX,'%') and s.`name`=@name");
            DbParameter[] parameters = new DbParameter[] {
                    DbHelper.MakeInParameter("@name",DbType.String,200,groupId),
                    DbHelper.MakeInParameter("@PlayerLocalIP",DbType.String,200,"player_local_ip"),
                    DbHelper.MakeInParameter("@IP",DbType.String,200,"ip"),
                    DbHelper.MakeInParameter("@_SYCGROUPPLAYERPREFIX",DbType.String,200,_SYCGROUPPLAYERPREFIX)
            };
            List<SycGroupModel> playerList = new List<SycGroupModel>();
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sql), parameters))
            {

                while (reader.Read())
                {
                    SycGroupModel model = new SycGroupModel();
                    model.TagKey = reader["tagkey"].ToString();
                    model.Value = reader["value"].ToString();
                    model.Name = reader["name"].ToString();
                    model.State = reader["state"].ToString();
                    model.Remark = reader["remark"].ToString();
                    // Because s.* is selected first, the timestamp ordinals stay at 7 and 8 here.
                    model.CreateTime = (!reader.IsDBNull(7) && !string.IsNullOrEmpty(reader["createTime"].ToString())) ? Convert.ToDateTime(reader["createTime"].ToString()) : DateTime.MinValue;
                    model.ModifyTime = (!reader.IsDBNull(8) && !string.IsNullOrEmpty(reader["modifyTime"].ToString())) ? Convert.ToDateTime(reader["modifyTime"].ToString()) : DateTime.MinValue;
                    model.CreateUserId = reader["createUserId"].ToString();
                    model.ModifyUserId = reader["modifyUserId"].ToString();

                    //扩展字段，增加播放器局域网Ip字段
                    model.PlayerIP = reader["playerIP"].ToString();
                    // A null playerIP reads as DBNull, and its ToString gives an empty string, so
                    // PlayerIP is never null.
                    playerList.Add(model);
                }
            }
            return playerList;
        }

        /// <summary>
        /// 是否存在同步组名字
        /// </summary>
        /// <param name="groupName"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public bool IsExistGroupName(string groupName, DbConnection connection)
        {
            StringBuilder sql = new StringBuilder();
            // The name is checked only among group rows, so a membership row whose name happens to
            // equal the text is not counted.
            sql.Append("select count(*) from sysconfig where `tagkey` like concat(@_SYCGROUPPREFIX,'%') and name=@name");
            DbParameter[] parameters ={
					DbHelper.MakeInParameter("@name",DbType.String,200,groupName),
                    DbHelper.MakeInParameter("@_SYCGROUPPREFIX",DbType.String,200,_SYCGROUPPREFIX)
			};

            return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(sql), parameters)) > 0;
        }

        /// <summary>
        /// 查找同步组播放器列表中存在的播放器列表
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="deviceIds"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<SycGroupModel> FindExistPlayers(string groupId, List<string> deviceIds, DbConnection connection)
        {
            // No device can exist in the group, and "in ()" is no SQL.
            if (deviceIds.Count == 0) return new List<SycGroupModel>();
            StringBuilder sql = new StringBuilder();
            sql.Append("select * from sysconfig where `tagkey` like concat(@_SYCGROUPPLAYERPREFIX,'%') and `name`=@name ");
            List<DbParameter> parameters = new List<DbParameter> {
                    DbHelper.MakeInParameter("@name",DbType.String,200,groupId),
                    DbHelper.MakeInParameter("@_SYCGROUPPLAYERPREFIX",DbType.String,200,_SYCGROUPPLAYERPREFIX)
            };
            // An IN list needs one placeholder per id, so a numbered parameter is made for each
            // device instead of one joined string.
            StringBuilder deviceIDs = new StringBuilder("(");
            int index = 0;
            foreach (string deviceId in deviceIds)
            {
                string parameterName = "@deviceId" + index++;
                deviceIDs.AppendFormat("{0},", parameterName);
                parameters.Add(DbHelper.MakeInParameter(parameterName, DbType.String, 200, deviceId));
            }
            // The comma after the last placeholder is cut off. For example, three ids give
            // "(@deviceId0,@deviceId1,@deviceId2)". The early return above guarantees there is at
            // least one comma to remove.
            deviceIDs.Remove(deviceIDs.Length - 1, 1);
            deviceIDs.Append(")");

            // Only ids that already have a membership row in this group come back, so callers can
            // compare the result with their list to find the ids that are new.
            sql.AppendFormat(" and value in {0}", deviceIDs.ToString());
            List<SycGroupModel> playerList = new List<SycGroupModel>();
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sql), parameters.ToArray()))
            {

                while (reader.Read())
                {
                    SycGroupModel model = new SycGroupModel();
                    model.TagKey = reader["tagkey"].ToString();
                    model.Value = reader["value"].ToString();
                    model.Name = reader["name"].ToString();
                    model.State = reader["state"].ToString();
                    model.Remark = reader["remark"].ToString();
                    model.CreateTime = (!reader.IsDBNull(7) && !string.IsNullOrEmpty(reader["createTime"].ToString())) ? Convert.ToDateTime(reader["createTime"].ToString()) : DateTime.MinValue;
                    model.ModifyTime = (!reader.IsDBNull(8) && !string.IsNullOrEmpty(reader["modifyTime"].ToString())) ? Convert.ToDateTime(reader["modifyTime"].ToString()) : DateTime.MinValue;
                    model.CreateUserId = reader["createUserId"].ToString();
                    model.ModifyUserId = reader["modifyUserId"].ToString();
                    playerList.Add(model);
                }
            }
            return playerList;
        }

        /// <summary>
        /// 更新同步组中播放器的连接状态
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="deviceId"></param>
        /// <param name="state"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public bool UpdateSycGroupState(string groupId, string deviceId, string state, DbConnection connection)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("update sysconfig set state=@state where `tagkey` like concat(@_SYCGROUPPLAYERPREFIX,'%') and name=@name");
            // When deviceId is empty, the value condition is left out and the state of every
            // player in the group is set at once.
            if (!string.IsNullOrEmpty(deviceId))
            {
                sql.Append(" and value=@value ");
            }
            // @value is always supplied, even when the SQL does not refer to it.
            DbParameter[] parameters ={
					DbHelper.MakeInParameter("@name",DbType.String,200,groupId),
                    DbHelper.MakeInParameter("@value",DbType.String,200,deviceId),
					DbHelper.MakeInParameter("@state",DbType.String,2,state),
                    DbHelper.MakeInParameter("@_SYCGROUPPLAYERPREFIX",DbType.String,200,_SYCGROUPPLAYERPREFIX)
			};

            // The method returns true when at least one membership row was updated, and false when
            // the group or device has no matching row.
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sql), parameters) > 0;
        }
        #endregion
    }
}
