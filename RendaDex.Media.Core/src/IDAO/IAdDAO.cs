/*
 * Declares the data access contract for advertisements. It covers single-record add, modify and
 * delete, and batch check, uncheck, resubmit and delete over sets of IDs. It also manages the
 * links between ads and players, and finds the ads a device should play. Every method runs on a
 * DbConnection the caller supplies, so the caller owns that connection's lifetime and any
 * transaction on it.
 */
using RendaDex.Media.Model.DB;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 广告DAO接口
    /// </summary>
    public interface IAdDAO
    {
        List<AdModel> FindByAdListId(string adListId, DbConnection connection);

        string Add(AdModel model, DbConnection connection);

        bool Delete(string id, DbConnection connection);

        bool Modify(AdModel model, DbConnection connection);

        /// <summary>
        /// The check, uncheck and resubmit batch methods take the acting user ID and a timestamp
        /// together with the ID set, and return an int instead of a bool.
        /// </summary>
        int CheckByIDSet(List<string> idSet, string userID, DateTime dateTime, DbConnection connection);

        int UnCheckByIDSet(List<string> idSet, string userID, DateTime dateTime, DbConnection connection);

        int ResubmitIDSet(List<string> idSet, string userID, DateTime dateTime, DbConnection connection);

        int DeleteByIDSet(List<string> idSet, DbConnection connection);

        bool RemoveFromPlayer(string adId, string playerId, DbConnection connection);

        bool CleanPlayers(string adId, DbConnection connection);

        bool CleanPlayersByAdListId(string adListId, DbConnection connection);

        List<string> FindPlayerIds(string adListId, DbConnection connection);

        bool SetState(string id, string state, DbConnection connection);

        bool DeleteByAdListId(string adListId, DbConnection connection);

        /// <summary>
        /// Selects ads by ad list and device, limited to the window from beginDate to endDate.
        /// </summary>
        List<AdModel> FindAdToPlay(string adListId, string deviceId, DateTime beginDate, DateTime endDate, DbConnection connection);

        List<string> FindDeviceIds(List<string> adIds, DbConnection connection);

        List<AdModel> findByIds(List<string> adIds, DbConnection connection);
    }
}
