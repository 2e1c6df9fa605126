/*
 * Declares storage for per-device runtime records, each keyed by device and log date. It adds
 * single or batched records, sets a runtime value for a device and date, counts per device and
 * date, and reads or summarizes records over a date range.
 */
using RendaDex.Media.Model.DB;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 终端运行时长DAO接口
    /// </summary>
    public interface IPlayerRuntimeDAO
    {
        void Add(PlayerRuntimeModel model, DbConnection connection);

        /// <summary>
        /// The runtime is a long, set for one device on the date given in ldate.
        /// </summary>
        void SetRuntime(string deviceId, DateTime ldate, long runtime, DbConnection connection);

        void Add(List<PlayerRuntimeModel> models, DbConnection connection);

        /// <summary>
        /// Counts records for one device and log date and returns a long, so a caller can test for
        /// zero before choosing Add or SetRuntime.
        /// </summary>
        long Count(string deviceId, DateTime logdate, DbConnection connection);

        List<PlayerRuntimeModel> Find(string deviceId, DateTime start, DateTime end, DbConnection connection);

        List<PlayerRuntimeResultModel> Statistics(List<string> deviceIds, DateTime start, DateTime end, DbConnection connection);
    }
}
