/*
 * Reads and writes the player table and the related tables player_attribute, group_player_ref,
 * player_variation and group, implementing IPlayerDAO on top of BaseDAO. Each public method takes
 * a DbConnection from the caller, builds SQL text, and runs it through the static DbHelper with
 * parameters made by DbHelper.MakeInParameter. Most statements pass through PrepareSql first and
 * some are sent as written, with placeholders written as either @name or ?name. Methods that
 * return players copy reader columns into new PlayerModel objects and turn NULL columns into fixed
 * defaults. A list of ids or device ids is passed as one comma-joined string and matched with
 * FIND_IN_SET, so a single parameter covers any number of entries. The class keeps no fields;
 * methods that run several statements, such as Add, ActivateByDeviceId and the SetState overloads,
 * run them one after another on the same connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using RendaDex.Media.Model.DB;
using RendaDex.Media.IDAO;
using RendaDex.DBUtility;
using System.Data.Common;
using System.Data;


namespace RendaDex.Media.DBDAO
{

    /*------------------------------------------------------------------
         *  Title: 本代码为自动生成 , 请不要修改 !!! PlayerDAO
         *  Purpose: 实现 PlayerModel 的底层数据库操作接口
    -------------------------------------------------------------------*/
    public class PlayerDAO : BaseDAO, IPlayerDAO
    {
        /// <summary>
        /// 查找指定节目组下的终端
        /// </summary>
        /// <param name="groupid"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<PlayerModel> GetPlayerListByGroupId(string groupId, DbConnection conn)
        {
            // Two queries share this method. A null or empty groupId selects players that no
            // group_player_ref row points at. Any other value joins player to group_player_ref and
            // keeps the rows for that group. Both sort by player name, and a player referenced
            // twice under the same group appears twice, because the join yields one row per
            // matching ref.
            StringBuilder sbSQL = new StringBuilder();
            if (string.IsNullOrEmpty(groupId))
            {

                sbSQL.Append("select player.* ");
                sbSQL.Append(" from player ");
                sbSQL.Append(" where player.id  not in(select playerId from group_player_ref) order by player.name");


            }
            else
            {
                sbSQL.Append("select player.* ");
                sbSQL.Append(" from player,group_player_ref");
                sbSQL.Append(" where player.id = group_player_ref.playerId");
                sbSQL.Append(" and group_player_ref.groupId = ?groupId order by player.name");
            }
            // The ?groupId parameter is built in both cases, even for the ungrouped query whose
            // text has no placeholder. The statement text is passed straight from sbSQL.ToString()
            // rather than through PrepareSql, unlike most methods in this class.
            DbParameter[] paramters = {
                                      DbHelper.MakeInParameter("?groupId",DbType.String,64,groupId)
                                      };
            List<PlayerModel> list = new List<PlayerModel>();
            using (DbDataReader dataReader = DbHelper.ExecuteReader(conn, CommandType.Text, sbSQL.ToString(), paramters))
            {
                while (dataReader.Read())
                {
                    // This is the column mapping most readers here share. NULL refreshTime, sdtime
                    // and screentime become DateTime.MinValue, NULL screenstate becomes -1, and
                    // NULL text columns become string.Empty. variation has no NULL branch: a NULL
                    // there reaches int.Parse as an empty string and throws FormatException, which
                    // ends the whole read.
                    PlayerModel player = new PlayerModel();
                    player.Id = dataReader["id"].ToString();
                    player.Name = dataReader["name"].ToString();
                    player.DeviceId = dataReader["deviceId"].ToString();
                    player.CreateTime = dataReader["createTime"] == null ? DateTime.Now : Convert.ToDateTime(dataReader["createTime"].ToString());
                    // state goes through uint.Parse, so only non-negative whole numbers are
                    // accepted; a negative or non-numeric value throws and stops the read.
                    player.State = dataReader["state"] == null ? 0 : uint.Parse(dataReader["state"].ToString());
                    player.Variation = int.Parse(dataReader["variation"].ToString());
                    player.RefreshTime = Convert.IsDBNull(dataReader["refreshTime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["refreshTime"].ToString());
                    player.SDInfo = Convert.IsDBNull(dataReader["sdinfo"]) ? string.Empty : dataReader["sdinfo"].ToString();
                    player.SDTime = Convert.IsDBNull(dataReader["sdtime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["sdtime"].ToString());
                    player.ScreenState = Convert.IsDBNull(dataReader["screenstate"]) ? -1 : int.Parse(dataReader["screenstate"].ToString());
                    player.ScreenTime = Convert.IsDBNull(dataReader["screentime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["screentime"].ToString());

                    player.SysDateTime = Convert.IsDBNull(dataReader["sysdatetime"]) ? string.Empty : dataReader["sysdatetime"].ToString();
                    player.SetScreenTime = Convert.IsDBNull(dataReader["setscreentime"]) ? string.Empty : dataReader["setscreentime"].ToString();
                    player.SetMachineTime = Convert.IsDBNull(dataReader["setmachinetime"]) ? string.Empty : dataReader["setmachinetime"].ToString();
                    player.ExeScreenTime = Convert.IsDBNull(dataReader["exescreentime"]) ? string.Empty : dataReader["exescreentime"].ToString();
                    player.ExeMachineTime = Convert.IsDBNull(dataReader["exemachinetime"]) ? string.Empty : dataReader["exemachinetime"].ToString();
                    player.SysMemory = Convert.IsDBNull(dataReader["sysmemory"]) ? string.Empty : dataReader["sysmemory"].ToString();
                    player.SysCPU = Convert.IsDBNull(dataReader["syscpu"]) ? string.Empty : dataReader["syscpu"].ToString();
                    player.SysSD = Convert.IsDBNull(dataReader["syssd"]) ? string.Empty : dataReader["syssd"].ToString();
                    player.bk1 = Convert.IsDBNull(dataReader["bk1"]) ? string.Empty : dataReader["bk1"].ToString();
                    player.bk2 = Convert.IsDBNull(dataReader["bk2"]) ? string.Empty : dataReader["bk2"].ToString();
                    player.bk3 = Convert.IsDBNull(dataReader["bk3"]) ? string.Empty : dataReader["bk3"].ToString();
                    list.Add(player);
                }
            }
            return list;
        }
        /// <summary>
        /// 获取所有播放器列表
        /// </summary>
        /// <param name="conn"></param>
        /// <returns></returns>
        public List<PlayerModel> GetAllPlayerList(DbConnection conn)
        {
            // Returns every player row with no filter and no ORDER BY, so order is whatever the
            // database yields. Only the base columns up to screentime are copied. The sys, set,
            // exe and bk columns are not read, so those properties keep the values a new
            // PlayerModel starts with.
            string strSQL = "select player.* from player";
            List<PlayerModel> list = new List<PlayerModel>();
            using (DbDataReader dataReader = DbHelper.ExecuteReader(conn, CommandType.Text, PrepareSql(strSQL)))
            {
                while (dataReader.Read())
                {
                    PlayerModel player = new PlayerModel();
                    player.Id = dataReader["id"].ToString();
                    player.Name = dataReader["name"].ToString();
                    player.DeviceId = dataReader["deviceId"].ToString();
                    // The reader yields DBNull for a NULL createTime, and DBNull.ToString() is an
                    // empty string. So a NULL creation time shows up as the current clock time
                    // instead of failing in Convert.ToDateTime.
                    player.CreateTime = "".Equals(dataReader["createTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dataReader["createTime"].ToString());
                    player.State = dataReader["state"] == null ? 0 : uint.Parse(dataReader["state"].ToString());
                    player.Variation = int.Parse(dataReader["variation"].ToString());
                    player.RefreshTime = Convert.IsDBNull(dataReader["refreshTime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["refreshTime"].ToString());
                    player.SDInfo = Convert.IsDBNull(dataReader["sdinfo"]) ? string.Empty : dataReader["sdinfo"].ToString();
                    player.SDTime = Convert.IsDBNull(dataReader["sdtime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["sdtime"].ToString());
                    player.ScreenState = Convert.IsDBNull(dataReader["screenstate"]) ? -1 : int.Parse(dataReader["screenstate"].ToString());
                    player.ScreenTime = Convert.IsDBNull(dataReader["screentime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["screentime"].ToString());
                    list.Add(player);
                }
            }
            return list;
        }

        /// <summary>
        /// Updates name and createTime on the row whose deviceId equals the model's DeviceId; Id is
        /// not used to find the row. A null model or an empty DeviceId returns false without
        /// touching the database. The result is true when at least one row changed, so several rows
        /// sharing a deviceId would all be rewritten and still give true.
        /// </summary>
        public bool Modify(PlayerModel playerModel, DbConnection conn)
        {
            if (playerModel == null || string.IsNullOrEmpty(playerModel.DeviceId)) return false;
            StringBuilder sbSQL = new StringBuilder(100);
            sbSQL.Append("UPDATE PLAYER SET ");
            sbSQL.Append(" name=@name,createTime=@createTime");
            sbSQL.Append(" WHERE");
            sbSQL.Append(" deviceId = @deviceId");
            DbParameter[] parameters = {DbHelper.MakeInParameter("@name",DbType.String,50,playerModel.Name),
									
									DbHelper.MakeInParameter("@deviceId", DbType.String, 50, playerModel.DeviceId),
									DbHelper.MakeInParameter("@createTime", DbType.DateTime, 50, playerModel.CreateTime)};
            return DbHelper.ExecuteNonQuery(conn, CommandType.Text, PrepareSql(sbSQL), parameters) > 0;
        }

        /// <summary>
        ///   添加实体
        /// </summary>
        /// <param name="PlayerModel"></param>
        /// <returns></returns>
        /// <param name="conn"></param>
        /// <returns></returns>
        public string Add(PlayerModel playerModel, DbConnection conn)
        {

            // Rejects a null model, or one without a DeviceId, by returning an empty string. The
            // model is changed in place before the insert: CreateTime becomes now and Id gets a
            // fresh NewID(). Both values stay set even when the insert then affects no rows.
            if (playerModel == null || string.IsNullOrEmpty(playerModel.DeviceId)) return string.Empty;
            playerModel.CreateTime = DateTime.Now;
            playerModel.Id = NewID();

            StringBuilder sbSQL = new StringBuilder(100);
            // The new row takes the caller's State and Variation. Variation is bound as a one-byte
            // signed value (DbType.SByte). refreshTime is stamped by a second DateTime.Now call,
            // not from the CreateTime just assigned.
            sbSQL.Append("Insert into player(id,name,deviceId,createTime,state,refreshTime,variation) ");
            sbSQL.Append("Values(@id,@name,@deviceId,@createTime,@state,@refreshTime,@v)");
            DbParameter[] parameters = {DbHelper.MakeInParameter("@id",DbType.String,50,playerModel.Id),
									DbHelper.MakeInParameter("@name",DbType.String,50,playerModel.Name),
									DbHelper.MakeInParameter("@deviceId", DbType.String, 50, playerModel.DeviceId),
									DbHelper.MakeInParameter("@createTime", DbType.DateTime, 50, playerModel.CreateTime),
                                        DbHelper.MakeInParameter("@state", DbType.UInt32, 4, playerModel.State),
                                        DbHelper.MakeInParameter("@refreshTime",DbType.DateTime,50,DateTime.Now),
                                        DbHelper.MakeInParameter("@v",DbType.SByte,1,playerModel.Variation)
                                      };
            // The attribute row is only added once the player insert reports at least one row. It
            // is named lastonlinetime and holds the current time formatted as yyyy-MM-dd HH:mm:ss,
            // so a moment at 14:05:09 ends in 14:05:09. GetPlayerNotLoginManyDays parses this same
            // layout back.
            if (DbHelper.ExecuteNonQuery(conn, CommandType.Text, PrepareSql(sbSQL), parameters) > 0)
            {
                //添加属性

                string attid = NewID();
                StringBuilder builder = new StringBuilder();
                builder.Append("insert into player_attribute ");
                builder.Append("(id,playerId,name,value,remark) ");
                builder.Append("VALUES ");
                builder.Append("(@id,@playerId,@name,@value,@remark)");
                DbParameter[] att = new DbParameter[]{
                  DbHelper.MakeInParameter("@id",DbType.String,50,attid),
                  DbHelper.MakeInParameter("@name",DbType.String,50,"lastonlinetime"),
                  DbHelper.MakeInParameter("@value",DbType.String,50,DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                  DbHelper.MakeInParameter("@remark",DbType.String,50,""),
                  DbHelper.MakeInParameter("@playerId",DbType.String,50,playerModel.Id),
                };
                // The row count of this attribute insert is ignored, so the returned Id reflects
                // only the player insert. Here @name fills the attribute's name column and has
                // nothing to do with the player name bound earlier.
                DbHelper.ExecuteNonQuery(conn, CommandType.Text, PrepareSql(builder), att);
                return playerModel.Id;
            }
            return string.Empty;

        }
        /// <summary>
        /// 功能描述：获取单个实体
        /// </summary>
        /// <returns></returns>
        /// <param name="connection"></param>
        public PlayerModel FindByDeviceId(string deviceId, DbConnection connection)
        {

            // Matches deviceId without regard to case by upper-casing both sides: the column
            // through SQL upper() and the argument through ToUpper(). For example, 'ab12' finds a
            // row stored as 'AB12'. A null deviceId throws NullReferenceException at ToUpper
            // before any query runs.
            StringBuilder sbSQL = new StringBuilder();

            sbSQL.Append("select * ");
            sbSQL.Append(" from player");
            sbSQL.Append(" where upper(deviceId)=@deviceId");

            DbParameter[] paramters = {				 
                                      DbHelper.MakeInParameter("@deviceId",DbType.String,64,deviceId.ToUpper())
			                          };

            PlayerModel player = null;
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sbSQL), paramters))
            {
                // Only the first row read is mapped, even if several players share the device id.
                // With no match the method returns null, not an empty model.
                if (dataReader.Read())
                {
                    player = new PlayerModel();
                    player.Id = dataReader["id"].ToString();
                    player.Name = dataReader["name"].ToString();
                    player.DeviceId = dataReader["deviceId"].ToString();
                    player.CreateTime = "".Equals(dataReader["createTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dataReader["createTime"].ToString());
                    player.State = dataReader["state"] == null ? 0 : uint.Parse(dataReader["state"].ToString());
                    player.Variation = int.Parse(dataReader["variation"].ToString());
                    player.RefreshTime = Convert.IsDBNull(dataReader["refreshTime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["refreshTime"].ToString());
                    player.SDInfo = Convert.IsDBNull(dataReader["sdinfo"]) ? string.Empty : dataReader["sdinfo"].ToString();
                    player.SDTime = Convert.IsDBNull(dataReader["sdtime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["sdtime"].ToString());
                    player.ScreenState = Convert.IsDBNull(dataReader["screenstate"]) ? -1 : int.Parse(dataReader["screenstate"].ToString());
                    player.ScreenTime = Convert.IsDBNull(dataReader["screentime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["screentime"].ToString());

                    player.SysDateTime = Convert.IsDBNull(dataReader["sysdatetime"]) ? string.Empty : dataReader["sysdatetime"].ToString();
                    player.SetScreenTime = Convert.IsDBNull(dataReader["setscreentime"]) ? string.Empty : dataReader["setscreentime"].ToString();
                    player.SetMachineTime = Convert.IsDBNull(dataReader["setmachinetime"]) ? string.Empty : dataReader["setmachinetime"].ToString();
                    player.ExeScreenTime = Convert.IsDBNull(dataReader["exescreentime"]) ? string.Empty : dataReader["exescreentime"].ToString();
                    player.ExeMachineTime = Convert.IsDBNull(dataReader["exemachinetime"]) ? string.Empty : dataReader["exemachinetime"].ToString();
                    player.SysMemory = Convert.IsDBNull(dataReader["sysmemory"]) ? string.Empty : dataReader["sysmemory"].ToString();
                    player.SysCPU = Convert.IsDBNull(dataReader["syscpu"]) ? string.Empty : dataReader["syscpu"].ToString();
                    player.SysSD = Convert.IsDBNull(dataReader["syssd"]) ? string.Empty : dataReader["syssd"].ToString();
                    player.bk1 = Convert.IsDBNull(dataReader["bk1"]) ? string.Empty : dataReader["bk1"].ToString();
                    player.bk2 = Convert.IsDBNull(dataReader["bk2"]) ? string.Empty : dataReader["bk2"].ToString();
                    player.bk3 = Convert.IsDBNull(dataReader["bk3"]) ? string.Empty : dataReader["bk3"].ToString();
                }
            }
            return player;
        }

        /// <summary>
        /// 功能描述：获取全部记录数
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public int Count(DbConnection connection)
        {

            // Counts rows with a non-NULL id over the whole table; Convert.ToInt32 narrows the
            // scalar result to int.
            string strSQL = "select count(id) from player";
            return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(strSQL)));
        }

        /// <summary>
        /// 功能描述：查找播放器列表
        /// </summary>
        /// <returns></returns>
        /// <param name="start"></param>
        /// <param name="limit"></param>
        /// <param name="connection"></param>
        public IList<PlayerModel> PageFind(int start, int limit, string sort, string direction, DbConnection connection)
        {

            // Page query. LIMIT @start,@limit skips start rows and then takes up to limit rows, so
            // start 20 with limit 10 returns rows 21 to 30 of the ordering. Without a usable sort
            // the page is taken in unspecified order, so consecutive pages are not guaranteed to
            // line up.
            StringBuilder sbSQL = new StringBuilder();
            sbSQL.Append("select * from player");
            // sort and direction are written into the text instead of being bound, because column
            // names and ASC/DESC cannot be parameters; IsSafeOrderBy limits which characters may
            // appear. A sort value that fails the check drops the ordering silently and does not
            // throw.
            if (!string.IsNullOrEmpty(sort) && IsSafeOrderBy(sort, direction)) sbSQL.Append(string.Format(" order by {0} {1}", sort, direction));
            sbSQL.Append(" limit @start,@limit");

            DbParameter[] paramters = {					
										DbHelper.MakeInParameter("@start",DbType.Int32,100,start),
										DbHelper.MakeInParameter("@limit",DbType.Int32,100,limit)
			                          };

            IList<PlayerModel> list = new List<PlayerModel>();
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sbSQL), paramters))
            {
                while (dataReader.Read())
                {
                    PlayerModel player = new PlayerModel();
                    player.Id = dataReader["id"].ToString();
                    player.Name = dataReader["name"].ToString();
                    player.DeviceId = dataReader["deviceId"].ToString();
                    player.CreateTime = "".Equals(dataReader["createTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dataReader["createTime"].ToString());
                    player.State = dataReader["state"] == null ? 0 : uint.Parse(dataReader["state"].ToString());
                    player.Variation = int.Parse(dataReader["variation"].ToString());
                    player.RefreshTime = Convert.IsDBNull(dataReader["refreshTime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["refreshTime"].ToString());
                    player.SDInfo = Convert.IsDBNull(dataReader["sdinfo"]) ? string.Empty : dataReader["sdinfo"].ToString();
                    player.SDTime = Convert.IsDBNull(dataReader["sdtime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["sdtime"].ToString());
                    player.ScreenState = Convert.IsDBNull(dataReader["screenstate"]) ? -1 : int.Parse(dataReader["screenstate"].ToString());
                    player.ScreenTime = Convert.IsDBNull(dataReader["screentime"]) ? DateTime.MinValue : DateTime.Parse( dataReader["screentime"].ToString());

                    player.SysDateTime = Convert.IsDBNull(dataReader["sysdatetime"]) ? string.Empty : dataReader["sysdatetime"].ToString();
                    player.SetScreenTime = Convert.IsDBNull(dataReader["setscreentime"]) ? string.Empty : dataReader["setscreentime"].ToString();
                    player.SetMachineTime = Convert.IsDBNull(dataReader["setmachinetime"]) ? string.Empty : dataReader["setmachinetime"].ToString();
                    player.ExeScreenTime = Convert.IsDBNull(dataReader["exescreentime"]) ? string.Empty : dataReader["exescreentime"].ToString();
                    player.ExeMachineTime = Convert.IsDBNull(dataReader["exemachinetime"]) ? string.Empty : dataReader["exemachinetime"].ToString();
                    player.SysMemory = Convert.IsDBNull(dataReader["sysmemory"]) ? string.Empty : dataReader["sysmemory"].ToString();
                    player.SysCPU = Convert.IsDBNull(dataReader["syscpu"]) ? string.Empty : dataReader["syscpu"].ToString();
                    player.SysSD = Convert.IsDBNull(dataReader["syssd"]) ? string.Empty : dataReader["syssd"].ToString();
                    player.bk1 = Convert.IsDBNull(dataReader["bk1"]) ? string.Empty : dataReader["bk1"].ToString();
                    player.bk2 = Convert.IsDBNull(dataReader["bk2"]) ? string.Empty : dataReader["bk2"].ToString();
                    player.bk3 = Convert.IsDBNull(dataReader["bk3"]) ? string.Empty : dataReader["bk3"].ToString();
                    list.Add(player);
                }

            }

            return list;
        }

        /// <summary>
        /// 排序列名与方向只允许标识符与 asc/desc
        /// </summary>
        private static bool IsSafeOrderBy(string sort, string direction)
        {
            // sort must be one or more letters, digits, underscores, dots or backticks, so
            // 'p.name' or a backticked name passes, while 'name desc' fails on the space.
            // direction may be null or empty, or asc/desc in any letter case with optional
            // surrounding whitespace, so ' DESC ' passes and 'down' fails.
            return Regex.IsMatch(sort, @"^[A-Za-z0-9_.`]+$")
                && (string.IsNullOrEmpty(direction) || Regex.IsMatch(direction, @"^\s*(?i:asc|desc)\s*$"));
        }

        /// <summary>
        /// 功能描述：获取指定播放器的详细信息及属性
        /// </summary>
        /// <returns></returns>
        /// 
        /// <param name="connection"></param>
        public IList<PlayerModel> PageFindDetalMsg(int start, int limit, List<string> playerIds, DbConnection connection)
        {
            // Builds each requested player together with its attributes by running two queries per
            // id: one for the player row and one for all of its player_attribute rows. Results
            // keep the order of playerIds, and a repeated id gives a repeated entry. A null
            // playerIds throws NullReferenceException on Count.
            List<PlayerModel> retModelList = new List<PlayerModel>();
            for (int i = 0; i < playerIds.Count; i++)
            {
                string playerId = playerIds[i];
               //取得Player基本属性
              
                 DbParameter[] param = {				 
                                      DbHelper.MakeInParameter("@playerId",DbType.String,50,playerId)
			                          };
                 // The same param array, holding only @playerId, is passed to both the player
                 // query and the attribute query below.
                 StringBuilder sbGetPlayerPara = new StringBuilder();
                 sbGetPlayerPara.Append("select * from player");
                 sbGetPlayerPara.Append(" where id = @playerId");
                 PlayerModel retModel = null;
                using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sbGetPlayerPara), param))
                {
                    if (dataReader.Read())
                    {
                        retModel = new PlayerModel();
                        retModel.Id = dataReader["id"].ToString();
                        retModel.Name = dataReader["name"].ToString();
                        retModel.DeviceId = dataReader["deviceId"].ToString();
                        retModel.CreateTime = "".Equals(dataReader["createTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dataReader["createTime"].ToString());
                        retModel.State = dataReader["state"] == null ? 0 : uint.Parse(dataReader["state"].ToString());
                        retModel.Variation = int.Parse(dataReader["variation"].ToString());
                        retModel.RefreshTime = Convert.IsDBNull(dataReader["refreshTime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["refreshTime"].ToString());
                        retModel.SDInfo = Convert.IsDBNull(dataReader["sdinfo"]) ? string.Empty : dataReader["sdinfo"].ToString();
                        retModel.SDTime = Convert.IsDBNull(dataReader["sdtime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["sdtime"].ToString());
                        retModel.ScreenState = Convert.IsDBNull(dataReader["screenstate"]) ? -1 : int.Parse(dataReader["screenstate"].ToString());
                        retModel.ScreenTime = Convert.IsDBNull(dataReader["screentime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["screentime"].ToString());

                        retModel.SysDateTime = Convert.IsDBNull(dataReader["sysdatetime"]) ? string.Empty : dataReader["sysdatetime"].ToString();
                        retModel.SetScreenTime = Convert.IsDBNull(dataReader["setscreentime"]) ? string.Empty : dataReader["setscreentime"].ToString();
                        retModel.SetMachineTime = Convert.IsDBNull(dataReader["setmachinetime"]) ? string.Empty : dataReader["setmachinetime"].ToString();
                        retModel.ExeScreenTime = Convert.IsDBNull(dataReader["exescreentime"]) ? string.Empty : dataReader["exescreentime"].ToString();
                        retModel.ExeMachineTime = Convert.IsDBNull(dataReader["exemachinetime"]) ? string.Empty : dataReader["exemachinetime"].ToString();
                        retModel.SysMemory = Convert.IsDBNull(dataReader["sysmemory"]) ? string.Empty : dataReader["sysmemory"].ToString();
                        retModel.SysCPU = Convert.IsDBNull(dataReader["syscpu"]) ? string.Empty : dataReader["syscpu"].ToString();
                        retModel.SysSD = Convert.IsDBNull(dataReader["syssd"]) ? string.Empty : dataReader["syssd"].ToString();
                        retModel.bk1 = Convert.IsDBNull(dataReader["bk1"]) ? string.Empty : dataReader["bk1"].ToString();
                        retModel.bk2 = Convert.IsDBNull(dataReader["bk2"]) ? string.Empty : dataReader["bk2"].ToString();
                        retModel.bk3 = Convert.IsDBNull(dataReader["bk3"]) ? string.Empty : dataReader["bk3"].ToString();
                    }
                }
                // An id with no player row is skipped here. The count check after the loop then
                // throws, so a missing id never results in a shorter list being returned.
                if (retModel == null)
                {
                    continue;
                }
                //取得播放器属性集
                StringBuilder sbGetPlayerAttributeSql = new StringBuilder();
                sbGetPlayerAttributeSql.Append("select * from player_attribute");
                sbGetPlayerAttributeSql.Append(" where playerId=@playerId");
                using (DbDataReader dataReaderOfPlayerAttribute = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sbGetPlayerAttributeSql), param))
                {
                    List<PlayerAttributeModel> attributeModelSet = new List<PlayerAttributeModel>();
                    while (dataReaderOfPlayerAttribute.Read())
                    {
                        PlayerAttributeModel attributeModel =new PlayerAttributeModel();
                        attributeModel.Id = dataReaderOfPlayerAttribute["id"].ToString();
                        attributeModel.PlayerId = dataReaderOfPlayerAttribute["playerId"].ToString();
                        attributeModel.Name = dataReaderOfPlayerAttribute["name"].ToString();
                        attributeModel.Value = dataReaderOfPlayerAttribute["value"].ToString();
                        attributeModel.Remark = dataReaderOfPlayerAttribute["remark"].ToString();
                        attributeModelSet.Add(attributeModel);
                    }
                    // Attributes is always assigned, to an empty list when the player has no
                    // attribute rows, so every model this method returns carries a list.
                    retModel.Attributes = attributeModelSet;
                }

                retModelList.Add(retModel);
                
            }
            // Throws a plain Exception when any requested id was not found. For example, three ids
            // with one unknown give two models, and 2 != 3 aborts the whole call with nothing
            // returned.
            if (retModelList.Count != playerIds.Count)
            {
                throw new Exception("list.Count != playerIds.Count");
            }
            return retModelList;
        }
        /// <summary>
        /// 获取所有未激活的播放器
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<PlayerModel> FindAllUnregistered(DbConnection connection)
        {
            // Lists players lacking a registered attribute whose value is exactly 'true'. The LEFT
            // JOIN keeps players with no such row (B.value is null), and the WHERE also keeps
            // those whose value is anything else, such as 'false'. A player with two registered
            // rows that both pass appears twice.
            StringBuilder sbSQL = new StringBuilder();
            sbSQL.Append(@"SELECT A.* FROM player A
                LEFT JOIN (SELECT * FROM player_attribute WHERE `name`=@registered) B ON A.Id=B.playerId
                WHERE ( B.value is null or B.value <> 'true') ");
            DbParameter[] paramters = {
                DbHelper.MakeInParameter("@registered",DbType.String,50,"registered")
			};
            List<PlayerModel> list = new List<PlayerModel>();
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sbSQL), paramters))
            {
                while (dataReader.Read())
                {
                    // CreateTime is not read in this mapping, so it keeps the value a new
                    // PlayerModel starts with; the other columns follow the shared NULL rules.
                    PlayerModel model = new PlayerModel();
                    model.Id = dataReader["id"].ToString();
                    model.Name = dataReader["name"].ToString();
                    model.DeviceId = dataReader["deviceId"].ToString();
                    model.State = dataReader["state"] == null ? 0 : uint.Parse(dataReader["state"].ToString());
                    model.Variation = int.Parse(dataReader["variation"].ToString());
                    model.RefreshTime = Convert.IsDBNull(dataReader["refreshTime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["refreshTime"].ToString());
                    model.SDInfo = Convert.IsDBNull(dataReader["sdinfo"]) ? string.Empty : dataReader["sdinfo"].ToString();
                    model.SDTime = Convert.IsDBNull(dataReader["sdtime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["sdtime"].ToString());
                    model.ScreenState = Convert.IsDBNull(dataReader["screenstate"]) ? -1 : int.Parse(dataReader["screenstate"].ToString());
                    model.ScreenTime = Convert.IsDBNull(dataReader["screentime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["screentime"].ToString());

                    model.SysDateTime = Convert.IsDBNull(dataReader["sysdatetime"]) ? string.Empty : dataReader["sysdatetime"].ToString();
                    model.SetScreenTime = Convert.IsDBNull(dataReader["setscreentime"]) ? string.Empty : dataReader["setscreentime"].ToString();
                    model.SetMachineTime = Convert.IsDBNull(dataReader["setmachinetime"]) ? string.Empty : dataReader["setmachinetime"].ToString();
                    model.ExeScreenTime = Convert.IsDBNull(dataReader["exescreentime"]) ? string.Empty : dataReader["exescreentime"].ToString();
                    model.ExeMachineTime = Convert.IsDBNull(dataReader["exemachinetime"]) ? string.Empty : dataReader["exemachinetime"].ToString();
                    model.SysMemory = Convert.IsDBNull(dataReader["sysmemory"]) ? string.Empty : dataReader["sysmemory"].ToString();
                    model.SysCPU = Convert.IsDBNull(dataReader["syscpu"]) ? string.Empty : dataReader["syscpu"].ToString();
                    model.SysSD = Convert.IsDBNull(dataReader["syssd"]) ? string.Empty : dataReader["syssd"].ToString();
                    model.bk1 = Convert.IsDBNull(dataReader["bk1"]) ? string.Empty : dataReader["bk1"].ToString();
                    model.bk2 = Convert.IsDBNull(dataReader["bk2"]) ? string.Empty : dataReader["bk2"].ToString();
                    model.bk3 = Convert.IsDBNull(dataReader["bk3"]) ? string.Empty : dataReader["bk3"].ToString();
                    list.Add(model);
                }
            }
            return list;
        }

        /// <summary>
        /// 功能描述：根据主键集合获取实体列表
        /// </summary>
        /// <returns></returns>
        /// <param name="idSet"></param>
        /// <param name="connection"></param>
        public List<PlayerModel> FindByIDSet(List<string> idSet, DbConnection connection)
        {
            // Finds players whose id is in idSet by matching with FIND_IN_SET against the
            // comma-joined list, so ['a1','b2'] binds 'a1,b2'. Output follows database order, not
            // idSet order, and unknown ids simply produce no row. An empty list binds an empty
            // string that matches nothing, and a null idSet throws at ToArray.
            StringBuilder sbSQL = new StringBuilder();
            sbSQL.Append("select * from player  where FIND_IN_SET(id, @idSet) ");


            DbParameter[] paramters = {				 
                                      DbHelper.MakeInParameter("@idSet",DbType.String,1000, string.Join(",",idSet.ToArray()))
			                          };

            List<PlayerModel> list = new List<PlayerModel>();
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sbSQL), paramters))
            {
                while (dataReader.Read())
                {
                    PlayerModel player = new PlayerModel();
                    player.Id = dataReader["id"].ToString();
                    player.Name = dataReader["name"].ToString();
                    player.DeviceId = dataReader["deviceId"].ToString();
                    // Same NULL rules as above: an empty createTime text becomes the current time,
                    // and the other date columns fall back to DateTime.MinValue.
                    player.CreateTime = "".Equals(dataReader["createTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dataReader["createTime"].ToString());
                    player.State = dataReader["state"] == null ? 0 : uint.Parse(dataReader["state"].ToString());
                    player.Variation = int.Parse(dataReader["variation"].ToString());
                    player.RefreshTime = Convert.IsDBNull(dataReader["refreshTime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["refreshTime"].ToString());
                    player.SDInfo = Convert.IsDBNull(dataReader["sdinfo"]) ? string.Empty : dataReader["sdinfo"].ToString();
                    player.SDTime = Convert.IsDBNull(dataReader["sdtime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["sdtime"].ToString());
                    player.ScreenState = Convert.IsDBNull(dataReader["screenstate"]) ? -1 : int.Parse(dataReader["screenstate"].ToString());
                    player.ScreenTime = Convert.IsDBNull(dataReader["screentime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["screentime"].ToString());

                    player.SysDateTime = Convert.IsDBNull(dataReader["sysdatetime"]) ? string.Empty : dataReader["sysdatetime"].ToString();
                    player.SetScreenTime = Convert.IsDBNull(dataReader["setscreentime"]) ? string.Empty : dataReader["setscreentime"].ToString();
                    player.SetMachineTime = Convert.IsDBNull(dataReader["setmachinetime"]) ? string.Empty : dataReader["setmachinetime"].ToString();
                    player.ExeScreenTime = Convert.IsDBNull(dataReader["exescreentime"]) ? string.Empty : dataReader["exescreentime"].ToString();
                    player.ExeMachineTime = Convert.IsDBNull(dataReader["exemachinetime"]) ? string.Empty : dataReader["exemachinetime"].ToString();
                    player.SysMemory = Convert.IsDBNull(dataReader["sysmemory"]) ? string.Empty : dataReader["sysmemory"].ToString();
                    player.SysCPU = Convert.IsDBNull(dataReader["syscpu"]) ? string.Empty : dataReader["syscpu"].ToString();
                    player.SysSD = Convert.IsDBNull(dataReader["syssd"]) ? string.Empty : dataReader["syssd"].ToString();
                    player.bk1 = Convert.IsDBNull(dataReader["bk1"]) ? string.Empty : dataReader["bk1"].ToString();
                    player.bk2 = Convert.IsDBNull(dataReader["bk2"]) ? string.Empty : dataReader["bk2"].ToString();
                    player.bk3 = Convert.IsDBNull(dataReader["bk3"]) ? string.Empty : dataReader["bk3"].ToString();
                    list.Add(player);
                }
            }
            return list;
        }

        /// <summary>
        /// 根据抽象标识查找播放器
        /// </summary>
        /// <param name="code"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<PlayerModel> FindByCode(string code, DbConnection connection)
        {
            // Two steps: FindIDByCode collects the playerIds whose 'code' attribute equals code,
            // then FindByIDSet loads those players. When no attribute matches, the id list is
            // empty and so is the result.
            List<string> idSet = FindIDByCode(code, connection);
            return FindByIDSet(idSet, connection);
        }

        /// <summary>
        /// 根据节目组查找播放器
        /// </summary>
        /// <param name="groupIds"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<PlayerModel> FindByGroup(List<string> groupIds, DbConnection connection)
        {
            // Resolves group memberships to player ids through FindIDByGroup, then loads the
            // players through FindByIDSet. A player in several of the listed groups appears more
            // than once in the id list. FIND_IN_SET still returns its row once, because the outer
            // query scans the player table.
            List<string> idSet = FindIDByGroup(groupIds, connection);
            return FindByIDSet(idSet, connection);
        }

        /// <summary>
        /// 根据终端device码，空格续费码激活播放器
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public int ActivateByDeviceId(string deviceId, string key, DbConnection connection)
        {

            // Upserts a 'registercode' attribute for the player with the given deviceId. A count
            // query decides between updating the existing attribute's value to key and inserting a
            // new attribute row. The return value is the affected-row count of whichever write
            // ran.
            StringBuilder sbSQL = new StringBuilder(100);
            sbSQL.Append("select count(*) from player_attribute ");
            sbSQL.Append(" where name=@registeredcode ");
            sbSQL.Append(" and playerId in (select id from player where deviceId=@deviceId) ");

            StringBuilder insertBuilder = new StringBuilder(100);
            insertBuilder.Append("Insert into player_attribute(id,playerId,name,value,remark) ");
            insertBuilder.Append("Values(@id,@playerId,@name,@value,@remark)");
            StringBuilder sbUpdateSQL = new StringBuilder(100);
            sbUpdateSQL.Append("update player_attribute set ");
            sbUpdateSQL.Append(" value=@value ");
            sbUpdateSQL.Append(" where name=@registeredcode ");
            sbUpdateSQL.Append(" and playerId in (select id from player where deviceId=@deviceId) ");
            // One parameter array is passed to the count, the update and the player-id lookup; of
            // these, only the update text refers to @value.
            DbParameter[] paramters = {
                                      DbHelper.MakeInParameter("@deviceId",DbType.String,50,deviceId),
                                      DbHelper.MakeInParameter("@value",DbType.String,50,key),
                                      DbHelper.MakeInParameter("@registeredcode",DbType.String,50,"registercode")
			                          };
            int result = Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(sbSQL), paramters));

            int rows = 0;
            // result counts the existing registercode rows for that device. When it is 1 or more,
            // every one of those rows receives the new key.
            if (result > 0)
                rows = DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sbUpdateSQL), paramters);
            else
            {
                // When no registercode attribute exists yet, this fetches the player's id by exact
                // deviceId and inserts a new attribute row with a fresh NewID() and an empty
                // remark.
                string playerIdStr = "select id from player where deviceId=@deviceId";
                object playerId = DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(playerIdStr), paramters);
                string pid = Convert.ToString(playerId);
                DbParameter[] insertParamters ={
                                                   DbHelper.MakeInParameter("@id",DbType.String,50,NewID()),
                                                   DbHelper.MakeInParameter("@name",DbType.String,50,"registercode"),
                                                   DbHelper.MakeInParameter("@value",DbType.String,50,key),
                                                   DbHelper.MakeInParameter("@remark",DbType.String,50,""),
                                                   DbHelper.MakeInParameter("@playerId",DbType.String,50,pid)
                                              };
                rows = DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(insertBuilder), insertParamters);
            }


            return rows;
        }
        /// <summary>
        /// 功能描述：
        /// </summary>
        /// <returns></returns>
        /// <param name="id"></param>
        /// <param name="connection"></param>
        public bool DeleteByID(string id, DbConnection connection)
        {

            // Removes the player's group_player_ref rows before the player row itself, so no group
            // ref is left pointing at the deleted id. The boolean from that first delete is
            // ignored. The result is true only when exactly one player row was removed.
            StringBuilder sbSQL = new StringBuilder();
            sbSQL.Append("delete from player where id=@id");

            DbParameter[] paramters = {					
										DbHelper.MakeInParameter("@id",DbType.String,50,id),
										}
										;



            DeletePlayerGroupByID(id, connection);

            int rows = DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sbSQL), paramters);

            return rows == 1;
        }
        /// <summary>
        /// 查找边在线
        /// </summary>
        /// <param name="conn"></param>
        /// <returns></returns>
        public List<PlayerModel> FindAllOnEnabled(DbConnection connection)
        {

            // Selects players that have at least one 'switch' or 'uptime' attribute with a
            // non-NULL value. Because of the IN subquery, a player with several such attributes is
            // still returned once.
            StringBuilder sbSQL = new StringBuilder();
            sbSQL.Append(@"select * from player where id in (
                        select p.id from player p
                        inner join player_attribute pa on p.id = pa.playerId
                        where (pa.name='switch' or pa.name='uptime') and pa.value is not null
                    )");

            List<PlayerModel> list = new List<PlayerModel>();
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sbSQL)))
            {
                while (dataReader.Read())
                {
                    PlayerModel player = new PlayerModel();
                    player.Id = dataReader["id"].ToString();
                    player.Name = dataReader["name"].ToString();
                    player.DeviceId = dataReader["deviceId"].ToString();
                    player.CreateTime = "".Equals(dataReader["createTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dataReader["createTime"].ToString());
                    player.State = dataReader["state"] == null ? 0 : uint.Parse(dataReader["state"].ToString());
                    player.Variation = int.Parse(dataReader["variation"].ToString());
                    player.RefreshTime = Convert.IsDBNull(dataReader["refreshTime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["refreshTime"].ToString());
                    player.SDInfo = Convert.IsDBNull(dataReader["sdinfo"]) ? string.Empty : dataReader["sdinfo"].ToString();
                    player.SDTime = Convert.IsDBNull(dataReader["sdtime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["sdtime"].ToString());
                    player.ScreenState = Convert.IsDBNull(dataReader["screenstate"]) ? -1 : int.Parse(dataReader["screenstate"].ToString());
                    player.ScreenTime = Convert.IsDBNull(dataReader["screentime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["screentime"].ToString());

                    player.SysDateTime = Convert.IsDBNull(dataReader["sysdatetime"]) ? string.Empty : dataReader["sysdatetime"].ToString();
                    player.SetScreenTime = Convert.IsDBNull(dataReader["setscreentime"]) ? string.Empty : dataReader["setscreentime"].ToString();
                    player.SetMachineTime = Convert.IsDBNull(dataReader["setmachinetime"]) ? string.Empty : dataReader["setmachinetime"].ToString();
                    player.ExeScreenTime = Convert.IsDBNull(dataReader["exescreentime"]) ? string.Empty : dataReader["exescreentime"].ToString();
                    player.ExeMachineTime = Convert.IsDBNull(dataReader["exemachinetime"]) ? string.Empty : dataReader["exemachinetime"].ToString();
                    player.SysMemory = Convert.IsDBNull(dataReader["sysmemory"]) ? string.Empty : dataReader["sysmemory"].ToString();
                    player.SysCPU = Convert.IsDBNull(dataReader["syscpu"]) ? string.Empty : dataReader["syscpu"].ToString();
                    player.SysSD = Convert.IsDBNull(dataReader["syssd"]) ? string.Empty : dataReader["syssd"].ToString();
                    player.bk1 = Convert.IsDBNull(dataReader["bk1"]) ? string.Empty : dataReader["bk1"].ToString();
                    player.bk2 = Convert.IsDBNull(dataReader["bk2"]) ? string.Empty : dataReader["bk2"].ToString();
                    player.bk3 = Convert.IsDBNull(dataReader["bk3"]) ? string.Empty : dataReader["bk3"].ToString();
                    list.Add(player);
                }
            }
            return list;

        }
        /// <summary>
        /// 终端和节目组挂载关系
        /// </summary>
        /// <param name="childId"></param>
        /// <param name="parentId"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public bool AllocationGroup(string childId, string parentId, DbConnection connection)
        {
            // Puts player childId into group parentId. If IsAllocation finds any group_player_ref
            // row for the player, those rows are repointed to parentId; otherwise one new ref row
            // is inserted. The result is true only when exactly one row was affected, so a player
            // that had two ref rows is moved but reported as false.
            string strSql;
            if (IsAllocation(childId, connection))
                strSql = "update group_player_ref set [groupId]=@groupId where playerId=@playerId";
            else
                strSql = "insert into group_player_ref  ( id,groupId,playerId ) " +
                "values(@id,@groupId,@playerId )";

            // A new @id is generated on every call, but only the insert text uses it.
            DbParameter[] paramters ={
                    DbHelper.MakeInParameter("@playerId",DbType.String,64,childId),
                    DbHelper.MakeInParameter("@groupId",DbType.String,64,parentId),
                    DbHelper.MakeInParameter("@id",DbType.String,64,NewID())
                    };

            int rows = DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), paramters);

            return rows == 1;
        }

        /// <summary>
        /// Returns true when the player has one or more group_player_ref rows, whichever group they
        /// point to; Convert.ToInt32 turns the count scalar into the number compared.
        /// </summary>
        private bool IsAllocation(string playerId, DbConnection connection)
        {
            string strSql = "select count(id) from group_player_ref where playerId=@playerId";
            DbParameter[] paramters =
               {
                    DbHelper.MakeInParameter("@playerId",DbType.String,64,playerId),
                 };

            object count = DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(strSql), paramters);


            return Convert.ToInt32(count) > 0;

        }
        /// <summary>
        /// 功能描述：
        /// </summary>
        /// <returns></returns>
        /// <param name="id"></param>
        /// <param name="connection"></param>
        private bool DeletePlayerGroupByID(string playerId, DbConnection connection)
        {
            // Deletes all ref rows of the player. It returns true only when exactly one row was
            // removed, so a player in no group, or in two groups, yields false even though the
            // delete ran.
            string strSql = "delete from group_player_ref where playerId=@playerId";

            DbParameter[] paramters ={
                   DbHelper.MakeInParameter("@playerId",DbType.String,64,playerId)
                        };

            int rows = DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), paramters);

            return rows == 1;

        }
        /// <summary>
        /// 功能描述：根据抽象标识取得播放器主键列表
        /// </summary>
        /// <param name="code"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        private List<string> FindIDByCode(string code, DbConnection connection)
        {

            // Collects playerId values from attributes named 'code' whose value equals code. A
            // player with two matching attribute rows contributes its id twice.
            string strSql = "select playerId from player_attribute where name='code' and [value] =@code";

            DbParameter[] paramters ={
                    DbHelper.MakeInParameter("@code",DbType.String,64,code)
			         };


            List<string> idSet = new List<string>();
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), paramters))
            {

                while (dataReader.Read())
                {
                    idSet.Add(dataReader[0].ToString());
                }
            }

            return idSet;
        }
        /// <summary>
        /// 功能描述：根据节目组取得播放器主键列表
        /// </summary>
        /// <param name="groupIds"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        private List<string> FindIDByGroup(List<string> groupIds, DbConnection connection)
        {

            // Reads playerId for every ref whose groupId is in the comma-joined groupIds. A null
            // list joins to an empty string and returns no ids. A player that belongs to more than
            // one listed group appears once per group.
            var strSql = new StringBuilder("select playerId from group_player_ref where FIND_IN_SET(groupId, @groupIds)");


            DbParameter[] paramters ={
                    DbHelper.MakeInParameter("@groupIds",DbType.String,1000,string.Join(",",groupIds!=null?groupIds.ToArray(): new List<string>().ToArray()))
			         };


            List<string> idSet = new List<string>();
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), paramters))
            {

                while (dataReader.Read())
                {
                    idSet.Add(dataReader[0].ToString());
                }
            }

            return idSet;
        }

        /// <summary>
        /// 获取全部终端ID
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<string> FindAllDeviceIds(DbConnection connection)
        {
            // Reads only the deviceId column of every player, in database order, keeping
            // duplicates.
            string strSql = "select deviceId from player";
            List<string> idSet = new List<string>();
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql)))
            {
                while (dataReader.Read())
                {
                    idSet.Add(dataReader[0].ToString());
                }
            }
            return idSet;
        }


        /// <summary>
        /// 取得终端和终端名称
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<string> FindAllDidNames(DbConnection connection)
        {
            // Each entry packs deviceId and name into one string joined by '$', so device 'D1'
            // named 'Lobby' gives 'D1$Lobby'. A '$' inside either value makes the entry ambiguous
            // to split back apart.
            string strSql = "select deviceId,name from player";
            List<string> list = new List<string>();
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql)))
            {
                while (dataReader.Read())
                {
                    string did = dataReader[0].ToString();
                    list.Add(string.Format("{0}${1}", did, dataReader[1] == null ? did : dataReader[1].ToString()));
                }
            }
            return list;
        }

        /// <summary>
        /// Loads only deviceId and name for players whose id is in ids, matched with FIND_IN_SET on
        /// the comma-joined list; every other property stays as a new model has it. An empty ids
        /// list matches no rows.
        /// </summary>
        public List<PlayerModel> FindAllDidNamesByIds(List<string> ids, DbConnection connection)
        {
            string strSql = "select deviceId,name from player where  FIND_IN_SET(id, @ids)";
            DbParameter[] paramters ={
                    DbHelper.MakeInParameter("@ids",DbType.String,1000,string.Join(",",ids))
			         };

            List<PlayerModel> perList = new List<PlayerModel>();
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), paramters))
            {
                while (dataReader.Read())
                {
                    perList.Add(new PlayerModel
                    {
                        DeviceId = dataReader["deviceId"].ToString(),
                        Name = dataReader["name"].ToString()
                    });
                }
            }
            return perList;
        }

        /// <summary>
        /// 表示一个终端的播放状态，播放中(2)或者已经停止播放（3）
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="value"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public bool SetState(string deviceId, uint value, DbConnection connection)
        {
            // Writes state and stamps refreshTime with the current time for one device. It returns
            // true only when exactly one row changed. The ?-prefixed text is sent without
            // PrepareSql.
            string strSql = "update player set state = ?state,refreshTime=?refreshTime where deviceId = ?did";

            DbParameter[] paramters ={
                   DbHelper.MakeInParameter("?did",DbType.String,50,deviceId),
                   DbHelper.MakeInParameter("?state",DbType.UInt32,4,value),
                     DbHelper.MakeInParameter("?refreshTime",DbType.DateTime,0,DateTime.Now)
			                 };

            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql, paramters);
        }

        /// <summary>
        /// 表示一个终端的播放状态，播放中(2)或者已经停止播放（3）
        /// </summary>
        /// <param name="values"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public bool SetState(string values, DbConnection connection)
        {
            // Parses a '$'-separated record of deviceId, state, variation and time, so 'D1$1$2$'
            // followed by a time text means device D1, state 1, variation 2. Every exception, from
            // parsing or from the database, is caught and discarded. The method then returns
            // whatever result held at that moment, which is false when the first update never ran.
            bool result = false;
            try
            {
                // A record with fewer than four fields throws IndexOutOfRangeException by
                // fields[3] at the latest, before any SQL runs. Non-numeric state or variation
                // throws in Convert.ToInt32. Both cases land in the empty catch and give false.
                string[] fields = values.Split('$');
                string did = fields[0];
                int state = Convert.ToInt32(fields[1]);
                int variation = Convert.ToInt32(fields[2]);

                // DateTime.TryParse overwrites its out argument. So an unparsable fourth field
                // leaves onlineTime at DateTime.MinValue, not at the DateTime.Now assigned just
                // before.
                DateTime onlineTime = DateTime.Now;
                DateTime.TryParse( fields[3],out onlineTime);

                string stateSql = "update player set state = ?state,variation=?v where deviceId = ?did";
                string stateRefreshSql = "update player set state = ?state,variation=?v,refreshTime=?refreshTime where deviceId = ?did";
                string lastOnlineSql = "update player_attribute set value=now() where playerid=(select id from player where deviceId=?did) and name='LastOnlineTime' ";
                string variationLogSql = "insert into player_variation(deviceId,logdate,variation) values(?did,?dt,?v)";
                DbParameter[] paramters = null;

                int ret;
                // variation 0 updates only state and variation, leaving refreshTime and the log
                // alone. Any other variation also sets refreshTime to the parsed time and appends
                // a player_variation row stamped with the current time. result follows only the
                // player update, not the log insert.
                if (variation == 0)
                {
                    paramters = new DbParameter[]{
                   DbHelper.MakeInParameter("?did",DbType.String,64,did),
                   DbHelper.MakeInParameter("?state",DbType.UInt32,4,state),
                   DbHelper.MakeInParameter("?v",DbType.SByte,1,variation)
                  
			                 };

                    ret = DbHelper.ExecuteNonQuery(connection, CommandType.Text, stateSql, paramters);
                    result = ret > 0;
                }
                else
                {
                    paramters = new DbParameter[]{
                   DbHelper.MakeInParameter("?did",DbType.String,50,did),
                   DbHelper.MakeInParameter("?state",DbType.UInt32,4,state),
                   DbHelper.MakeInParameter("?v",DbType.SByte,1,variation),
                     DbHelper.MakeInParameter("?refreshTime",DbType.DateTime,0,onlineTime)
			                 };
                    ret = DbHelper.ExecuteNonQuery(connection, CommandType.Text, stateRefreshSql, paramters);
                    result = ret > 0;

                    paramters = new DbParameter[]{
                   DbHelper.MakeInParameter("?did",DbType.String,50,did),
                   DbHelper.MakeInParameter("?dt",DbType.DateTime,4,DateTime.Now),
                   DbHelper.MakeInParameter("?v",DbType.SByte,1,variation)
			                 };

                    DbHelper.ExecuteNonQuery(connection, CommandType.Text, variationLogSql, paramters);
                }

                // State 1 also sets the player's LastOnlineTime attribute to the database's now().
                // This only updates an existing attribute row and never creates one, so a device
                // without that row is left unchanged.
                if (state == 1)
                {
                    paramters = new DbParameter[]{
                   DbHelper.MakeInParameter("?did",DbType.String,64,did)
                  
			                 };
                    DbHelper.ExecuteNonQuery(connection, CommandType.Text, lastOnlineSql, paramters);
                }
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Batch form of the string overload. Each tuple is (deviceId, state, variation, refresh
        /// time) and is handled in list order with the same three statements and rules, except that
        /// the refresh time comes from the tuple. There is no try/catch, so a failing statement
        /// throws and stops the loop with earlier tuples already written. Otherwise it returns true
        /// whatever the row counts were.
        /// </summary>
        public bool SetState(List<Tuple<string,uint,sbyte, DateTime>> data, DbConnection connection)
        {
            string stateSql = "update player set state = ?state,variation=?v where deviceId = ?did";
            string stateRefreshSql = "update player set state = ?state,variation=?v,refreshTime=?refreshTime where deviceId = ?did";
            string lastOnlineSql = "update player_attribute set value=now() where playerid=(select id from player where deviceId=?did) and name='LastOnlineTime' ";
            string variationLogSql = "insert into player_variation(deviceId,logdate,variation) values(?did,?dt,?v)";
            DbParameter[] paramters = null;
            
            
            for (int i = 0; i < data.Count; i++)
            {
                if (data[i].Item3 == 0)
                {
                    paramters = new DbParameter[]{
                   DbHelper.MakeInParameter("?did",DbType.String,64,data[i].Item1),
                   DbHelper.MakeInParameter("?state",DbType.UInt32,4,data[i].Item2),
                   DbHelper.MakeInParameter("?v",DbType.SByte,1,data[i].Item3)
                  
			                 };
                    DbHelper.ExecuteNonQuery(connection, CommandType.Text, stateSql, paramters);
                }
                else
                {
                    paramters = new DbParameter[]{
                   DbHelper.MakeInParameter("?did",DbType.String,50,data[i].Item1),
                   DbHelper.MakeInParameter("?state",DbType.UInt32,4,data[i].Item2),
                   DbHelper.MakeInParameter("?v",DbType.SByte,1,data[i].Item3),
                     DbHelper.MakeInParameter("?refreshTime",DbType.DateTime,0,data[i].Item4)
			                 };
                    DbHelper.ExecuteNonQuery(connection, CommandType.Text, stateRefreshSql, paramters);

                    paramters = new DbParameter[]{
                   DbHelper.MakeInParameter("?did",DbType.String,50,data[i].Item1),
                   DbHelper.MakeInParameter("?dt",DbType.DateTime,4,DateTime.Now),
                   DbHelper.MakeInParameter("?v",DbType.SByte,1,data[i].Item3)
			                 };
                    DbHelper.ExecuteNonQuery(connection, CommandType.Text, variationLogSql, paramters);
                }

                if (data[i].Item2 == 1)
                {
                    paramters = new DbParameter[]{
                   DbHelper.MakeInParameter("?did",DbType.String,64,data[i].Item1)                  
			                 };
                    DbHelper.ExecuteNonQuery(connection, CommandType.Text, lastOnlineSql, paramters);
                }
            }
            return true;
            
        }

        /// <summary>
        /// 標識終端數據變化
        /// </summary>
        /// <param name="deviceId">空表示全部</param>
        /// <param name="variation">變化標識</param>
        /// <param name="connection">數據庫連接</param>
        /// <returns></returns>
        public bool SetVariation(List<string> deviceIds, int variation, DbConnection connection)
        {
            // A null or empty deviceIds list updates variation on every player; otherwise only
            // players whose deviceId appears in the comma-joined list are updated. Returns true
            // when at least one row changed, so a list naming no existing device gives false.
            string strSql = string.Empty;
            if (deviceIds == null || deviceIds.Count == 0)
                strSql = "update player set variation=@v";
            else
            {
                strSql = "update player set variation=@v where FIND_IN_SET(deviceId, @deviceIds) ";
            }

            // @deviceIds is bound in both cases; when the list is null it is joined from an empty
            // array into an empty string.
            DbParameter[] parameter = {  
                                        DbHelper.MakeInParameter("@v",DbType.Int32,4,variation),
                DbHelper.MakeInParameter("@deviceIds", DbType.String, 1000, string.Join(",",deviceIds!=null?deviceIds.ToArray(): new List<string>().ToArray()))
                                   };
            int ret = DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameter);

            return ret > 0;
        }
        /// <summary>
        /// 出于安全考虑，系统启动时需要清除播放器的工作状态
        /// </summary>
        /// <param name="connection"></param>
        public void ResetPlayerStatus(DbConnection connection)
        {
            // Sets state and variation to 0 on every player row, with no WHERE clause. The row
            // count is discarded, and the text goes to DbHelper without PrepareSql.
            string strSql = "update player set state = ?state,variation=?v";

            DbParameter[] paramters = { 
                   DbHelper.MakeInParameter("?state",DbType.UInt32,4,0),
                   DbHelper.MakeInParameter("?v",DbType.Int32,4,0)
			                 };

            DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql, paramters);
        }


        /// <summary>
        /// 导出播放器状态文件
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <returns>返回播放器ID、名称、状态。无节目组为:\r\n</returns>
        public StringBuilder ExportPlayerState(DbConnection connection)
        {
            // Runs the stored procedure proc_player_state and writes each row of its first result
            // table as one comma-separated line ending in \r\n, so values a, b, c, d give
            // 'a,b,c,d' plus a line break. A null DataSet, or one with no tables, yields an empty
            // builder.
            StringBuilder contentBuilder = new StringBuilder();
            string sqlStr = "proc_player_state";
            DataSet dataset = DbHelper.ExecuteDataset(connection, CommandType.StoredProcedure, sqlStr);
            if (dataset != null && dataset.Tables.Count > 0)
            {
                DataTable dt = dataset.Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    // ItemArray.Length is the table's column count, which is the same for every
                    // row. So this check either keeps all rows or skips them all, and a procedure
                    // returning other than four columns exports nothing.
                    if (dr.ItemArray.Length != 4) continue;
                    contentBuilder.AppendFormat("{0},{1},{2},{3}\r\n", dr[0], dr[1], dr[2], dr[3]);
                }

            }
            return contentBuilder;
        }
        /// <summary>
        /// 根据状态查找播放器
        /// </summary>
        /// <param name="state"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<PlayerModel> GetPlayersByState(uint state, DbConnection connection)
        {
            // Returns players whose state equals the argument. @state is bound as a string, and
            // each model's State is set from the argument rather than read back from the column.
            string strSql = "select * from player where state=@state";

            DbParameter[] paramters ={
                 DbHelper.MakeInParameter("@state",DbType.String,50,state)
			                          };

            List<PlayerModel> list = new List<PlayerModel>();
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), paramters))
            {
                PlayerModel player = null;
                while (dataReader.Read())
                {
                    player = new PlayerModel();
                    player.Id = dataReader["id"].ToString();
                    player.Name = dataReader["name"].ToString();
                    player.DeviceId = dataReader["deviceId"].ToString();
                    player.CreateTime = dataReader["createTime"] == null ? DateTime.Now : Convert.ToDateTime(dataReader["createTime"].ToString());
                    player.State = state;
                    player.Variation = int.Parse(dataReader["variation"].ToString());
                    player.RefreshTime = Convert.IsDBNull(dataReader["refreshTime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["refreshTime"].ToString());
                    player.SDInfo = Convert.IsDBNull(dataReader["sdinfo"]) ? string.Empty : dataReader["sdinfo"].ToString();
                    player.SDTime = Convert.IsDBNull(dataReader["sdtime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["sdtime"].ToString());
                    player.ScreenState = Convert.IsDBNull(dataReader["screenstate"]) ? -1 : int.Parse(dataReader["screenstate"].ToString());
                    player.ScreenTime = Convert.IsDBNull(dataReader["screentime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["screentime"].ToString());

                    player.SysDateTime = Convert.IsDBNull(dataReader["sysdatetime"]) ? string.Empty : dataReader["sysdatetime"].ToString();
                    player.SetScreenTime = Convert.IsDBNull(dataReader["setscreentime"]) ? string.Empty : dataReader["setscreentime"].ToString();
                    player.SetMachineTime = Convert.IsDBNull(dataReader["setmachinetime"]) ? string.Empty : dataReader["setmachinetime"].ToString();
                    player.ExeScreenTime = Convert.IsDBNull(dataReader["exescreentime"]) ? string.Empty : dataReader["exescreentime"].ToString();
                    player.ExeMachineTime = Convert.IsDBNull(dataReader["exemachinetime"]) ? string.Empty : dataReader["exemachinetime"].ToString();
                    player.SysMemory = Convert.IsDBNull(dataReader["sysmemory"]) ? string.Empty : dataReader["sysmemory"].ToString();
                    player.SysCPU = Convert.IsDBNull(dataReader["syscpu"]) ? string.Empty : dataReader["syscpu"].ToString();
                    player.SysSD = Convert.IsDBNull(dataReader["syssd"]) ? string.Empty : dataReader["syssd"].ToString();
                    player.bk1 = Convert.IsDBNull(dataReader["bk1"]) ? string.Empty : dataReader["bk1"].ToString();
                    player.bk2 = Convert.IsDBNull(dataReader["bk2"]) ? string.Empty : dataReader["bk2"].ToString();
                    player.bk3 = Convert.IsDBNull(dataReader["bk3"]) ? string.Empty : dataReader["bk3"].ToString();
                    list.Add(player);
                }
            }
            return list;
        }

        /// <summary>
        /// 根据状态查找播放器
        /// </summary>
        /// <param name="state"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<PlayerModel> GetPlayersByState(uint state,List<string> dids, DbConnection connection)
        {

            // With a non-empty dids list, the query also requires deviceId to be in the
            // comma-joined list. With null or empty dids it matches every player in that state.
            // @dids is bound either way.
            string strSql = "select * from player where state=@state";
            if (dids != null && dids.Count>0)
            {
                strSql = "select * from player where state=@state and FIND_IN_SET(deviceId, @dids)";
            }

            DbParameter[] paramters ={
                DbHelper.MakeInParameter("@dids",DbType.String,1000, string.Join(",", dids != null ? dids.ToArray() : new string[0])),
                 DbHelper.MakeInParameter("@state",DbType.String,50,state)
			                          };

            List<PlayerModel> list = new List<PlayerModel>();
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), paramters))
            {
                PlayerModel player = null;
                while (dataReader.Read())
                {
                    player = new PlayerModel();
                    player.Id = dataReader["id"].ToString();
                    player.Name = dataReader["name"].ToString();
                    player.DeviceId = dataReader["deviceId"].ToString();
                    player.CreateTime = dataReader["createTime"] == null ? DateTime.Now : Convert.ToDateTime(dataReader["createTime"].ToString());
                    player.State = state;
                    player.Variation = int.Parse(dataReader["variation"].ToString());
                    player.RefreshTime = Convert.IsDBNull(dataReader["refreshTime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["refreshTime"].ToString());
                    player.SDInfo = Convert.IsDBNull(dataReader["sdinfo"]) ? string.Empty : dataReader["sdinfo"].ToString();
                    player.SDTime = Convert.IsDBNull(dataReader["sdtime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["sdtime"].ToString());
                    player.ScreenState = Convert.IsDBNull(dataReader["screenstate"]) ? -1 : int.Parse(dataReader["screenstate"].ToString());
                    player.ScreenTime = Convert.IsDBNull(dataReader["screentime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["screentime"].ToString());

                    player.SysDateTime = Convert.IsDBNull(dataReader["sysdatetime"]) ? string.Empty : dataReader["sysdatetime"].ToString();
                    player.SetScreenTime = Convert.IsDBNull(dataReader["setscreentime"]) ? string.Empty : dataReader["setscreentime"].ToString();
                    player.SetMachineTime = Convert.IsDBNull(dataReader["setmachinetime"]) ? string.Empty : dataReader["setmachinetime"].ToString();
                    player.ExeScreenTime = Convert.IsDBNull(dataReader["exescreentime"]) ? string.Empty : dataReader["exescreentime"].ToString();
                    player.ExeMachineTime = Convert.IsDBNull(dataReader["exemachinetime"]) ? string.Empty : dataReader["exemachinetime"].ToString();
                    player.SysMemory = Convert.IsDBNull(dataReader["sysmemory"]) ? string.Empty : dataReader["sysmemory"].ToString();
                    player.SysCPU = Convert.IsDBNull(dataReader["syscpu"]) ? string.Empty : dataReader["syscpu"].ToString();
                    player.SysSD = Convert.IsDBNull(dataReader["syssd"]) ? string.Empty : dataReader["syssd"].ToString();
                    player.bk1 = Convert.IsDBNull(dataReader["bk1"]) ? string.Empty : dataReader["bk1"].ToString();
                    player.bk2 = Convert.IsDBNull(dataReader["bk2"]) ? string.Empty : dataReader["bk2"].ToString();
                    player.bk3 = Convert.IsDBNull(dataReader["bk3"]) ? string.Empty : dataReader["bk3"].ToString();
                    list.Add(player);
                }
            }
            return list;

        }



        /// <summary>
        /// 根据状态查找播放器
        /// </summary>
        /// <param name="state"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<string> GetPlayerIdsByState(uint state, List<string> dids, DbConnection connection)
        {
            // Unlike the overload above, a null or empty dids list returns an empty list at once,
            // without querying.
            List<string> result = new List<string>();
            if (dids == null || dids.Count == 0)
            {
                return result;
            }

            string strSql = "select deviceId from player where state=@state";
            if (dids != null && dids.Count > 0)
            {
                strSql = "select deviceId from player where state=@state and FIND_IN_SET(deviceId, @dids)";
            }

            DbParameter[] paramters ={
                 DbHelper.MakeInParameter("@dids",DbType.String,1000, string.Join(",", dids.ToArray())),
                 DbHelper.MakeInParameter("@state",DbType.String,50,state)
			                          };


            string deviceId = string.Empty;
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), paramters))
            {
                while (dataReader.Read())
                {
                    deviceId = dataReader["deviceId"].ToString();
                    // Duplicates are dropped with List.Contains, so each deviceId appears once, in
                    // first-seen order. Each check scans the list built so far.
                    if (!result.Contains(deviceId))
                    {
                        result.Add(deviceId);
                    }
                }
            }
            return result;
        }
        /// <summary>播放變化標識
        /// 更新中的服务器终端播放变化为2，若需要重载完毕后为1，需要更改播放器上的播放器变化值为0
        /// </summary>
        /// <param name="variation"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<PlayerModel> FindVariation(int variation, DbConnection connection)
        {
            // Lists players whose variation equals the argument, and copies Variation from the
            // argument. State is parsed with uint.Parse without a NULL fallback, so a NULL state
            // throws and stops the read.
            string strSql = "select * from player where variation=@v";

            DbParameter[] paramters ={
                 DbHelper.MakeInParameter("@v",DbType.Int32,4,variation)
			                          };

            List<PlayerModel> list = new List<PlayerModel>();
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), paramters))
            {
                PlayerModel player = null;
                while (dataReader.Read())
                {
                    player = new PlayerModel();
                    player.Id = dataReader["id"].ToString();
                    player.Name = dataReader["name"].ToString();
                    player.DeviceId = dataReader["deviceId"].ToString();
                    player.CreateTime = dataReader["createTime"] == null ? DateTime.Now : Convert.ToDateTime(dataReader["createTime"].ToString());
                    player.State = uint.Parse(dataReader["state"].ToString());
                    player.Variation = variation;
                    player.RefreshTime = Convert.IsDBNull(dataReader["refreshTime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["refreshTime"].ToString());
                    player.SDInfo = Convert.IsDBNull(dataReader["sdinfo"]) ? string.Empty : dataReader["sdinfo"].ToString();
                    player.SDTime = Convert.IsDBNull(dataReader["sdtime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["sdtime"].ToString());
                    player.ScreenState = Convert.IsDBNull(dataReader["screenstate"]) ? -1 : int.Parse(dataReader["screenstate"].ToString());
                    player.ScreenTime = Convert.IsDBNull(dataReader["screentime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["screentime"].ToString());

                    player.SysDateTime = Convert.IsDBNull(dataReader["sysdatetime"]) ? string.Empty : dataReader["sysdatetime"].ToString();
                    player.SetScreenTime = Convert.IsDBNull(dataReader["setscreentime"]) ? string.Empty : dataReader["setscreentime"].ToString();
                    player.SetMachineTime = Convert.IsDBNull(dataReader["setmachinetime"]) ? string.Empty : dataReader["setmachinetime"].ToString();
                    player.ExeScreenTime = Convert.IsDBNull(dataReader["exescreentime"]) ? string.Empty : dataReader["exescreentime"].ToString();
                    player.ExeMachineTime = Convert.IsDBNull(dataReader["exemachinetime"]) ? string.Empty : dataReader["exemachinetime"].ToString();
                    player.SysMemory = Convert.IsDBNull(dataReader["sysmemory"]) ? string.Empty : dataReader["sysmemory"].ToString();
                    player.SysCPU = Convert.IsDBNull(dataReader["syscpu"]) ? string.Empty : dataReader["syscpu"].ToString();
                    player.SysSD = Convert.IsDBNull(dataReader["syssd"]) ? string.Empty : dataReader["syssd"].ToString();
                    player.bk1 = Convert.IsDBNull(dataReader["bk1"]) ? string.Empty : dataReader["bk1"].ToString();
                    player.bk2 = Convert.IsDBNull(dataReader["bk2"]) ? string.Empty : dataReader["bk2"].ToString();
                    player.bk3 = Convert.IsDBNull(dataReader["bk3"]) ? string.Empty : dataReader["bk3"].ToString();
                    list.Add(player);
                }
            }
            return list;

        }

        /// <summary>
        /// 查找所有变化终端
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<PlayerModel> FindVariation(DbConnection connection)
        {

            // Lists every player whose variation is non-zero, mapping all columns from the row; as
            // above, state must be a non-NULL, non-negative number.
            string strSql = "select * from player where variation<>0";

            List<PlayerModel> list = new List<PlayerModel>();
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql)))
            {
                PlayerModel player = null;
                while (dataReader.Read())
                {
                    player = new PlayerModel();
                    player.Id = dataReader["id"].ToString();
                    player.Name = dataReader["name"].ToString();
                    player.DeviceId = dataReader["deviceId"].ToString();
                    player.CreateTime = dataReader["createTime"] == null ? DateTime.Now : Convert.ToDateTime(dataReader["createTime"].ToString());
                    player.State = uint.Parse(dataReader["state"].ToString());
                    player.Variation = int.Parse(dataReader["variation"].ToString());
                    player.RefreshTime = Convert.IsDBNull(dataReader["refreshTime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["refreshTime"].ToString());
                    player.SDInfo = Convert.IsDBNull(dataReader["sdinfo"]) ? string.Empty : dataReader["sdinfo"].ToString();
                    player.SDTime = Convert.IsDBNull(dataReader["sdtime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["sdtime"].ToString());
                    player.ScreenState = Convert.IsDBNull(dataReader["screenstate"]) ? -1 : int.Parse(dataReader["screenstate"].ToString());
                    player.ScreenTime = Convert.IsDBNull(dataReader["screentime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["screentime"].ToString());

                    player.SysDateTime = Convert.IsDBNull(dataReader["sysdatetime"]) ? string.Empty : dataReader["sysdatetime"].ToString();
                    player.SetScreenTime = Convert.IsDBNull(dataReader["setscreentime"]) ? string.Empty : dataReader["setscreentime"].ToString();
                    player.SetMachineTime = Convert.IsDBNull(dataReader["setmachinetime"]) ? string.Empty : dataReader["setmachinetime"].ToString();
                    player.ExeScreenTime = Convert.IsDBNull(dataReader["exescreentime"]) ? string.Empty : dataReader["exescreentime"].ToString();
                    player.ExeMachineTime = Convert.IsDBNull(dataReader["exemachinetime"]) ? string.Empty : dataReader["exemachinetime"].ToString();
                    player.SysMemory = Convert.IsDBNull(dataReader["sysmemory"]) ? string.Empty : dataReader["sysmemory"].ToString();
                    player.SysCPU = Convert.IsDBNull(dataReader["syscpu"]) ? string.Empty : dataReader["syscpu"].ToString();
                    player.SysSD = Convert.IsDBNull(dataReader["syssd"]) ? string.Empty : dataReader["syssd"].ToString();
                    player.bk1 = Convert.IsDBNull(dataReader["bk1"]) ? string.Empty : dataReader["bk1"].ToString();
                    player.bk2 = Convert.IsDBNull(dataReader["bk2"]) ? string.Empty : dataReader["bk2"].ToString();
                    player.bk3 = Convert.IsDBNull(dataReader["bk3"]) ? string.Empty : dataReader["bk3"].ToString();
                    list.Add(player);
                }
            }
            return list;
        }
        /// <summary>
        /// 查找上次登录时间误差超过20分钟终端
        /// </summary>
        /// <returns></returns>
        public List<string> FindAbnormalPlayerIds(DbConnection connection)
        {
            // Finds players with state 1 whose LastOnlineTime attribute is at least 1200 seconds
            // (20 minutes) older than the database clock. A value 25 minutes old gives 1500 and
            // qualifies; one 10 minutes old gives 600 and does not. Because the WHERE tests
            // pa.name, players without that attribute drop out despite the LEFT JOIN. The text is
            // sent without PrepareSql.
            List<string> ids = new List<string>();
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select p.id from player as p");
            sbSql.Append(" left join player_attribute as pa");
            sbSql.Append(" on  p.id=pa.playerId");
            sbSql.Append(" where p.state=1 and  pa.`name`='LastOnlineTime'");
            sbSql.Append(" and TIMESTAMPDIFF(SECOND,pa.value,now())>=1200");
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, sbSql.ToString()))
            {
                while (dataReader.Read())
                {
                    ids.Add(dataReader["id"].ToString());
                }
            }
            return ids;
        }
        /// <summary>
        /// 修復異常終端
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public bool RepairAbnormalPalyers(DbConnection connection)
        {
            // Sets state to 0 for every player found by FindAbnormalPlayerIds. An empty list
            // returns true with no update; otherwise the result is true when at least one row
            // changed. The lookup and the update are two separate statements.
            List<string> pids = FindAbnormalPlayerIds(connection);
            if (pids.Count == 0) return true;
            //終端離線
            string strSql = "update player  set state=0 where FIND_IN_SET(id, @ids) ";
            DbParameter[] paramters ={
                    DbHelper.MakeInParameter("@ids",DbType.String,1000,string.Join(",",pids.ToArray()))
                                   };
            return 0 < DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), paramters);
        }

        /// <summary>
        /// Writes the screen state, screen time and the status text columns from sysdatetime
        /// through bk3 to the row matching model.DeviceId, all in one statement. Every listed
        /// column is overwritten, so empty strings on the model replace stored text. Returns true
        /// only when exactly one row changed.
        /// </summary>
        public bool SetScreenState(PlayerModel model, DbConnection connection)
        {
            string strSql = "update player set screenstate = @state,screentime=@stime,sysdatetime= @sysdatetime,setscreentime=@setscreentime,setmachinetime=@setmachinetime," +
                "exescreentime=@exescreentime,exemachinetime=@exemachinetime,sysmemory=@sysmemory,syscpu=@syscpu,syssd=@syssd,bk1=@bk1,bk2=@bk2,bk3=@bk3 where deviceId = @did";

            DbParameter[] paramters ={
                   DbHelper.MakeInParameter("@did",DbType.String,50,model.DeviceId),
                   DbHelper.MakeInParameter("@state",DbType.Int32,4,model.ScreenState),
                     DbHelper.MakeInParameter("@stime",DbType.DateTime,0,model.ScreenTime),

                      DbHelper.MakeInParameter("@sysdatetime",DbType.String,100,model.SysDateTime),
                     DbHelper.MakeInParameter("@setscreentime",DbType.String,100,model.SetScreenTime),
                      DbHelper.MakeInParameter("@setmachinetime",DbType.String,100,model.SetMachineTime),
                     DbHelper.MakeInParameter("@exescreentime",DbType.String,100,model.ExeScreenTime),

                      DbHelper.MakeInParameter("@exemachinetime",DbType.String,100,model.ExeMachineTime),
                     DbHelper.MakeInParameter("@sysmemory",DbType.String,100,model.SysMemory),
                      DbHelper.MakeInParameter("@syscpu",DbType.String,100,model.SysCPU),
                      DbHelper.MakeInParameter("@syssd",DbType.String,100,model.SysSD),
                     DbHelper.MakeInParameter("@bk1",DbType.String,100,model.bk1),
                      DbHelper.MakeInParameter("@bk2",DbType.String,100,model.bk2),
                       DbHelper.MakeInParameter("@bk3",DbType.String,100,model.bk3)
			                 };

            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), paramters);
        }
        /// <summary>
        /// A narrower update that writes only exemachinetime, sysmemory, syscpu and syssd for the
        /// row matching model.DeviceId; the other status columns stay as they are. Returns true
        /// only when exactly one row changed.
        /// </summary>
        public bool UpdatePlayerUInfo(PlayerModel model, DbConnection connection)
        {
            string strSql = "update player set exemachinetime=@exemachinetime, sysmemory=@sysmemory,syscpu=@syscpu,syssd=@syssd where deviceId = @deviceId";
            DbParameter[] paramters ={
                   DbHelper.MakeInParameter("@deviceId",DbType.String,50,model.DeviceId),                  
                      DbHelper.MakeInParameter("@exemachinetime",DbType.String,100,model.ExeMachineTime),                     
                     DbHelper.MakeInParameter("@sysmemory",DbType.String,100,model.SysMemory),
                      DbHelper.MakeInParameter("@syscpu",DbType.String,100,model.SysCPU),
                      DbHelper.MakeInParameter("@syssd",DbType.String,100,model.SysSD)
			                 };

            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), paramters);
        }

        /// <summary>
        /// Stores dt into sysdatetime, the column the readers expose as the string SysDateTime. The
        /// text uses ? placeholders and is sent without PrepareSql. Returns true only when exactly
        /// one row changed.
        /// </summary>
        public bool SetDeviceTime(string deviceId, DateTime dt, DbConnection connection)
        {
            string strSql = "update player set sysdatetime = ?dt where deviceId = ?did";

            DbParameter[] paramters ={
                   DbHelper.MakeInParameter("?did",DbType.String,64,deviceId),
                   DbHelper.MakeInParameter("?dt",DbType.DateTime,0,dt)
			                 };

            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql, paramters);
        }
        /// <summary>
        /// Records the sdinfo text (bound with size 500) and sdtime for one device; the readers
        /// turn a NULL sdtime into DateTime.MinValue. Returns true only when exactly one row
        /// changed.
        /// </summary>
        public bool SetSDInfo(string deviceId, DateTime dt, string value, DbConnection connection)
        {
            string strSql = "update player set sdinfo = @sdinfo,sdtime=@stime where deviceId = @did";

            DbParameter[] paramters ={
                   DbHelper.MakeInParameter("@did",DbType.String,50,deviceId),
                   DbHelper.MakeInParameter("@sdinfo",DbType.String,500,value),
                     DbHelper.MakeInParameter("@stime",DbType.DateTime,0,dt)
			                 };

            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), paramters);
        }

        /// <summary>
        /// 根據組查詢終端的數量
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="filterString"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public int GetCountByGroupId(string groupId, string filterString, DbConnection connection)
        {
            // Counts the players in one group. With groupId 'defaultGroup' it instead counts
            // players not referenced by any ref whose group still exists in the group table, so
            // refs to removed groups count as ungrouped. filterString is appended after the WHERE
            // clause as raw SQL text, so it has to continue that clause, for example by starting
            // with ' and '.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select count(id) from player ");
            if (groupId != "defaultGroup")
            {
                sbSql.Append("where id in (select playerId from group_player_ref where groupId=@groupId) ");
            }
            else
            {
                sbSql.Append("where id not in (select playerId from `group_player_ref` ");
                sbSql.Append("where groupId in (select id from `group`)) ");
            }

            if (!string.IsNullOrEmpty(filterString))
            {
                sbSql.Append(filterString);
            }
            // Only @groupId is bound here, and 'defaultGroup' text does not use it. So a
            // filterString passed to this method cannot rely on placeholders of its own.
            DbParameter[] paramters ={                
                DbHelper.MakeInParameter("@groupId",DbType.String,64,groupId)
                                   };

            return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(sbSql), paramters));
        }

        /// <summary>
        /// 根據組查詢終端的數量
        /// </summary>
        /// <param name="filterString"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public int GetCountByDefaultGroup(string filterString, DbParameter[] parameters, DbConnection connection)
        {
            // Gives the same ungrouped-player count as the 'defaultGroup' branch of
            // GetCountByGroupId, but the caller supplies the parameter array. So filterString may
            // use placeholders as long as parameters carries them.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select count(id) from player ");
            sbSql.Append("where id not in (select playerId from `group_player_ref` ");
            sbSql.Append("where groupId in (select id from `group`)) ");
            if (!string.IsNullOrEmpty(filterString))
            {
                sbSql.Append(filterString);
            }
            return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(sbSql), parameters));
        }
        /// <summary>
        /// 分頁查詢未分組的終端
        /// </summary>
        /// <param name="filterString"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<PlayerModel> FindPageByDefaultGroup(string filterString, int start, int limit, DbParameter[] parameters, DbConnection connection)
        {
            // Returns a page of ungrouped players sorted by name. The statement refers to @start
            // and @limit, and its only values come from the caller's parameters array. That array
            // must carry both, plus any placeholders inside filterString.
            List<PlayerModel> list = new List<PlayerModel>();
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select * from player ");
            sbSql.Append("where id not in (select playerId from `group_player_ref` ");
            sbSql.Append("where groupId in (select id from `group`)) ");
            if (!string.IsNullOrEmpty(filterString))
            {
                sbSql.Append(filterString);
            }
            sbSql.Append(" order by [name] asc limit @start,@limit");

            PlayerModel player = null;
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sbSql), parameters))
            {
                while (dataReader.Read())
                {
                    player = new PlayerModel();
                    player.Id = dataReader["id"].ToString();
                    player.Name = dataReader["name"].ToString();
                    player.DeviceId = dataReader["deviceId"].ToString();
                    // state uses IsDBNull on the column ordinal, so a NULL state becomes 0.
                    // createTime is parsed with DateTime.Parse and has no fallback, so a NULL
                    // creation time throws and stops the read.
                    player.State = (uint)(dataReader.IsDBNull(dataReader.GetOrdinal("state")) ? 0 : int.Parse(dataReader["state"].ToString()));
                    player.CreateTime = DateTime.Parse(dataReader["createTime"].ToString());
                    player.Variation = int.Parse(dataReader["variation"].ToString());
                    player.RefreshTime = Convert.IsDBNull(dataReader["refreshTime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["refreshTime"].ToString());
                    player.SDInfo = Convert.IsDBNull(dataReader["sdinfo"]) ? string.Empty : dataReader["sdinfo"].ToString();
                    player.SDTime = Convert.IsDBNull(dataReader["sdtime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["sdtime"].ToString());
                    player.ScreenState = Convert.IsDBNull(dataReader["screenstate"]) ? -1 : int.Parse(dataReader["screenstate"].ToString());
                    player.ScreenTime = Convert.IsDBNull(dataReader["screentime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["screentime"].ToString());

                    player.SysDateTime = Convert.IsDBNull(dataReader["sysdatetime"]) ? string.Empty : dataReader["sysdatetime"].ToString();
                    player.SetScreenTime = Convert.IsDBNull(dataReader["setscreentime"]) ? string.Empty : dataReader["setscreentime"].ToString();
                    player.SetMachineTime = Convert.IsDBNull(dataReader["setmachinetime"]) ? string.Empty : dataReader["setmachinetime"].ToString();
                    player.ExeScreenTime = Convert.IsDBNull(dataReader["exescreentime"]) ? string.Empty : dataReader["exescreentime"].ToString();
                    player.ExeMachineTime = Convert.IsDBNull(dataReader["exemachinetime"]) ? string.Empty : dataReader["exemachinetime"].ToString();
                    player.SysMemory = Convert.IsDBNull(dataReader["sysmemory"]) ? string.Empty : dataReader["sysmemory"].ToString();
                    player.SysCPU = Convert.IsDBNull(dataReader["syscpu"]) ? string.Empty : dataReader["syscpu"].ToString();
                    player.SysSD = Convert.IsDBNull(dataReader["syssd"]) ? string.Empty : dataReader["syssd"].ToString();
                    player.bk1 = Convert.IsDBNull(dataReader["bk1"]) ? string.Empty : dataReader["bk1"].ToString();
                    player.bk2 = Convert.IsDBNull(dataReader["bk2"]) ? string.Empty : dataReader["bk2"].ToString();
                    player.bk3 = Convert.IsDBNull(dataReader["bk3"]) ? string.Empty : dataReader["bk3"].ToString();

                    list.Add(player);
                }
            }
            return list;
        }


        /// <summary>
        /// 查詢全部終端的數量
        /// </summary>
        /// <param name="filterString"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public int GetCountByRoot(string filterString, DbParameter[] parameters, DbConnection connection)
        {
            // Counts all players. When a filter is given, 'where 1=1' is inserted first so
            // filterString can begin with ' and ' like the group-based counts. Filters can name
            // the player table through the alias p. With no filter the count covers the whole
            // table.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select count(p.id) from player p ");
            if (!string.IsNullOrEmpty(filterString))
            {
                sbSql.Append(" where 1=1 ");
                sbSql.Append(filterString);
            }
            return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(sbSql), parameters));
        }
        /// <summary>
        /// 分頁查詢全部終端
        /// </summary>
        /// <param name="filterString"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<PlayerModel> FindPageByRoot(string filterString, int start, int limit, DbParameter[] parameters, DbConnection connection)
        {
            // Returns a page over all players ordered by name. It uses the same 'where 1=1'
            // lead-in as GetCountByRoot, so a count and a page built from one filterString cover
            // the same rows. As in FindPageByDefaultGroup, @start and @limit must arrive in the
            // caller's parameters.
            List<PlayerModel> list = new List<PlayerModel>();
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select * from player p ");
            if (!string.IsNullOrEmpty(filterString))
            {
                sbSql.Append(" where 1=1 ");
                sbSql.Append(filterString);
            }
            sbSql.Append(" order by p.name asc limit @start,@limit");

            PlayerModel player = null;
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sbSql), parameters))
            {
                while (dataReader.Read())
                {
                    player = new PlayerModel();
                    player.Id = dataReader["id"].ToString();
                    player.Name = dataReader["name"].ToString();
                    player.DeviceId = dataReader["deviceId"].ToString();
                    player.State = (uint)(dataReader.IsDBNull(dataReader.GetOrdinal("state")) ? 0 : int.Parse(dataReader["state"].ToString()));
                    player.CreateTime = DateTime.Parse(dataReader["createTime"].ToString());
                    player.Variation = int.Parse(dataReader["variation"].ToString());
                    player.RefreshTime = Convert.IsDBNull(dataReader["refreshTime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["refreshTime"].ToString());
                    player.SDInfo = Convert.IsDBNull(dataReader["sdinfo"]) ? string.Empty : dataReader["sdinfo"].ToString();
                    player.SDTime = Convert.IsDBNull(dataReader["sdtime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["sdtime"].ToString());
                    player.ScreenState = Convert.IsDBNull(dataReader["screenstate"]) ? -1 : int.Parse(dataReader["screenstate"].ToString());
                    player.ScreenTime = Convert.IsDBNull(dataReader["screentime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["screentime"].ToString());

                    player.SysDateTime = Convert.IsDBNull(dataReader["sysdatetime"]) ? string.Empty : dataReader["sysdatetime"].ToString();
                    player.SetScreenTime = Convert.IsDBNull(dataReader["setscreentime"]) ? string.Empty : dataReader["setscreentime"].ToString();
                    player.SetMachineTime = Convert.IsDBNull(dataReader["setmachinetime"]) ? string.Empty : dataReader["setmachinetime"].ToString();
                    player.ExeScreenTime = Convert.IsDBNull(dataReader["exescreentime"]) ? string.Empty : dataReader["exescreentime"].ToString();
                    player.ExeMachineTime = Convert.IsDBNull(dataReader["exemachinetime"]) ? string.Empty : dataReader["exemachinetime"].ToString();
                    player.SysMemory = Convert.IsDBNull(dataReader["sysmemory"]) ? string.Empty : dataReader["sysmemory"].ToString();
                    player.SysCPU = Convert.IsDBNull(dataReader["syscpu"]) ? string.Empty : dataReader["syscpu"].ToString();
                    player.SysSD = Convert.IsDBNull(dataReader["syssd"]) ? string.Empty : dataReader["syssd"].ToString();
                    player.bk1 = Convert.IsDBNull(dataReader["bk1"]) ? string.Empty : dataReader["bk1"].ToString();
                    player.bk2 = Convert.IsDBNull(dataReader["bk2"]) ? string.Empty : dataReader["bk2"].ToString();
                    player.bk3 = Convert.IsDBNull(dataReader["bk3"]) ? string.Empty : dataReader["bk3"].ToString();

                    list.Add(player);
                }
            }
            return list;
        }





        /// <summary>
        /// 根據組查詢終端的數量
        /// </summary>
        /// <param name="groupIds"></param>
        /// <param name="filterString"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public int GetCountByGroupIds(List<string> groupIds, string filterString, DbParameter[] parameters, DbConnection connection)
        {
            // Copies the caller's parameters into a new list, so adding @groupIds does not change
            // the caller's array; FindPageByGroupIds does the same, so one array can serve both. A
            // null parameters array throws ArgumentNullException in ToList.
            List<DbParameter> newParameters = parameters.ToList();
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select count(id) from player ");
            StringBuilder sb = new StringBuilder("(");
            foreach (string groupId in groupIds)
            {
                sb.AppendFormat("'{0}',", groupId);
            }
            sb.Remove(sb.Length - 1, 1);
            sb.Append(")");
            // Players qualify when any of their refs points to a group in groupIds. Because
            // FIND_IN_SET sits inside an IN subquery, a player in several listed groups is counted
            // once.
            sbSql.AppendFormat("where id in (select playerId from group_player_ref where  FIND_IN_SET(groupId, @groupIds)) ", sb.ToString());

            // groupIds is comma-joined, so ['g1','g2'] binds 'g1,g2'. An empty list binds an empty
            // string, which matches no group, so the count is 0.
            newParameters.Add(DbHelper.MakeInParameter("@groupIds", DbType.String, 1000, string.Join(",", groupIds)));
            
            if (!string.IsNullOrEmpty(filterString))
            {
                sbSql.Append(filterString);
            }
            return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(sbSql), newParameters.ToArray()));
        }


        /// <summary>
        /// 根據組查詢終端
        /// </summary>
        /// <param name="groupIds"></param>
        /// <param name="filterString"></param>
        /// <param name="start"></param>
        /// <param name="limit"></param>
        /// <param name="parameters"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<PlayerModel> FindPageByGroupIds(List<string> groupIds, string filterString, int start, int limit, DbParameter[] parameters, DbConnection connection)
        {
            List<PlayerModel> result = new List<PlayerModel>();
            StringBuilder sbSql = new StringBuilder();
            // Returns a page of players belonging to any of groupIds, sorted by name. filterString
            // is appended right after the subquery's closing parenthesis, so it must continue the
            // WHERE clause, for example ' and name like @n' with @n supplied in parameters.
            sbSql.Append("select * from player where id in (select playerId from group_player_ref where FIND_IN_SET(groupId, @groupIds))");

            // Works on a copy of parameters, so the caller's array is unchanged; @start and @limit
            // must already be in that array.
            var newParameters = parameters.ToList();
            newParameters.Add(DbHelper.MakeInParameter("@groupIds", DbType.String, 1000, string.Join(",", groupIds)));
            if (!string.IsNullOrEmpty(filterString))
            {
                sbSql.Append(filterString);
            }
            sbSql.Append(" order by name asc limit @start, @limit");

            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sbSql), newParameters.ToArray()))
            {
                while (dataReader.Read())
                {
                    PlayerModel player = new PlayerModel();
                    player.Id = dataReader["id"].ToString();
                    player.Name = dataReader["name"].ToString();
                    player.DeviceId = dataReader["deviceId"].ToString();
                    player.State = (uint)(dataReader.IsDBNull(dataReader.GetOrdinal("state")) ? 0 : int.Parse(dataReader["state"].ToString()));
                    player.CreateTime = DateTime.Parse(dataReader["createTime"].ToString());
                    player.Variation = int.Parse(dataReader["variation"].ToString());
                    player.RefreshTime = Convert.IsDBNull(dataReader["refreshTime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["refreshTime"].ToString());
                    player.SDInfo = Convert.IsDBNull(dataReader["sdinfo"]) ? string.Empty : dataReader["sdinfo"].ToString();
                    player.SDTime = Convert.IsDBNull(dataReader["sdtime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["sdtime"].ToString());
                    player.ScreenState = Convert.IsDBNull(dataReader["screenstate"]) ? -1 : int.Parse(dataReader["screenstate"].ToString());
                    player.ScreenTime = Convert.IsDBNull(dataReader["screentime"]) ? DateTime.MinValue : DateTime.Parse(dataReader["screentime"].ToString());

                    player.SysDateTime = Convert.IsDBNull(dataReader["sysdatetime"]) ? string.Empty : dataReader["sysdatetime"].ToString();
                    player.SetScreenTime = Convert.IsDBNull(dataReader["setscreentime"]) ? string.Empty : dataReader["setscreentime"].ToString();
                    player.SetMachineTime = Convert.IsDBNull(dataReader["setmachinetime"]) ? string.Empty : dataReader["setmachinetime"].ToString();
                    player.ExeScreenTime = Convert.IsDBNull(dataReader["exescreentime"]) ? string.Empty : dataReader["exescreentime"].ToString();
                    player.ExeMachineTime = Convert.IsDBNull(dataReader["exemachinetime"]) ? string.Empty : dataReader["exemachinetime"].ToString();
                    player.SysMemory = Convert.IsDBNull(dataReader["sysmemory"]) ? string.Empty : dataReader["sysmemory"].ToString();
                    player.SysCPU = Convert.IsDBNull(dataReader["syscpu"]) ? string.Empty : dataReader["syscpu"].ToString();
                    player.SysSD = Convert.IsDBNull(dataReader["syssd"]) ? string.Empty : dataReader["syssd"].ToString();
                    player.bk1 = Convert.IsDBNull(dataReader["bk1"]) ? string.Empty : dataReader["bk1"].ToString();
                    player.bk2 = Convert.IsDBNull(dataReader["bk2"]) ? string.Empty : dataReader["bk2"].ToString();
                    player.bk3 = Convert.IsDBNull(dataReader["bk3"]) ? string.Empty : dataReader["bk3"].ToString();

                    result.Add(player);
                }
            }
            return result;
        }


        /// <summary>
        /// 取得节目组列表
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<string> GetChildGroupsByGroupId(string groupId, DbConnection connection)
        {
            // Returns the ids of groups whose parentId equals groupId, one level only.
            // Grandchildren are not included, so building a whole subtree means calling again for
            // each child id.
            List<string> lst = new List<string>();
            string strSql = "select `id` from `group` where parentId =@parentId ";

            DbParameter[] paramters ={
                   DbHelper.MakeInParameter("@parentId",DbType.String,256,groupId)
			                          };

            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, strSql.ToString(), paramters))
            {
                while (dataReader.Read())
                {
                    lst.Add(dataReader["id"].ToString());
                }
            }
            return lst;
        }

        /// <summary>
        /// 获取播放节目组中指定终端播放状态的总数
        /// </summary>
        /// <param name="groupId">播放器状态</param>
        /// <returns></returns>
        public int GetPlayerCountByGroupIdAndState(string groupId, List<string> groupIds, int state, DbConnection connection)
        {
            // groupId selects the scope. 'root' counts all players; 'defaultGroup' counts players
            // with no ref to an existing group; any other value filters by groupIds through
            // FIND_IN_SET, and groupId itself only picks the branch. state 1 counts state=1 and
            // any other value counts state!=1. For example, root with state 0 runs 'select
            // count(id) from player where state!=1'.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select count(id) from player ");
            if (groupId != "root")
            {
                if (groupId == "defaultGroup")
                {
                    sbSql.Append("where id not in (select playerId from `group_player_ref` ");
                    sbSql.Append("where groupId in (select id from `group`)) ");
                }
                else
                {
                    sbSql.AppendFormat("where id in (select playerId from group_player_ref where FIND_IN_SET(groupId, @groupIds)) ");
                }
            }
            // 'root' has no WHERE yet, so it starts one here. The other two branches already end
            // in a WHERE condition and are extended with 'and'.
            if (groupId == "root")
                sbSql.Append("where  ");
            else
                sbSql.Append("and  ");

            if (state == 1)
            {
                sbSql.Append(" state=1");
            }
            else
            {
                sbSql.Append(" state!=1");
            }

            // groupIds is joined without a null check, so a null list throws ArgumentNullException
            // even when groupId is 'root'.
            DbParameter[] paramters ={
                      DbHelper.MakeInParameter("@groupId",DbType.String,64,groupId),
                      DbHelper.MakeInParameter("@groupIds", DbType.String, 1000, string.Join(",",groupIds)),
                 DbHelper.MakeInParameter("@state",DbType.Int32,64,state)
			                          };

            object result = DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(sbSql), paramters);

            return Convert.ToInt32(result);
        }

        /// <summary>
        /// 获取播放器总数
        /// </summary>
        /// <param name="state">播放器状态</param>
        /// <returns></returns>
        public int GetPlayerCountByState(int state, List<string> groupIds, DbConnection connection)
        {
            // Counts players with the given state. The count is limited to groupIds only when that
            // list is non-empty; a null or empty list counts across all players, including
            // ungrouped ones.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select count(id) from player where state=@state");
            if (groupIds != null && groupIds.Count > 0)
            {
                sbSql.AppendFormat(" and `id` in (select playerId from group_player_ref where FIND_IN_SET(groupId, @groupIds)) ");
            }

            DbParameter[] paramters ={
                 DbHelper.MakeInParameter("@groupIds", DbType.String, 1000,string.Join(",", groupIds!=null?groupIds.ToArray(): new List<string>().ToArray())),
                 DbHelper.MakeInParameter("@state",DbType.Int32,64,state)
			                          };

            object result = DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(sbSql), paramters);

            return Convert.ToInt32(result);
        }



        /// <summary>
        /// 获取播放器总数
        /// </summary>
        /// <param name="state">播放器状态</param>
        /// <returns></returns>
        public int GetPlayerCountByStateAndPlatform(int state, string platform, List<string> groupIds, DbConnection connection)
        {
            // Counts players in the given state that have a 'platform' attribute equal to
            // platform. The WHERE conditions on pa make the LEFT JOIN act as an inner join.
            // count(p.id) counts joined rows, so a player with two matching platform rows counts
            // twice.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select count(p.id) from player as p LEFT JOIN player_attribute as pa on p.id=pa.playerId where p.state=@state and pa.`name`='platform' and pa.`value`=@platform ");
            if (groupIds != null && groupIds.Count > 0)
            {
                sbSql.AppendFormat(" and  p.`id` in (select playerId from group_player_ref where FIND_IN_SET(groupId, @groupIds)) ");
            }

            DbParameter[] paramters ={
                 DbHelper.MakeInParameter("@state",DbType.Int32,64,state),
                 DbHelper.MakeInParameter("@groupIds", DbType.String, 1000,string.Join(",",groupIds!=null?groupIds.ToArray(): new List<string>().ToArray())),                
                 DbHelper.MakeInParameter("@platform",DbType.String,64,platform)                 
			                          };

            object result = DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(sbSql), paramters);

            return Convert.ToInt32(result);
        }

        /// <summary>
        /// PlayerAttributeModel
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <param name="groupIds"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public int GetPlayerCountByAttribute(string name, string value, List<string> groupIds, DbConnection connection)
        {
            // General form of the count above: counts joined rows where an attribute called name
            // has the value value, optionally within groupIds. A player counts once per matching
            // attribute row.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select count(p.id) from player as p left join player_attribute as pa on p.id=pa.playerId where pa.`name`=@name and `value`=@value");
            if (groupIds != null && groupIds.Count > 0)
            {
                sbSql.AppendFormat(" and p.`id` in (select playerId from group_player_ref where FIND_IN_SET(groupId, @groupIds)) ");
            }

            DbParameter[] paramters ={
                 DbHelper.MakeInParameter("@name",DbType.String,128,name),
                 DbHelper.MakeInParameter("@groupIds", DbType.String, 1000,string.Join(",",groupIds!=null?groupIds.ToArray(): new List<string>().ToArray())),                 
                 DbHelper.MakeInParameter("@value",DbType.String,128,value)
			                          };

            object result = DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(sbSql), paramters);

            return Convert.ToInt32(result);
        }

        /// <summary>
        /// 当天没有登陆的终端
        /// </summary>
        /// <param name="groupIds"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public int GetPlayerNotLoginToday(List<string> groupIds, DbConnection connection)
        {
            // Counts players whose lastonlinetime attribute falls on a different calendar date
            // from today, comparing only the year-month-day part. A time earlier today does not
            // count; one from yesterday does. Players lacking the attribute are not counted.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select count(p.id) from player as p LEFT JOIN player_attribute as pa on p.id=pa.playerId ");
            sbSql.Append("where pa.`name`='lastonlinetime' and str_to_date(NOW(), '%Y-%m-%d') != str_to_date(`value`, '%Y-%m-%d') ");
            if (groupIds != null && groupIds.Count > 0)
            {
                sbSql.AppendFormat(" and  p.`id` in (select playerId from group_player_ref where FIND_IN_SET(groupId, @groupIds)) ");
            }

            DbParameter[] paramters ={
                 DbHelper.MakeInParameter("@groupIds", DbType.String, 1000,string.Join(",",groupIds!=null?groupIds.ToArray(): new List<string>().ToArray()))
			                          };

            object result = DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(sbSql), paramters);

            return Convert.ToInt32(result);
        }

        /// <summary>
        /// X天以上或者N次不登陆变成离线
        /// </summary>
        /// <param name="groupIds"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public int GetPlayerNotLoginManyDays(int days, List<string> groupIds, DbConnection connection)
        {
            // Counts players whose lastonlinetime is at least days calendar days before today,
            // using the TO_DAYS difference, so the time of day is ignored. With days 3, a value
            // stamped three days ago at 23:59 counts at 00:01 today. A value that str_to_date
            // cannot parse becomes NULL and is not counted.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select count(p.id) from player as p LEFT JOIN player_attribute as pa on p.id=pa.playerId ");
            sbSql.Append("where pa.`name`='lastonlinetime' and TO_DAYS(NOW()) -TO_DAYS(str_to_date(`value`, '%Y-%m-%d %H:%i:%s'))>=@days ");
            if (groupIds != null && groupIds.Count > 0)
            {
                sbSql.AppendFormat(" and  p.`id` in (select playerId from group_player_ref where FIND_IN_SET(groupId, @groupIds)) ");
            }

            DbParameter[] paramters ={
                    DbHelper.MakeInParameter("@days", DbType.Int32, 64,days),
                 DbHelper.MakeInParameter("@groupIds", DbType.String, 1000,string.Join(",",groupIds!=null?groupIds.ToArray(): new List<string>().ToArray()))
			                          };

            object result = DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(sbSql), paramters);

            return Convert.ToInt32(result);
        }

        /// <summary>
        /// 更新当前在线播放器状态，根据第三方接口优化
        /// </summary>
        /// <param name="onlinePlayers"></param>
        /// <param name="connection"></param>
        public void UpdateOnlinePlayersState(List<string> onlinePlayers, DbConnection connection)
        {
            // Rewrites state for every player in one command holding two statements. Devices in
            // onlinePlayers get state 1, all others get state 0, and both sets get refreshTime
            // now(). An empty list joins to an empty string, so the first update matches nothing
            // and the second marks every player offline.
            string onlineIds = string.Join(",", onlinePlayers);
            string strSql = @"
                        UPDATE player SET state='1',refreshTime=now() WHERE FIND_IN_SET(deviceId, ?ids);
                        UPDATE player SET state='0',refreshTime=now() WHERE NOT FIND_IN_SET(deviceId, ?ids);
                        ";

            // The parameter size is the joined string's length, so ['D1','D2'] binds 'D1,D2' with
            // size 5.
            DbParameter[] paramters ={
                 DbHelper.MakeInParameter("?ids", DbType.String, onlineIds.Length, onlineIds)
                                      };

            DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql, paramters);

        }

        /// <summary>
        /// 从视图获取播放器在线状态
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="terminalId"></param>
        /// <returns></returns>
        public string GetTerminalOnline(DbConnection connection, string terminalId)
        {
            // Returns the state column of the player with that deviceId as text, such as '1'. A
            // null scalar, when no device matches, leaves the result as an empty string.
            string result = "";
            string strSql = " select state from player where deviceid = @deviceid  ";
            DbParameter[] paramters ={

				                    DbHelper.MakeInParameter("@deviceid",DbType.String,100,terminalId)                                   
			                     };
            object res = DbHelper.ExecuteScalar(connection, CommandType.Text, strSql, paramters);
            try
            {
                if (res != null)
                    result = res.ToString();
            }
            catch { }
            return result;
        }

        public List<Dictionary<string,string>> GetAllTerminalOnline(DbConnection connection)
        {
            // Builds one dictionary per player with the keys 'deviceId' and 'online', where
            // 'online' holds the state as text. A row that throws while being read is skipped by
            // the empty catch, and the remaining rows continue.
            List<Dictionary<string, string>> result = new List<Dictionary<string, string>>();
            string strSql = " select deviceId, state from player ";
            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, strSql))
            {
                while (dataReader.Read())
                {
                    try
                    {
                        Dictionary<string, string> item = new Dictionary<string, string>();
                        item.Add("deviceId", dataReader["deviceId"].ToString());
                        item.Add("online", dataReader["state"].ToString());
                        result.Add(item);
                    }
                    catch { }
                }
            }

            return result;

        }

        /// <summary>
        /// 获取需要定时器重启的列表
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public List<string> FindRebootList(DbConnection connection, DateTime begin, DateTime end)
        {
            // Builds one OR condition for each minute from begin to end inclusive, one minute at a
            // time. It then selects devices whose 'reboot' attribute value ends in 'true' and
            // matches any of those minutes. For each minute, the value's first five characters
            // must equal HH:mm, and the text from the seventh character on must contain the
            // weekday digit.
            List<string> result = new List<string>();

            string sql_cond = "";
            for (DateTime now = begin; now <= end; now +=TimeSpan.FromMinutes(1))
            {
                // Weekdays are numbered Monday 1 through Saturday 6, with Sunday moved to 7.
                // DayOfWeek gives Sunday as 0, so Saturday (6) + 1 is used instead. For example, a
                // Sunday 08:30 minute adds a term testing '%7%' and '08:30'.
                int weekDay = (int)(now.DayOfWeek == DayOfWeek.Sunday ? DayOfWeek.Saturday + 1 : now.DayOfWeek);
                sql_cond += string.Format(" or (substr(VALUE, 7) LIKE '%{0}%' and substr(VALUE, 1, 5)='{1}' )", weekDay, now.ToString("HH:mm"));
            }

            // The conditions start from '1=2', so the OR chain begins with a false term. If begin
            // is later than end, no minute is added and the query returns nothing. A window from
            // 08:00 to 08:02 adds three terms, for 08:00, 08:01 and 08:02.
            sql_cond = " and (1=2 " + sql_cond + " )";
            string strSql = @"SELECT deviceid FROM player WHERE id IN (
		     SELECT playerId FROM player_attribute WHERE NAME = 'reboot' AND VALUE LIKE '%true' " + sql_cond + ")";

            using (DbDataReader dataReader = DbHelper.ExecuteReader(connection, CommandType.Text, strSql))
            {
                while (dataReader.Read())
                {
                    try
                    {
                        result.Add(dataReader["deviceId"].ToString());
                    }
                    catch { }
                }
            }

            return result;
        }


    }

}
