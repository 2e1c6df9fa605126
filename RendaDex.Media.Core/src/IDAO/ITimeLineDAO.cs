/*
 * Declares the data-access contract for TimeLineModel records under a program line id: list, add,
 * lookup and delete.
 */
using RendaDex.Media.Model.DB;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 时间线DAO接口
    /// </summary>
    public interface ITimeLineDAO
    {
        List<TimeLineModel> FindByProgramLine(string programLineId, DbConnection connection);

        string Add(TimeLineModel model, DbConnection connection);

        bool Delete(TimeLineModel model, DbConnection connection);

        /// <summary>
        /// Deletes by program line id, unlike Delete, which takes a model.
        /// </summary>
        bool DeleteByProgramLine(string plineId, DbConnection connection);

        TimeLineModel FindByID(string id, DbConnection connection);
    }
}
