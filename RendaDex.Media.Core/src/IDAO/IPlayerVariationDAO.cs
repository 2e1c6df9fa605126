/*
 * Declares reads of player state-change records for one device over a time range. FindWarn
 * searches across devices.
 */
using RendaDex.Media.Model.DB;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 终端状态变化DAO接口
    /// </summary>
    public interface IPlayerVariationDAO
    {
        List<PlayerVariationModel> Find(string deviceId, DateTime start, DateTime end, DbConnection connection);

        /// <summary>
        /// Takes a span in minutes, a count and a date, and returns tuples of two strings and an
        /// int.
        /// </summary>
        List<Tuple<String, String, int>> FindWarn(int minutes, int count, DateTime date, DbConnection connection);
    }
}
