/*
 * Declares storage and queries for play-log records. Rows are batched in DataTables from
 * NewMemoryTable and written by Insert. Tables are named per date by TableName and created by
 * CreateTable. Reads filter by device ids, a type string and a date range.
 */
using RendaDex.Media.Model.DB;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 播放日志DAO接口
    /// </summary>
    public interface ILogsDAO
    {
        DataTable NewMemoryTable();
        DataTable NewMemoryTable(string name);
        bool Insert(DataTable data, DbConnection connection);
        /// <summary>
        /// Returns pairs of strings, one Tuple per result, for the given device ids.
        /// </summary>
        List<Tuple<string, string>> FindHardwareInfo(List<string> deviceIds, DbConnection connection);
        bool CreateTable(string name, DbConnection connection);
        string TableName(DateTime date);
        List<LogModel> Find(List<string> deviceIds, string type, DateTime start, DateTime end, DbConnection connection);
        int GetCount(List<string> deviceIds, string type, DateTime startDate, DateTime endDate, DbConnection connection);
        /// <summary>
        /// Returns one page and the total through the out parameter in a single call, whereas
        /// GetCount gives the total on its own.
        /// </summary>
        List<LogModel> FindPage(List<string> deviceIds, string type, DateTime beginDate, DateTime endDate, int startIndex, int limitSize, out int totalCount, DbConnection connection);
        int GetAllRecordCount(DbConnection connection);
    }
}
