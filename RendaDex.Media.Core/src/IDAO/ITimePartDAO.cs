/*
 * Declares the data-access contract for TimePartModel records: listing by timeline or by user id,
 * lookup, add, modify and delete, each on a caller-supplied DbConnection.
 */
using RendaDex.Media.Model.DB;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 时间片DAO接口
    /// </summary>
    public interface ITimePartDAO
    {
        List<TimePartModel> FindByTimeLine(string timelineId, DbConnection connection);

        TimePartModel FindByID(string id, DbConnection connection);

        string Add(TimePartModel model, DbConnection connection);

        bool Modify(TimePartModel model, DbConnection connection);

        /// <summary>
        /// Delete takes a model, DeleteById takes an id string and DeleteByTimeLine takes a
        /// timeline id.
        /// </summary>
        bool Delete(TimePartModel model, DbConnection connection);

        bool DeleteById(string id, DbConnection connection);

        bool DeleteByTimeLine(string timeline, DbConnection connection);

        List<TimePartModel> FindByUser(string userId, DbConnection connection);
    }
}
