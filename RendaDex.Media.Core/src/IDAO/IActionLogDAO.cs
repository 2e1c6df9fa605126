/*
 * Declares the data access contract for operation log records: adding entries, listing them by
 * user name or by keyword within a date range, and deleting them.
 */
using RendaDex.Media.Model.File;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 操作日志DAO接口
    /// </summary>
    public interface IActionLogDAO
    {
        string Add(DbConnection connection, ActionLogModel model);

        List<ActionLogModel> FindByUserName(string userName);

        List<ActionLogModel> Find(string keyWord, DateTime beginDate, DateTime endDate, string uname = "");

        /// <summary>
        /// Unlike the keyword overload, this one filters by business types and runs on a connection
        /// the caller supplies.
        /// </summary>
        List<ActionLogModel> Find(DbConnection connection, string businessTypes, DateTime beginDate, DateTime endDate, string uname = "");

        bool delete(DbConnection connection, string businessTypes, DateTime beginDate, DateTime endDate, string uname = "");
    }
}
