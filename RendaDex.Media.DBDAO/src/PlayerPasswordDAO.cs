/*
 * Manages one password row per device in player_password and reads it back, alone or joined to the
 * player table for names. A first CreatePassword call inserts a disabled password, and
 * EnablePassword marks it PlayerPasswordEnum.有效. Only after that can CreatePassword rotate it,
 * moving the old value into lastPassword and disabling the new one again. The Find methods select
 * by a comma-joined device list or return everything. GetPasswordCount and FindPasswordPage share
 * a group filter and a caller-supplied SQL fragment, so a page and its total cover the same rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RendaDex.DBUtility;
using RendaDex.Media.IDAO;
using RendaDex.Media.Model.DB;
using System.Data.Common;
using System.Data;
using RendaDex.Media.Constant;

namespace RendaDex.Media.DBDAO
{
    public class PlayerPasswordDAO : BaseDAO,IPlayerPasswordDAO
    {
        /// <summary>
        /// Name of the table every statement here targets; it is spliced into the SQL text with
        /// string.Format.
        /// </summary>
        private const String TABLE_NAME = "player_password";
        /// <summary>
        /// Returns the password the device ends up with: the new one when a row is written, or the
        /// stored pending one when a disabled row already exists and nothing changes.
        /// </summary>
        public string CreatePassword(string deviceId, string password, DbConnection connection)
        {
            StringBuilder strBuilder = new StringBuilder();
            DbParameter[] parameters = null;

            // The existing row decides between insert, rotate and no-op, so this lookup must run
            // before any SQL is built.
            PlayerPasswordModel model = FindByDeviceID(deviceId, connection);

            //创建播放端密码
            if (model == null)
            {
                model = new PlayerPasswordModel();
                model.DeviceID = deviceId;
                model.LastPassword = "";//初始密码为空
                model.Password = password;
                model.CreateTime = DateTime.Now;
                // A new password starts disabled and must be switched on by EnablePassword before
                // a later call may replace it.
                model.Enable = 0;//密码无效
                //第一次生成密码时间无限大
                model.LastTime = DateTime.MinValue;

                strBuilder.AppendFormat("Insert Into {0}(deviceId,lastPassword,lastTime,password,createTime,enable)"
                    ,TABLE_NAME);
                strBuilder.Append("Values (@did,@lpwd,@ltime,@pwd,@ctime,@en)");

                parameters = new DbParameter[]
                {
                     DbHelper.MakeInParameter("@did",DbType.String,64,model.DeviceID),
                     DbHelper.MakeInParameter("@lpwd", DbType.String, 30, model.LastPassword),
                     DbHelper.MakeInParameter("@ltime", DbType.DateTime, 0, model.LastTime),
                     DbHelper.MakeInParameter("@pwd", DbType.String, 30, model.Password),
                     DbHelper.MakeInParameter("@ctime", DbType.DateTime, 0, model.CreateTime),
                     DbHelper.MakeInParameter("@en", DbType.Int32, 4, model.Enable)
                };
            }
            else
            {
                //播放端密码有效才能进行更改密码
                if (model.Enable == (int)PlayerPasswordEnum.有效)
                {
                    strBuilder.AppendFormat("update {0}",TABLE_NAME);
                    strBuilder.Append(" set lastPassword=@lpwd,lastTime=@ltime,password=@pwd,createTime=@ctime,enable=@en");
                    strBuilder.Append(" where deviceId=@did");
                    // Rotation moves the stored password and its createTime into lastPassword and
                    // lastTime. The new password gets the current time, and enable goes back to 0,
                    // so the new value again waits for EnablePassword.
                    parameters = new DbParameter[]
                {
                     DbHelper.MakeInParameter("@lpwd",DbType.String,30,model.Password),
                     DbHelper.MakeInParameter("@ltime", DbType.DateTime, 0, model.CreateTime),
                     DbHelper.MakeInParameter("@pwd", DbType.String, 30, password),
                     DbHelper.MakeInParameter("@ctime", DbType.DateTime, 0, DateTime.Now),
                     DbHelper.MakeInParameter("@en", DbType.Int32, 4, 0),
                     DbHelper.MakeInParameter("@did", DbType.String, 64, deviceId)
                };

                }
                else
                {
                    // A password that exists but is not enabled is left as it is, and the caller
                    // gets that pending value back instead of the one passed in.
                    return model.Password;
                }
            }

            // Only the insert and rotate branches reach this point, so parameters is always set
            // here.
            DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strBuilder), parameters);

            // Once a row has been written, the returned value is the argument itself.
            return password;

        }

        /// <summary>
        /// Returns the device's row, or null when it has none. Only the first row is read, so a
        /// duplicated deviceId yields whichever row the database returns first.
        /// </summary>
        public RendaDex.Media.Model.DB.PlayerPasswordModel FindByDeviceID(string deviceId, DbConnection connection)
        {
            PlayerPasswordModel model = null;

            String sql = string.Format("select * from {0} where deviceId=@did", TABLE_NAME);

            DbParameter[] parameters = new DbParameter[]
            { 
                DbHelper.MakeInParameter("@did",DbType.String,64,deviceId)
            };
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text
                , PrepareSql(sql), parameters))
            {
                if (dr.Read())
                {
                    model = new PlayerPasswordModel();
                    model.DeviceID = deviceId;
                    model.LastPassword = dr["lastPassword"].ToString();
                    // DBNull.ToString gives an empty string, which DateTime.Parse rejects, so
                    // lasttime and createtime are expected to be non-NULL here.
                    model.LastTime = DateTime.Parse(dr["lasttime"].ToString());
                    model.Password = dr["password"].ToString();
                    model.CreateTime = DateTime.Parse(dr["createtime"].ToString());
                    model.Enable = Int32.Parse(dr["enable"].ToString());

                }
            }
            return model;
        }

        /// <summary>
        /// A null list reads every row, while an empty list throws InvalidOperationException
        /// instead of returning nothing.
        /// </summary>
        public List<PlayerPasswordModel> Find(List<string> deviceIdSet, DbConnection connection)
        {
            List<PlayerPasswordModel> models = new List<PlayerPasswordModel>();
            PlayerPasswordModel model = null;

            string sql = String.Empty;

            if (deviceIdSet != null)
            {
                if (deviceIdSet.Count == 0)
                {

                    throw new InvalidOperationException("未指定任何终端！");
                }

                // Matches deviceId against the comma-joined list, for example "A1,B2".
                sql = string.Format("select * from {0} where FIND_IN_SET(deviceId, @deviceIdSet) ", TABLE_NAME);
            }
            else
            {
                sql = string.Format("select * from {0}", TABLE_NAME);
            }

            // The list parameter is bound in both branches; with a null list it holds an empty
            // string that the unfiltered SQL never uses.
            DbParameter[] parameters = new DbParameter[]
            { 
                DbHelper.MakeInParameter("@deviceIdSet",DbType.String,1000,string.Join(",",deviceIdSet==null?(new List<string>()).ToArray():deviceIdSet.ToArray()))
            };
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text,
                PrepareSql(sql), parameters))
            {
                while (dr.Read())
                {
                    model = new PlayerPasswordModel();
                    model.DeviceID = dr["deviceId"].ToString();
                    model.LastPassword = dr["lastPassword"].ToString();
                    model.LastTime = DateTime.Parse(dr["lasttime"].ToString());
                    model.Password = dr["password"].ToString();
                    model.CreateTime = DateTime.Parse(dr["createtime"].ToString());
                    model.Enable = Int32.Parse(dr["enable"].ToString());
                    models.Add(model);
                }
            }
            return models;
        }

        /// <summary>
        /// Like Find, but starts from the player table, adds each player's name as PlayerName and
        /// tolerates NULL password columns.
        /// </summary>
        public List<PlayerPasswordResult> Find4Player(List<string> deviceIdSet, DbConnection connection)
        {
            List<PlayerPasswordResult> models = new List<PlayerPasswordResult>();
            PlayerPasswordResult model = null;

            string sql = string.Empty;
            if (deviceIdSet != null)
            {
                if (deviceIdSet.Count == 0)
                {
                    throw new InvalidOperationException("未指定任何终端！");
                }

                // The filter tests a.deviceId, which is NULL for players lacking a password row,
                // so this branch returns only players that have one, while the unfiltered branch
                // below keeps them all.
                sql =string.Format("select a.deviceid as deviceid ,a.lastPassword,a.lasttime,a.password,a.createtime,a.enable,b.name as pname from player as b left join {0} as a  on a.deviceid=b.deviceid where FIND_IN_SET(a.deviceId, @deviceIdSet) ", TABLE_NAME);
            }
            else
            {
                sql = string.Format("select a.deviceid as deviceid ,a.lastPassword,a.lasttime,a.password,a.createtime,a.enable,b.name as pname  from player as b left join {0} as a  on a.deviceid=b.deviceid"
                    , TABLE_NAME);

            }
            DbParameter[] parameters = new DbParameter[]
                {
                    DbHelper.MakeInParameter("@deviceIdSet",DbType.String,1000,string.Join(",",deviceIdSet==null?(new List<string>()).ToArray():deviceIdSet.ToArray()))
                };
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text
                , PrepareSql(sql), parameters))
            {
                while (dr.Read())
                {
                    model = new PlayerPasswordResult();
                    // For a player without a password row, deviceId, lastPassword and password are
                    // DBNull, and ToString turns each into an empty string.
                    model.DeviceID = dr["deviceId"].ToString();
                    model.LastPassword = dr["lastPassword"].ToString();
                    // A player with no password row has NULL password columns (the left join).
                    model.LastTime = dr["lasttime"] == DBNull.Value ? DateTime.MinValue : DateTime.Parse(dr["lasttime"].ToString());
                    model.Password = dr["password"].ToString();
                    model.CreateTime = dr["createtime"] == DBNull.Value ? DateTime.MinValue : DateTime.Parse(dr["createtime"].ToString());
                    // A missing row gets Enable 0, the same value CreatePassword writes for a new
                    // password that is not yet enabled.
                    model.Enable = dr["enable"] == DBNull.Value ? 0 : Int32.Parse(dr["enable"].ToString());
                    model.PlayerName = dr["pname"].ToString();
                    models.Add(model);
                }
            }
            return models;
        }

        #region IPlayerPasswordDAO 成员

        /// <summary>
        /// Sets enable to PlayerPasswordEnum.有效 for the device, which lets the next CreatePassword
        /// call rotate the password; a device without a row is left unchanged.
        /// </summary>
        public void EnablePassword(string deviceId, DbConnection connection)
        {
            String sql = string.Format("update {0} set enable=@en where deviceId=@did", TABLE_NAME);
            DbParameter[] parameters = new DbParameter[]{
                DbHelper.MakeInParameter("@en",DbType.Int32,4,(int)PlayerPasswordEnum.有效),
                DbHelper.MakeInParameter("@did",DbType.String,64,deviceId)
            };
            DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sql), parameters);
        }

        public int GetPasswordCount(string groupId, string filterString, DbParameter[] parameter, DbConnection connection)
        {
            StringBuilder strBuilder = new StringBuilder();

            strBuilder.AppendFormat("select count(*) from {0}",TABLE_NAME);
            // The inner join leaves out password rows whose device has no player.
            strBuilder.AppendFormat(" join player as p on {0}.deviceId=p.deviceId ", TABLE_NAME);
            strBuilder.Append(" where ");

            if (!string.IsNullOrEmpty(filterString))
            {
                // A leading "and" is stripped because this method writes its own where and appends
                // its own trailing and. For example, "  and p.name like @n" has its first "and" at
                // index 2, so the substring from 5 is " p.name like @n".
                if (filterString.TrimStart().StartsWith("and"))
                {
                    int index = filterString.IndexOf("and");
                    filterString = filterString.Substring(index + 3);

                }
                strBuilder.Append(filterString);
                strBuilder.Append(" and ");
            }


            strBuilder.AppendFormat(" {0}.deviceId in (",TABLE_NAME);
            strBuilder.Append("select deviceid from player ");

            // "defaultGroup" is a reserved id meaning players that belong to no existing group.
            if (groupId != "defaultGroup")
            {
                strBuilder.Append("where id in (select playerId from group_player_ref where groupId=@groupId) ");
            }
            else
            {
                // A player whose refs all point to groups absent from the group table still counts
                // as ungrouped, because only refs to existing groups exclude a player.
                strBuilder.Append("where id not in (select playerId from `group_player_ref` ");
                strBuilder.Append("where groupId in (select id from `group`)) ");
            }

            strBuilder.Append(")");


            return Convert.ToInt32(DbHelper.ExecuteScalar(connection,CommandType.Text,
                PrepareSql(strBuilder), parameter));
        }

        public List<PlayerPasswordResult> FindPasswordPage(string groupId, string filterString, int start, int limit, DbParameter[] parameters, DbConnection connection)
        {
            StringBuilder sqlBuilder = new StringBuilder();

            sqlBuilder.Append("select a.deviceid as deviceid ,a.lastPassword,a.lasttime,a.password,");
            sqlBuilder.Append("a.createtime,a.enable,b.name as pname from player as b ");
            // The in-condition on a.deviceId drops players without a password row, so the left
            // join acts like an inner join and the columns read below are never NULL.
            sqlBuilder.AppendFormat("  left join {0} as a  on a.deviceid=b.deviceid where a.deviceId in (",TABLE_NAME);
            sqlBuilder.Append("select deviceid from player ");
            sqlBuilder.Append(" where ");

            if (!string.IsNullOrEmpty(filterString))
            {
                if (filterString.TrimStart().StartsWith("and"))
                {
                    int index = filterString.IndexOf("and");

                    filterString = filterString.Substring(index + 3);
                }
                // This filter sits inside a subquery that reads only the player table, so the
                // player_password. prefix is removed; "player_password.enable=1" becomes
                // "enable=1".
                sqlBuilder.Append(filterString.Replace("player_password.",""));
                sqlBuilder.Append(" and ");
            }

            // Only this condition depends on the group, so with no filterString the where clause
            // consists of it alone.
            sqlBuilder.Append(" deviceId in (");
            sqlBuilder.Append("select deviceid from player ");

            if (groupId != "defaultGroup")
            {
                sqlBuilder.Append("where id in (select playerId from group_player_ref where groupId=@groupId) ");
            }
            else
            {
                sqlBuilder.Append("where id not in (select playerId from `group_player_ref` ");
                sqlBuilder.Append("where groupId in (select id from `group`)) ");
            }

            sqlBuilder.Append("))");

            // Uses MySQL's limit offset,count form, so @start 20 and @limit 10 return the 21st to
            // 30th player in name order.
            sqlBuilder.Append(" order by name limit @start,@limit");

            List<PlayerPasswordResult> models = new List<PlayerPasswordResult>();
            PlayerPasswordResult model = null;

            using(DbDataReader dr=DbHelper.ExecuteReader(connection,CommandType.Text,
            PrepareSql(sqlBuilder),parameters))
            {
                while (dr.Read())
                {
                    model = new PlayerPasswordResult();
                    model.DeviceID = dr["deviceId"].ToString();
                    model.LastPassword = dr["lastPassword"].ToString();
                    model.LastTime = DateTime.Parse(dr["lasttime"].ToString());
                    model.Password = dr["password"].ToString();
                    model.CreateTime = DateTime.Parse(dr["createtime"].ToString());
                    model.Enable = Int32.Parse(dr["enable"].ToString());
                    model.PlayerName = dr["pname"].ToString();
                    models.Add(model);
                }
            }
            return models;
        }

        #endregion
    }
}
