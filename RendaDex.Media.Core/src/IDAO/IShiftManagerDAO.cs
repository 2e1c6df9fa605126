/*
 * Declares the data-access contract for ShiftManagerModel records: lookup, paging, count, build,
 * modify and delete by one id or a list of ids.
 */
using RendaDex.Media.Model.DB;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 排班DAO接口
    /// </summary>
    public interface IShiftManagerDAO
    {
        ShiftManagerModel GetShiftById(DbConnection connection, string id);
        IList<ShiftManagerModel> GetPage(int start, int limit, DbConnection connection);
        /// <summary>
        /// Looks up one shift by terminal name plus week, both as strings. The connection comes
        /// first here, while Build and Modify take it last.
        /// </summary>
        ShiftManagerModel GetByWeekAndTerminalName(DbConnection connection, string terminalName, string week);
        bool DeleteById(IList<string> idList, DbConnection conn);
        bool DeleteById(string id, DbConnection conn);
        int GetCount(DbConnection connection);
        int Build(ShiftManagerModel model, DbConnection connection);
        bool Modify(ShiftManagerModel model, DbConnection conn);
    }
}
