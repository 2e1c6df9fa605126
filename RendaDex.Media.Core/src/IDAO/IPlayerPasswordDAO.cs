/*
 * Declares storage for per-device player passwords. A password is created for a device id and read
 * back per device or for a set of devices. EnablePassword acts on a device, and a count and page
 * pair lists passwords under a group.
 */
using RendaDex.Media.Model.DB;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 播放端密码DAO接口
    /// </summary>
    public interface IPlayerPasswordDAO
    {
        string CreatePassword(string deviceId, string password, DbConnection connection);

        PlayerPasswordModel FindByDeviceID(string deviceId, DbConnection connection);

        List<PlayerPasswordModel> Find(List<string> deviceIdSet, DbConnection connection);

        /// <summary>
        /// Returns PlayerPasswordResult rather than PlayerPasswordModel for the same set of device
        /// ids.
        /// </summary>
        List<PlayerPasswordResult> Find4Player(List<string> deviceIdSet, DbConnection connection);

        void EnablePassword(string deviceId, DbConnection connection);

        /// <summary>
        /// GetPasswordCount and FindPasswordPage take the same group id, filter and parameters.
        /// Counting first gives the total, and FindPasswordPage fetches the window selected by
        /// start and limit.
        /// </summary>
        int GetPasswordCount(string groupId, string filterString, DbParameter[] parameter, DbConnection connection);

        List<PlayerPasswordResult> FindPasswordPage(string groupId, string filterString, int start, int limit, DbParameter[] parameters, DbConnection connection);
    }
}
