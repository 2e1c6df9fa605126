/*
 * Reads and writes the wifiboardsend table and its history table wifiboardsendhis through DbHelper
 * on a connection the caller supplies. Add batches several send records into one multi-row INSERT.
 * Get, GetAll and GetScala query wifiboardsend, and Update changes a record's name and send time.
 * MoveToHis writes a history row and, in the same transaction, deletes that mac's older
 * wifiboardsend rows. AddHis, GetHis, GetRecentHis and UpdateHis add, list, fetch and amend
 * history rows directly. The paged queries run a separate count and return it through total.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using RendaDex.DBUtility;
using RendaDex.Media.Model.DB;

namespace RendaDex.Media.DBDAO
{
    public class WifiBoardSendDAO : BaseDAO, RendaDex.Media.IDAO.IWifiBoardSendDAO
    {

        public WifiBoardSend Get(DbConnection conn, int id)
        {
            // id is an int, so formatting it into the SQL text yields only digits. FillObject maps
            // the reader's row to a WifiBoardSend.
            string sql = string.Format("SELECT * FROM wifiboardsend WHERE id = {0}", id);
            using (DbDataReader reader = DbHelper.ExecuteReader(conn, CommandType.Text, PrepareSql(sql)))
            {
                return FillObject<WifiBoardSend>(reader);
            }
        }

        public int Add(DbConnection conn, IList<WifiBoardSend> models)
        {
            // A null or empty list returns 0 without sending any statement.
            if (models == null || models.Count == 0) return 0;
            StringBuilder sql = new StringBuilder(@"
INSERT INTO wifiboardsend(cmdid,mac,name,createtime,sendtime,programid,programname,thumbnail,pattern,synchronizecontents,refreshside)
VALUES ");
            // index keeps each row's placeholders distinct, giving 11 parameters per model. The
            // first model uses @cmdid0, @mac0 and so on, and the second uses @cmdid1.
            int index = 0;
            List<DbParameter> d_params = new List<DbParameter>();
            foreach (var model in models)
            {
                // Each tuple ends with a comma, so after the loop the text has one comma too many.
                sql.AppendFormat("( @cmdid{0}, @mac{0}, @name{0},@createtime{0}, @sendtime{0}, @programid{0}, @programname{0}, @thumbnail{0}, @pattern{0}, @synchronizecontents{0}, @refreshside{0}),", index);
                DbParameter p_cmdid = DbHelper.MakeInParameter("@cmdid" + index, DbType.String, 20, model.cmdid);
                DbParameter p_mac = DbHelper.MakeInParameter("@mac" + index, DbType.String, 0, model.mac);
                DbParameter p_name = DbHelper.MakeInParameter("@name" + index, DbType.String, 0, model.name);
                DbParameter p_createtime = DbHelper.MakeInParameter("@createtime" + index, DbType.DateTime, 0, model.createtime);
                DbParameter p_sendtime = DbHelper.MakeInParameter("@sendtime" + index, DbType.DateTime, 0, model.sendtime);
                DbParameter p_programid = DbHelper.MakeInParameter("@programid" + index, DbType.String, 0, model.programid);
                DbParameter p_programname = DbHelper.MakeInParameter("@programname" + index, DbType.String, 0, model.programname);
                DbParameter p_thumbnail = DbHelper.MakeInParameter("@thumbnail" + index, DbType.String, 0, model.thumbnail);
                DbParameter p_pattern = DbHelper.MakeInParameter("@pattern" + index, DbType.Int32, 0, model.pattern);
                DbParameter p_synchronizecontents = DbHelper.MakeInParameter("@synchronizecontents" + index, DbType.Int32, 0, model.synchronizecontents);
                DbParameter p_refreshside = DbHelper.MakeInParameter("@refreshside" + index, DbType.String, 10, model.refreshside);

                d_params.AddRange(new DbParameter[] { p_cmdid, p_mac, p_name, p_createtime, p_sendtime,p_programid,p_programname,p_thumbnail,p_pattern,p_synchronizecontents, p_refreshside});
                index++;
            }
            // Replaces the comma after the last tuple with a space to close the VALUES list. For
            // two models, the text then ends in "@refreshside1) ".
            sql[sql.Length - 1] = ' ';
            // One round trip inserts every model, and the result is the affected-row count, for
            // example 2 for two models.
            return DbHelper.ExecuteNonQuery(conn, CommandType.Text, sql.ToString(), d_params.ToArray());
        }

        public int MoveToHis(DbConnection conn, WifiBoardSendHis model)
        {
            // The connection must already be open, because BeginTransaction is called on it
            // directly.
            var cmd = conn.CreateCommand();
            var transaction = conn.BeginTransaction();
            cmd.Transaction = transaction;
            try
            {
                // Both statements run as one command inside the transaction, so the history insert
                // and the delete commit or roll back together. The delete removes every
                // wifiboardsend row for this mac whose createtime is earlier than the model's
                // updatetime.
                string sql = @"
INSERT INTO wifiboardsendhis(mac,name,programid,programname,snapshot,sendtime,updatetime,sender,state,remark,synchronizecontents,refreshside) VALUES
(@mac, @name, @programid, @programname, @snapshot, @sendtime, @updatetime, @sender, @state, @remark,@synchronizecontents,@side);
DELETE FROM wifiboardsend WHERE mac=@mac AND createtime < @updatetime;";
                DbParameter p_mac = DbHelper.MakeInParameter("@mac", DbType.String, 0, model.mac);
                DbParameter p_name = DbHelper.MakeInParameter("@name", DbType.String, 0, model.name);
                DbParameter p_programid = DbHelper.MakeInParameter("@programid", DbType.String, 0, model.programid);
                DbParameter p_programname = DbHelper.MakeInParameter("@programname", DbType.String, 0, model.programname);
                DbParameter p_snaphot = DbHelper.MakeInParameter("@snapshot", DbType.Binary, 0, model.snapshot);
                DbParameter p_sendTime = DbHelper.MakeInParameter("@sendtime", DbType.DateTime, 0, model.sendtime);
                DbParameter p_updateTime = DbHelper.MakeInParameter("@updatetime", DbType.DateTime, 0, model.updatetime);
                DbParameter p_sender = DbHelper.MakeInParameter("@sender", DbType.String, 0, model.sender);
                DbParameter p_state = DbHelper.MakeInParameter("@state", DbType.Int32, 0, model.state);
                DbParameter p_remark = DbHelper.MakeInParameter("@remark", DbType.String, 0, model.remark);
                DbParameter p_sync = DbHelper.MakeInParameter("@synchronizecontents", DbType.Int32, 0, model.synchronizecontents);
                DbParameter p_side = DbHelper.MakeInParameter("@side", DbType.String,10,model.refreshside);
                cmd.CommandText = sql;
                cmd.CommandType = CommandType.Text;
                cmd.Parameters.AddRange(new DbParameter[] { p_mac, p_name, p_programid, p_programname, p_snaphot, p_sendTime, p_updateTime, p_sender, p_state, p_remark,p_sync,p_side });
                // result is the affected-row count that the provider reports for the two-statement
                // batch.
                var result = cmd.ExecuteNonQuery();
                transaction.Commit();
                return result;

            }
            catch (Exception ex)
            {
                // Any failure is logged and rolled back, and the method then returns 0 instead of
                // rethrowing, so callers see 0 rather than an exception.
                nlog.Error(ex);
                nlog.Info("移动到wifiboardsendhis执行失败");
                transaction.Rollback();
            }
            finally {
                // The transaction and the command are disposed on both the success path and the
                // failure path.
                transaction.Dispose();
                cmd.Dispose();
            }

            return 0;
        }

        public int AddHis(DbConnection conn, WifiBoardSendHis model)
        {
            // Unlike MoveToHis, this insert leaves refreshside to the table default, deletes no
            // wifiboardsend rows and runs outside any transaction.
            string sql = @"
INSERT INTO wifiboardsendhis(mac,name,programid,programname,snapshot,sendtime,updatetime,sender,state,remark,synchronizecontents) VALUES
(@mac, @name, @programid, @programname, @snapshot, @sendtime, @updatetime, @sender, @state, @remark,@synchronizecontents);";
            DbParameter p_mac = DbHelper.MakeInParameter("@mac", DbType.String, 0, model.mac);
            DbParameter p_name = DbHelper.MakeInParameter("@name", DbType.String, 0, model.name);
            DbParameter p_programid = DbHelper.MakeInParameter("@programid", DbType.String, 0, model.programid);
            DbParameter p_programname = DbHelper.MakeInParameter("@programname", DbType.String, 0, model.programname);
            DbParameter p_snaphot = DbHelper.MakeInParameter("@snapshot", DbType.Binary, 0, model.snapshot);
            DbParameter p_sendTime = DbHelper.MakeInParameter("@sendtime", DbType.DateTime, 0, model.sendtime);
            DbParameter p_updateTime = DbHelper.MakeInParameter("@updatetime", DbType.DateTime, 0, model.updatetime);
            DbParameter p_sender = DbHelper.MakeInParameter("@sender", DbType.String, 0, model.sender);
            DbParameter p_state = DbHelper.MakeInParameter("@state", DbType.Int32, 0, model.state);
            DbParameter p_remark = DbHelper.MakeInParameter("@remark", DbType.String, 0, model.remark);
            DbParameter p_sync = DbHelper.MakeInParameter("@synchronizecontents", DbType.Int32, 0, model.synchronizecontents);
            return DbHelper.ExecuteNonQuery(conn, CommandType.Text, sql, p_mac, p_name, p_programid, p_programname, p_snaphot, p_sendTime, p_updateTime, p_sender, p_state, p_remark,p_sync);
        }
        public int Delete(DbConnection conn, string mac)
        {
            // Removes every wifiboardsend row for the mac, whatever its times.
            string sql = @"DELETE FROM wifiboardsend WHERE mac=@mac";
            DbParameter p_mac = DbHelper.MakeInParameter("@mac", DbType.String, 0, mac);
            return DbHelper.ExecuteNonQuery(conn, CommandType.Text, sql, p_mac);
        }

        public IList<WifiBoardSend> Get(DbConnection conn, string mac, DateTime starttime, DateTime endtime, int start, int limit, out int total)
        {
            // The count applies the same mac and createtime range as the page query, so total is
            // the number of matches across all pages. BETWEEN includes both endpoints.
            string sqlCount = "SELECT count(1) FROM wifiboardsend wsend WHERE mac = @mac AND wsend.createtime BETWEEN @starttime AND @endtime";
            // Rows come newest first by createtime. @start is the offset and @limit the row count,
            // so start 0 with limit 20 returns the 20 most recent matches.
            string sql = @"SELECT id,mac,name,createtime,sendtime,programid,programname,synchronizecontents,thumbnail,pattern,refreshside FROM wifiboardsend wsend WHERE mac = @mac AND wsend.createtime BETWEEN @starttime AND @endtime ORDER BY createtime DESC LIMIT @start,@limit;";
            var models = new List<WifiBoardSend>();
            DbParameter p_mac = DbHelper.MakeInParameter("@mac", DbType.String, 0, mac);
            DbParameter p_starttime = DbHelper.MakeInParameter("@starttime", DbType.DateTime, 0, starttime);
            DbParameter p_endtime = DbHelper.MakeInParameter("@endtime", DbType.DateTime, 0, endtime);
            DbParameter p_start = DbHelper.MakeInParameter("@start", DbType.Int32, 0, start);
            DbParameter p_limit = DbHelper.MakeInParameter("@limit", DbType.Int32, 0, limit);

            total = Convert.ToInt32(DbHelper.ExecuteScalar(conn, CommandType.Text, PrepareSql(sqlCount), p_mac, p_starttime, p_endtime));
            using (DbDataReader reader = DbHelper.ExecuteReader(conn, CommandType.Text, PrepareSql(sql), p_mac, p_starttime, p_endtime, p_start, p_limit))
            {
                // FillCollection's list replaces the empty list created above, and that list is
                // what the method returns.
                models = FillCollection<WifiBoardSend>(reader);
            }
            return models;
        }
        public IList<WifiBoardSend> GetAll(DbConnection conn, DateTime starttime, DateTime endtime, int start, int limit, out int total)
        {
            // There is no ORDER BY, so the page holds rows in whatever order the database returns
            // them.
            string sql = @"SELECT * FROM wifiboardsend wsend WHERE wsend.createtime BETWEEN @starttime AND @endtime LIMIT @start,@limit;";
            var models = new List<WifiBoardSend>();
            DbParameter p_starttime = DbHelper.MakeInParameter("@starttime", DbType.DateTime, 0, starttime);
            DbParameter p_endtime = DbHelper.MakeInParameter("@endtime", DbType.DateTime, 0, endtime);
            DbParameter p_start = DbHelper.MakeInParameter("@start", DbType.Int32, 0, start);
            DbParameter p_limit = DbHelper.MakeInParameter("@limit", DbType.Int32, 0, limit);

            // GetTotal receives the same createtime range, so total matches the page filter
            // without its LIMIT.
            total = GetTotal(conn, "wifiboardsend", "createtime BETWEEN @starttime AND @endtime", p_starttime, p_endtime);
            using (DbDataReader reader = DbHelper.ExecuteReader(conn, CommandType.Text, PrepareSql(sql), p_starttime, p_endtime, p_start, p_limit))
            {
                models = FillCollection<WifiBoardSend>(reader);
            }
            return models;
        }
        public IList<WifiBoardSendHis> GetHis(DbConnection conn, string name, DateTime starttime, DateTime endtime, int start, int limit, out int total)
        {
            StringBuilder sql = new StringBuilder("SELECT * FROM wifiboardsendhis his WHERE his.updatetime BETWEEN @starttime AND @endtime ");
            List<DbParameter> d_params = new List<DbParameter>();
            // The name filter is added only for a non-empty name; otherwise the page covers every
            // history row in the time range.
            if (!string.IsNullOrEmpty(name))
            {
                // The format string has no placeholder, so only the fixed LIKE text is appended;
                // the value itself is bound as @name.
                sql.AppendFormat("AND name LIKE CONCAT('%', @name,'%')", name);
                d_params.Add(DbHelper.MakeInParameter("@name", DbType.String, 50, name));
            }
            sql.Append(" ORDER BY updatetime DESC LIMIT @start,@limit;");
            DbParameter p_starttime = DbHelper.MakeInParameter("@starttime", DbType.DateTime, 0, starttime);
            DbParameter p_endtime = DbHelper.MakeInParameter("@endtime", DbType.DateTime, 0, endtime);
            DbParameter p_start = DbHelper.MakeInParameter("@start", DbType.Int32, 0, start);
            DbParameter p_limit = DbHelper.MakeInParameter("@limit", DbType.Int32, 0, limit);
            d_params.Add(p_starttime);
            d_params.Add(p_endtime);
            d_params.Add(p_start);
            d_params.Add(p_limit);
            // The count query always refers to @name, so a null name becomes an empty string. The
            // (@name = '' OR ...) test then drops the name condition, which matches the page query
            // leaving out its LIKE when name is empty.
            DbParameter p_totalname = DbHelper.MakeInParameter("@name", DbType.String, 50, name ?? string.Empty);
            total = Convert.ToInt32(DbHelper.ExecuteScalar(conn, CommandType.Text, "SELECT count(1) FROM wifiboardsendhis WHERE updatetime BETWEEN @starttime AND @endtime AND (@name = '' OR name LIKE CONCAT('%', @name,'%'))", p_totalname, p_starttime, p_endtime));
            return FillCollection<WifiBoardSendHis>(conn, CommandType.Text, sql.ToString(), d_params.ToArray());
        }
        public WifiBoardSendHis GetRecentHis(DbConnection conn, string mac, DateTime starttime, DateTime endtime, int start, int limit)
        {
            // A null or empty mac returns null without querying.
            if (string.IsNullOrEmpty(mac)) return null;
            StringBuilder sql = new StringBuilder("SELECT * FROM wifiboardsendhis his WHERE his.updatetime BETWEEN @starttime AND @endtime ");
            sql.Append("AND mac=@mac");
            // LIMIT @start,1 returns at most one row. Start 0 gives the most recent history row in
            // the range for this mac, and start 1 gives the one before it.
            sql.Append(" ORDER BY updatetime DESC LIMIT @start,1;");
            DbParameter p_starttime = DbHelper.MakeInParameter("@starttime", DbType.DateTime, 0, starttime);
            DbParameter p_endtime = DbHelper.MakeInParameter("@endtime", DbType.DateTime, 0, endtime);
            DbParameter p_start = DbHelper.MakeInParameter("@start", DbType.Int32, 0, start);
            DbParameter p_mac = DbHelper.MakeInParameter("@mac", DbType.String, 0, mac);
            // FirstOrDefault gives null when no row matches.
            return FillCollection<WifiBoardSendHis>(conn, CommandType.Text, sql.ToString(), p_starttime, p_endtime, p_start, p_mac).FirstOrDefault();
        }

        public object GetScala(DbConnection conn, string mac)
        {
            // The selected value is the constant 1, so a non-empty result only signals that at
            // least one wifiboardsend row exists for the mac.
            string sql = "SELECT 1 FROM wifiboardsend wsend WHERE mac = @mac";
            DbParameter p_mac = DbHelper.MakeInParameter("@mac", DbType.String, 0, mac);
            return DbHelper.ExecuteScalar(conn, CommandType.Text, sql, p_mac);
        }

        /// <summary>
        ///  更新wifiboardsend 发送时间
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public int Update(DbConnection conn, WifiBoardSend model)
        {
            string sql = string.Format(@"
UPDATE wifiboardsend SET
 name=@name, sendtime=@sendtime 
WHERE mac=@mac ");
            // An id of 0 updates every wifiboardsend row with this mac; any other id narrows the
            // update to that single row.
            if (model.id != 0) {
                sql+=string.Format("AND id=@id", model.id);
            }
            DbParameter p_name = DbHelper.MakeInParameter("@name", DbType.String, 0, model.name);
            DbParameter p_mac = DbHelper.MakeInParameter("@mac", DbType.String, 0, model.mac);
            // @id is always bound, even when the SQL has no id condition.
            DbParameter p_id = DbHelper.MakeInParameter("@id", DbType.Int32, 0, model.id);
            DbParameter p_sendtime = DbHelper.MakeInParameter("@sendtime", DbType.DateTime, 0, model.sendtime);
            return DbHelper.ExecuteNonQuery(conn, CommandType.Text, sql, p_name, p_mac,p_id, p_sendtime);
        }
        /// <summary>
        /// Overwrites name, snapshot, updatetime, state and remark of the history row with this mac
        /// and id, and returns that count.
        /// </summary>
        public int UpdateHis(DbConnection conn, WifiBoardSendHis model)
        {
            // Both mac and id must match. An id whose row has a different mac updates nothing and
            // returns 0. sendtime, sender, programid, synchronizecontents and refreshside are left
            // as stored.
            string sql = @"
UPDATE wifiboardsendhis SET
 name=@name, snapshot=@snapshot, updatetime=@updatetime, state=@state, remark=@remark
WHERE mac=@mac AND id=@id";
            DbParameter p_name = DbHelper.MakeInParameter("@name", DbType.String, 0, model.name);
            DbParameter p_snaphot = DbHelper.MakeInParameter("@snapshot", DbType.Binary, 0, model.snapshot);
            DbParameter p_updateTime = DbHelper.MakeInParameter("@updatetime", DbType.DateTime, 0, model.updatetime);
            DbParameter p_state = DbHelper.MakeInParameter("@state", DbType.Int32, 0, model.state);
            DbParameter p_remark = DbHelper.MakeInParameter("@remark", DbType.String, 0, model.remark);
            DbParameter p_mac = DbHelper.MakeInParameter("@mac", DbType.String, 0, model.mac);
            DbParameter p_id = DbHelper.MakeInParameter("@id", DbType.Int32, 0, model.id);
            return DbHelper.ExecuteNonQuery(conn, CommandType.Text, sql, p_name, p_snaphot, p_updateTime, p_state, p_remark, p_mac,p_id);
        }
    }
}
