/*
 * Reads and writes rows of the ad table and its ad_player_ref links through DbHelper, passing a
 * caller-supplied DbConnection into every call. Single-row writes report success only when exactly
 * one row was affected, while the batch updates over comma-joined id lists return the raw
 * affected-row count. Three readers map full ad rows into AdModel with the same column-by-column
 * code, putting DateTime.Now in place of empty date columns. Review state moves between the
 * strings unchecked, checked and checkfailed, and FindAdToPlay returns only checked ads. The
 * device and player lookups go from program_content through program_send rows whose checkState is
 * checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RendaDex.Media.Model.DB;
using RendaDex.Media.IDAO;
using System.Data.Common;
using System.Data;
using RendaDex.DBUtility;

namespace RendaDex.Media.DBDAO
{
    /// <summary>
    /// Extends BaseDAO, whose NewID supplies the ids used by Add. It declares no fields, so each
    /// method's only state is its connection argument and the database.
    /// </summary>
    public class AdDAO : BaseDAO, IAdDAO
    {
        /// <summary>
        /// Returns every ad of one list, ordered by rIndex ascending, then by higher priority
        /// first, then by earliest beginDate. An unknown or empty adListId yields an empty list,
        /// not null.
        /// </summary>
        public List<AdModel> FindByAdListId(string adListId, DbConnection connection)
        {
            string sql = "select * from ad where adListId=@adListId order by rIndex, priority desc, beginDate  ";
            // The list id is bound as a parameter and is never spliced into the SQL text.
            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@adListId",DbType.String,64,adListId)
			};
            List<AdModel> list = new List<AdModel>();
            // The using block disposes the reader even when mapping a row throws, so one
            // unreadable row aborts the whole read instead of being skipped.
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, sql, parameters))
            {
                while (reader.Read())
                {
                    AdModel model = new AdModel();
                    // Each column goes through ToString, so a null column (DBNull) arrives as an
                    // empty string rather than null.
                    model.AdListId = reader["adListId"].ToString();
                    model.Bak0 = reader["bak0"].ToString();
                    model.Bak1 = reader["bak1"].ToString();
                    // An empty date column becomes the current time at the moment of reading, not
                    // a fixed sentinel. A non-empty value that DateTime.Parse cannot read throws
                    // FormatException.
                    model.BeginDate = string.IsNullOrEmpty(reader["beginDate"].ToString()) ? DateTime.Now : DateTime.Parse(reader["beginDate"].ToString());
                    model.BeginTime = string.IsNullOrEmpty(reader["beginTime"].ToString()) ? DateTime.Now : DateTime.Parse(reader["beginTime"].ToString());
                    model.State = reader["state"].ToString();
                    model.CheckTime = string.IsNullOrEmpty(reader["checkTime"].ToString()) ? DateTime.Now : DateTime.Parse(reader["checkTime"].ToString());
                    model.CheckUserId = reader["checkUserId"].ToString();
                    model.EndDate = string.IsNullOrEmpty(reader["endDate"].ToString()) ? DateTime.Now : DateTime.Parse(reader["endDate"].ToString());
                    model.Id = reader["id"].ToString();
                    // Only the exact string y maps to true. n, null or any other value reads as
                    // false, which matches the y/n form written by Add and Modify.
                    model.IsTiming = reader["isTiming"].ToString() == "y";
                    // length, priority and volume have no fallback for empty values: a null column
                    // becomes an empty string and Parse throws FormatException.
                    model.Length = double.Parse(reader["length"].ToString());
                    model.ModifyTime = string.IsNullOrEmpty(reader["modifyTime"].ToString()) ? DateTime.Now : DateTime.Parse(reader["modifyTime"].ToString());
                    model.ModifyUserId = reader["modifyUserId"].ToString();
                    model.Name = reader["name"].ToString();
                    model.Path = reader["path"].ToString();
                    model.Priority = int.Parse(reader["priority"].ToString());
                    model.ResubmitTime = string.IsNullOrEmpty(reader["resubmitTime"].ToString()) ? DateTime.Now : DateTime.Parse(reader["resubmitTime"].ToString());
                    model.ResubmitUserId = reader["resubmitUserId"].ToString();
                    model.SendTime = string.IsNullOrEmpty(reader["sendTime"].ToString()) ? DateTime.Now : DateTime.Parse(reader["sendTime"].ToString());
                    model.SendUserId = reader["sendUserId"].ToString();
                    model.UncheckTime = string.IsNullOrEmpty(reader["uncheckTime"].ToString()) ? DateTime.Now : DateTime.Parse(reader["uncheckTime"].ToString());
                    model.Type = reader["type"].ToString();
                    model.UncheckUserId = reader["uncheckUserId"].ToString();
                    model.Volume = int.Parse(reader["volume"].ToString());

                    list.Add(model);
                }
            }
            return list;

        }

        /// <summary>
        /// Inserts one ad under a freshly generated id. It returns that id when exactly one row was
        /// inserted and an empty string otherwise.
        /// </summary>
        public string Add(AdModel model, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into ad (");
            strSql.Append("id,adListId,path,name,type,length,volume,beginDate,endDate,isTiming,beginTime,");
            strSql.Append("sendTime,sendUserId,state,modifyTime,modifyUserId,checkTime,checkUserId,priority,");
            strSql.Append("bak0,bak1,uncheckTime,uncheckUserId,resubmitTime,resubmitUserId,rIndex");
            strSql.Append(") values( ");
            strSql.Append("@id,@adListId,@path,@name,@type,@length,@volume,@beginDate,@endDate,@isTiming,@beginTime,");
            strSql.Append(" @sendTime,@sendUserId,@state,@modifyTime,@modifyUserId,@checkTime,@checkUserId,@priority,");
            strSql.Append("@bak0,@bak1,@uncheckTime,@uncheckUserId,@resubmitTime,@resubmitUserId,@rIndex )");

            // NewID comes from BaseDAO and overwrites any Id already on the caller's model, so the
            // model carries the new id even if the insert then fails. A caller cannot insert with
            // an id of its own choosing.
            model.Id = NewID();
            // The parameter array does not follow the column order (type comes before name); each
            // value is tied to its column by its @ name in the SQL text. isTiming is stored as the
            // single character y or n, the form the readers decode.
            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@id",DbType.String,64,model.Id),
				DbHelper.MakeInParameter("@adListId",DbType.String,64,model.AdListId),
				DbHelper.MakeInParameter("@path",DbType.String,256,model.Path),
				DbHelper.MakeInParameter("@type",DbType.String,20,model.Type),
                DbHelper.MakeInParameter("@name",DbType.String,256,model.Name),
				DbHelper.MakeInParameter("@length",DbType.Double,50,model.Length),
				DbHelper.MakeInParameter("@volume",DbType.Int32,50,model.Volume),
				DbHelper.MakeInParameter("@beginDate",DbType.Date,50,model.BeginDate),
				DbHelper.MakeInParameter("@endDate",DbType.Date,50,model.EndDate),
				DbHelper.MakeInParameter("@isTiming",DbType.String,1,model.IsTiming?"y":"n"),
				DbHelper.MakeInParameter("@beginTime",DbType.DateTime,50,model.BeginTime),
				DbHelper.MakeInParameter("@sendTime",DbType.DateTime,50,model.SendTime),
				DbHelper.MakeInParameter("@sendUserId",DbType.String,64,model.SendUserId),
				DbHelper.MakeInParameter("@state",DbType.String,16,model.State),
				DbHelper.MakeInParameter("@modifyTime",DbType.DateTime,50,model.ModifyTime),
				DbHelper.MakeInParameter("@modifyUserId",DbType.String,64,model.ModifyUserId),
				DbHelper.MakeInParameter("@checkUserId",DbType.String,64,model.CheckUserId),
				DbHelper.MakeInParameter("@checkTime",DbType.DateTime,50,model.CheckTime),
				DbHelper.MakeInParameter("@priority",DbType.Int32,4,model.Priority),
				DbHelper.MakeInParameter("@bak0",DbType.String,300,model.Bak0),
				DbHelper.MakeInParameter("@bak1",DbType.String,300,model.Bak1),
				DbHelper.MakeInParameter("@uncheckTime",DbType.DateTime,50,model.UncheckTime),
				DbHelper.MakeInParameter("@uncheckUserId",DbType.String,64,model.UncheckUserId),
				DbHelper.MakeInParameter("@resubmitTime",DbType.DateTime,50,model.ResubmitTime),
				DbHelper.MakeInParameter("@resubmitUserId",DbType.String,64,model.ResubmitUserId),
                DbHelper.MakeInParameter("@rIndex",DbType.String,30,model.RIndex)
			};
            // A zero-row result maps to an empty string, so callers test for an empty return
            // rather than for null.
            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql.ToString(), parameters) ? model.Id : string.Empty;
        }

        /// <summary>
        /// Deletes one ad by id and returns true only when exactly one row was removed; a missing
        /// id gives false. Rows in ad_player_ref that point at this id stay in place, and
        /// CleanPlayers removes them separately.
        /// </summary>
        public bool Delete(string id, DbConnection connection)
        {
            string sql = "delete from ad where id=@id";
            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@id",DbType.String,64,id)
			};
            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// Overwrites every column except id with the model's current values, so any property the
        /// caller left unset is written as it stands rather than kept from the row. Returns true
        /// only when exactly one row matched the id.
        /// </summary>
        public bool Modify(AdModel model, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update ad set ");
            strSql.Append("adListId=@adListId,path=@path,type=@type,name=@name,length=@length,volume=@volume, ");
            strSql.Append("beginDate=@beginDate,endDate=@endDate,isTiming=@isTiming,beginTime=@beginTime, ");
            strSql.Append("sendTime=@sendTime,sendUserId=@sendUserId,state=@state,modifyTime=@modifyTime, ");
            strSql.Append("modifyUserId=@modifyUserId,checkTime=@checkTime,checkUserId=@checkUserId, ");
            strSql.Append("priority=@priority,bak0=@bak0,bak1=@bak1,uncheckTime=@uncheckTime,uncheckUserId=@uncheckUserId, ");
            strSql.Append("resubmitTime=@resubmitTime,resubmitUserId=@resubmitUserId,rIndex=@rIndex where id=@id ");
            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@id",DbType.String,64,model.Id),
				DbHelper.MakeInParameter("@adListId",DbType.String,64,model.AdListId),
				DbHelper.MakeInParameter("@path",DbType.String,256,model.Path),
				DbHelper.MakeInParameter("@type",DbType.String,20,model.Type),
                DbHelper.MakeInParameter("@name",DbType.String,256,model.Name),
				DbHelper.MakeInParameter("@length",DbType.Double,50,model.Length),
				DbHelper.MakeInParameter("@volume",DbType.Int32,50,model.Volume),
				DbHelper.MakeInParameter("@beginDate",DbType.Date,50,model.BeginDate),
				DbHelper.MakeInParameter("@endDate",DbType.Date,50,model.EndDate),
				DbHelper.MakeInParameter("@isTiming",DbType.String,1,model.IsTiming?"y":"n"),
				DbHelper.MakeInParameter("@beginTime",DbType.DateTime,50,model.BeginTime),
				DbHelper.MakeInParameter("@sendTime",DbType.DateTime,50,model.SendTime),
				DbHelper.MakeInParameter("@sendUserId",DbType.String,64,model.SendUserId),
				DbHelper.MakeInParameter("@state",DbType.String,16,model.State),
				DbHelper.MakeInParameter("@modifyTime",DbType.DateTime,50,model.ModifyTime),
				DbHelper.MakeInParameter("@modifyUserId",DbType.String,64,model.ModifyUserId),
				DbHelper.MakeInParameter("@checkUserId",DbType.String,64,model.CheckUserId),
				DbHelper.MakeInParameter("@checkTime",DbType.DateTime,50,model.CheckTime),
				DbHelper.MakeInParameter("@priority",DbType.Int32,4,model.Priority),
				DbHelper.MakeInParameter("@bak0",DbType.String,300,model.Bak0),
				DbHelper.MakeInParameter("@bak1",DbType.String,300,model.Bak1),
				DbHelper.MakeInParameter("@uncheckTime",DbType.DateTime,50,model.UncheckTime),
				DbHelper.MakeInParameter("@uncheckUserId",DbType.String,64,model.UncheckUserId),
				DbHelper.MakeInParameter("@resubmitTime",DbType.DateTime,50,model.ResubmitTime),
				DbHelper.MakeInParameter("@resubmitUserId",DbType.String,64,model.ResubmitUserId),
                DbHelper.MakeInParameter("@rIndex",DbType.String,30,model.RIndex)
			};

            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// Marks every ad whose id is in idSet as checked, stamps the checking user and time, and
        /// returns the number of rows changed. The ids are joined with commas and matched by
        /// MySQL's FIND_IN_SET. For example, ["a1","b2"] becomes "a1,b2", and
        /// FIND_IN_SET('b2','a1,b2') returns 2, which is non-zero, so that row updates. Ids
        /// containing commas cannot match, an empty list joins to an empty string that matches no
        /// row, and a null idSet throws before any SQL runs.
        /// </summary>
        public int CheckByIDSet(List<string> idSet, string userID, DateTime dateTime, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update ad set ");
            strSql.Append("checkTime=@checkTime,checkUserId=@checkUserId,state=@state ");
            strSql.Append("where FIND_IN_SET(id, @idSet)");

            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@idSet",DbType.String,100,String.Join(",",idSet.ToArray())),
                DbHelper.MakeInParameter("@state",DbType.String,64,"checked"),
				DbHelper.MakeInParameter("@checkUserId",DbType.String,64,userID),
				DbHelper.MakeInParameter("@checkTime",DbType.DateTime,50,dateTime)
			};

            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// Counterpart of CheckByIDSet for rejection: sets state to checkfailed, fills the uncheck
        /// user and time, and returns the rows changed. The comma-join, empty-list and null
        /// behaviour are the same.
        /// </summary>
        public int UnCheckByIDSet(List<string> idSet, string userID, DateTime dateTime, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update ad set ");
            // The SQL spells these columns unCheckTime and unCheckUserId. MySQL column names are
            // case-insensitive, so these are the same uncheckTime and uncheckUserId columns the
            // readers load.
            strSql.Append("unCheckTime=@unCheckTime,unCheckUserId=@unCheckUserId,state=@state ");
            strSql.Append("where FIND_IN_SET(id, @idSet)");

            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@idSet",DbType.String,100,String.Join(",",idSet.ToArray())),
                DbHelper.MakeInParameter("@state",DbType.String,64,"checkfailed"),
				DbHelper.MakeInParameter("@unCheckUserId",DbType.String,64,userID),
				DbHelper.MakeInParameter("@unCheckTime",DbType.DateTime,50,dateTime)
			};

            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// Sends the listed ads back for review by resetting state to unchecked and recording who
        /// resubmitted them and when. Returns the number of rows changed.
        /// </summary>
        public int ResubmitIDSet(List<string> idSet, string userID, DateTime dateTime, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update ad set ");
            strSql.Append("resubmitTime=@resubmitTime,resubmitUserId=@resubmitUserId,state=@state ");
            strSql.Append("where FIND_IN_SET(id, @idSet) ");
            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@state",DbType.String,64,"unchecked"),
                DbHelper.MakeInParameter("@resubmitUserId",DbType.String,64,userID),
				DbHelper.MakeInParameter("@resubmitTime",DbType.DateTime,50,dateTime),
                DbHelper.MakeInParameter("@idSet",DbType.String,1000,String.Join(",",(idSet??(new List<string>())).ToArray()))
			};

            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// Deletes all ads whose id is in idSet and returns how many were removed. Their
        /// ad_player_ref links are not touched here.
        /// </summary>
        public int DeleteByIDSet(List<string> idSet, DbConnection connection)
        {
            // An empty list returns 0 without a round trip to the database; a null list throws
            // here on Count.
            if (idSet.Count == 0) return 0;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from ad ");
            strSql.AppendFormat("where FIND_IN_SET(id, @idSet) ");

            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@idSet",DbType.String,1000,String.Join(",",idSet.ToArray()))
			};

            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// Unlinks one ad from one player. Returns true when at least one link row was deleted, so
        /// duplicate links for the same pair are all removed and still give true.
        /// </summary>
        public bool RemoveFromPlayer(string adId, string playerId, DbConnection connection)
        {
            string sql = "delete from ad_player_ref " +
                " where adId = @adId and playerId = @playerId";
            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@adId",DbType.String,64,adId),
                DbHelper.MakeInParameter("@playerId",DbType.String,64,playerId)
			};

            return 0 < DbHelper.ExecuteNonQuery(connection, CommandType.Text, sql, parameters);
        }


        /// <summary>
        /// Removes every player link of one ad. A false result means the ad had no links, not that
        /// the delete failed.
        /// </summary>
        public bool CleanPlayers(string adId, DbConnection connection)
        {
            string sql = "delete from ad_player_ref " +
                " where adId = @adId";
            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@adId",DbType.String,64,adId)
			};

            return 0 < DbHelper.ExecuteNonQuery(connection, CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// Removes the player links of every ad in a list by selecting those ads' ids from the ad
        /// table. It must run before DeleteByAdListId: once the ads are gone, the subquery finds no
        /// ids and the links stay.
        /// </summary>
        public bool CleanPlayersByAdListId(string adListId, DbConnection connection)
        {
            string sql = "delete from ad_player_ref " +
                " where adId in (select id from ad where adListId=@adListId )";
            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@adListId",DbType.String,64,adListId)
			};

            return 0 < DbHelper.ExecuteNonQuery(connection, CommandType.Text, sql, parameters);
        }

        /// <summary>
        /// Returns ids of player rows whose deviceId appears in a checked program_send row for a
        /// program whose program_content text contains adListId. The match is a plain substring
        /// LIKE that accepts the id anywhere in the content, whereas FindDeviceIds requires the
        /// adListId="..." form.
        /// </summary>
        public List<string> FindPlayerIds(string adListId, DbConnection connection)
        {
            string sql = "select * from player where deviceId in("
                + "select DISTINCT deviceId from program_send where checkState = 'checked' and programId in " +
                "(select DISTINCT programId from program_content where content like CONCAT('%',@adListId,'%'))"
                + ")";

            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@adListId",DbType.String,500,adListId)
			};
            List<string> list = new List<string>();
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, sql, parameters))
            {
                while (reader.Read())
                {
                    // The player table's id column is collected, not deviceId, so a device with
                    // several player rows contributes each of them.
                    list.Add(reader["id"].ToString());
                }
            }
            return list;
        }

        /// <summary>
        /// Sets one ad's state to any string the caller chooses, without touching the check,
        /// uncheck or resubmit stamps. Returns true only when exactly one row was affected.
        /// </summary>
        public bool SetState(string id, string state, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update ad set ");
            strSql.Append("state=@state ");
            strSql.Append("where id = @id");

            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@state",DbType.String,16,state),
				DbHelper.MakeInParameter("@id",DbType.String,64,id)
			};

            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// Deletes every ad in a list. Returns true when at least one ad was removed and false for
        /// an empty or unknown list.
        /// </summary>
        public bool DeleteByAdListId(string adListId, DbConnection connection)
        {
            string sql = "delete  from ad where adListId=@adListId ";
            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@adListId",DbType.String,64,adListId)
			};

            return 0 < DbHelper.ExecuteNonQuery(connection, CommandType.Text, sql, parameters);
        }



        /// <summary>
        /// Returns the checked ads of one list whose date span overlaps the requested span, in the
        /// same order as FindByAdListId.
        /// </summary>
        public List<AdModel> FindAdToPlay(string adListId, string deviceId, DateTime beginDate, DateTime endDate, DbConnection connection)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from ad where adListID = @adListID ");
            // Two spans overlap when each one starts no later than the other ends, with inclusive
            // endpoints. For example, an ad running days 1 to 10 against a request for days 5 to
            // 20 passes, since 1 ≤ 20 and 10 ≥ 5. An ad ending on day 4 fails the second test.
            strSql.Append("and (beginDate <= @endDate and endDate >= @beginDate ) ");
            // Only ads in state checked qualify, so ads that are unchecked or checkfailed never
            // reach playback through this query.
            strSql.Append("and state=@state  order by rIndex, priority desc, beginDate  ");

            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@adListID",DbType.String,64,adListId),
				DbHelper.MakeInParameter("@beginDate",DbType.Date,64,beginDate),
                DbHelper.MakeInParameter("@endDate",DbType.Date,64,endDate),
                DbHelper.MakeInParameter("@state",DbType.String,64,"checked"),
			};
            List<AdModel> list = new List<AdModel>();
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, strSql.ToString(), parameters))
            {
                while (reader.Read())
                {
                    // Same column mapping as FindByAdListId, including the DateTime.Now fallback
                    // for empty dates and the numeric parses that throw on empty values.
                    AdModel model = new AdModel();
                    model.AdListId = reader["adListId"].ToString();
                    model.Bak0 = reader["bak0"].ToString();
                    model.Bak1 = reader["bak1"].ToString();
                    model.BeginDate = string.IsNullOrEmpty(reader["beginDate"].ToString()) ? DateTime.Now : DateTime.Parse(reader["beginDate"].ToString());
                    model.BeginTime = string.IsNullOrEmpty(reader["beginTime"].ToString()) ? DateTime.Now : DateTime.Parse(reader["beginTime"].ToString());
                    model.State = reader["state"].ToString();
                    model.CheckTime = string.IsNullOrEmpty(reader["checkTime"].ToString()) ? DateTime.Now : DateTime.Parse(reader["checkTime"].ToString());
                    model.CheckUserId = reader["checkUserId"].ToString();
                    model.EndDate = string.IsNullOrEmpty(reader["endDate"].ToString()) ? DateTime.Now : DateTime.Parse(reader["endDate"].ToString());
                    model.Id = reader["id"].ToString();
                    model.IsTiming = reader["isTiming"].ToString() == "y";
                    model.Length = double.Parse(reader["length"].ToString());
                    model.ModifyTime = string.IsNullOrEmpty(reader["modifyTime"].ToString()) ? DateTime.Now : DateTime.Parse(reader["modifyTime"].ToString());
                    model.ModifyUserId = reader["modifyUserId"].ToString();
                    model.Name = reader["name"].ToString();
                    model.Path = reader["path"].ToString();
                    model.Priority = int.Parse(reader["priority"].ToString());
                    model.ResubmitTime = string.IsNullOrEmpty(reader["resubmitTime"].ToString()) ? DateTime.Now : DateTime.Parse(reader["resubmitTime"].ToString());
                    model.ResubmitUserId = reader["resubmitUserId"].ToString();
                    model.SendTime = string.IsNullOrEmpty(reader["sendTime"].ToString()) ? DateTime.Now : DateTime.Parse(reader["sendTime"].ToString());
                    model.SendUserId = reader["sendUserId"].ToString();
                    model.UncheckTime = string.IsNullOrEmpty(reader["uncheckTime"].ToString()) ? DateTime.Now : DateTime.Parse(reader["uncheckTime"].ToString());
                    model.Type = reader["type"].ToString();
                    model.UncheckUserId = reader["uncheckUserId"].ToString();
                    model.Volume = int.Parse(reader["volume"].ToString());

                    list.Add(model);
                }
            }
            return list;
        }

        /// <summary>
        /// Finds distinct device ids that have a checked program_send row for a program whose
        /// content names the adListId of any of the given ads. It first loads the ads with
        /// findByIds to learn their list ids, then runs one query with a UNION ALL branch per ad.
        /// </summary>
        public List<string> FindDeviceIds(List<string> adIds, DbConnection connection)
        {
            List<string> deviceIds = new List<string>();
            // With no input ids, or ids that match no ad, the method returns an empty list without
            // running the device query.
            if (adIds.Count == 0)
            {
                return deviceIds;
            }
            List<AdModel> lst = findByIds(adIds, connection);
            if (lst.Count == 0)
            {
                return deviceIds;
            }
            string sql = "";
            List<DbParameter> parameters = new List<DbParameter>();
            // index numbers the parameters @adListId0, @adListId1 and so on, so each branch binds
            // its own value. Several ads in the same list repeat that value in separate branches.
            int index = 0;
            foreach (AdModel m in lst)
            {
                // The LIKE pattern wraps the id as adListId="<id>", so only content that carries
                // the id in that attribute form matches, not every occurrence of the text.
                string s = string.Format(" UNION ALL select DISTINCT deviceId from program_send where checkstate='checked' and programId in (select DISTINCT programId from program_content where content like CONCAT('%adListId=\"',@adListId{0},'\"%'))  ", index);
                parameters.Add(DbHelper.MakeInParameter("@adListId" + index, DbType.String, 64, m.AdListId));
                index++;
                sql += s;
            }
            // Every branch starts with " UNION ALL ", so removing that prefix once leaves a valid
            // query. With two ads, " UNION ALL select …@adListId0… UNION ALL select …@adListId1…"
            // becomes "select …@adListId0… UNION ALL select …@adListId1…".
            sql = sql.Substring(" UNION ALL ".Length);

            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, sql, parameters.ToArray()))
            {
                while (reader.Read())
                {
                    string deviceId = reader["deviceId"].ToString();
                    // UNION ALL keeps duplicates across branches, so empty ids are dropped and
                    // repeats are filtered here. Results keep first-seen order.
                    if (string.IsNullOrEmpty(deviceId))
                    {
                        continue;
                    }
                    if (deviceIds.Contains(deviceId))
                    {
                        continue;
                    }
                    deviceIds.Add(deviceId);
                }
            }
            return deviceIds;
        }


        /// <summary>
        /// Loads full ad rows for a set of ids, using the same comma-join and FIND_IN_SET match as
        /// the batch updates. Rows come back in no guaranteed order, ids with no row are simply
        /// absent, and an empty list matches nothing.
        /// </summary>
        public List<AdModel> findByIds(List<string> adIds, DbConnection connection)
        {
            string sql = "select * from ad where FIND_IN_SET(id, @adIds)";
            DbParameter[] parameters = {
				DbHelper.MakeInParameter("@adIds", DbType.String, 1000, String.Join(",", adIds.ToArray()))
			};
            List<AdModel> list = new List<AdModel>();
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, sql, parameters))
            {
                while (reader.Read())
                {
                    // Same column mapping as FindByAdListId, with the same empty-date fallback and
                    // the same throwing numeric parses.
                    AdModel model = new AdModel();
                    model.AdListId = reader["adListId"].ToString();
                    model.Bak0 = reader["bak0"].ToString();
                    model.Bak1 = reader["bak1"].ToString();
                    model.BeginDate = string.IsNullOrEmpty(reader["beginDate"].ToString()) ? DateTime.Now : DateTime.Parse(reader["beginDate"].ToString());
                    model.BeginTime = string.IsNullOrEmpty(reader["beginTime"].ToString()) ? DateTime.Now : DateTime.Parse(reader["beginTime"].ToString());
                    model.State = reader["state"].ToString();
                    model.CheckTime = string.IsNullOrEmpty(reader["checkTime"].ToString()) ? DateTime.Now : DateTime.Parse(reader["checkTime"].ToString());
                    model.CheckUserId = reader["checkUserId"].ToString();
                    model.EndDate = string.IsNullOrEmpty(reader["endDate"].ToString()) ? DateTime.Now : DateTime.Parse(reader["endDate"].ToString());
                    model.Id = reader["id"].ToString();
                    model.IsTiming = reader["isTiming"].ToString() == "y";
                    model.Length = double.Parse(reader["length"].ToString());
                    model.ModifyTime = string.IsNullOrEmpty(reader["modifyTime"].ToString()) ? DateTime.Now : DateTime.Parse(reader["modifyTime"].ToString());
                    model.ModifyUserId = reader["modifyUserId"].ToString();
                    model.Name = reader["name"].ToString();
                    model.Path = reader["path"].ToString();
                    model.Priority = int.Parse(reader["priority"].ToString());
                    model.ResubmitTime = string.IsNullOrEmpty(reader["resubmitTime"].ToString()) ? DateTime.Now : DateTime.Parse(reader["resubmitTime"].ToString());
                    model.ResubmitUserId = reader["resubmitUserId"].ToString();
                    model.SendTime = string.IsNullOrEmpty(reader["sendTime"].ToString()) ? DateTime.Now : DateTime.Parse(reader["sendTime"].ToString());
                    model.SendUserId = reader["sendUserId"].ToString();
                    model.UncheckTime = string.IsNullOrEmpty(reader["uncheckTime"].ToString()) ? DateTime.Now : DateTime.Parse(reader["uncheckTime"].ToString());
                    model.Type = reader["type"].ToString();
                    model.UncheckUserId = reader["uncheckUserId"].ToString();
                    model.Volume = int.Parse(reader["volume"].ToString());

                    list.Add(model);
                }
            }
            return list;

        }
    }
}
