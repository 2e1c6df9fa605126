/*
 * Stores and queries the program send plans for playback devices in the MySQL tables program_send
 * and program_send_log, and moves each plan through its review states. Every insert writes a log
 * row first and then the matching plan row, so the log keeps a record of each send and Add can
 * tell whether a program was sent before. The read methods pick plans for a device by review
 * state, type, priority and time window. GetCurrentProgram reads the downloadStatus codes that
 * UpdateDownLoadStatus writes. Every method runs its statements through DbHelper on the connection
 * the caller passes in, and no method opens a transaction of its own.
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
    /// Data access for program_send. It inherits NewID and PrepareSql from BaseDAO and has no state
    /// of its own, so one instance can serve any number of connections.
    /// </summary>
    public class ProgramSendDAO : BaseDAO, IProgramSendDAO
    {
        /// <summary>
        /// Single-row insert used only by Add, listing 22 columns. The column names that need it
        /// are backtick-quoted so MySQL reads them as identifiers. It refers to ?account, ?userName
        /// and ?isProgramAlreadySend nowhere, even though Add passes those parameters too.
        /// </summary>
        private const string SQL_ADD = "insert into program_send(id,programId,`name`,deviceId,`type`,sendState,checkState,`len`,beginTime,endTime,sendUserId,checkUserId,uncheckUserId,cancelUserId,sendTime,checkTime,uncheckTime,cancelTime,data,priority,`order`,batch) values(?id,?programId,?name,?deviceId,?type,?sendState,?checkState,?len,?beginTime,?endTime,?sendUserId,?checkUserId,?uncheckUserId,?cancelUserId,?sendTime,?checkTime,?uncheckTime,?cancelTime,?data,?priority,?order,?batch)";
        /// <summary>
        /// Inserts one plan and returns its new id, or an empty string when the program_send insert
        /// does not report exactly one affected row. The model is changed as a side effect:
        /// isProgramAlreadySend is set before anything is written.
        /// </summary>
        public string Add(Media.Model.DB.ProgramSendModel model, DbConnection connection)
        {

            //判断是否已经发送过节目
            string sql = "select count(id) from program_send_log where programId=?programId";
            var countParams = new DbParameter[]
                {
                    DbHelper.MakeInParameter("?programId", DbType.String, 50, model.ProgramId),
                };
            // COUNT always returns one numeric value, even when nothing matches, so the scalar's
            // text can be parsed directly. When no log row exists for the program, the count is 0.
            int sendCount = int.Parse(DbHelper.ExecuteScalar(connection, CommandType.Text, sql, countParams).ToString());
            // The log table is the history of earlier sends. For example, two earlier log rows for
            // the same ProgramId give sendCount 2 and the flag "y", while none gives "n". The flag
            // is written into the new log row below.
            if (sendCount > 0)
            {
                model.isProgramAlreadySend = "y";
            }
            else
            {
                model.isProgramAlreadySend = "n";
            }

            // One id is shared by the log row and the plan row, which keeps the two rows of a
            // single Add linked by id.
            var xid = NewID();
            // The same parameter array feeds both inserts. The first 22 parameters match the
            // columns of both tables. The last three are referenced only by the log insert's SQL.
            var xparams = new DbParameter[]
                {
                    DbHelper.MakeInParameter("?id", DbType.String, 50, xid),
                    DbHelper.MakeInParameter("?programId", DbType.String, 50, model.ProgramId),
                    DbHelper.MakeInParameter("?name", DbType.String, 50, model.Name),
                    DbHelper.MakeInParameter("?deviceId", DbType.String, 50, model.DeviceId),
                    DbHelper.MakeInParameter("?type", DbType.String, 50, model.Type),
                    DbHelper.MakeInParameter("?sendState", DbType.String, 50, model.SendState),
                    DbHelper.MakeInParameter("?checkState", DbType.String, 50, model.CheckState),
                    DbHelper.MakeInParameter("?len", DbType.Int32, 50, model.Len),
                    DbHelper.MakeInParameter("?beginTime", DbType.DateTime, 50, model.BeginTime),
                    DbHelper.MakeInParameter("?endTime", DbType.DateTime, 50, model.EndTime),
                    DbHelper.MakeInParameter("?sendUserId", DbType.String, 50, model.SendUserId),
                    DbHelper.MakeInParameter("?checkUserId", DbType.String, 50, model.CheckUserId),
                    DbHelper.MakeInParameter("?uncheckUserId", DbType.String, 50, model.UncheckUserId),
                    DbHelper.MakeInParameter("?cancelUserId", DbType.String, 50, model.CancelUserId),
                    DbHelper.MakeInParameter("?sendTime", DbType.DateTime, 50, model.SendTime),
                    DbHelper.MakeInParameter("?checkTime", DbType.DateTime, 50, model.CheckTime),
                    DbHelper.MakeInParameter("?uncheckTime", DbType.DateTime, 50, model.UncheckTime),
                    DbHelper.MakeInParameter("?cancelTime", DbType.DateTime, 50, model.CancelTime),
                    DbHelper.MakeInParameter("?data", DbType.String, 4096, model.Data),
                    DbHelper.MakeInParameter("?priority", DbType.Int32, 50, model.Priority),
                    DbHelper.MakeInParameter("?order", DbType.Int32, 4096, model.Order),
                    DbHelper.MakeInParameter("?batch", DbType.String, 4096, model.Batch),

                    DbHelper.MakeInParameter("?account", DbType.String, 4096, model.Account),
                    DbHelper.MakeInParameter("?userName", DbType.String, 4096, model.UserName),
                    DbHelper.MakeInParameter("?isProgramAlreadySend", DbType.String, 4096, model.isProgramAlreadySend),

                };

            //1.添加发送日志信息
            var logSql = "insert into program_send_log(id,programId,`name`,deviceId,`type`,sendState,checkState,`len`,beginTime,endTime,sendUserId,checkUserId,uncheckUserId,cancelUserId,sendTime,checkTime,uncheckTime,cancelTime,data,priority,`order`,batch,account,userName,isProgramAlreadySend) values(?id,?programId,?name,?deviceId,?type,?sendState,?checkState,?len,?beginTime,?endTime,?sendUserId,?checkUserId,?uncheckUserId,?cancelUserId,?sendTime,?checkTime,?uncheckTime,?cancelTime,?data,?priority,?order,?batch,?account,?userName,?isProgramAlreadySend)";
            // The log row is written before the plan row. Its affected-row count is ignored, and
            // only the plan insert decides the return value.
            DbHelper.ExecuteNonQuery(connection, CommandType.Text, logSql, xparams);
            //2.添加程序发送计划数据
            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, SQL_ADD, xparams) ? xid : string.Empty;
        }

        /// <summary>
        /// Empties both tables unconditionally, with the log first and the plans second. After this
        /// call every later Add flags its program "n", because the log is empty.
        /// </summary>
        public void DeleteAllProgramSendLog(DbConnection connection)
        {
            DbHelper.ExecuteNonQuery(connection, CommandType.Text, "DELETE FROM program_send_log");
            DbHelper.ExecuteNonQuery(connection, CommandType.Text, "DELETE FROM program_send ");
        }

        /// <summary>
        /// 从节目发送记录中查询所有节目ID（已经发送过节目的列表）
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<string> GetAllProgramSendLogProgramId(DbConnection connection)
        {
            // Program ids found in the send log, returned as a list of strings with no duplicates.
            List<string> list = new List<string>();
            // DISTINCT removes repeated ids. The `<>''` test drops empty ids, and under SQL
            // comparison rules it drops NULL ids as well.
            using (var reader = DbHelper.ExecuteReader(
                    connection,
                    CommandType.Text, "select DISTINCT programId from program_send_log WHERE programId<>''"
                  ))
            {
                while (reader.Read())
                {
                    list.Add(reader["programId"].ToString());
                }
            }
            return list;
        }

        /// <summary>
        /// Batch form of Add. It builds one multi-row INSERT for each table and runs both with a
        /// single shared parameter list. Nothing is returned, and isProgramAlreadySend is written
        /// from whatever each model already holds, with no log lookup. The list must hold at least
        /// one model, because the VALUES clause is made only from its entries.
        /// </summary>
        public void AddS(List<ProgramSendModel> modelS, DbConnection connection)
        {
            StringBuilder sqlSb = new StringBuilder();
            StringBuilder sqlSbLog = new StringBuilder();
            sqlSb.Append(" insert into program_send ");
            sqlSbLog.Append(" insert into program_send_log ");
            // Column list for program_send, which must line up position by position with the 22
            // values in each row string below.
            var sendColumns = "(id,programId,`name`,deviceId,type,sendState,checkState,len,beginTime,endTime,sendUserId,checkUserId,uncheckUserId,cancelUserId,sendTime,checkTime,uncheckTime,cancelTime,`data`,priority,`order`,batch)";
            sqlSb.Append(sendColumns);

            // The log column list is the plan list plus three trailing columns. Each log row
            // string is therefore the plan row string with three extra placeholders added at the
            // end.
            var sendLogColumns = "(id,programId,`name`,deviceId,type,sendState,checkState,len,beginTime,endTime,sendUserId,checkUserId,uncheckUserId,cancelUserId,sendTime,checkTime,uncheckTime,cancelTime,`data`,priority,`order`,batch,account,userName,isProgramAlreadySend)";
            sqlSbLog.Append(sendLogColumns);
            var xparams = new List<DbParameter>();
            var sqlArgs = new List<string>();
            var sqlArgsLog = new List<string>();
            for (int i = 0; i < modelS.Count; i++)
            {
                var model = modelS[i];
                // Ids come from MySQL UUID() rather than NewID. Every UUID() call produces a fresh
                // value, so a model's plan row and log row get different ids, unlike in Add.
                // Parameter names carry the row index: for i = 2 the row uses ?programId2, ?name2
                // and so on, which keeps the rows' values apart within one statement.
                var row = string.Format("UUID(),?programId{0},?name{0},?deviceId{0},?type{0},?sendState{0},?checkState{0},?len{0},?beginTime{0},?endTime{0},?sendUserId{0},?checkUserId{0},?uncheckUserId{0},?cancelUserId{0},?sendTime{0},?checkTime{0},?uncheckTime{0},?cancelTime{0},?data{0},?priority{0},?order{0},?batch{0}", i);
                sqlArgs.Add("(" + row + ")");
                // Wraps the shared row text and adds the index-suffixed account, userName and
                // isProgramAlreadySend placeholders. With i = 0 this produces
                // "(UUID(),?programId0,…,?batch0,?account0,?userName0,?isProgramAlreadySend0)".
                sqlArgsLog.Add(string.Format("({0},?account{1},?userName{1},?isProgramAlreadySend{1})", row, i));

                // All 25 parameters for the row are added, including the three that only the log
                // statement uses. The plan statement receives them too but never refers to them.
                xparams.Add(DbHelper.MakeInParameter("?programId" + i, DbType.String, 50, model.ProgramId));
                xparams.Add(DbHelper.MakeInParameter("?name" + i, DbType.String, 50, model.Name));
                xparams.Add(DbHelper.MakeInParameter("?deviceId" + i, DbType.String, 50, model.DeviceId));
                xparams.Add(DbHelper.MakeInParameter("?type" + i, DbType.String, 50, model.Type));
                xparams.Add(DbHelper.MakeInParameter("?sendState" + i, DbType.String, 50, model.SendState));
                xparams.Add(DbHelper.MakeInParameter("?checkState" + i, DbType.String, 50, model.CheckState));
                xparams.Add(DbHelper.MakeInParameter("?len" + i, DbType.Int32, 50, model.Len));
                xparams.Add(DbHelper.MakeInParameter("?beginTime" + i, DbType.DateTime, 50, model.BeginTime));
                xparams.Add(DbHelper.MakeInParameter("?endTime" + i, DbType.DateTime, 50, model.EndTime));
                xparams.Add(DbHelper.MakeInParameter("?sendUserId" + i, DbType.String, 50, model.SendUserId));
                xparams.Add(DbHelper.MakeInParameter("?checkUserId" + i, DbType.String, 50, model.CheckUserId));
                xparams.Add(DbHelper.MakeInParameter("?uncheckUserId" + i, DbType.String, 50, model.UncheckUserId));
                xparams.Add(DbHelper.MakeInParameter("?cancelUserId" + i, DbType.String, 50, model.CancelUserId));
                xparams.Add(DbHelper.MakeInParameter("?sendTime" + i, DbType.DateTime, 50, model.SendTime));
                xparams.Add(DbHelper.MakeInParameter("?checkTime" + i, DbType.DateTime, 50, model.CheckTime));
                xparams.Add(DbHelper.MakeInParameter("?uncheckTime" + i, DbType.DateTime, 50, model.UncheckTime));
                xparams.Add(DbHelper.MakeInParameter("?cancelTime" + i, DbType.DateTime, 50, model.CancelTime));
                xparams.Add(DbHelper.MakeInParameter("?data" + i, DbType.String, 4096, model.Data));
                xparams.Add(DbHelper.MakeInParameter("?priority" + i, DbType.Int32, 50, model.Priority));
                xparams.Add(DbHelper.MakeInParameter("?order" + i, DbType.Int32, 4096, model.Order));
                xparams.Add(DbHelper.MakeInParameter("?batch" + i, DbType.String, 4096, model.Batch));
                xparams.Add(DbHelper.MakeInParameter("?account" + i, DbType.String, 4096, model.Account));
                xparams.Add(DbHelper.MakeInParameter("?userName" + i, DbType.String, 4096, model.UserName));
                xparams.Add(DbHelper.MakeInParameter("?isProgramAlreadySend" + i, DbType.String, 4096, model.isProgramAlreadySend));
            }
            // Joins the row tuples with commas. Two models give " values (…0),(…1)".
            sqlSb.Append(" values " + string.Join(",", sqlArgs));
            sqlSbLog.Append(" values " + string.Join(",", sqlArgsLog));
            // The log insert runs first, as in Add. Affected-row counts from both statements are
            // ignored.
            DbHelper.ExecuteNonQuery(connection, CommandType.Text, sqlSbLog.ToString(), xparams.ToArray());
            DbHelper.ExecuteNonQuery(connection, CommandType.Text, sqlSb.ToString(), xparams.ToArray());
        }


        /// <summary>
        /// Returns checked plans of type "reserved" for one device, newest checkTime first. A null
        /// or empty deviceId returns an empty list without touching the database.
        /// </summary>
        public List<ProgramSendModel> FindReservedByDeviceId(string deviceId, DbConnection connection)
        {
            if (string.IsNullOrEmpty(deviceId))
                return new List<ProgramSendModel>();
            StringBuilder sb = new StringBuilder();
            sb.Append("select *");
            sb.Append(" from program_send");
            sb.Append(" where deviceId=@deviceId");
            sb.Append(" and checkState= @Checked");
            sb.Append(" and type= @Reserved");
            // The SQL uses @-style names, while Add uses ?-style names. This text is passed
            // through PrepareSql before it runs.
            sb.Append(" order by checkTime desc");

            // The state and type filters are bound as parameters with fixed values ("checked",
            // "reserved"), not written into the SQL text.
            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@Checked", DbType.String, 50, "checked"),
                DbHelper.MakeInParameter("@Reserved", DbType.String, 50, "reserved"),
                DbHelper.MakeInParameter("@deviceId", DbType.String, 100, deviceId),
            };
            var list = new List<ProgramSendModel>();
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sb), parameters))
            {
                // Writes the query text as it stood before PrepareSql to the console each time
                // this method runs.
                Console.WriteLine(sb);
                while (dr.Read())
                {
                    ProgramSendModel model = new ProgramSendModel();
                    model.Id = dr["id"].ToString();
                    model.ProgramId = dr["programId"].ToString();
                    model.Name = dr["name"].ToString();
                    model.DeviceId = dr["deviceId"].ToString();
                    model.Type = dr["type"].ToString();
                    model.SendState = dr["sendState"].ToString();
                    model.CheckState = dr["checkState"].ToString();
                    // len has no empty fallback, unlike the columns below. A NULL len reads as an
                    // empty string, and Convert.ToInt32 throws on that, so every row returned here
                    // must have a len value.
                    model.Len = Convert.ToInt32(dr["len"].ToString());
                    // A NULL column reads back as an empty string through ToString. Empty time
                    // columns are therefore replaced with the current local time, and empty
                    // priority and order with 0. The other mapping blocks in this class follow the
                    // same rules.
                    model.BeginTime = string.IsNullOrEmpty(dr["beginTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["beginTime"].ToString());
                    model.EndTime = string.IsNullOrEmpty(dr["endTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["endTime"].ToString());
                    model.SendUserId = dr["sendUserId"].ToString();
                    model.CheckUserId = dr["checkUserId"].ToString();
                    model.UncheckUserId = dr["uncheckUserId"].ToString();
                    model.CancelUserId = dr["cancelUserId"].ToString();
                    model.SendTime = string.IsNullOrEmpty(dr["sendTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["sendTime"].ToString());
                    model.CheckTime = string.IsNullOrEmpty(dr["checkTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["checkTime"].ToString());
                    model.UncheckTime = string.IsNullOrEmpty(dr["uncheckTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["uncheckTime"].ToString());
                    model.CancelTime = string.IsNullOrEmpty(dr["cancelTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["cancelTime"].ToString());
                    model.Data = dr["data"].ToString();
                    model.Priority = string.IsNullOrEmpty(dr["priority"].ToString()) ? 0 : Convert.ToInt32(dr["priority"].ToString());
                    model.Order = string.IsNullOrEmpty(dr["order"].ToString()) ? 0 : Convert.ToInt32(dr["order"].ToString());
                    model.Batch = dr["batch"].ToString();
                    list.Add(model);
                }
            }
            return list;
        }

        /// <summary>
        /// Lists the devices that still have checked but unsent plans which are in effect now, or
        /// will be within the device's download look-ahead. The result is used for retrying
        /// delivery, one entry per device.
        /// </summary>
        public List<string> FindRetryDeviceIds(DbConnection connection)
        {
            List<string> list = new List<string>();

            StringBuilder sb = new StringBuilder();
            sb.Append("select distinct pa.deviceId as deviceId");
            sb.Append(" from program_send as pa");
            // The derived table pb attaches each player's downloadthreshold attribute. When a
            // player has no such attribute, IFNULL supplies 7, counted in days by the DATE_ADD
            // below.
            sb.Append(" left join (select b.deviceid,b.state,IFNULL(c.value,7) downloadthreshold from player b LEFT JOIN player_attribute c on b.id=c.playerid and c.name='downloadthreshold') as pb on pa.deviceId=pb.deviceId ");
            // A plan qualifies when now is inside its window, or when now plus the threshold is.
            // For example, with the default 7, a plan starting in 5 days and ending in 10 days
            // qualifies, because now + 7 days falls between its begin and end.
            sb.Append(" where ((now() BETWEEN pa.beginTime and pa.endTime) or (DATE_ADD(NOW(),INTERVAL pb.downloadthreshold DAY) BETWEEN pa.begintime and pa.endTime)) and sendState=?sendstate");
            // Testing pb.state in WHERE removes every plan whose device has no player row, so the
            // left join keeps only matched players.
            sb.Append(" and pb.state=1");
            sb.Append(" and pa.checkState=?cstate");
            sb.Append(" order by pa.checkTime desc");

            // Only ?cstate and ?sendstate appear in the SQL. ?start and ?end are built from
            // today's midnight but the statement never refers to them.
            DbParameter[] parameters = {
                DbHelper.MakeInParameter("?start", DbType.DateTime,0 ,DateTime.Now.Date.AddSeconds(-1)),
                DbHelper.MakeInParameter("?end", DbType.DateTime,0 ,DateTime.Now.Date.AddDays(2)),
                DbHelper.MakeInParameter("?cstate", DbType.String, 20, "checked"),
                DbHelper.MakeInParameter("?sendstate", DbType.String, 50, "unsent"),
            };

            // This query runs without PrepareSql and uses ?-style names, the same as Add.
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, sb.ToString(), parameters))
            {
                while (dr.Read())
                {
                    list.Add(dr["deviceId"].ToString());
                }
            }

            return list;
        }


        /// <summary>
        /// 查找预约发送数据
        /// </summary>
        /// <param name="beginTime"></param>
        /// <param name="endTime"></param>
        /// <param name="deviceId"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<ProgramSendModel> FindByDateAndDeviceId(DateTime beginTime, DateTime endTime, string deviceId, DbConnection connection)
        {
            if (string.IsNullOrEmpty(deviceId))
                return new List<ProgramSendModel>();
            StringBuilder sb = new StringBuilder();
            sb.Append("select *");
            sb.Append(" from program_send");
            sb.Append(" where deviceId=@deviceId");
            // A row matches when its beginTime lies in [beginTime, endTime) or its endTime lies in
            // (beginTime, endTime). For a window of 08:00–10:00, a plan from 09:00 to 12:00
            // matches through its start and a plan from 07:00 to 09:00 through its end. Both tests
            // look only at whether one endpoint falls inside the window.
            sb.Append(" and ((beginTime>=@beginTime and beginTime<@endTime) or (endTime>@beginTime and endTime<@endTime))");
            sb.Append(" and checkState= @Checked");
            sb.Append(" and (type=@Normal");
            sb.Append(" or type=@Text )");
            sb.Append(" order by checkTime desc");

            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@deviceId", DbType.String, 64, deviceId),
                DbHelper.MakeInParameter("@beginTime", DbType.DateTime, 64, beginTime),
                DbHelper.MakeInParameter("@endTime", DbType.DateTime, 64, endTime),
                DbHelper.MakeInParameter("@Checked", DbType.String, 64, "checked"),
                DbHelper.MakeInParameter("@Normal", DbType.String, 64, "normal"),
                DbHelper.MakeInParameter("@Text", DbType.String, 64, "text"),

            };
            var list = new List<ProgramSendModel>();
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sb), parameters))
            {
                // Console output of the query text before PrepareSql, as in
                // FindReservedByDeviceId.
                Console.WriteLine(sb);
                while (dr.Read())
                {
                    ProgramSendModel model = new ProgramSendModel();
                    model.Id = dr["id"].ToString();
                    model.ProgramId = dr["programId"].ToString();
                    model.Name = dr["name"].ToString();
                    model.DeviceId = dr["deviceId"].ToString();
                    model.Type = dr["type"].ToString();
                    model.SendState = dr["sendState"].ToString();
                    model.CheckState = dr["checkState"].ToString();
                    model.Len = Convert.ToInt32(dr["len"].ToString());
                    model.BeginTime = string.IsNullOrEmpty(dr["beginTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["beginTime"].ToString());
                    model.EndTime = string.IsNullOrEmpty(dr["endTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["endTime"].ToString());
                    model.SendUserId = dr["sendUserId"].ToString();
                    model.CheckUserId = dr["checkUserId"].ToString();
                    model.UncheckUserId = dr["uncheckUserId"].ToString();
                    model.CancelUserId = dr["cancelUserId"].ToString();
                    model.SendTime = string.IsNullOrEmpty(dr["sendTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["sendTime"].ToString());
                    model.CheckTime = string.IsNullOrEmpty(dr["checkTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["checkTime"].ToString());
                    model.UncheckTime = string.IsNullOrEmpty(dr["uncheckTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["uncheckTime"].ToString());
                    model.CancelTime = string.IsNullOrEmpty(dr["cancelTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["cancelTime"].ToString());
                    model.Data = dr["data"].ToString();
                    model.Priority = string.IsNullOrEmpty(dr["priority"].ToString()) ? 0 : Convert.ToInt32(dr["priority"].ToString());
                    model.Order = string.IsNullOrEmpty(dr["order"].ToString()) ? 0 : Convert.ToInt32(dr["order"].ToString());
                    model.Batch = dr["batch"].ToString();
                    list.Add(model);
                }
            }
            return list;
        }


        /// <summary>
        /// Sets sendState on one plan by id. It returns false for an empty id without touching the
        /// database. Otherwise it returns true when the database reports at least one affected row.
        /// </summary>
        public bool UpdateSendState(string id, string sendState, DbConnection connection)
        {
            if (string.IsNullOrEmpty(id))
                return false;
            StringBuilder updateSql = new StringBuilder(100);
            updateSql.Append("UPDATE program_send SET ");
            updateSql.Append("  sendState = @sendState");
            updateSql.Append(" WHERE");
            updateSql.Append(" id = @id");

            DbParameter[] parameters = {
                                           DbHelper.MakeInParameter("@sendState", DbType.String, 50, sendState),
                                           DbHelper.MakeInParameter("@id", DbType.String, 64, id)
                                       };

            return 0 < DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(updateSql), parameters);

        }

        /// <summary>
        /// Total row count of program_send, with no join and no filter. PageFind's inner join can
        /// therefore return fewer rows than this count suggests.
        /// </summary>
        public int Count(DbConnection connection)
        {
            string sql = "select count(id) from program_send";

            return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(sql)));
        }

        /// <summary>
        /// Returns every plan with its player's name, optionally filtered and sorted. filter, sort
        /// and direction are placed into the SQL text exactly as given, so the caller supplies them
        /// as SQL fragments that use the aliases ps and p.
        /// </summary>
        public IList<ProgramSendModel> Find(string sort, string direction, string filter, DbConnection connection)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("select ps.*,p.name as playerName ");
            sb.Append(" from program_send as ps ");
            // The left outer join keeps plans whose deviceId has no player. For those rows
            // playerName is NULL and maps to an empty PlayerName.
            sb.Append(" left outer join player as p ");
            sb.Append(" on ps.deviceId = p.deviceId ");
            if (!string.IsNullOrEmpty(filter))
                sb.Append("where " + filter);

            if (!string.IsNullOrEmpty(sort))
                sb.Append(string.Format(" order by {0} {1}", sort, direction));

            var list = new List<ProgramSendModel>();
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sb)))
            {
                while (dr.Read())
                {
                    ProgramSendModel model = new ProgramSendModel();
                    model.Id = dr["id"].ToString();
                    model.ProgramId = dr["programId"].ToString();
                    model.Name = dr["name"].ToString();
                    model.DeviceId = dr["deviceId"].ToString();
                    model.PlayerName = dr["playerName"].ToString();
                    model.Type = dr["type"].ToString();
                    model.SendState = dr["sendState"].ToString();
                    model.CheckState = dr["checkState"].ToString();
                    model.Len = Convert.ToInt32(dr["len"].ToString());
                    model.BeginTime = string.IsNullOrEmpty(dr["beginTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["beginTime"].ToString());
                    model.EndTime = string.IsNullOrEmpty(dr["endTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["endTime"].ToString());
                    model.SendUserId = dr["sendUserId"].ToString();
                    model.CheckUserId = dr["checkUserId"].ToString();
                    model.UncheckUserId = dr["uncheckUserId"].ToString();
                    model.CancelUserId = dr["cancelUserId"].ToString();
                    model.SendTime = string.IsNullOrEmpty(dr["sendTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["sendTime"].ToString());
                    model.CheckTime = string.IsNullOrEmpty(dr["checkTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["checkTime"].ToString());
                    model.UncheckTime = string.IsNullOrEmpty(dr["uncheckTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["uncheckTime"].ToString());
                    model.CancelTime = string.IsNullOrEmpty(dr["cancelTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["cancelTime"].ToString());
                    model.Data = dr["data"].ToString();
                    model.Priority = string.IsNullOrEmpty(dr["priority"].ToString()) ? 0 : Convert.ToInt32(dr["priority"].ToString());
                    model.Order = string.IsNullOrEmpty(dr["order"].ToString()) ? 0 : Convert.ToInt32(dr["order"].ToString());
                    model.Batch = dr["batch"].ToString();
                    list.Add(model);
                }
            }
            return list;
        }

        /// <summary>
        /// One page of plans with the same filter and sort handling as Find. Here the join is
        /// inner, so plans without a matching player are left out of the page.
        /// </summary>
        public IList<ProgramSendModel> PageFind(int start, int limit, string sort, string direction, string filter, DbConnection connection)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("select ps.*,p.name as playerName ");
            sb.Append(" from program_send as ps ");
            sb.Append(" inner join player as p ");
            sb.Append(" on ps.deviceId = p.deviceId ");
            if (!string.IsNullOrEmpty(filter))
                sb.Append("where " + filter);

            if (!string.IsNullOrEmpty(sort))
                sb.Append(string.Format(" order by {0} {1}", sort, direction));

            // MySQL LIMIT takes the offset first and then the row count. With start = 20 and limit
            // = 10, the 21st through 30th rows of the ordered result come back.
            sb.Append(" limit @start,@limit");
            DbParameter[] parameters = {
                                           DbHelper.MakeInParameter("@start", DbType.Int32, 10, start),
                                           DbHelper.MakeInParameter("@limit", DbType.Int32, 10, limit)
                                       };

            var list = new List<ProgramSendModel>();
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sb), parameters))
            {
                while (dr.Read())
                {
                    ProgramSendModel model = new ProgramSendModel();
                    model.Id = dr["id"].ToString();
                    model.ProgramId = dr["programId"].ToString();
                    model.Name = dr["name"].ToString();
                    model.DeviceId = dr["deviceId"].ToString();
                    model.PlayerName = dr["playerName"].ToString();
                    model.Type = dr["type"].ToString();
                    model.SendState = dr["sendState"].ToString();
                    model.CheckState = dr["checkState"].ToString();
                    model.Len = Convert.ToInt32(dr["len"].ToString());
                    model.BeginTime = string.IsNullOrEmpty(dr["beginTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["beginTime"].ToString());
                    model.EndTime = string.IsNullOrEmpty(dr["endTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["endTime"].ToString());
                    model.SendUserId = dr["sendUserId"].ToString();
                    model.CheckUserId = dr["checkUserId"].ToString();
                    model.UncheckUserId = dr["uncheckUserId"].ToString();
                    model.CancelUserId = dr["cancelUserId"].ToString();
                    model.SendTime = string.IsNullOrEmpty(dr["sendTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["sendTime"].ToString());
                    model.CheckTime = string.IsNullOrEmpty(dr["checkTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["checkTime"].ToString());
                    model.UncheckTime = string.IsNullOrEmpty(dr["uncheckTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["uncheckTime"].ToString());
                    model.CancelTime = string.IsNullOrEmpty(dr["cancelTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["cancelTime"].ToString());
                    model.Data = dr["data"].ToString();
                    model.Priority = string.IsNullOrEmpty(dr["priority"].ToString()) ? 0 : Convert.ToInt32(dr["priority"].ToString());
                    model.Order = string.IsNullOrEmpty(dr["order"].ToString()) ? 0 : Convert.ToInt32(dr["order"].ToString());
                    model.Batch = dr["batch"].ToString();
                    list.Add(model);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the plans whose batch is one of the given values, with player names. Plans whose
        /// device has no player are dropped by the inner join.
        /// </summary>
        public IList<ProgramSendModel> FindByBatch(System.Collections.Generic.List<string> batchSet, DbConnection connection)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("select ps.*,p.name as playerName ");
            sb.Append(" from program_send as ps ");
            sb.Append(" inner join player as p ");
            sb.Append(" on ps.deviceId = p.deviceId ");
            // FIND_IN_SET treats @batchSet as a comma-separated list and matches whole items. For
            // the list ["a","b"] the string "a,b" matches batch "a" but not "ab". An empty list
            // joins to an empty string, and nothing matches that.
            sb.Append(" where FIND_IN_SET(batch, @batchSet) ");

            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@batchSet", DbType.String, 1000, string.Join(",", batchSet.ToArray())),
            };

            var list = new List<ProgramSendModel>();
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sb), parameters))
            {
                while (dr.Read())
                {
                    ProgramSendModel model = new ProgramSendModel();
                    model.Id = dr["id"].ToString();
                    model.ProgramId = dr["programId"].ToString();
                    model.Name = dr["name"].ToString();
                    model.DeviceId = dr["deviceId"].ToString();
                    model.PlayerName = dr["playerName"].ToString();
                    model.Type = dr["type"].ToString();
                    model.SendState = dr["sendState"].ToString();
                    model.CheckState = dr["checkState"].ToString();
                    model.Len = Convert.ToInt32(dr["len"].ToString());
                    model.BeginTime = string.IsNullOrEmpty(dr["beginTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["beginTime"].ToString());
                    model.EndTime = string.IsNullOrEmpty(dr["endTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["endTime"].ToString());
                    model.SendUserId = dr["sendUserId"].ToString();
                    model.CheckUserId = dr["checkUserId"].ToString();
                    model.UncheckUserId = dr["uncheckUserId"].ToString();
                    model.CancelUserId = dr["cancelUserId"].ToString();
                    model.SendTime = string.IsNullOrEmpty(dr["sendTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["sendTime"].ToString());
                    model.CheckTime = string.IsNullOrEmpty(dr["checkTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["checkTime"].ToString());
                    model.UncheckTime = string.IsNullOrEmpty(dr["uncheckTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["uncheckTime"].ToString());
                    model.CancelTime = string.IsNullOrEmpty(dr["cancelTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["cancelTime"].ToString());
                    model.Data = dr["data"].ToString();
                    model.Priority = string.IsNullOrEmpty(dr["priority"].ToString()) ? 0 : Convert.ToInt32(dr["priority"].ToString());
                    model.Order = string.IsNullOrEmpty(dr["order"].ToString()) ? 0 : Convert.ToInt32(dr["order"].ToString());
                    model.Batch = dr["batch"].ToString();
                    list.Add(model);
                }
            }
            return list;
        }

        /// <summary>
        /// Despite its name, this returns the number of plans that have both the given batch and
        /// programId, not the plans themselves. The result is 0 when none exist.
        /// </summary>
        public int FindByBatchAndProgram(string batch, string programId, DbConnection connection)
        {
            string sql = "select count(id) as slen from program_send where batch=@batch and programId=@programId";
            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@batch", DbType.String, 50, batch),
                DbHelper.MakeInParameter("@programId", DbType.String, 50, programId),
            };
            return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(sql), parameters));
        }

        /// <summary>
        /// Marks the listed plans "unchecked" and records who did it and when in uncheckUserId and
        /// uncheckTime. It returns the affected-row count, and an empty id list returns 0 without a
        /// query.
        /// </summary>
        public int UncheckByIDSet(System.Collections.Generic.List<string> idSet, string userID, DateTime dateTime, DbConnection connection)
        {
            if (idSet.Count == 0)
                return 0;
            StringBuilder sb = new StringBuilder();
            sb.Append("update program_send ");
            sb.Append("set checkState=@CheckState,");
            sb.Append("uncheckUserId=@userID,");
            sb.Append("uncheckTime=@uncheckTime");
            // The ids are joined with commas and matched by FIND_IN_SET, so each id must not
            // itself contain a comma.
            sb.AppendFormat(" where FIND_IN_SET(id, @idSet) ");
            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@userID", DbType.String, 50, userID),
                DbHelper.MakeInParameter("@uncheckTime", DbType.DateTime, 50, dateTime),
                DbHelper.MakeInParameter("@CheckState", DbType.String, 50, "unchecked"),
                DbHelper.MakeInParameter("@idSet", DbType.String, 1000, string.Join(",", idSet.ToArray())),
        };
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sb), parameters);
        }

        /// <summary>
        /// Marks the listed plans "checked" and records checkUserId and checkTime. This is the
        /// state that the reserved, date, retry and playing queries all filter on.
        /// </summary>
        public int CheckByIDSet(System.Collections.Generic.List<string> idSet, string userID, DateTime dateTime, DbConnection connection)
        {
            if (idSet.Count == 0)
                return 0;

            StringBuilder sb = new StringBuilder();
            sb.Append("update program_send ");
            sb.Append("set checkState=@CheckState,");
            sb.Append("checkUserId=@userID,");
            sb.Append("checkTime=@checkTime");
            sb.AppendFormat(" where FIND_IN_SET(id, @idSet) ");
            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@userID", DbType.String, 50, userID),
                DbHelper.MakeInParameter("@checkTime", DbType.DateTime, 50, dateTime),
                DbHelper.MakeInParameter("@CheckState", DbType.String, 50, "checked"),
                DbHelper.MakeInParameter("@idSet", DbType.String, 1000, string.Join(",", idSet.ToArray())),
        };
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sb), parameters);
        }

        /// <summary>
        /// Marks the listed plans "checkfailed". The acting user goes into checkUserId, but the
        /// time goes into uncheckTime, not checkTime.
        /// </summary>
        public int DismissByIDSet(System.Collections.Generic.List<string> idSet, string userID, DateTime dateTime, DbConnection connection)
        {
            if (idSet.Count == 0)
                return 0;
            StringBuilder sb = new StringBuilder();
            sb.Append("update program_send ");
            sb.Append("set checkState=@CheckState,");
            sb.Append("checkUserId=@userID,");
            sb.Append("uncheckTime=@uncheckTime");
            sb.AppendFormat(" where FIND_IN_SET(id, @idSet) ");
            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@userID", DbType.String, 50, userID),
                DbHelper.MakeInParameter("@uncheckTime", DbType.DateTime, 50, dateTime),
                DbHelper.MakeInParameter("@CheckState", DbType.String, 50, "checkfailed"),
                DbHelper.MakeInParameter("@idSet", DbType.String, 1000, string.Join(",", idSet.ToArray())),
        };
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sb), parameters);
        }

        /// <summary>
        /// Marks the listed plans "cancelled" and records cancelUserId and cancelTime. Only
        /// checkState changes, and sendState is left as it was.
        /// </summary>
        public int CancelByIDSet(System.Collections.Generic.List<string> idSet, string userID, DateTime dateTime, DbConnection connection)
        {
            if (idSet.Count == 0)
                return 0;

            StringBuilder sb = new StringBuilder();
            sb.Append("update program_send ");
            sb.Append("set checkState=@CheckState,");
            sb.Append("cancelUserId=@userID,");
            sb.Append("cancelTime=@cancelTime");
            sb.AppendFormat(" where FIND_IN_SET(id, @idSet) ");
            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@userID", DbType.String, 50, userID),
                DbHelper.MakeInParameter("@cancelTime", DbType.DateTime, 50, dateTime),
                DbHelper.MakeInParameter("@CheckState", DbType.String, 50, "cancelled"),
                DbHelper.MakeInParameter("@idSet", DbType.String, 1000, string.Join(",", idSet.ToArray())),
        };
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sb), parameters);
        }
        /// <summary>
        /// Deletes the listed plans from program_send only. Their log rows stay in
        /// program_send_log, so Add still flags those programs as already sent.
        /// </summary>
        public int DeleteByIDSet(System.Collections.Generic.List<string> idSet, DbConnection connection)
        {
            if (idSet.Count == 0)
                return 0;

            string sql = "delete from program_send where FIND_IN_SET(id, @idSet) ";
            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@idSet", DbType.String, 1000, string.Join(",", idSet.ToArray())),
            };
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sql), parameters);
        }

        /// <summary>
        /// Loads one plan with its player name by id. It returns null when no row matches, and it
        /// reads only the first row.
        /// </summary>
        public ProgramSendModel FindById(string id, DbConnection connection)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("select ps.*,p.name as playerName ");
            sb.Append(" from program_send as ps ");
            sb.Append(" left outer join player as p ");
            sb.Append(" on ps.deviceId = p.deviceId ");
            sb.Append("where ps.id=@id ");

            DbParameter[] parameters = {
                                           DbHelper.MakeInParameter("@id", DbType.String, 200, id)
                                       };
            ProgramSendModel model = null;
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sb), parameters))
            {
                if (dr.Read())
                {
                    model = new ProgramSendModel();
                    model.Id = dr["id"].ToString();
                    model.ProgramId = dr["programId"].ToString();
                    model.Name = dr["name"].ToString();
                    model.DeviceId = dr["deviceId"].ToString();
                    model.PlayerName = dr["playerName"].ToString();
                    model.Type = dr["type"].ToString();
                    model.SendState = dr["sendState"].ToString();
                    model.CheckState = dr["checkState"].ToString();
                    model.Len = Convert.ToInt32(dr["len"].ToString());
                    model.BeginTime = string.IsNullOrEmpty(dr["beginTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["beginTime"].ToString());
                    model.EndTime = string.IsNullOrEmpty(dr["endTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["endTime"].ToString());
                    model.SendUserId = dr["sendUserId"].ToString();
                    model.CheckUserId = dr["checkUserId"].ToString();
                    model.UncheckUserId = dr["uncheckUserId"].ToString();
                    model.CancelUserId = dr["cancelUserId"].ToString();
                    model.SendTime = string.IsNullOrEmpty(dr["sendTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["sendTime"].ToString());
                    model.CheckTime = string.IsNullOrEmpty(dr["checkTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["checkTime"].ToString());
                    model.UncheckTime = string.IsNullOrEmpty(dr["uncheckTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["uncheckTime"].ToString());
                    model.CancelTime = string.IsNullOrEmpty(dr["cancelTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["cancelTime"].ToString());
                    model.Data = dr["data"].ToString();
                    model.Priority = string.IsNullOrEmpty(dr["priority"].ToString()) ? 0 : Convert.ToInt32(dr["priority"].ToString());
                    model.Order = string.IsNullOrEmpty(dr["order"].ToString()) ? 0 : Convert.ToInt32(dr["order"].ToString());
                    model.Batch = dr["batch"].ToString();
                }
            }
            return model;
        }

        /// <summary>
        /// Explicit interface implementation, so it can be called only through an IProgramSendDAO
        /// reference. It returns true when at least one plan for the device was deleted.
        /// </summary>
        bool IProgramSendDAO.DeleteByDeviceId(string deviceId, DbConnection connection)
        {
            string sql = "delete from program_send where deviceId = @deviceId";

            DbParameter[] parameters = {
									   DbHelper.MakeInParameter("@deviceId", DbType.String, 64, deviceId)
								   };

            return 0 < DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sql), parameters);
        }


        /// <summary>
        /// Deletes every plan but leaves the log. Any non-negative affected count, including 0 for
        /// an empty table, gives true.
        /// </summary>
        public bool DeleteAll(DbConnection connection)
        {
            string sql = "delete from program_send";
            return 0 <= DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sql));
        }

        /// <summary>
        /// 拿到目前播放器正在播放的节目列表
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public List<ProgramSendModel> FindPlayingProgramByDeviceId(string deviceId, DbConnection connection)
        {
            List<ProgramSendModel> list = new List<ProgramSendModel>();
            List<string> whereSqls = new List<string>();
            //播放定时节目时的查询条件
            string where0 = " priority=1 and beginTime <= NOW() and endTime >= NOW() ";
            //非定时节目时间查询条件，
            //(1)当有设置节目播放的起止时间时   条件：beginTime <= NOW() and endTime >= NOW()
            //(2)当没有设置节目播放起止时间时   条件：DATE_FORMAT(beginTime,'%H:%i:%s')='00:00:00' and DATE_FORMAT(endTime,'%H:%i:%s')='23:59:59'
            string where1 = " priority=0 and beginTime <= NOW() and ( (LENGTH(trim(`data`))>0 and DATE_FORMAT(beginTime,'%H:%i:%s') <= DATE_FORMAT(NOW(),'%H:%i:%s') and DATE_FORMAT(endTime,'%H:%i:%s') >= DATE_FORMAT(NOW(),'%H:%i:%s')) " +
                " or ((`data` is NULL or LENGTH(trim(`data`))<1) and beginTime <= NOW() and endTime >= NOW()) " +
                " or ((`data` is NULL or LENGTH(trim(`data`))<1) and DATE_FORMAT(beginTime,'%H:%i:%s')='00:00:00' and DATE_FORMAT(endTime,'%H:%i:%s')='23:59:59') " +
                " ) ";


            // The order of this list is the order of precedence. A device with a running timed
            // plan never reaches the priority 0 conditions.
            whereSqls.Add(where0);
            whereSqls.Add(where1);
            // Last fallback: the latest started priority 0 plan with empty data, with no test of
            // its end time.
            string where2 = " priority=0 and (`data` is NULL or LENGTH(trim(`data`))<1) and beginTime <= NOW() ";
            whereSqls.Add(where2);
            foreach (var whereSql in whereSqls)
            {
                StringBuilder sb = new StringBuilder();
                // Every condition is additionally limited to plans that were delivered ("success")
                // and approved ("checked") for this device.
                sb.Append("select * from program_send where deviceId=@deviceId and sendState=@sendState and checkState=@checkState");
                sb.Append(" and ");
                sb.Append(whereSql);
                sb.Append(" order by priority desc,sendTime desc limit 1");

                DbParameter[] parameters = {
                                           DbHelper.MakeInParameter("@deviceId", DbType.String, 64, deviceId),
                                           DbHelper.MakeInParameter("@sendState", DbType.String, 64, "success"),
                                           DbHelper.MakeInParameter("@checkState", DbType.String, 64, "checked"),
                                       };
                var tempList = new List<ProgramSendModel>();
                using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sb), parameters))
                {
                    // An empty result moves on to the next condition. The using block disposes the
                    // reader before the next query opens one on the same connection.
                    if (!dr.HasRows)
                    {
                        continue;
                    }
                    while (dr.Read())
                    {
                        ProgramSendModel model = new ProgramSendModel();
                        model.Id = dr["id"].ToString();
                        model.ProgramId = dr["programId"].ToString();
                        model.Name = dr["name"].ToString();
                        model.DeviceId = dr["deviceId"].ToString();
                        model.Type = dr["type"].ToString();
                        model.SendState = dr["sendState"].ToString();
                        model.CheckState = dr["checkState"].ToString();
                        model.Len = Convert.ToInt32(dr["len"].ToString());
                        model.BeginTime = string.IsNullOrEmpty(dr["beginTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["beginTime"].ToString());
                        model.EndTime = string.IsNullOrEmpty(dr["endTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["endTime"].ToString());
                        model.SendUserId = dr["sendUserId"].ToString();
                        model.CheckUserId = dr["checkUserId"].ToString();
                        model.UncheckUserId = dr["uncheckUserId"].ToString();
                        model.CancelUserId = dr["cancelUserId"].ToString();
                        model.SendTime = string.IsNullOrEmpty(dr["sendTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["sendTime"].ToString());
                        model.CheckTime = string.IsNullOrEmpty(dr["checkTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["checkTime"].ToString());
                        model.UncheckTime = string.IsNullOrEmpty(dr["uncheckTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["uncheckTime"].ToString());
                        model.CancelTime = string.IsNullOrEmpty(dr["cancelTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(dr["cancelTime"].ToString());
                        model.Data = dr["data"].ToString();
                        model.Priority = string.IsNullOrEmpty(dr["priority"].ToString()) ? 0 : Convert.ToInt32(dr["priority"].ToString());
                        model.Order = string.IsNullOrEmpty(dr["order"].ToString()) ? 0 : Convert.ToInt32(dr["order"].ToString());
                        model.Batch = dr["batch"].ToString();
                        tempList.Add(model);
                    }
                    // Returns inside the loop, so later conditions are never queried once one
                    // condition has produced a row.
                    return tempList;//都按照优先权从高到低的顺序，若有相同程序id则按sendTime取最新
                }
            }
            // Reached only when all three conditions found nothing, and still empty at that point.
            return list;
        }

        /// <summary>
        /// Chooses the plan a device should be treated as currently playing. A timed plan inside
        /// its daily window wins outright. Otherwise the five newest priority 0 plans are walked
        /// with a small state rule. When nothing qualifies, an empty ProgramSendModel is returned
        /// instead of null.
        /// </summary>
        public ProgramSendModel GetCurrentProgram(DbConnection conn, string deviceId)
        {
            // Default result when no timed or normal plan qualifies. Callers receive an object
            // whose fields are all unset.
            ProgramSendModel currProgram = new ProgramSendModel();
            List<ProgramSendModel> list = new List<ProgramSendModel>();

            StringBuilder normalSql = new StringBuilder();
            // Normal candidates are the five newest priority 0 plans by sendTime, taken regardless
            // of sendState or checkState. The loop below then filters them only by SendState and
            // BeginTime.
            normalSql.Append(" select * from program_send where deviceId=@deviceId and priority = 0 order by sendTime desc limit 5 ");
            // Timed plans must be delivered and checked, and their begin and end times of day must
            // enclose the current time of day. The dates of begin and end are ignored. Newest
            // sendTime comes first.
            string timingSql = "select * from program_send where deviceId=@deviceId and priority > 0 and sendState = 'success' and checkState = 'checked' and  \r\n                            date_format(beginTime,'%H:%i:%s') <= date_format(now(),'%H:%i:%s') and date_format(endTime,'%H:%i:%s') >= date_format(now(),'%H:%i:%s') order by sendTime desc ";
            var parameters = new DbParameter[] {
                DbHelper.MakeInParameter("@deviceId", DbType.String, 64, deviceId)
            };

            var tempList = new List<ProgramSendModel>();
            // Both queries here run without PrepareSql and share one parameter array.
            using (var r = DbHelper.ExecuteReader(conn, CommandType.Text, timingSql, parameters))
            {
                while (r.Read())
                {
                    var model = new ProgramSendModel();
                    model.Id = r["id"].ToString();
                    model.ProgramId = r["programId"].ToString();
                    model.Name = r["name"].ToString();
                    model.DeviceId = r["deviceId"].ToString();
                    model.Type = r["type"].ToString();
                    model.SendState = r["sendState"].ToString();
                    model.CheckState = r["checkState"].ToString();
                    model.Len = Convert.ToInt32(r["len"].ToString());
                    model.BeginTime = string.IsNullOrEmpty(r["beginTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(r["beginTime"].ToString());
                    model.EndTime = string.IsNullOrEmpty(r["endTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(r["endTime"].ToString());
                    model.SendUserId = r["sendUserId"].ToString();
                    model.CheckUserId = r["checkUserId"].ToString();
                    model.UncheckUserId = r["uncheckUserId"].ToString();
                    model.CancelUserId = r["cancelUserId"].ToString();
                    model.SendTime = string.IsNullOrEmpty(r["sendTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(r["sendTime"].ToString());
                    model.CheckTime = string.IsNullOrEmpty(r["checkTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(r["checkTime"].ToString());
                    model.UncheckTime = string.IsNullOrEmpty(r["uncheckTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(r["uncheckTime"].ToString());
                    model.CancelTime = string.IsNullOrEmpty(r["cancelTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(r["cancelTime"].ToString());
                    model.Data = r["data"].ToString();
                    model.Priority = string.IsNullOrEmpty(r["priority"].ToString()) ? 0 : Convert.ToInt32(r["priority"].ToString());
                    model.Order = string.IsNullOrEmpty(r["order"].ToString()) ? 0 : Convert.ToInt32(r["order"].ToString());
                    model.Batch = r["batch"].ToString();
                    // downloadStatus holds the codes written by UpdateDownLoadStatus: "0", "1" or
                    // "-1", or any other status string stored unchanged.
                    model.DownLoadStatus = r["downloadStatus"].ToString();
                    tempList.Add(model);
                }
            }
            if (tempList.Count > 0)//说明有定时播放，则直接返回该定时播放
            {
                // The newest matching timed plan is returned as is. Normal plans are then never
                // read.
                return tempList[0];
            }
            else
            {
                using (var r = DbHelper.ExecuteReader(conn, CommandType.Text, normalSql.ToString(), parameters))
                {
                    while (r.Read())
                    {
                        var model = new ProgramSendModel();
                        model.Id = r["id"].ToString();
                        model.ProgramId = r["programId"].ToString();
                        model.Name = r["name"].ToString();
                        model.DeviceId = r["deviceId"].ToString();
                        model.Type = r["type"].ToString();
                        model.SendState = r["sendState"].ToString();
                        model.CheckState = r["checkState"].ToString();
                        model.Len = Convert.ToInt32(r["len"].ToString());
                        model.BeginTime = string.IsNullOrEmpty(r["beginTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(r["beginTime"].ToString());
                        model.EndTime = string.IsNullOrEmpty(r["endTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(r["endTime"].ToString());
                        model.SendUserId = r["sendUserId"].ToString();
                        model.CheckUserId = r["checkUserId"].ToString();
                        model.UncheckUserId = r["uncheckUserId"].ToString();
                        model.CancelUserId = r["cancelUserId"].ToString();
                        model.SendTime = string.IsNullOrEmpty(r["sendTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(r["sendTime"].ToString());
                        model.CheckTime = string.IsNullOrEmpty(r["checkTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(r["checkTime"].ToString());
                        model.UncheckTime = string.IsNullOrEmpty(r["uncheckTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(r["uncheckTime"].ToString());
                        model.CancelTime = string.IsNullOrEmpty(r["cancelTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(r["cancelTime"].ToString());
                        model.Data = r["data"].ToString();
                        model.Priority = string.IsNullOrEmpty(r["priority"].ToString()) ? 0 : Convert.ToInt32(r["priority"].ToString());
                        model.Order = string.IsNullOrEmpty(r["order"].ToString()) ? 0 : Convert.ToInt32(r["order"].ToString());
                        model.Batch = r["batch"].ToString();
                        model.DownLoadStatus = r["downloadStatus"].ToString();
                        list.Add(model);
                    }
                }
                // Counts plans seen so far that are still in progress: "sending" plans, plus the
                // one success plan kept as a candidate.
                int amount = 0;
                // Walked newest first. For example, [success with "1", success with "0"]: the
                // first becomes the candidate and amount is 1, then the second hits the else
                // branch and is returned. [sending, success with "1"] returns the success plan,
                // because amount is already 1. A lone success with "1" is returned as the
                // candidate after the loop.
                foreach (var model in list)
                {
                    // Undelivered plans and plans whose BeginTime is still in the future are
                    // skipped and do not affect amount. A missing beginTime was mapped to the
                    // current time, so it counts as already started.
                    if (model.SendState == "unsent")
                    {
                        continue;
                    }
                    else if (model.BeginTime > DateTime.Now)
                    {
                        continue;
                    }
                    // A "sending" plan is never chosen itself. It only makes the next success plan
                    // be returned directly, even when that plan is downloading.
                    if (model.SendState == "sending")
                    {
                        amount++;
                        continue;
                    }
                    else if (model.SendState == "success")
                    {
                        // "1" is the code UpdateDownLoadStatus stores for "downloading". The
                        // newest success plan that is still downloading, with nothing newer in
                        // progress, is held as a candidate. The walk then goes on looking for an
                        // older success plan to return instead.
                        if (model.DownLoadStatus == "1" && amount == 0)
                        {
                            amount++;
                            currProgram = model;
                        }
                        else
                        {
                            // Any other success plan ends the walk at once and is returned. Plans
                            // whose state is neither sending nor success fall through and have no
                            // effect.
                            return model;
                        }
                    }
                }

                return currProgram;


            }


        }


        /// <summary>
        /// Records a download status on a device's five newest plans by sendTime. Those are the
        /// same rows that GetCurrentProgram's normal query examines when priority is 0.
        /// </summary>
        public bool UpdateDownLoadStatus(DbConnection conn, string deviceId, string status)
        {
            // Maps the status words to the stored codes: "nodownloads" becomes "0", "downloading"
            // becomes "1" and "downloadfaild" becomes "-1". Any other string is stored unchanged,
            // so GetCurrentProgram treats it as not equal to "1".
            switch (status)
            {
                case "nodownloads":
                    status = "0";
                    break;
                case "downloading":
                    status = "1";
                    break;
                case "downloadfaild":
                    status = "-1";
                    break;
            }
            StringBuilder sb = new StringBuilder();
            // MySQL allows ORDER BY with LIMIT in a single-table UPDATE, so only the five rows
            // with the latest sendTime for this device are changed.
            sb.Append(" update program_send set downloadStatus = @status where deviceId=@deviceId order by sendTime desc limit 5  ");

            var parameters = new DbParameter[] {
                DbHelper.MakeInParameter("@deviceId", DbType.String, 64, deviceId),
                                           DbHelper.MakeInParameter("@status", DbType.String, 64, status),
            };
            // Compares the affected count with -1, so any count of 0 or more returns true, even
            // when the device has no plans.
            return DbHelper.ExecuteNonQuery(conn, CommandType.Text, sb.ToString(), parameters) > -1;
        }
    }
}
