/*
 * Builds, stores and queries per-day log tables in MySQL. Each row holds a device id, log time,
 * item, item type, program id, gender, age text and batch number. NewMemoryTable gives an
 * in-memory DataTable with the same columns as the table CreateTable issues, and Insert hands such
 * a table to DbHelper.InsertBulk. Every query method picks its table with TableName(startDate),
 * filters on a comma-joined device list, an age range and a time range, and maps rows into model
 * objects; the FaceStat methods instead call stored procedures. No state is shared between calls:
 * each method uses only its arguments and the connection passed in, and the day table must already
 * exist before it is queried.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.Data;
using RendaDex.Media.Model.DB;
using RendaDex.DBUtility;
using RendaDex.Media.Model;

namespace RendaDex.Media.DBDAO
{
    /// <summary>
    /// Declares no fields of its own, so one instance can serve any connection. Each query is
    /// passed through the inherited PrepareSql before it runs.
    /// </summary>
    public class FaceLogDAO : BaseDAO, IDAO.IFaceLogDAO
    {
        /// <summary>
        /// Names the memory table face_logs; the overload below builds the columns.
        /// </summary>
        public System.Data.DataTable NewMemoryTable()
        {
            return NewMemoryTable("face_logs");
        }

        /// <summary>
        /// Builds an empty DataTable whose 13 columns mirror CreateTable's schema in name, type and
        /// length, though not in order (programId follows item here). Column order matters to any
        /// code that addresses columns by position rather than by name. Setting a string longer
        /// than a column's MaxLength throws when the value is set, so oversize data fails in memory
        /// before it reaches the database.
        /// </summary>
        public System.Data.DataTable NewMemoryTable(string name)
        {
            DataTable dataTable = new DataTable(name);
            DataColumn dataColumn = null;

            // id and deviceId allow no DBNull and have no default, so every row must set both
            // before it is added to the table.
            dataColumn = new DataColumn("id", typeof(string));
            dataColumn.AllowDBNull = false;
            dataColumn.MaxLength = 64;
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn("deviceId", typeof(string));
            dataColumn.AllowDBNull = false;
            dataColumn.MaxLength = 64;
            dataTable.Columns.Add(dataColumn);

            // logDate is required but defaults to DateTime.MinValue, so a row that never sets it
            // is still accepted and carries that minimum value.
            dataColumn = new DataColumn("logDate", typeof(DateTime));
            dataColumn.AllowDBNull = false;
            dataColumn.DefaultValue = DateTime.MinValue;
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn("category", typeof(string));
            dataColumn.MaxLength = 64;
            dataColumn.DefaultValue = "";
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn("itemType", typeof(string));
            dataColumn.MaxLength = 64;
            dataColumn.DefaultValue = "";
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn("item", typeof(string));
            dataColumn.MaxLength = 1000;
            dataColumn.DefaultValue = "";
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn("programId", typeof(string));
            dataColumn.MaxLength = 64;
            dataColumn.DefaultValue = "";
            dataTable.Columns.Add(dataColumn);

            // gender has no default, so it stays DBNull unless set; the string columns default to
            // empty text instead.
            dataColumn = new DataColumn("gender", typeof(int));
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn("ageString", typeof(string));
            dataColumn.MaxLength = 64;
            dataColumn.DefaultValue = "";
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn("batchNo", typeof(string));
            dataColumn.MaxLength = 64;
            dataColumn.DefaultValue = "";
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn("bk", typeof(string));
            dataColumn.MaxLength = 1000;
            dataColumn.DefaultValue = "";
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn("bk1", typeof(string));
            dataColumn.MaxLength = 1000;
            dataColumn.DefaultValue = "";
            dataTable.Columns.Add(dataColumn);

            dataColumn = new DataColumn("bk2", typeof(string));
            dataColumn.MaxLength = 1000;
            dataColumn.DefaultValue = "";
            dataTable.Columns.Add(dataColumn);
            return dataTable;
        }

        /// <summary>
        /// Passes the whole DataTable and the connection to DbHelper.InsertBulk and returns its
        /// result unchanged.
        /// </summary>
        public bool Insert(System.Data.DataTable data, DbConnection connection)
        {
            return DbHelper.InsertBulk(connection, data, 500);
        }


        /// <summary>
        /// Creates the day table only if DbHelper.ExistTable reports it missing. A repeated call
        /// for an existing table runs no DDL and returns true.
        /// </summary>
        public bool CreateTable(string name, DbConnection connection)
        {
            if (!DbHelper.ExistTable(connection, name))
            {
                StringBuilder builder = new StringBuilder();
                // The name is placed directly into the statement inside backticks, so callers pass
                // a value built by TableName.
                builder.AppendFormat("CREATE TABLE `{0}` (",name);
                builder.Append("`id` varchar(64) NOT NULL");
                builder.Append(",`deviceId` varchar(64) CHARACTER SET utf8 NOT NULL");
                builder.Append(",`logDate` datetime NOT NULL");
                builder.Append(",`category` varchar(64) CHARACTER SET utf8 DEFAULT NULL");
                builder.Append(",`programId` varchar(64) CHARACTER SET utf8 DEFAULT NULL");
                builder.Append(",`itemType` varchar(64) CHARACTER SET utf8 DEFAULT NULL");
                builder.Append(",`item` varchar(1000) CHARACTER SET utf8 DEFAULT NULL");
                builder.Append(",`gender` int(255) DEFAULT NULL");
                builder.Append(",`ageString` varchar(64) DEFAULT NULL");
                builder.Append(",`batchNo` varchar(64) DEFAULT NULL");
                builder.Append(",`bk` varchar(1000) DEFAULT NULL");
                builder.Append(",`bk1` varchar(1000) DEFAULT NULL");
                builder.Append(",`bk2` varchar(1000) DEFAULT NULL");
                // id is the primary key, so inserting a second row with the same id is rejected by
                // the database.
                builder.Append(",PRIMARY KEY (`id`)");
                // utf8_bin makes string comparisons in this table byte-exact and case-sensitive.
                // The itemType filters in the queries below therefore match only values stored
                // with the same case.
                builder.Append(") DEFAULT CHARSET=utf8 COLLATE=utf8_bin");

                // Counts any non-negative affected-row result as success; a DDL statement normally
                // reports 0.
                return DbHelper.ExecuteNonQuery(connection, CommandType.Text, builder.ToString()) >= 0;
            }
            return true;
        }

        /// <summary>
        /// Appends the date as eight digits (four-digit year, then two-digit month and day) to
        /// face_logs_. Only the calendar day counts, so every time within one day maps to the same
        /// table.
        /// </summary>
        public string TableName(DateTime date)
        {
            return "face_logs_" + date.ToString("yyyyMMdd");
        }

        /// <summary>
        /// Returns how many distinct item values match the filters, which is the number of rows
        /// FindStatistic returns for the same arguments. Only the table for startDate's day is
        /// read, so rows in later days' tables are not counted even when endDate falls on a later
        /// day.
        /// </summary>
        public int GetStatisticCount(List<string> deviceIds, string type, DateTime startDate, DateTime endDate, int minAge, int maxAge, DbConnection connection)
        {
            List<LogModel> result = new List<LogModel>();
            string tableName = TableName(startDate);
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("select count(*) from (select item from {0} ", tableName);
            // deviceIds is joined with commas into one parameter and tested with FIND_IN_SET. An
            // empty list yields an empty set that matches nothing, and an id containing a comma
            // can never match.
            strSql.Append(" where FIND_IN_SET(deviceId, @deviceIds) ");
            // BETWEEN includes both ends. With minAge 20 and maxAge 30, age texts that compare as
            // 20 and 30 both pass. The integer parameters are compared against the text column
            // ageString, so MySQL converts values before comparing.
            strSql.Append(" and ageString between @minAge and @maxAge");
            strSql.Append(" and logdate between @begin and @end");
            // A null or empty type adds no itemType condition. Otherwise the type is lower-cased
            // before binding, so with utf8_bin only lower-case stored itemType values can match.
            if (!string.IsNullOrEmpty(type))
            {
               strSql.Append(" and itemType=@type");
            }
            // Grouping by item in the derived table, then counting its rows, yields distinct items
            // rather than log rows. For example, rows with items a, a, b give 2.
            strSql.Append(" group by item) as temp");
            DbParameter[] parameters = new DbParameter[]{
                DbHelper.MakeInParameter("@minAge",DbType.Int32,4,minAge),
                DbHelper.MakeInParameter("@maxAge",DbType.Int32,4,maxAge),
                DbHelper.MakeInParameter("@begin",DbType.DateTime,0,startDate),
                DbHelper.MakeInParameter("@end",DbType.DateTime,0,endDate),
                DbHelper.MakeInParameter("@tableName",DbType.String,30,tableName),
                DbHelper.MakeInParameter("@type",DbType.String,30,type?.ToLower()),
                DbHelper.MakeInParameter("@deviceIds",DbType.String,1000,string.Join(",", deviceIds.ToArray()))
            };

            return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, this.PrepareSql(strSql), parameters));
        }

        /// <summary>
        /// Counts matching log rows directly, with the same filters as FindDetailPage, so it equals
        /// that method's total before paging. Like the other queries, it reads only the table for
        /// startDate's day.
        /// </summary>
        public int GetDetailCount(List<string> deviceIds, string type, DateTime startDate, DateTime endDate, int minAge, int maxAge, DbConnection connection)
        {
            List<LogModel> result = new List<LogModel>();
            string tableName = TableName(startDate);
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("select count(*) from {0}", tableName);
            strSql.Append(" where FIND_IN_SET(deviceId, @deviceIds) ");
            strSql.Append(" and ageString between @minAge and @maxAge");
            strSql.Append(" and logdate between @begin and @end");
            if (!string.IsNullOrEmpty(type))
            {
                strSql.Append(" and itemType=@type");
            }
            DbParameter[] parameters = new DbParameter[]{
                DbHelper.MakeInParameter("@minAge",DbType.Int32,4,minAge),
                DbHelper.MakeInParameter("@maxAge",DbType.Int32,4,maxAge),
                DbHelper.MakeInParameter("@begin",DbType.DateTime,0,startDate),
                DbHelper.MakeInParameter("@end",DbType.DateTime,0,endDate),
                DbHelper.MakeInParameter("@tableName",DbType.String,30,tableName),
                DbHelper.MakeInParameter("@type",DbType.String,20,type?.ToLower()),
                DbHelper.MakeInParameter("@deviceIds",DbType.String,1000,string.Join(",", deviceIds.ToArray()))
            };

            return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, this.PrepareSql(strSql), parameters));
        }

        /// <summary>
        /// Counts distinct (deviceId, programId, item) groups under the same filters as FindStat
        /// and FindStatPage. The result is the total row count those methods page through.
        /// </summary>
        public int GetStatCount(List<string> deviceIds, List<string> resources, DateTime startDate, DateTime endDate, int minAge, int maxAge, DbConnection connection)
        {
            List<LogModel> result = new List<LogModel>();
            string tableName = TableName(startDate);
            StringBuilder strSql = new StringBuilder();

            strSql.AppendFormat("select count(*) from (select deviceId,programId,item from {0} ", tableName);
            strSql.Append(" where FIND_IN_SET(deviceId, @deviceIds) ");
            strSql.Append(" and ageString between @minAge and @maxAge");
            strSql.Append(" and logdate between @begin and @end");
            List<DbParameter> resourceParameters = new List<DbParameter>();
            // With an empty resources list no program or item condition is added, and every
            // combination passing the other filters is counted.
            if (resources.Count > 0)
            {
                // 1!=1 is always false, so it seeds an OR chain that each entry extends. If no
                // entry is well formed, the clause stays false and the count is 0.
                strSql.Append(" and (1!=1 ");
                foreach (string s in resources)
                {
                    // Each entry is expected as programId|item. Entries that do not split into
                    // exactly two parts are skipped, including items that themselves contain a
                    // pipe.
                    string[] sArray = s.Split('|');
                    if (sArray.Length == 2)
                    {
                        string programId = sArray[0];
                        string itemName = sArray[1];
                        // Each accepted entry adds two parameters, so half the list length gives
                        // the next index. For resources p1|a, bad, p2|b the SQL gains
                        // @programId0/@item0 and @programId1/@item1; bad adds nothing, so the
                        // numbering stays dense.
                        int index = resourceParameters.Count / 2;
                        // Each OR term begins with or and no leading space. After ( or ) the SQL
                        // still parses because parentheses separate the tokens.
                        strSql.AppendFormat("or (programId=@programId{0} and item=@item{0})", index);
                        resourceParameters.Add(DbHelper.MakeInParameter("@programId" + index, DbType.String, 64, programId));
                        resourceParameters.Add(DbHelper.MakeInParameter("@item" + index, DbType.String, 1000, itemName));
                    }
                }
                strSql.Append(")");
            }
            strSql.Append(" group by deviceId,programId,item) as temp");
            DbParameter[] parameters = new DbParameter[]{
                DbHelper.MakeInParameter("@minAge",DbType.Int32,4,minAge),
                DbHelper.MakeInParameter("@maxAge",DbType.Int32,4,maxAge),
                DbHelper.MakeInParameter("@begin",DbType.DateTime,0,startDate),
                DbHelper.MakeInParameter("@end",DbType.DateTime,0,endDate),
                DbHelper.MakeInParameter("@tableName",DbType.String,30,tableName),
                DbHelper.MakeInParameter("@deviceIds",DbType.String,1000,string.Join(",", deviceIds.ToArray()))
            };
            // The resource parameters are appended after the fixed ones. They are bound by name,
            // so their position in the array does not affect which placeholder they fill.
            parameters = parameters.Concat(resourceParameters).ToArray();

            return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, this.PrepareSql(strSql), parameters));
        }

        /// <summary>
        /// Returns one FaceLogStatModel per (device, program, item) group, ordered by total
        /// descending, with the player and program names looked up per group.
        /// </summary>
        public List<FaceLogStatModel> FindStat(List<string> deviceIds, List<string> resources, DateTime startDate, DateTime endDate, int minAge, int maxAge, DbConnection connection)
        {
            List<FaceLogStatModel> result = new List<FaceLogStatModel>();
            string tableName = TableName(startDate);
            StringBuilder strSql = new StringBuilder();

            // total counts distinct batchNo values, not rows. Several rows sharing one batch
            // number count once.
            strSql.Append("select deviceid,(select name from player where deviceid=c.deviceid) as playerName,programid,(select name from program where id=c.programId) as programName,item,count(DISTINCT batchNo) as `total`,");
            // CASE returns NULL for rows whose gender is not 1, and COUNT skips NULLs. For batches
            // B1 (gender 1), B2 (gender 0) and B3 (gender NULL), the result is total 3, man 1,
            // woman 1. A batch holding rows of both genders counts in both columns, so man plus
            // woman need not equal total.
            strSql.Append("count(DISTINCT case when gender=1 then batchNo end) as `man`,");
            strSql.Append("count(DISTINCT case when gender=0 then batchNo end) as `woman`");
            // The alias c lets the name subqueries in the select list refer to the outer row's
            // deviceid and programId.
            strSql.AppendFormat(" from {0} c", tableName);
            strSql.Append(" where FIND_IN_SET(deviceId, @deviceIds) ");
            strSql.Append(" and ageString between @minAge and @maxAge");
            strSql.Append(" and logDate between @begin and @end");
            List<DbParameter> resourceParameters = new List<DbParameter>();
            if (resources.Count > 0)
            {
                strSql.Append(" and (1!=1 ");
                foreach (string s in resources)
                {
                    string[] sArray = s.Split('|');
                    if (sArray.Length == 2)
                    {
                        string programId = sArray[0];
                        string itemName = sArray[1];
                        int index = resourceParameters.Count / 2;
                        strSql.AppendFormat("or (programId=@programId{0} and item=@item{0})", index);
                        resourceParameters.Add(DbHelper.MakeInParameter("@programId" + index, DbType.String, 64, programId));
                        resourceParameters.Add(DbHelper.MakeInParameter("@item" + index, DbType.String, 1000, itemName));
                    }
                }
                strSql.Append(")");
            }
            // Ties in total come back in whatever order MySQL produces, since no second sort key
            // is given.
            strSql.Append(" group by deviceid,programid,item order by `total` desc");


            DbParameter[] parameters = new DbParameter[]{
                DbHelper.MakeInParameter("@minAge",DbType.Int32,4,minAge),
                DbHelper.MakeInParameter("@maxAge",DbType.Int32,4,maxAge),
                DbHelper.MakeInParameter("@begin",DbType.DateTime,0,startDate),
                DbHelper.MakeInParameter("@end",DbType.DateTime,0,endDate),
                DbHelper.MakeInParameter("@deviceIds",DbType.String,1000,string.Join(",", deviceIds.ToArray()))
            };
            parameters = parameters.Concat(resourceParameters).ToArray();

            FaceLogStatModel t = null;

            // The reader is disposed by the using block even if a parse below throws, and the list
            // built up to that point is then discarded with the exception.
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, this.PrepareSql(strSql), parameters))
            {
                while (reader.Read())
                {
                    t = new FaceLogStatModel();
                    t.DeviceId = reader["deviceid"].ToString();
                    // A device or program with no name row yields DBNull, whose ToString is an
                    // empty string, so these fields become empty text rather than null.
                    t.PlayerName = reader["playerName"].ToString();
                    t.ProgramId = reader["programId"].ToString();
                    t.ProgramName = reader["programName"].ToString();
                    t.Item = reader["item"].ToString();
                    // The counts arrive as numeric column values and are converted through their
                    // text form with int.Parse.
                    t.Total = int.Parse(reader["total"].ToString());
                    t.ManCount = int.Parse(reader["man"].ToString());
                    t.WomanCount = int.Parse(reader["woman"].ToString());

                    result.Add(t);
                }
            }

            return result;
        }

        /// <summary>
        /// Same grouping, filters and ordering as FindStat, but without the player and program name
        /// lookups, and returning one page. Pair it with GetStatCount for the total.
        /// </summary>
        public List<FaceLogStatModel> FindStatPage(List<string> deviceIds, List<string> resources, DateTime startDate, DateTime endDate, int minAge, int maxAge, int start, int limit, DbConnection connection)
        {
            List<FaceLogStatModel> result = new List<FaceLogStatModel>();
            string tableName = TableName(startDate);
            StringBuilder strSql = new StringBuilder();

            strSql.Append("select deviceid,programid,item,count(DISTINCT batchNo) as `total`,");
            strSql.Append("count(DISTINCT case when gender=1 then batchNo end) as `man`,");
            strSql.Append("count(DISTINCT case when gender=0 then batchNo end) as `woman`");
            strSql.AppendFormat(" from {0}", tableName);
            strSql.Append(" where FIND_IN_SET(deviceId, @deviceIds) ");
            strSql.Append(" and ageString between @minAge and @maxAge");
            strSql.Append(" and logDate between @begin and @end");
            List<DbParameter> resourceParameters = new List<DbParameter>();
            if (resources.Count > 0)
            {
                strSql.Append(" and (1!=1 ");
                foreach (string s in resources)
                {
                    string[] sArray = s.Split('|');
                    if (sArray.Length == 2)
                    {
                        string programId = sArray[0];
                        string itemName = sArray[1];
                        int index = resourceParameters.Count / 2;
                        strSql.AppendFormat("or (programId=@programId{0} and item=@item{0})", index);
                        resourceParameters.Add(DbHelper.MakeInParameter("@programId" + index, DbType.String, 64, programId));
                        resourceParameters.Add(DbHelper.MakeInParameter("@item" + index, DbType.String, 1000, itemName));
                    }
                }
                strSql.Append(")");
            }
            strSql.Append(" group by deviceid,programid,item order by `total` desc");
            // MySQL LIMIT offset,count: start skips that many groups and limit caps the rows
            // returned. For example, start 20 and limit 10 yields the 21st through 30th groups in
            // total-descending order.
            strSql.Append(" limit @start,@limit");
            DbParameter[] parameters = new DbParameter[]{
                DbHelper.MakeInParameter("@minAge",DbType.Int32,4,minAge),
                DbHelper.MakeInParameter("@maxAge",DbType.Int32,4,maxAge),
                DbHelper.MakeInParameter("@begin",DbType.DateTime,0,startDate),
                DbHelper.MakeInParameter("@end",DbType.DateTime,0,endDate),
                DbHelper.MakeInParameter("@start",DbType.Int32,10,start),
                DbHelper.MakeInParameter("@limit",DbType.Int32,10,limit),
                DbHelper.MakeInParameter("@deviceIds",DbType.String,1000,string.Join(",", deviceIds.ToArray()))
            };
            parameters = parameters.Concat(resourceParameters).ToArray();
            FaceLogStatModel t = null;
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, this.PrepareSql(strSql), parameters))
            {
                while (reader.Read())
                {
                    t = new FaceLogStatModel();
                    t.DeviceId = reader["deviceid"].ToString();
                    t.ProgramId = reader["programId"].ToString();
                    t.Item = reader["item"].ToString();
                    t.Total = int.Parse(reader["total"].ToString());
                    t.ManCount = int.Parse(reader["man"].ToString());
                    t.WomanCount = int.Parse(reader["woman"].ToString());

                    result.Add(t);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns one FaceLogStatisticModel per item, with distinct-batch totals split by gender,
        /// ordered by total descending. GetStatisticCount gives the matching group count.
        /// </summary>
        public List<FaceLogStatisticModel> FindStatistic(List<string> deviceIds, string type, DateTime start, DateTime end, int minAge, int maxAge, DbConnection connection)
        {
            List<FaceLogStatisticModel> result = new List<FaceLogStatisticModel>();
            string tableName = TableName(start);
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select item,itemType,count(DISTINCT batchNo) as `total`,");
            strSql.Append("count(DISTINCT case when gender=1 then batchNo end) as `man`,");
            strSql.Append("count(DISTINCT case when gender=0 then batchNo end) as `woman`");
            strSql.AppendFormat(" from {0}", tableName);
            strSql.Append(" where FIND_IN_SET(deviceId, @deviceIds) ");
            strSql.Append(" and ageString between @minAge and @maxAge");
            strSql.Append(" and logDate between @begin and @end");
            if (!string.IsNullOrEmpty(type))
            {
                strSql.Append(" and itemtype=@type");
            }
            // Grouping is by item alone, so rows with the same item but different itemType values
            // fall into one group, and itemType is read from one of them.
            strSql.Append(" group by item order by `total` desc");
            DbParameter[] parameters = new DbParameter[]{
                DbHelper.MakeInParameter("@minAge",DbType.Int32,4,minAge),
                DbHelper.MakeInParameter("@maxAge",DbType.Int32,4,maxAge),
                DbHelper.MakeInParameter("@begin",DbType.DateTime,0,start),
                DbHelper.MakeInParameter("@end",DbType.DateTime,0,end),
                DbHelper.MakeInParameter("@type",DbType.String,60,type?.ToLower()),
                DbHelper.MakeInParameter("@deviceIds",DbType.String,1000,string.Join(",", deviceIds.ToArray()))
            };
            FaceLogStatisticModel t = null;
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, this.PrepareSql(strSql), parameters))
            {
                while (reader.Read())
                {
                    t = new FaceLogStatisticModel();
                    t.Item = reader["item"].ToString();
                    t.ItemType = reader["itemType"].ToString();
                    t.Total = int.Parse(reader["total"].ToString());
                    t.ManCount = int.Parse(reader["man"].ToString());
                    t.WomanCount = int.Parse(reader["woman"].ToString());

                    result.Add(t);
                }
            }

            return result;
        }

        /// <summary>
        /// Paged form of FindStatistic with the same filters and grouping. start and limit apply
        /// after the total-descending sort, as in FindStatPage.
        /// </summary>
        public List<FaceLogStatisticModel> FindStatisticPage(List<string> deviceIds, string type, DateTime startDate, DateTime endDate, int minAge, int maxAge, int start, int limit, DbConnection connection)
        {
            List<FaceLogStatisticModel> result = new List<FaceLogStatisticModel>();
            string tableName = TableName(startDate);
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select item,itemType,count(DISTINCT batchNo) as `total`,");
            strSql.Append("count(DISTINCT case when gender=1 then batchNo end) as `man`,");
            strSql.Append("count(DISTINCT case when gender=0 then batchNo end) as `woman`");
            strSql.AppendFormat(" from {0}", tableName);
            strSql.Append(" where FIND_IN_SET(deviceId, @deviceIds) ");
            strSql.Append(" and ageString between @minAge and @maxAge");
            strSql.Append(" and logDate between @begin and @end");
            if (!string.IsNullOrEmpty(type))
            {
                strSql.Append(" and itemtype=@type");
            }
            strSql.Append(" group by item order by `total` desc");
            strSql.Append(" limit @start,@limit");
            DbParameter[] parameters = new DbParameter[]{
                DbHelper.MakeInParameter("@minAge",DbType.Int32,4,minAge),
                DbHelper.MakeInParameter("@maxAge",DbType.Int32,4,maxAge),
                DbHelper.MakeInParameter("@begin",DbType.DateTime,0,startDate),
                DbHelper.MakeInParameter("@end",DbType.DateTime,0,endDate),
                DbHelper.MakeInParameter("@start",DbType.Int32,10,start),
                DbHelper.MakeInParameter("@limit",DbType.Int32,10,limit),
                DbHelper.MakeInParameter("@type",DbType.String,60,type?.ToLower()),
                DbHelper.MakeInParameter("@deviceIds",DbType.String,1000,string.Join(",", deviceIds.ToArray()))
            };
            FaceLogStatisticModel t = null;
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, this.PrepareSql(strSql), parameters))
            {
                while (reader.Read())
                {
                    t = new FaceLogStatisticModel();
                    t.Item = reader["item"].ToString();
                    t.ItemType = reader["itemType"].ToString();
                    t.Total = int.Parse(reader["total"].ToString());
                    t.ManCount = int.Parse(reader["man"].ToString());
                    t.WomanCount = int.Parse(reader["woman"].ToString());

                    result.Add(t);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns every matching raw log row, newest first, with player and program names joined
        /// in. Nothing limits the number of rows, so a wide range and device list load all of them
        /// into memory.
        /// </summary>
        public List<FaceLogModel> FindDetail(List<string> deviceIds, string type, DateTime startDate, DateTime endDate, int minAge, int maxAge, DbConnection connection)
        {
            List<LogModel> result = new List<LogModel>();
            string tableName = TableName(startDate);
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("select a.id,a.deviceId,b.name as pname,a.logDate,a.category,a.programId,c.name as proname,a.item,a.itemType,a.gender,a.ageString,a.batchNo,a.bk,a.bk1,a.bk2 from {0} as a", tableName);
            // LEFT JOIN keeps log rows that have no player or program match, giving them empty
            // names. If player holds several rows for one deviceId, the log row is returned once
            // per match, so the count here can exceed GetDetailCount.
            strSql.AppendFormat(" left join player as b on a.deviceId=b.deviceId");
            strSql.AppendFormat(" left join program as c on a.programId=c.id");
            strSql.Append(" where FIND_IN_SET(a.deviceId, @deviceIds) ");
            strSql.Append(" and ageString between @minAge and @maxAge");
            strSql.Append(" and logdate between @begin and @end");
            if (!string.IsNullOrEmpty(type))
            {
                strSql.Append(" and itemtype=@type");
            }
            // Rows with the same logDate are ordered by batchNo, so rows of one batch stay
            // together at equal times.
            strSql.Append(" order by a.logDate desc,a.batchNo");
            DbParameter[] parameters = new DbParameter[]{
                DbHelper.MakeInParameter("@minAge",DbType.Int32,4,minAge),
                DbHelper.MakeInParameter("@maxAge",DbType.Int32,4,maxAge),
                DbHelper.MakeInParameter("@begin",DbType.DateTime,0,startDate),
                DbHelper.MakeInParameter("@end",DbType.DateTime,0,endDate),
                DbHelper.MakeInParameter("@type",DbType.String,60,type?.ToLower()),
                DbHelper.MakeInParameter("@deviceIds",DbType.String,1000,string.Join(",", deviceIds.ToArray()))
            };

            List<FaceLogModel> faceList = new List<FaceLogModel>();
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, this.PrepareSql(strSql), parameters))
            {
                while (reader.Read())
                {
                    FaceLogModel item = new FaceLogModel();
                    item.Id = reader["id"].ToString();
                    item.DeviceId = reader["deviceId"].ToString();
                    item.ProgramId = reader["programId"].ToString();
                    item.Category = reader["category"].ToString();
                    item.PlayerName = reader["pname"].ToString();
                    item.ProgramName = reader["proname"].ToString();
                    // An empty text form of logDate becomes DateTime.MinValue. Otherwise the text
                    // is parsed back with Convert.ToDateTime.
                    item.LogDate = string.IsNullOrEmpty(reader["logDate"].ToString()) ? DateTime.MinValue : Convert.ToDateTime(reader["logDate"].ToString());
                    item.ItemType = reader["itemtype"].ToString();
                    item.Item = reader["item"].ToString();
                    item.Gender = int.Parse(reader["gender"].ToString());
                    item.AgeString = reader["ageString"].ToString();
                    item.BatchNo = reader["batchNo"].ToString();
                    item.Bk = reader["bk"].ToString();
                    item.Bk1 = reader["bk1"].ToString();
                    item.Bk2 = reader["bk2"].ToString();

                    faceList.Add(item);
                }
            }
            return faceList;
        }

        /// <summary>
        /// Paged form of FindDetail. Its row set and order agree with GetDetailCount, so the two
        /// can drive paging together.
        /// </summary>
        public List<FaceLogModel> FindDetailPage(List<string> deviceIds, string type, DateTime startDate, DateTime endDate, int minAge, int maxAge, int start, int limit, DbConnection connection)
        {
            List<LogModel> result = new List<LogModel>();
            string tableName = TableName(startDate);
            StringBuilder strSql = new StringBuilder();
            // Scalar subqueries with limit 1 fetch at most one name each, so a duplicate player or
            // program row cannot repeat a log row. That keeps each page in step with
            // GetDetailCount.
            strSql.AppendFormat("select a.id,a.deviceId,(select name from player b where b.deviceid=a.deviceid limit 1) as pname,a.logDate,a.category,a.programId,(select name from program c where c.id=a.programid limit 1) as proname,a.item,a.itemType,a.gender,a.ageString,a.batchNo,a.bk,a.bk1,a.bk2 from {0} as a", tableName);
            strSql.Append(" where FIND_IN_SET(a.deviceId, @deviceIds) ");
            strSql.Append(" and ageString between @minAge and @maxAge");
            strSql.Append(" and logdate between @begin and @end");
            if (!string.IsNullOrEmpty(type))
            {
                strSql.Append(" and itemtype=@type");
            }
            strSql.Append(" order by a.logDate desc,a.batchNo");
            strSql.Append(" limit @start,@limit");
            DbParameter[] parameters = new DbParameter[]{
                DbHelper.MakeInParameter("@minAge",DbType.Int32,4,minAge),
                DbHelper.MakeInParameter("@maxAge",DbType.Int32,4,maxAge),
                DbHelper.MakeInParameter("@begin",DbType.DateTime,0,startDate),
                DbHelper.MakeInParameter("@end",DbType.DateTime,0,endDate),
                DbHelper.MakeInParameter("@start",DbType.Int32,10,start),
                DbHelper.MakeInParameter("@limit",DbType.Int32,10,limit),
                DbHelper.MakeInParameter("@type",DbType.String,60,type?.ToLower()),
                DbHelper.MakeInParameter("@deviceIds",DbType.String,1000,string.Join(",", deviceIds.ToArray()))
            };

            List<FaceLogModel> faceList = new List<FaceLogModel>();
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, this.PrepareSql(strSql), parameters))
            {
                while (reader.Read())
                {
                    FaceLogModel item = new FaceLogModel();
                    item.Id = reader["id"].ToString();
                    item.DeviceId = reader["deviceId"].ToString();
                    item.ProgramId = reader["programId"].ToString();
                    item.Category = reader["category"].ToString();
                    item.PlayerName = reader["pname"].ToString();
                    item.ProgramName = reader["proname"].ToString();
                    item.LogDate = string.IsNullOrEmpty(reader["logDate"].ToString()) ? DateTime.MinValue : Convert.ToDateTime(reader["logDate"].ToString());
                    item.ItemType = reader["itemtype"].ToString();
                    item.Item = reader["item"].ToString();
                    item.Gender = int.Parse(reader["gender"].ToString());
                    item.AgeString = reader["ageString"].ToString();
                    item.BatchNo = reader["batchNo"].ToString();
                    item.Bk = reader["bk"].ToString();
                    item.Bk1 = reader["bk1"].ToString();
                    item.Bk2 = reader["bk2"].ToString();

                    faceList.Add(item);
                }
            }
            return faceList;
        }

        /// <summary>
        /// Totals the rows across all per-day log tables in the current database. The scheme has
        /// three steps: look up the schema name, list the matching tables, then sum one UNION ALL
        /// of per-table counts.
        /// </summary>
        public int GetAllRecordCount(DbConnection connection)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select database()");
            // database() returns the connection's current schema name, which is then used to
            // filter INFORMATION_SCHEMA.
            string dbName = DbHelper.ExecuteScalar(connection, CommandType.Text, strSql.ToString()).ToString();

            strSql.Clear();
            // The pattern is unanchored, so any table name containing face_logs_ followed by a
            // digit matches, such as face_logs_ plus eight digits.
            strSql.AppendFormat("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA='{0}' and TABLE_NAME REGEXP 'face_logs_[0-9]';", dbName);


            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, strSql.ToString()))
            {
                // The same builder is cleared and reused to collect one count query per table
                // while the reader is still open.
                strSql.Clear();
                while (reader.Read())
                {
                    if (!reader.IsDBNull(0))
                    {
                        var tableName = reader["TABLE_NAME"].ToString();
                        if (!string.IsNullOrEmpty(tableName))
                        {
                            // Each table adds a count query followed by UNION ALL. With tables t1
                            // and t2 the text becomes select count(*) num from t1 UNION ALL select
                            // count(*) num from t2 UNION ALL, and the trailing connector is
                            // removed below.
                            strSql.AppendFormat("select count(*) num from {0} UNION ALL ", tableName);
                        }
                    }
                }
            }

            var sql = strSql.ToString();
            // When no table matched, nothing was appended and the total is 0 with no further
            // query.
            if (string.IsNullOrEmpty(sql))
            {
                return 0;
            }
            else
            {
                if (sql.LastIndexOf("UNION ALL") > 0)
                {
                    // Remove cuts from the last UNION ALL to the end, dropping the dangling
                    // connector and its trailing space.
                    sql = sql.Remove(sql.LastIndexOf("UNION ALL"));
                }

                // The union becomes derived table t, and SUM adds the per-table counts into one
                // value. For counts 5 and 7 this returns 12.
                return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, string.Format("select SUM(num) num from ({0}) t", sql)));
            }
        }

        /// <summary>
        /// Calls proc_face_stat_ageGroup and maps each row of the first result set into a
        /// StatModel. An empty list comes back if no result set is returned.
        /// </summary>
        public List<StatModel> FaceStatAge(List<string> deviceIds, DateTime startDate, DateTime endDate, DbConnection connection)
        {
            List<StatModel> searchData = new List<StatModel>();
            // Each device id is wrapped as a quoted literal, and the entry is replaced in place,
            // so the caller's list holds the quoted values after the call. Ids d1 and d2 are
            // joined to 'd1','d2' as one string parameter.
            for (int i = 0; i < deviceIds.Count; i++)
            {
                deviceIds[i] = QuoteLiteral(deviceIds[i]);
            }

            string sql = "proc_face_stat_ageGroup";

            // totalCount is bound as an output parameter, but its value is not read after
            // execution.
            DbParameter total = DbHelper.MakeInParameter("?totalCount", DbType.Int32, 0, 0);
            total.Direction = ParameterDirection.Output;
            // startIndex 0 with limitSize int.MaxValue asks the procedure for its rows from the
            // first onward with no practical cap.
            System.Data.Common.DbParameter[] parameters = new System.Data.Common.DbParameter[]{								
				DbHelper.MakeInParameter("?deviceIds", DbType.String, 60000, string.Join(",",deviceIds)),
                DbHelper.MakeInParameter("?beginDate", DbType.DateTime, 0, startDate),
                DbHelper.MakeInParameter("?endDate", DbType.DateTime, 0, endDate),
				DbHelper.MakeInParameter("?startIndex",DbType.Int32,0,0),
				DbHelper.MakeInParameter("?limitSize",DbType.Int32,0,int.MaxValue),
                total
			};

            // Only the first table of the returned DataSet is read; any further result sets are
            // ignored.
            DataSet result = DbHelper.ExecuteDataset(connection, CommandType.StoredProcedure, sql, parameters);
            if (result != null && result.Tables.Count > 0)
            {
                DataTable statTable = result.Tables[0];

                StatModel stat;
                foreach (DataRow row in statTable.Rows)
                {
                    // Columns are read by position: column 0 becomes Type, and columns 1 to 3 are
                    // parsed as integers into Count1 to Count3.
                    stat = new StatModel();
                    stat.Type = row[0].ToString();
                    stat.Count1 = int.Parse(row[1].ToString());
                    stat.Count2 = int.Parse(row[2].ToString());
                    stat.Count3 = int.Parse(row[3].ToString());
                    searchData.Add(stat);
                }
            }
            return searchData;
        }

        /// <summary>
        /// Calls proc_face_stat_device with the same quoted device list and parameters as
        /// FaceStatAge. Each row carries an extra name column.
        /// </summary>
        public List<StatModel> FaceStatPlayer(List<string> deviceIds, DateTime startDate, DateTime endDate, DbConnection connection)
        {
            List<StatModel> searchData = new List<StatModel>();
            for (int i = 0; i < deviceIds.Count; i++)
            {
                deviceIds[i] = QuoteLiteral(deviceIds[i]);
            }

            string sql = "proc_face_stat_device";

            DbParameter total = DbHelper.MakeInParameter("?totalCount", DbType.Int32, 0, 0);
            total.Direction = ParameterDirection.Output;
            System.Data.Common.DbParameter[] parameters = new System.Data.Common.DbParameter[]{								
				DbHelper.MakeInParameter("?deviceIds", DbType.String, 60000, string.Join(",",deviceIds)),
                DbHelper.MakeInParameter("?beginDate", DbType.DateTime, 0, startDate),
                DbHelper.MakeInParameter("?endDate", DbType.DateTime, 0, endDate),
				DbHelper.MakeInParameter("?startIndex",DbType.Int32,0,0),
				DbHelper.MakeInParameter("?limitSize",DbType.Int32,0,int.MaxValue),
                total
			};

            DataSet result = DbHelper.ExecuteDataset(connection, CommandType.StoredProcedure, sql, parameters);
            if (result != null && result.Tables.Count > 0)
            {
                DataTable statTable = result.Tables[0];

                StatModel stat;
                foreach (DataRow row in statTable.Rows)
                {
                    stat = new StatModel();
                    stat.Type = row[0].ToString();
                    // Here column 1 is read as Name, which shifts the three counts to columns 2 to
                    // 4.
                    stat.Name = row[1].ToString();
                    stat.Count1 = int.Parse(row[2].ToString());
                    stat.Count2 = int.Parse(row[3].ToString());
                    stat.Count3 = int.Parse(row[4].ToString());
                    searchData.Add(stat);
                }
            }
            return searchData;
        }

        /// <summary>
        /// Calls proc_face_stat_timeGroup, quoting the caller's device ids in place as FaceStatAge
        /// does. Rows map by position into Type and Count1 to Count3.
        /// </summary>
        public List<StatModel> FaceStatTimeGroup(List<string> deviceIds, DateTime startDate, DateTime endDate, DbConnection connection)
        {
            List<StatModel> searchData = new List<StatModel>();
            for (int i = 0; i < deviceIds.Count; i++)
            {
                deviceIds[i] = QuoteLiteral(deviceIds[i]);
            }

            string sql = "proc_face_stat_timeGroup";

            DbParameter total = DbHelper.MakeInParameter("?totalCount", DbType.Int32, 0, 0);
            total.Direction = ParameterDirection.Output;
            System.Data.Common.DbParameter[] parameters = new System.Data.Common.DbParameter[]{								
				DbHelper.MakeInParameter("?deviceIds", DbType.String, 60000, string.Join(",",deviceIds)),
                DbHelper.MakeInParameter("?beginDate", DbType.DateTime, 0, startDate),
                DbHelper.MakeInParameter("?endDate", DbType.DateTime, 0, endDate),
				DbHelper.MakeInParameter("?startIndex",DbType.Int32,0,0),
				DbHelper.MakeInParameter("?limitSize",DbType.Int32,0,int.MaxValue),
                total
			};

            DataSet result = DbHelper.ExecuteDataset(connection, CommandType.StoredProcedure, sql, parameters);
            if (result != null && result.Tables.Count > 0)
            {
                DataTable statTable = result.Tables[0];

                StatModel stat;
                foreach (DataRow row in statTable.Rows)
                {
                    stat = new StatModel();
                    stat.Type = row[0].ToString();
                    stat.Count1 = int.Parse(row[1].ToString());
                    stat.Count2 = int.Parse(row[2].ToString());
                    stat.Count3 = int.Parse(row[3].ToString());
                    searchData.Add(stat);
                }
            }
            return searchData;
        }

        /// <summary>
        /// Calls proc_face_stat_itemType with the same parameters. Rows use the same four-column
        /// positional mapping as FaceStatAge.
        /// </summary>
        public List<StatModel> FaceStatItemType(List<string> deviceIds, DateTime startDate, DateTime endDate, DbConnection connection)
        {
            List<StatModel> searchData = new List<StatModel>();
            for (int i = 0; i < deviceIds.Count; i++)
            {
                deviceIds[i] = QuoteLiteral(deviceIds[i]);
            }

            string sql = "proc_face_stat_itemType";

            DbParameter total = DbHelper.MakeInParameter("?totalCount", DbType.Int32, 0, 0);
            total.Direction = ParameterDirection.Output;
            System.Data.Common.DbParameter[] parameters = new System.Data.Common.DbParameter[]{								
				DbHelper.MakeInParameter("?deviceIds", DbType.String, 60000, string.Join(",",deviceIds)),
                DbHelper.MakeInParameter("?beginDate", DbType.DateTime, 0, startDate),
                DbHelper.MakeInParameter("?endDate", DbType.DateTime, 0, endDate),
				DbHelper.MakeInParameter("?startIndex",DbType.Int32,0,0),
				DbHelper.MakeInParameter("?limitSize",DbType.Int32,0,int.MaxValue),
                total
			};

            DataSet result = DbHelper.ExecuteDataset(connection, CommandType.StoredProcedure, sql, parameters);
            if (result != null && result.Tables.Count > 0)
            {
                DataTable statTable = result.Tables[0];

                StatModel stat;
                foreach (DataRow row in statTable.Rows)
                {
                    stat = new StatModel();
                    stat.Type = row[0].ToString();
                    stat.Count1 = int.Parse(row[1].ToString());
                    stat.Count2 = int.Parse(row[2].ToString());
                    stat.Count3 = int.Parse(row[3].ToString());
                    searchData.Add(stat);
                }
            }
            return searchData;
        }

        /// <summary>
        /// Wraps a value in single quotes for MySQL string literal syntax; a null value becomes an
        /// empty literal, two single quotes.
        /// </summary>
        private static string QuoteLiteral(string value)
        {
            // Backslashes are doubled first, so the backslashes added for quotes are never doubled
            // again; quotes are escaped by doubling them. O'Neil becomes 'O''Neil' and a\b becomes
            // 'a\\b'.
            string escaped = (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "''");
            return string.Format("'{0}'", escaped);
        }

    }
}
