/*
 * Declares storage for per-device debug records. NewMemoryTable returns a DataTable and Insert
 * takes one, so rows can be gathered in memory and written in one call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 设备调试日志DAO接口
    /// </summary>
    public interface IDebugsDAO
    {
        DataTable NewMemoryTable();
        bool Insert(DataTable data, DbConnection connection);
        /// <summary>
        /// Filters by device, by a start time and by an array of file names, and returns plain
        /// strings rather than models.
        /// </summary>
        List<string> FindRecent(string deviceId, DateTime start, string[] filenames, DbConnection connection);
        void Clear(string deviceId, DbConnection connection);
    }
}
