/*
 * Declares the data-access contract for SchedulingContentModel rows: add, modify, delete by id
 * list or by scheduling id, and listing. Each call runs on a caller-supplied DbConnection.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using RendaDex.Media.Model.DB;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 计划内容DAO接口
    /// </summary>
    public interface ISchedulingContentDAO
    {
        string Add(SchedulingContentModel model, DbConnection connection);

        bool Delete(List<string> ids, DbConnection connection);

        bool DeleteBySchedulingId(string schedulingId, DbConnection connection);

        bool Modify(SchedulingContentModel model, DbConnection connection);

        List<SchedulingContentModel> FindAll(DbConnection connection);

        /// <summary>
        /// Pages one scheduling id's contents by start and limit, and reports the overall total
        /// through the out parameter.
        /// </summary>
        List<SchedulingContentModel> FindBySchedulingId(string schedulingId, int start, int limit, out int total, DbConnection connection);
    }
}
