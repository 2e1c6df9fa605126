/*
 * Declares reads of per-device online records for a time range. It also computes statistics over
 * several devices for a range and returns PlayerOnlineResultModel rows.
 */
using RendaDex.Media.Model.DB;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 终端在线时长DAO接口
    /// </summary>
    public interface IPlayerOnlineDAO
    {
        List<PlayerOnlineModel> Find(string deviceId, DateTime start, DateTime end, DbConnection connection);

        List<PlayerOnlineResultModel> Statistics(List<string> deviceIds, DateTime start, DateTime end, DbConnection connection);
    }
}
