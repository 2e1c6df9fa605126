/*
 * Declares access to player attribute records, which are addressed either by player id or by
 * device id together with an attribute name. It supports list reads, single lookups, add, modify
 * and several delete forms, plus bulk updates and terminal attribute helpers.
 */
using RendaDex.Media.Model.DB;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 终端属性DAO接口
    /// </summary>
    public interface IPlayerAttributeDAO
    {
        List<PlayerAttributeModel> FindListByPlayerIds(List<string> playerIds, DbConnection connection);

        /// <summary>
        /// The optional PlayerModel defaults to null, so callers may omit it.
        /// </summary>
        List<PlayerAttributeModel> FindListByPlayerId(string playerId, DbConnection connection, PlayerModel player = null);

        /// <summary>
        /// Overload that adds a needRemark flag and takes no player model.
        /// </summary>
        List<PlayerAttributeModel> FindListByPlayerId(string playerId, bool needRemark, DbConnection connection);

        bool Modify(PlayerAttributeModel model, DbConnection connection);

        string Add(PlayerAttributeModel model, DbConnection connection);

        bool DeleteByPlayerId(string playerId, DbConnection connection);

        bool DeleteById(string id, DbConnection connection);

        /// <summary>
        /// Lookup and delete by name come in pairs keyed by device id or by player id, so callers
        /// can use whichever id they hold.
        /// </summary>
        PlayerAttributeModel FindByDeviceIdAndName(string deviceId, string name, DbConnection connection);

        PlayerAttributeModel FindByPlayerIdAndName(string playerId, string name, DbConnection connection);

        bool DeleteByDeviceIdAndName(string deviceId, string name, DbConnection connection);

        bool DeleteByPlayerIdAndName(string playerId, string name, DbConnection connection);

        /// <summary>
        /// Takes keys and values as two separate string arrays for one device, returning one bool
        /// for the update.
        /// </summary>
        bool UpdateAttributes(string deviceId, string[] keys, string[] values, DbConnection connection);

        List<string> FindSwitchTimes(string deviceid, DbConnection connection);

        /// <summary>
        /// Returns a player id string and reports through the out bool isExist, so a caller can
        /// tell a missing record from a returned value. Here the connection comes first.
        /// </summary>
        string GetPlayerId(DbConnection connection, string terminalId, string attrName, out bool isExist);

        /// <summary>
        /// Sets one attribute by player id, name and value string; the connection is again the
        /// first parameter.
        /// </summary>
        bool SetTerminalAttribute(DbConnection connection, string playerId, string attrName, string attrValue);
    }
}
