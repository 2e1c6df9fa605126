/*
 * Declares data access for player update tasks. Tasks are added, found by id, package name, device
 * id or MAC address, marked finished, unknown or in error, paged, updated in batches and deleted
 * in bulk. Most writes return an int.
 */
using RendaDex.Media.Model.DB;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 播放端升级任务DAO接口
    /// </summary>
    public interface IPlayerUpdateTaskDAO
    {
        /// <summary>
        /// Looks up by MAC address, not by device id, and returns one task.
        /// </summary>
        PlayerUpdateTaskModel GetUnfinishedTaskByMac(string mac, DbConnection connection);

        /// <summary>
        /// SetTaskUnkown, SetTaskFinished and SetTaskError each take only a task id and return an
        /// int.
        /// </summary>
        int SetTaskUnkown(string taskID, DbConnection connection);

        int SetTaskFinished(string taskID, DbConnection connection);

        int SetTaskError(string taskID, DbConnection connection);

        PlayerUpdateTaskModel FindByID(string id, DbConnection connection);

        PlayerUpdateTaskModel FindByPackageName(string packageName, DbConnection connection);

        string Add(PlayerUpdateTaskModel model, DbConnection connection);

        int Count(DbConnection connection);

        IList<PlayerUpdateTaskModel> PageFind(int start, int limit, string sort, string direction, DbConnection connection);

        int DeleteByIDSet(List<string> idSet, DbConnection connection);

        IList<PlayerUpdateTaskModel> GetUpdatePackList(DbConnection connection);

        /// <summary>
        /// GetByPackPathCount and FindPageByPackPath form a count and page pair over one package,
        /// sharing the filter string and parameters.
        /// </summary>
        int GetByPackPathCount(string packPath, string filterString, DbParameter[] parameters, DbConnection connection);

        List<PlayerUpdateTaskModel> FindPageByPackPath(string packageName, string filterString, int start, int limit, DbParameter[] parameters, DbConnection connection);

        List<PlayerUpdateTaskModel> FindAllByPackageName(string packageName, DbConnection connection);

        /// <summary>
        /// Takes a list of models and returns one int for the whole batch.
        /// </summary>
        int Update(List<PlayerUpdateTaskModel> modes, DbConnection connection);

        PlayerUpdateTaskModel FindLastUpdateTaskByDeviceId(string deviceId, DbConnection connection);
    }
}
