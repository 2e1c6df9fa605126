/*
 * Declares the statistics queries. Statistic_Hour and Statistic_Day run over a time window, and
 * day, hour and resource statistics are filtered by device ids and a date range, with count and
 * paged variants. The statistics also cover user actions, player actions, send logs and online or
 * offline data, with player-group trees for the filters. Every call runs on a DbConnection the
 * caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using RendaDex.Media.Model;
using RendaDex.Media.Model.DB;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 统计DAO接口
    /// </summary>
    public interface IStatisticDAO
    {
        /// <summary>
        /// Statistic_Hour and Statistic_Day take only a start and end time and return an int, so
        /// they work on a time window rather than a device list.
        /// </summary>
        int Statistic_Hour(DateTime start, DateTime end, DbConnection connection);

        int Statistic_Day(DateTime start, DateTime end, DbConnection connection);

        /// <summary>
        /// GetFindDayCount takes the same device list, range and type as FindDay, so its count
        /// pairs with the start and limit of FindDayPage.
        /// </summary>
        int GetFindDayCount(List<string> deviceIds, DateTime start, DateTime end, string type, DbConnection connection);

        List<StatisticsModel> FindDay(List<string> deviceIds, DateTime start, DateTime end, string type, DbConnection connection);

        List<StatisticsModel> FindDayPage(List<string> deviceIds, DateTime startDate, DateTime endDate, string type, int start, int limit, DbConnection connection);

        List<StatisticsModel> FindHour(List<string> deviceIds, DateTime start, DateTime end, string type, DbConnection connection);

        /// <summary>
        /// GetStatCount, StatPage and Stat share the device and resource filters, and the count
        /// sizes the pages of StatPage.
        /// </summary>
        int GetStatCount(List<string> deviceIds, List<string> resources, DateTime startDate, DateTime endDate, DbConnection connection);

        List<LogStatModel> StatPage(List<string> deviceIds, List<string> resources, DateTime startDate, DateTime endDate, int start, int limit, DbConnection connection);

        List<LogStatModel> Stat(List<string> deviceIds, List<string> resources, DateTime startDate, DateTime endDate, DbConnection connection);

        List<StatModel> StatItemType(List<string> deviceIds, DateTime startDate, DateTime endDate, DbConnection connection);

        List<StatModel> StatActionlog(DateTime startDate, DateTime endDate, string dataType, string account, string likeUserName, DbConnection connection);

        List<StatModel> StatPlayerAction(List<string> deviceIds, DateTime startDate, DateTime endDate, string dataType, List<string> actionContents, string likeActionContent, DbConnection connection);

        List<StatModel> StatProgramSendLog(List<string> deviceIds, DateTime startDate, DateTime endDate, string dataType, List<string> accountList, DbConnection connection);

        List<ExtPlayerStatTreeNodeModel> GetStatPlayerGroup(DbConnection connection);

        /// <summary>
        /// Takes a single day rather than a start and end range.
        /// </summary>
        List<StatModel> GetOnlineOffLineBaseData(List<string> deviceIds, DateTime i_day, DbConnection connection);

        List<StatModel> GetStatPlayerGroup2(DbConnection connection);
    }
}
