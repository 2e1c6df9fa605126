/*
 * Declares the data-access contract for SycGroupModel groups and the players in them. It covers
 * group add, save and delete, checks for names that already exist, and player lookups by group or
 * device. It also covers paged player lists with a count, removal of players, and per-player state
 * updates. Every call runs on a caller-supplied DbConnection.
 */
using RendaDex.Media.Model.DB;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 同步组DAO接口
    /// </summary>
    public interface ISycGroupDAO
    {
        List<SycGroupModel> FindAllSycGroup(DbConnection connection);

        SycGroupModel FindSycGroupByGroupId(string groupId, DbConnection connection);

        bool AddSycGroup(SycGroupModel model, DbConnection connection);

        bool SaveSycGroup(SycGroupModel model, DbConnection connection);

        bool DeleteSycGroupByGroupId(string groupId, DbConnection connection);

        /// <summary>
        /// Removes only the listed device ids from one group, whereas DeletePlayerByGroupId takes
        /// no device list.
        /// </summary>
        bool DeletePlayerByDeviceIds(string groupId, List<string> deviceIdList, DbConnection connection);

        bool DeletePlayerByGroupId(string groupId, DbConnection connection);

        /// <summary>
        /// Takes the same group id and filter as FindPlayerPageByGroupId, giving the total for that
        /// paged query.
        /// </summary>
        int GetCountByGroupId(string groupId, string filter, DbConnection connection);

        List<SycGroupModel> FindPlayerPageByGroupId(string groupId, int start, int limit, string sort, string direction, string filter, DbConnection connection);

        SycGroupModel FindPlayerByDeviceId(string deviceId, DbConnection connection);

        List<SycGroupModel> FindPlayersByGroupId(string groupId, DbConnection connection);

        List<SycGroupModel> FindSyncMedicalPlayersByGroupId(string groupId, DbConnection connection);

        bool IsExistGroupName(string groupName, DbConnection connection);

        List<SycGroupModel> FindExistPlayers(string groupId, List<string> deviceIds, DbConnection connection);

        /// <summary>
        /// State is set for one player, keyed by group id and device id together.
        /// </summary>
        bool UpdateSycGroupState(string groupId, string deviceId, string state, DbConnection connection);
    }
}
