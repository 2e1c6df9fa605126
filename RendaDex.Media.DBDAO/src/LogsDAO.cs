/*
 * Reads and writes device log records in MySQL. TableName gives a per-day table name that
 * CreateTable creates when it is missing, NewMemoryTable shapes rows for Insert, and the read
 * methods use plain SQL or the proc_play_log stored procedure. Every method works on the open
 * DbConnection the caller passes and runs its commands through DbHelper; the class holds no fields
 * of its own. Device lists travel as one comma-joined string, which the SQL matches with
 * FIND_IN_SET or hands to the procedure. FindHardwareInfo reads the undated logs table, while
 * GetCount and GetAllRecordCount read the day tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using RendaDex.Media.IDAO;
using RendaDex.Media.Model.DB;
using RendaDex.DBUtility;

namespace RendaDex.Media.DBDAO
{
	/// <summary>
	/// logs表(安装和卸载节目的记录)数据访问类
	/// </summary>
	public class LogsDAO : BaseDAO, ILogsDAO
	{
		#region < 结构体 >

		/// <summary>
		/// Builds the in-memory table under the default name "logs"; the overload below defines the
		/// columns.
		/// </summary>
		public DataTable NewMemoryTable()
		{
			return NewMemoryTable("logs");
		}
		/// <summary>
		/// Returns an empty DataTable whose column names follow the logs_yyyyMMdd layout from
		/// CreateTable, so rows added to it line up with that table. deviceID and logdate reject
		/// DBNull; the other columns fall back to empty strings or 0.
		/// </summary>
		public DataTable NewMemoryTable(string name)
		{
			DataTable table = new DataTable(name);
			DataColumn column = null;
			column = new DataColumn("deviceID", typeof(string));
			column.AllowDBNull = false;
			column.MaxLength = 64;
			table.Columns.Add(column);
			column = new DataColumn("logdate", typeof(DateTime));
			column.AllowDBNull = false;
			// The default is read once here, so every row that leaves logdate unset gets the time
			// the table was built, not the time the row was added.
			column.DefaultValue = DateTime.Now;
			table.Columns.Add(column);
			column = new DataColumn("category", typeof(string));
			column.MaxLength = 20;
			column.DefaultValue = "";
			table.Columns.Add(column);
			column = new DataColumn("itemtype", typeof(string));
			column.MaxLength = 20;
			column.DefaultValue = "";
			table.Columns.Add(column);
			column = new DataColumn("item", typeof(string));
			column.MaxLength = 300;
			column.DefaultValue = "";
			table.Columns.Add(column);
			column = new DataColumn("len", typeof(int));
			column.DefaultValue = 0;
			table.Columns.Add(column);
			column = new DataColumn("programID", typeof(string));
			column.MaxLength = 64;
			column.DefaultValue = "";
			table.Columns.Add(column);
			return table;
		}
		#endregion 

		#region < 插入 >

		/// <summary>
		/// 批量插入数据
		/// </summary>
		/// <param name="data"></param>
		/// <param name="connection"></param>
		/// <returns></returns>
		public bool Insert(DataTable data,DbConnection connection)
		{
			// All rows of the table go to DbHelper.InsertBulk on the caller's connection, with 500
			// as its size argument; the result is whatever that call reports.
			return DbHelper.InsertBulk(connection, data, 500);
		}

		#endregion

		#region < 查询硬件信息 >

		/// <summary>
		/// 查询每个设备的硬件信息（设备名称，硬件信息）
		/// </summary>
		/// <param name="deviceIds"></param>
		/// <param name="connection"></param>
		/// <returns></returns>
		public List<Tuple<string,string>> FindHardwareInfo(List<string> deviceIds, DbConnection connection)
		{
			List<Tuple<string, string>> items = new List<Tuple<string, string>>();
			StringBuilder sb = new StringBuilder();
			// The inner query takes hardware rows from the undated logs table, one row per device
			// through GROUP BY. The left join adds the player name; a device with no player row
			// yields an empty name, since DBNull.ToString() returns an empty string.
			sb.Append("select player.name,a.logdate,a.item from");
			sb.Append(" (select DISTINCT(deviceID),logdate,item from logs where category='hardware' ");
			sb.Append(" group by deviceId order by logdate desc  ) as a");
			sb.Append(" left join player on ");
			sb.Append("  a.deviceId=player.deviceId");
			sb.Append(" where FIND_IN_SET(a.deviceId, @deviceIds)");
			// Ids are joined with commas because FIND_IN_SET matches a value against a
			// comma-separated list, so an id that itself holds a comma can't match.
			DbParameter par = DbHelper.MakeInParameter("@deviceIds", DbType.String, 1000, string.Join(",", deviceIds));
			using (var reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sb), par))
			{
				Tuple<string, string> item = null;
				while(reader.Read())
				{
					// Each result row becomes (player name, hardware item text); the selected
					// logdate is not returned.
					item = new Tuple<string, string>(reader["name"].ToString(), reader["item"].ToString());
					items.Add(item);
				}
				return items;
			}
		}
		#endregion

		#region < 创建一个logs_yyyyMMdd数据表 >

		/// <summary>
		/// 创建一个logs_yyyyMMdd数据表
		/// </summary>
		/// <param name="name"></param>
		/// <param name="connection"></param>
		/// <returns></returns>
		public bool CreateTable(string name, DbConnection connection)
		{
			// An existing table is left unchanged and counts as success.
			if (!DbHelper.ExistTable(connection, name))
			{
				StringBuilder sb = new StringBuilder();
				// The name goes straight into the statement text, quoted with backticks, since a
				// table name can't be a bound parameter.
				sb.AppendFormat("CREATE TABLE `{0}` (", name);
				sb.Append("`deviceID` varchar(64) CHARACTER SET utf8 NOT NULL");
				sb.Append(",`logdate` datetime NOT NULL");
				sb.Append(",`category` varchar(20) CHARACTER SET utf8 DEFAULT NULL");
				sb.Append(",`programID` varchar(64) CHARACTER SET utf8 DEFAULT NULL");
				sb.Append(",`itemtype` varchar(20) CHARACTER SET utf8 DEFAULT NULL");
				sb.Append(",`item` varchar(500) CHARACTER SET utf8 DEFAULT NULL");
				sb.Append(",`len` bigint(20) unsigned DEFAULT '0'");
				// The index is named after its table, so each day table gets its own index name;
				// its columns match the device and date filters that GetCount applies.
				sb.AppendFormat(",KEY `idx_{0}` (`deviceID`,`logdate`) USING BTREE", name);
				sb.Append(") DEFAULT CHARSET=utf8 COLLATE=utf8_bin");
				// Any non-negative result from ExecuteNonQuery counts as success.
				return DbHelper.ExecuteNonQuery(connection, CommandType.Text, sb.ToString()) >= 0;
			}
			else
				return true;
		}

		/// <summary>
		/// 获取表名
		/// </summary>
		/// <param name="date"></param>
		/// <returns></returns>
		public string TableName(DateTime date)
		{
			// Yields "logs_" followed by the four-digit year, two-digit month and two-digit day,
			// so every record of one calendar day maps to one table; the time of day plays no
			// part.
			return "logs_" + date.ToString("yyyyMMdd");
		}
		#endregion

		#region < 查询所有史记录 >
		/// <summary>
		/// 返回日志列表
		/// </summary>
		/// <param name="deviceIds"></param>
		/// <param name="type"></param>
		/// <param name="start"></param>
		/// <param name="end"></param>
		/// <param name="connection"></param>
		/// <returns></returns>
		public List<LogModel> Find(List<string> deviceIds, string type, DateTime start, DateTime end,  DbConnection connection)
		{
			int totalCount = 0;
			// Offset 0 and a limit of Int32.MaxValue ask the procedure for every matching row, and
			// the total count it reports is dropped.
			return FindPage(deviceIds, type, start, end, 0, Int32.MaxValue, out totalCount, connection);
		}


		#endregion

		#region < 分页查询 >

		public int GetCount(List<string> deviceIds,string type,DateTime startDate,DateTime endDate, DbConnection connection)
		{
			List<LogModel> items = new List<LogModel>();
			// Only the table for startDate's day is read, so when endDate falls on a later day,
			// rows in later tables are not counted. A missing table returns 0 without querying.
			string tableName = TableName(startDate);
			if (!DbHelper.ExistTable(connection, tableName))
			{
				return 0;
			}
		
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("select count(*) from {0} as a", tableName);
			sb.Append(" where FIND_IN_SET(a.deviceId, @deviceIds)");
			// MySQL BETWEEN includes both bounds.
			sb.Append(" and a.logdate between @begin and @end");
			if (!string.IsNullOrEmpty(type))
			{
				sb.Append(" and itemtype=@type");
			}

			// @type is always bound, lower-cased, even when the itemtype filter was not added. A
			// null type becomes "" first, so ToLower can't throw.
			DbParameter[] pars =
			{
				DbHelper.MakeInParameter("@deviceIds", DbType.String, 1000, string.Join(",", deviceIds))
				,DbHelper.MakeInParameter("@begin", DbType.DateTime, 0, startDate)
				,DbHelper.MakeInParameter("@end", DbType.DateTime, 0, endDate)
				,DbHelper.MakeInParameter("@type", DbType.String, 60, (type ?? "").ToLower())
			};
			// Convert.ToInt32 narrows the count, which MySQL returns as a 64-bit integer.
			return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(sb), pars));
			
		}
		/// <summary>
		///返回日志列表
		/// </summary>
		/// <param name="deviceIds"></param>
		/// <param name="type"></param>
		/// <param name="beginDate"></param>
		/// <param name="endDate"></param>
		/// <param name="startIndex"></param>
		/// <param name="limitSize"></param>
		/// <param name="totalCount"></param>
		/// <param name="connection"></param>
		/// <returns></returns>
		public List<LogModel> FindPage(List<string> deviceIds,string type,DateTime beginDate,DateTime endDate,
					int startIndex,int limitSize, out int totalCount, DbConnection connection)
		{
			#region < proc_play_log(?deviceIds ,?type,?beginDate,?endDate,?startIndex,?limitSize,?totalCount) >
			List<LogModel> items = new List<LogModel>();
			string storedProcedure = "proc_play_log";
			// Null and empty ids are removed from the caller's own list, so the caller sees the
			// shortened list after the call.
			deviceIds.RemoveAll(item=>string.IsNullOrEmpty(item));
			// Order matters: the out parameter ?totalCount sits at index 6 and is read back by
			// that index once the procedure has run.
			DbParameter[] pars =
			{
               DbHelper.MakeInParameter("?deviceIds", DbType.String, 60000, deviceIds.Combine(","))
				,DbHelper.MakeInParameter("?type", DbType.String, 100, type)
				,DbHelper.MakeInParameter("?beginDate", DbType.DateTime, 0, beginDate)
				,DbHelper.MakeInParameter("?endDate", DbType.DateTime, 0, endDate)
				,DbHelper.MakeInParameter("?startIndex", DbType.Int32, 8, startIndex)
				,DbHelper.MakeInParameter("?limitSize", DbType.Int32, 8, limitSize)
				,DbHelper.MakeOutParameter("?totalCount", DbType.Int32, 10)
			};
			DataSet ds = new DataSet();
            string[] tables = {"play_log" };
			DbHelper.FillDataset(connection, CommandType.StoredProcedure, storedProcedure, ds, tables, pars);
			totalCount = int.Parse(pars[6].Value.ToString());
			// The procedure's first result set, named play_log through the tables array, carries
			// one row per log entry along with the player name (pName) and program name (proName).
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				LogModel item = new LogModel();
                item.Category = row["category"].ToString();
                item.DeviceId = row["deviceId"].ToString();
                // len and logdate pass through their text into int.Parse or DateTime.Parse, so a
                // NULL in either column throws a FormatException.
                item.Len = int.Parse(row["len"].ToString());
                // The "u" format writes yyyy-MM-dd HH:mm:ssZ without converting to UTC, so the Z
                // is appended to the stored value as it is.
                item.LogDate = DateTime.Parse(row["logdate"].ToString()).ToString("u");
                item.PlayerName = row["pName"].ToString();
                item.ProgramId = row["programId"].ToString();
                item.ProgramName = row["proName"].ToString();
                item.Type = row["itemType"].ToString();
                item.Url =row["item"].ToString();
				items.Add(item);
			}
			return items;

			#endregion
		}

	
		#endregion

        #region < 查询数据表总数 >

        /// <summary>
        /// 查询数据表总数
        /// </summary>
        /// <returns></returns>
        public int GetAllRecordCount(DbConnection connection)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("select database()");
            // The current schema name limits the INFORMATION_SCHEMA lookup to this database.
            string dbName = DbHelper.ExecuteScalar(connection, CommandType.Text, sb.ToString()).ToString();
            sb.Clear();
            // The pattern matches any name containing "logs_" followed by a digit, which covers
            // every name from TableName, and the face log tables (face_logs_yyyyMMdd) too: the loop
            // below leaves those out. The text is not prepared, which would quote the brackets.
            sb.Append("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA=@dbName and TABLE_NAME REGEXP 'logs_[0-9]';");
            DbParameter dbPar = DbHelper.MakeInParameter("@dbName", DbType.String, 64, dbName);
            using (var reader = DbHelper.ExecuteReader(connection, CommandType.Text, sb.ToString(), dbPar))
            {
                // The query text has already been passed, so the builder is reused to collect one
                // count query per table.
                sb.Clear();
                while (reader.Read())
                {
                    if (!reader.IsDBNull(0))
                    {
                        string tableName = reader["TABLE_NAME"].ToString();
                        if (!string.IsNullOrEmpty(tableName) && !tableName.StartsWith("face_"))
                        {
                            // For tables A and B the text becomes "select count(*) num from A
                            // UNION ALL select count(*) num from B UNION ALL ".
                            sb.AppendFormat("select count(*) num from {0} UNION ALL ", tableName);
                        }
                    }
                }
            }
            string sql = sb.ToString();
            if (string.IsNullOrEmpty(sql))
            {
                return 0;
            }
            // Cutting at the last "UNION ALL" drops the trailing connector and leaves a valid
            // union; for the example above that is the two count selects joined once.
            int index = sql.LastIndexOf("UNION ALL");
            if (index > 0)
            {
                sql = sql.Remove(index);
            }
            // The union is wrapped as derived table t and its num column summed. The reader above
            // is already closed when this runs on the same connection. Convert.ToInt32 throws
            // OverflowException if the total passes Int32.MaxValue.
            return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, string.Format("select SUM(num) num from ({0}) t", sql)));
        }
        #endregion
	}
}
