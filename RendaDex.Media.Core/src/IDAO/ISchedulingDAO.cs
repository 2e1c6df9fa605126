/*
 * Declares the data-access contract for SchedulingModel records: add, modify, delete and lookups.
 * Each call runs on a caller-supplied DbConnection.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using RendaDex.Media.Model.DB;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 计划DAO接口
    /// </summary>
    public interface ISchedulingDAO
    {
        string Add(SchedulingModel model, DbConnection connection);

        bool Delete(string id, DbConnection connection);

        bool Modify(SchedulingModel model, DbConnection connection);

        List<SchedulingModel> FindAll(DbConnection connection);

        /// <summary>
        /// Narrows the results by a list of user ids, unlike FindAll, which takes no filter.
        /// </summary>
        List<SchedulingModel> FindAllGroup(List<string> userIds, DbConnection connection);

        SchedulingModel FindById(string id, DbConnection connection);
    }
}
