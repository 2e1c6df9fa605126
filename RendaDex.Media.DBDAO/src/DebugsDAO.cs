/*
 * Handles bulk device debug records in the debugs table. NewMemoryTable builds an in-memory table
 * with the same four columns; the caller fills rows and hands it to Insert, which passes it to
 * DbHelper.InsertBulk. FindRecent reads back the content of a device's records from a given day,
 * optionally filtered by item. Clear removes all of a device's records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using RendaDex.Media.Model.DB;
using RendaDex.Media.Model.BLL;
using RendaDex.Media.IDAO;
using System.Data;
using RendaDex.DBUtility;
using System.Data.Common;

namespace RendaDex.Media.DBDAO
{
    /// <summary>
    /// 设备调试数据批量操作
    /// </summary>
    public class DebugsDAO : BaseDAO, RendaDex.Media.IDAO.IDebugsDAO
    {
        /// <summary>
        /// deviceID and debugdate reject nulls, and the string columns enforce their MaxLength, so
        /// a row that breaks these throws when it is set, before any insert.
        /// </summary>
        public DataTable NewMemoryTable()
        {
            DataTable table = new DataTable("debugs");
            DataColumn column;
            // Create new DataColumn, set DataType, ColumnName and add to DataTable.
            column = new DataColumn("deviceID", typeof(String));
            // Set the MaxLength property of a DataColumn.
            column.AllowDBNull = false;
            column.MaxLength = 64;
            // Add the Column to the DataColumnCollection.
            table.Columns.Add(column);

            // Create second column.
            column = new DataColumn("debugdate", typeof(DateTime));
            column.AllowDBNull = false;
            // DateTime.Now is evaluated once, when the table is built. Every row that omits
            // debugdate gets that same creation time, not the time the row was added.
            column.DefaultValue = DateTime.Now;
            // Add the Column to DataTable.
            table.Columns.Add(column);

            column = new DataColumn("item", typeof(String));
            column.MaxLength = 300;
            // item and content default to empty strings, so rows that omit them insert "" rather
            // than NULL.
            column.DefaultValue = "";
            table.Columns.Add(column);

            column = new DataColumn("content", typeof(String));
            column.MaxLength = 1000;
            column.DefaultValue = "";
            table.Columns.Add(column);

            return table;
        }

        public bool Insert(DataTable data, DbConnection connection)
        {
            // Sends the filled table built by NewMemoryTable; its column names must match the
            // debugs table.
            return DbHelper.InsertBulk(connection, data, 500);
        }

        /// <summary>
        /// 查找指定时间开始的记录，如果filenames为null，则查找所有，否则只查找指定的固件对应的
        /// </summary>
        public List<string> FindRecent(string deviceId, DateTime start, string[] filenames, DbConnection connection)
        {
            List<string> ret = new List<string>();
            string strSql = string.Empty;
            DbParameter[] parameters = null;
            // A null or empty filenames array drops the item filter entirely. Otherwise only rows
            // whose item is one of the comma-joined names match.
            if (filenames == null || filenames.Length == 0)
            {
                strSql = "select content from debugs where deviceId=?did and  debugdate>=?start order by debugdate asc";
            }
            else
            {
                strSql = "select content from debugs where deviceId=?did and FIND_IN_SET(item, @filenames) and debugdate>=?start order by debugdate asc";
            }

            // start.Date drops the time of day. A start of 15:30 still returns that whole day from
            // midnight. With no filenames, the list parameter is an empty string.
            parameters = new DbParameter[] {    DbHelper.MakeInParameter("?did", DbType.String, 64, deviceId),
                                DbHelper.MakeInParameter("?start", DbType.DateTime, 0, start.Date),
                                DbHelper.MakeInParameter("?filenames", DbType.String, 1000, string.Join(",", filenames ?? (new List<string>()).ToArray()))
                            };
            // Only content is returned, oldest first by debugdate.
            using (DbDataReader sdr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), parameters))
            {
                while (sdr.Read())
                {
                    ret.Add(sdr["content"].ToString());
                }
            }
            return ret;
        }

        /// <summary>
        /// Deletes every debug record of the device, whatever its date or item.
        /// </summary>
        public void Clear(string deviceId, DbConnection connection)
        {
            string strSql = "delete from debugs where deviceId=?did";
            DbParameter[] parameters = new DbParameter[] { 
                DbHelper.MakeInParameter("?did", DbType.String, 64, deviceId) 
            };
            DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql, parameters);
        }
    }
}
