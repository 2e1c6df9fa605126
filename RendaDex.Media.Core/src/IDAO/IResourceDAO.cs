/*
 * Declares access to ResourceModel rows, keyed either by a long id or by a path string. Overloads
 * let update, state change, delete and find work on either key, and update and delete also work on
 * lists. Counts come back as int.
 */
using RendaDex.Media.Model.DB;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 资源DAO接口
    /// </summary>
    public interface IResourceDAO
    {
        int Insert(ResourceModel model, DbConnection connection);

        int Update(ResourceModel model, DbConnection connection);

        int Update(List<ResourceModel> modes, DbConnection connection);

        int UpdateState(long id, int state, DbConnection connection);

        int UpdateState(string path, int state, DbConnection connection);

        int Delete(long id, DbConnection connection);

        int Delete(List<long> ids, DbConnection connection);

        int Delete(string path, DbConnection connection);

        List<ResourceModel> FindAll(DbConnection connection);

        ResourceModel Find(long id, DbConnection connection);

        ResourceModel Find(string path, DbConnection connection);

        List<ResourceModel> FindAllByfolderPath(string folderPath, DbConnection connection);

        /// <summary>
        /// GetCount counts by a likePath string, separately from FindAllByfolderPath, which returns
        /// the rows for a folderPath.
        /// </summary>
        int GetCount(string likePath, DbConnection connection);
    }
}
