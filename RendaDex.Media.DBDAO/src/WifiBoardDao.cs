/*
 * Reads and writes rows of the wifiboard table with MySQL-style SQL (LIMIT, FIND_IN_SET, REPLACE
 * INTO, ON DUPLICATE KEY UPDATE, multi-table DELETE). Each method takes a connection from the
 * caller, builds parameterized SQL text, and runs it through DbHelper. Writes return the count
 * DbHelper reports, and reads map rows into WifiBoardModel lists with FillCollection. The paging
 * reads send two statements in one batch, a count and then a page, and read them in that order
 * from a single reader. Null or empty keys make most methods return 0 without running any SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NLog;
using System.Data.Common;
using RendaDex.DBUtility;
using System.Data;
using RendaDex.Media.Model.DB;

namespace RendaDex.Media.DBDAO
{
    /// <summary>
    /// Works on a connection the caller supplies and leaves it open. Row mapping goes through
    /// FillCollection, which comes from BaseDAO.
    /// </summary>
    public class WifiBoardDAO : BaseDAO, RendaDex.Media.IDAO.IWifiBoardDAO
    {
        private Logger log = LogManager.GetCurrentClassLogger();

        public int Delete(DbConnection conn, WifiBoardModel m)
        {
            if (m == null || string.IsNullOrEmpty(m.mac)) return 0;

            // The LEFT JOIN removes the board row even when it has no linked rows in
            // wifiboard2datacontext. Any linked rows for the same mac go in the same statement.
            StringBuilder sql = new StringBuilder("DELETE w,dt FROM wifiboard w LEFT JOIN wifiboard2datacontext dt ON w.mac = dt.mac WHERE w.mac = @mac");
            var param = DbHelper.MakeInParameter("@mac", DbType.String, 50, m.mac);

            return DbHelper.ExecuteNonQuery(conn, CommandType.Text, sql.ToString(), param);
        }

        public int Delete(DbConnection conn, ICollection<string> macs)
        {
            // The early return on an empty collection also means the loop writes at least one
            // placeholder, so there is always a trailing comma to overwrite.
            if (macs == null || macs.Count == 0) return 0;

            var paramses = new List<DbParameter>();
            StringBuilder sql = new StringBuilder("DELETE w,dt FROM wifiboard w LEFT JOIN wifiboard2datacontext dt ON w.mac = dt.mac WHERE w.mac IN (");
            int i = 0;
            foreach (string mac in macs)
            {
                // Each mac gets its own numbered parameter. For two macs the text ends "IN
                // (@mac_0,@mac_1," before the fix-up below.
                string param_name = string.Format("@mac_{0}", i++);
                sql.AppendFormat("{0},", param_name);
                paramses.Add(DbHelper.MakeInParameter(param_name, DbType.String, 50, mac));
            }
            // Overwrites the last comma with the closing parenthesis, giving "IN (@mac_0,@mac_1)".
            sql[sql.Length - 1] = ')';

            return DbHelper.ExecuteNonQuery(conn, CommandType.Text, sql.ToString(), paramses.ToArray());
        }

        public IList<WifiBoardModel> GetAll(DbConnection conn, out int total, int start = 0, int count = 1000, params string[] mac)
        {
            total = 0;
            StringBuilder sb = new StringBuilder();
            string whereClause = string.Empty;
            DbParameter[] macPs = null;
            // The filter applies only when the first element is non-empty. Calling with no macs,
            // or with "" first, lists every board.
            if (mac != null && mac.Length > 0 && mac[0] != string.Empty)
            {
                // FIND_IN_SET matches the column against one comma-separated string, so the whole
                // list goes in a single parameter of up to 1000 characters. For example,
                // {"A1","B2"} becomes "A1,B2".
                whereClause = "WHERE FIND_IN_SET(wifiboard.mac, @mac) ";
                macPs = new DbParameter[] { 
                    DbHelper.MakeInParameter("@mac", DbType.String, 1000, string.Join(",", mac ?? new List<string>().ToArray<string>()))
                };
            }
           
            // The same WHERE goes into both statements, so total counts every matching board, not
            // just the page. With start=20 and count=10, the page holds the 21st to 30th boards by
            // descending id.
            sb.AppendFormat("SELECT count(1) FROM wifiboard {0};SELECT * FROM wifiboard {0} ORDER BY id DESC LIMIT {1},{2}",
                whereClause, start, count);

            List<WifiBoardModel> list = new List<WifiBoardModel>();
            using (DbDataReader r = DbHelper.ExecuteReader(conn, CommandType.Text, sb.ToString(), macPs))
            {
                // If the reader reports no rows, total stays 0 and an empty list is returned.
                if (r.HasRows)
                {
                    r.Read();
                    total = r.GetInt32(0);
                    // Moves from the count result to the page rows before they are mapped.
                    r.NextResult();
                    list = FillCollection<WifiBoardModel>(r);
                }
            }

            return list;
        }

        /// <summary>
        /// battery, temperature, sleeptime 可以为null,如果这三个为null， 插入会失败
        /// </summary>
        public int ReplaceInto(DbConnection conn, params WifiBoardModel[] model)
        {
            if (model == null || model.Length == 0) return 0;
            // REPLACE INTO removes any existing row with the same key before inserting. Columns
            // left out of the list therefore take their defaults instead of keeping their old
            // values.
            string baseSql = "REPLACE INTO wifiboard ";
            StringBuilder fields = new StringBuilder("(mac,groupid,mode,name,width,height,epdsize,version,model,manufacturer,lastreporttime");
            StringBuilder valuePlaceHolder = new StringBuilder();
            int i = 0;
            List<DbParameter> parameters = new List<DbParameter>();
            // Placeholders use the provider's own prefix rather than a literal "@". Each name
            // carries the row index, such as mac_0 then mac_1, so every row's values can share one
            // parameter array.
            var prefix = DbHelper.Provider.ParameterPrefix;
            foreach (WifiBoardModel x in model)
            {
                // A row with a blank mac is skipped without advancing i. The next kept row then
                // still counts as row 0 and writes the column list.
                if (string.IsNullOrWhiteSpace(x.mac)) continue;

                valuePlaceHolder.Append('(');
                var param_mac = DbHelper.MakeInParameter(string.Format("{1}mac_{0}", i, prefix), DbType.String, 0, x.mac);
                var param_groupId = DbHelper.MakeInParameter(string.Format("{1}groupid_{0}", i, prefix), DbType.Int32, 0, x.groupid);
                // A missing mode is stored as 1.
                var param_mode = DbHelper.MakeInParameter(string.Format("{1}mode_{0}", i, prefix), DbType.Int32, 0, x.mode ?? 1);
                var param_name = DbHelper.MakeInParameter(string.Format("{1}name_{0}", i, prefix), DbType.String, 0, x.name);
                var param_width = DbHelper.MakeInParameter(string.Format("{1}width_{0}", i, prefix), DbType.Double, 0, x.width);
                var param_height = DbHelper.MakeInParameter(string.Format("{1}height_{0}", i, prefix), DbType.Double, 0, x.height);
                var param_epdsize = DbHelper.MakeInParameter(string.Format("{1}epdsize_{0}", i, prefix), DbType.Int32, 0, x.epdsize);
                var param_version = DbHelper.MakeInParameter(string.Format("{1}version_{0}", i, prefix), DbType.String, 0, x.version);
                var param_model = DbHelper.MakeInParameter(string.Format("{1}model_{0}", i, prefix), DbType.String, 0, x.model);
                var param_manufacturer = DbHelper.MakeInParameter(string.Format("{1}manufacturer_{0}", i, prefix), DbType.String, 0, x.manufacturer);
                var param_lastreporttime = DbHelper.MakeInParameter(string.Format("{1}lastreporttime_{0}", i, prefix), DbType.DateTime, 0, x.lastreporttime);
                valuePlaceHolder.AppendFormat("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}", param_mac.ParameterName, param_groupId.ParameterName, param_mode.ParameterName, param_name.ParameterName,
                    param_width.ParameterName, param_height.ParameterName, param_epdsize.ParameterName, param_version.ParameterName, param_model.ParameterName,
                    param_manufacturer.ParameterName, param_lastreporttime.ParameterName);

                List<DbParameter> localParams = new List<DbParameter>
                        {
                            param_mac, param_groupId, param_mode, param_name, param_width, param_height, param_epdsize, param_version, param_model, param_manufacturer, param_lastreporttime,
                        };

                // battery, sleeptime, temperature and downloadstate are added only when present. A
                // null value adds neither the column nor its placeholder. The column list is written
                // once, from the first row, so the rows must carry the same of these.
                if (x.battery.HasValue)
                {
                    var param_battery = DbHelper.MakeInParameter(string.Format("{1}battery_{0}", i, prefix), DbType.Double, 0, x.battery);
                    if (i == 0) fields.Append(",battery");
                    valuePlaceHolder.AppendFormat(",{0}", param_battery.ParameterName);
                    localParams.Add(param_battery);
                }

                if (x.sleeptime.HasValue)
                {
                    var param_sleeptime = DbHelper.MakeInParameter(string.Format("{1}sleeptime_{0}", i, prefix), DbType.Int32, 0, x.sleeptime.Value);
                    if (i == 0) fields.Append(",sleeptime");
                    valuePlaceHolder.AppendFormat(",{0}", param_sleeptime.ParameterName);
                    localParams.Add(param_sleeptime);
                }

                if (x.temperature.HasValue)
                {
                    var param_temperature = DbHelper.MakeInParameter(string.Format("{1}temperature_{0}", i, prefix), DbType.Double, 0, x.temperature.Value);
                    if (i == 0) fields.Append(",temperature");
                    valuePlaceHolder.AppendFormat(",{0}", param_temperature.ParameterName);
                    localParams.Add(param_temperature);
                }

                if(x.downloadstate != null)
                {
                    var param_downloadstate = DbHelper.MakeInParameter(string.Format("{1}downloadstate_{0}", i, prefix), DbType.String, 0, x.downloadstate);
                    if (i == 0) fields.Append(",downloadstate");
                    valuePlaceHolder.AppendFormat(",{0}", param_downloadstate.ParameterName);
                    localParams.Add(param_downloadstate);
                }
               
                parameters.AddRange(localParams);
                                               
                // The column list is closed only after the first kept row has appended its
                // optional columns.
                if (i == 0) fields.Append(')');
                valuePlaceHolder.Append("),");

                ++i;
            }

            // Turns the comma after the last "(...)" group into a space so the VALUES list ends
            // cleanly.
            valuePlaceHolder[valuePlaceHolder.Length - 1] = ' ';
            return DbHelper.ExecuteNonQuery(conn, CommandType.Text,
                string.Format("{0}{1} VALUES {2}", baseSql, fields.ToString(), valuePlaceHolder.ToString()),
                parameters.ToArray());
        }

        /// <summary>
        /// 基于ON DUPLICATE KEY UPDATE实现，直接会更新 battery temperature
        /// </summary>
        public int ReportOrNew(DbConnection conn, WifiBoardModel model)
        {
            // A null model or empty mac returns 0 without running any SQL.
            if (model == null || string.IsNullOrEmpty(model.mac)) return 0;

            // A new mac inserts the listed columns with the server's current time. A mac already
            // present only has battery, temperature and lastreporttime changed; groupid, name and
            // the other columns keep their stored values.
            string sql = @"
INSERT INTO wifiboard (
mac,
groupid,
`mode`,
battery,
width,
height,
epdsize,
version,
manufacturer,
lastreporttime 
)
VALUES
	(
	@mac,
	@gid,
	@mode,
	@bat,
	@width,
	@height,
	@epdsize,
	@version,
	@manu,
	
	NOW( ) 
	) 
	ON DUPLICATE KEY UPDATE battery =@bat,
	temperature = @temp,
	lastreporttime = NOW( );";

            // A missing temperature is sent as 0, so on a duplicate key the stored temperature
            // becomes 0.
            DbParameter param_mac = DbHelper.MakeInParameter("@mac", DbType.String, 50, model.mac),
                param_groupid = DbHelper.MakeInParameter("@gid", DbType.Int32, 64, model.groupid),
                param_mode = DbHelper.MakeInParameter("@mode", DbType.Int32, 1, model.mode),
                param_battery = DbHelper.MakeInParameter("@bat", DbType.Double, 0xff, model.battery),
                param_width = DbHelper.MakeInParameter("@width", DbType.Double, 0, model.width),
                param_height = DbHelper.MakeInParameter("@height", DbType.Double, 0xff, model.height),
                param_epdsize = DbHelper.MakeInParameter("@epdsize", DbType.Int32, 2, model.epdsize),
                param_version = DbHelper.MakeInParameter("@version", DbType.String, 100, model.version),
                param_model = DbHelper.MakeInParameter("@model", DbType.String, 0xff, model.model),
                param_manu = DbHelper.MakeInParameter("@manu", DbType.String, 0xff, model.manufacturer),
                param_temp = DbHelper.MakeInParameter("@temp", DbType.Double, 0, model.temperature == null ? 0 : model.temperature.Value);

            return DbHelper.ExecuteNonQuery(conn, CommandType.Text, sql,
                param_mac, param_groupid, param_mode, param_battery, param_width, param_height, param_epdsize,
                param_version, param_model, param_manu, param_temp);
        }

        public int Rename(DbConnection conn, string name, string mac)
        {
            // Only the mac is checked; name is passed on as given.
            if (string.IsNullOrEmpty(mac)) return 0;

            string sql = "UPDATE wifiboard SET name=@name WHERE mac=@mac";

            List<DbParameter> ps = new List<DbParameter>();

            ps.Add(DbHelper.MakeInParameter("@name", DbType.String, 255, name));
            ps.Add(DbHelper.MakeInParameter("@mac", DbType.String, 50, mac));

            return DbHelper.ExecuteNonQuery(conn, CommandType.Text, sql, ps.ToArray());
        }

        public List<WifiBoardModel> GetByGroupid(DbConnection conn, int id, int start, int limit, out int total)
        {
            // id, start and limit are integers written straight into the text. The count covers
            // the whole group, and the second statement returns one page, newest id first.
            string sql = string.Format(@"SELECT count(1) FROM wifiboard WHERE groupid={0}; SELECT * FROM wifiboard WHERE groupid={0} ORDER BY id DESC LIMIT {1},{2}", id, start,
                limit);
            using (DbDataReader reader = DbHelper.ExecuteReader(conn, CommandType.Text, sql))
            {
                // Reads the single count row, then moves to the page rows that FillCollection
                // maps.
                reader.Read();
                total = reader.GetInt32(0);
                reader.NextResult();

                return FillCollection<WifiBoardModel>(reader);
            }
        }

        /// <summary>
        /// 通过mac更新。注意： 插入电量，温度，休眠时间
        /// </summary>
        public int Report(DbConnection conn, WifiBoardModel m)
        {
            if (m == null || string.IsNullOrEmpty(m.mac)) return 0;
            // sleeptime is required and must be greater than 1. A null, 0 or 1 throws
            // ArgumentException before any SQL is built.
            if (m.sleeptime == null || m.sleeptime <= 1) throw new ArgumentException("sleeptime 太小");

            List<DbParameter> ps = new List<DbParameter>();
            // sleeptime is always set, so the SET list is never empty. Each later column is added
            // only when the model has a value, and columns left out keep their stored values.
            StringBuilder sql = new StringBuilder("UPDATE wifiboard SET ")
                .Append("sleeptime=@sleep,");
            ps.Add(DbHelper.MakeInParameter("@sleep", DbType.Int32, 0 , m.sleeptime.Value));

            if (m.battery.HasValue)
            {
                sql.Append(" battery=@battery,");
                ps.Add(DbHelper.MakeInParameter("@battery", DbType.Double, 0, m.battery.Value));
            }

            if (m.temperature.HasValue)
            {
                sql.Append(" temperature=@temperature,");
                ps.Add(DbHelper.MakeInParameter("@temperature", DbType.Double, 0, m.temperature.Value));
            }

            if(m.downloadstate != null)
            {
                sql.Append(" downloadstate=@downloadstate,");
                ps.Add(DbHelper.MakeInParameter("@downloadstate", DbType.String, 0, m.downloadstate));
            }

            if (m.lastreporttime.HasValue)
            {
                sql.AppendFormat(" lastreporttime=@reporttime,");
                ps.Add(DbHelper.MakeInParameter("@reporttime", DbType.DateTime, 0, m.lastreporttime.Value));
            }

            // Replaces the comma after the last assignment with a space before the WHERE is
            // appended. For example, "sleeptime=@sleep, battery=@battery," ends as
            // "battery=@battery ".
            sql[sql.Length - 1] = ' ';
            sql.Append(" WHERE mac=@mac");
            ps.Add(DbHelper.MakeInParameter("@mac", DbType.String, 50, m.mac));

            return DbHelper.ExecuteNonQuery(conn, CommandType.Text, sql.ToString(), ps.ToArray());
        }

        /// <summary>
        /// 将指定wifi画板放入组
        /// </summary>
        public int MoveGroup(DbConnection conn, string[] macs, int groupid)
        {
            // A null or empty mac array returns 0 without running any SQL.
            if (macs == null || macs.Length < 1) return 0;
            StringBuilder sql = new StringBuilder("UPDATE wifiboard SET groupid=@gid WHERE mac IN(");
            List<DbParameter> ps = new List<DbParameter>();
            int i = 0;
            foreach (string x in macs)
            {
                // Names here have no underscore: @mac0, @mac1 and so on. The @gid parameter is
                // added after the loop.
                string m = string.Format("@mac{0}", i++);
                sql.AppendFormat("{0},", m);
                ps.Add(DbHelper.MakeInParameter(m, DbType.String, 50, x));
            }
            // Overwrites the last comma with ')'. The check above guarantees at least one mac, so
            // there is always a comma to replace.
            sql[sql.Length - 1] = ')';
            ps.Add(DbHelper.MakeInParameter("@gid", DbType.Int32, 64, groupid));

            return DbHelper.ExecuteNonQuery(conn, CommandType.Text, sql.ToString(), ps.ToArray());
        }
    }
}
