/*
 * Declares the main data access for players. It covers CRUD by id and device id, group lookups and
 * reassignment, activation, state and variation updates, online tracking, and many counts.
 * Filtered listing comes in count and page pairs for the default group, the root, or a set of
 * group ids, sharing filter strings and DbParameter arrays. All methods take the connection from
 * the caller.
 */
using RendaDex.Media.Model.DB;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 终端DAO接口
    /// </summary>
    public interface IPlayerDAO
    {
        /// <summary>
        /// GetPlayerListByGroupId takes one group id, while FindByGroup takes a list of group ids.
        /// </summary>
        List<PlayerModel> GetPlayerListByGroupId(string groupId, DbConnection conn);

        List<PlayerModel> GetAllPlayerList(DbConnection conn);

        bool Modify(PlayerModel playerModel, DbConnection conn);

        string Add(PlayerModel playerModel, DbConnection conn);

        PlayerModel FindByDeviceId(string deviceId, DbConnection connection);

        int Count(DbConnection connection);

        /// <summary>
        /// PageFind orders by sort and direction; PageFindDetalMsg instead restricts to the given
        /// player ids.
        /// </summary>
        IList<PlayerModel> PageFind(int start, int limit, string sort, string direction, DbConnection connection);

        IList<PlayerModel> PageFindDetalMsg(int start, int limit, List<string> playerIds, DbConnection connection);

        List<PlayerModel> FindAllUnregistered(DbConnection connection);

        List<PlayerModel> FindByIDSet(List<string> idSet, DbConnection connection);

        List<PlayerModel> FindByCode(string code, DbConnection connection);

        List<PlayerModel> FindByGroup(List<string> groupIds, DbConnection connection);

        /// <summary>
        /// Returns an int rather than a bool, and takes a key string alongside the device id.
        /// </summary>
        int ActivateByDeviceId(string deviceId, string key, DbConnection connection);

        bool DeleteByID(string id, DbConnection connection);

        List<PlayerModel> FindAllOnEnabled(DbConnection connection);

        bool AllocationGroup(string childId, string parentId, DbConnection connection);

        List<string> FindAllDeviceIds(DbConnection connection);

        List<string> FindAllDidNames(DbConnection connection);

        List<PlayerModel> FindAllDidNamesByIds(List<string> ids, DbConnection connection);

        /// <summary>
        /// Three SetState overloads: one device and a uint value, one packed values string, or a
        /// batch of tuples. Each tuple carries a string, a uint, an sbyte and a DateTime.
        /// </summary>
        bool SetState(string deviceId, uint value, DbConnection connection);

        bool SetState(string values, DbConnection connection);

        bool SetState(List<Tuple<string,uint,sbyte, DateTime>> data, DbConnection connection);

        /// <summary>
        /// SetVariation writes one int for a list of devices. The two FindVariation overloads read
        /// players by a given variation or without one.
        /// </summary>
        bool SetVariation(List<string> deviceIds, int variation, DbConnection connection);

        void ResetPlayerStatus(DbConnection connection);

        /// <summary>
        /// Returns the exported state as a StringBuilder, so the caller can append to it or convert
        /// it to a string.
        /// </summary>
        StringBuilder ExportPlayerState(DbConnection connection);

        /// <summary>
        /// State is a uint in these lookups and in SetState, but an int in the GetPlayerCountBy
        /// methods below.
        /// </summary>
        List<PlayerModel> GetPlayersByState(uint state, DbConnection connection);

        List<PlayerModel> GetPlayersByState(uint state,List<string> dids, DbConnection connection);

        /// <summary>
        /// Returns ids only, for callers that do not need whole PlayerModel objects.
        /// </summary>
        List<string> GetPlayerIdsByState(uint state, List<string> dids, DbConnection connection);

        List<PlayerModel> FindVariation(int variation, DbConnection connection);

        List<PlayerModel> FindVariation(DbConnection connection);

        /// <summary>
        /// FindAbnormalPlayerIds and RepairAbnormalPalyers take only the connection, so both work
        /// over all players.
        /// </summary>
        List<string> FindAbnormalPlayerIds(DbConnection connection);

        bool RepairAbnormalPalyers(DbConnection connection);

        bool SetScreenState(PlayerModel model, DbConnection connection);

        bool UpdatePlayerUInfo(PlayerModel model, DbConnection connection);

        bool SetDeviceTime(string deviceId, DateTime dt, DbConnection connection);

        bool SetSDInfo(string deviceId, DateTime dt, string value, DbConnection connection);

        /// <summary>
        /// Unlike the other count methods, takes no DbParameter array, only a filter string.
        /// </summary>
        int GetCountByGroupId(string groupId, string filterString, DbConnection connection);

        /// <summary>
        /// GetCountByDefaultGroup and FindPageByDefaultGroup take the same filter and parameters. A
        /// caller can count first, then page with start and limit over the same result set.
        /// </summary>
        int GetCountByDefaultGroup(string filterString, DbParameter[] parameters, DbConnection connection);

        List<PlayerModel> FindPageByDefaultGroup(string filterString, int start, int limit, DbParameter[] parameters, DbConnection connection);

        /// <summary>
        /// Same count and page pairing, scoped to the root instead of the default group.
        /// </summary>
        int GetCountByRoot(string filterString, DbParameter[] parameters, DbConnection connection);

        List<PlayerModel> FindPageByRoot(string filterString, int start, int limit, DbParameter[] parameters, DbConnection connection);

        /// <summary>
        /// Same count and page pairing, scoped to a list of group ids.
        /// </summary>
        int GetCountByGroupIds(List<string> groupIds, string filterString, DbParameter[] parameters, DbConnection connection);

        List<PlayerModel> FindPageByGroupIds(List<string> groupIds, string filterString, int start, int limit, DbParameter[] parameters, DbConnection connection);

        List<string> GetChildGroupsByGroupId(string groupId, DbConnection connection);

        /// <summary>
        /// The count methods below take a list of group ids that bounds the players counted, plus a
        /// state, platform, attribute or day count.
        /// </summary>
        int GetPlayerCountByGroupIdAndState(string groupId, List<string> groupIds, int state, DbConnection connection);

        int GetPlayerCountByState(int state, List<string> groupIds, DbConnection connection);

        int GetPlayerCountByStateAndPlatform(int state, string platform, List<string> groupIds, DbConnection connection);

        int GetPlayerCountByAttribute(string name, string value, List<string> groupIds, DbConnection connection);

        int GetPlayerNotLoginToday(List<string> groupIds, DbConnection connection);

        /// <summary>
        /// days is an int giving the span of days checked, alongside the same group-id list.
        /// </summary>
        int GetPlayerNotLoginManyDays(int days, List<string> groupIds, DbConnection connection);

        /// <summary>
        /// Takes the full list of online players in one call.
        /// </summary>
        void UpdateOnlinePlayersState(List<string> onlinePlayers, DbConnection connection);

        /// <summary>
        /// Returns one string for a terminal id. GetAllTerminalOnline returns one string dictionary
        /// per terminal.
        /// </summary>
        string GetTerminalOnline(DbConnection connection, string terminalId);

        List<Dictionary<string,string>> GetAllTerminalOnline(DbConnection connection);

        /// <summary>
        /// Returns string ids for the time span from begin to end.
        /// </summary>
        List<string> FindRebootList(DbConnection connection, DateTime begin, DateTime end);
    }
}
