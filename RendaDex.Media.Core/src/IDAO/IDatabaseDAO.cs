/*
 * Declares table-maintenance operations over a caller-supplied connection. GetAllTable lists the
 * tables of a named database. CheckTable, RepairTable and OptimizeTable take table names packed
 * into one string, and the first two return per-table results.
 */
using System.Collections.Generic;
using System.Data.Common;
using RendaDex.Media.Model.BLL;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 数据库维护DAO接口（检查、修复、优化数据表）
    /// </summary>
    public interface IDatabaseDAO
    {
        string GetBaseDir(DbConnection connection);

        List<string> GetAllTable(DbConnection connection, string database);

        /// <summary>
        /// pattern is an optional parameter with a default value, so callers may pass only the
        /// connection and the table-name string.
        /// </summary>
        List<string> CheckTable(DbConnection connection, string tableNameStr, string pattern = "");

        List<TableStatusModel> RepairTable(DbConnection connection, string tableNameStr, string pattern = "");

        List<TableStatusModel> OptimizeTable(DbConnection connection, string tableNameStr);
    }
}
