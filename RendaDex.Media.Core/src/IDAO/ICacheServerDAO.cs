/*
 * Declares access to cache-server records keyed by long ids. It covers single lookup, Insert and
 * Update (both returning an int whose meaning the implementation defines), bulk deletion by id
 * list, and a FindAll filtered by ip, port and name strings.
 */
using System.Collections.Generic;
using System.Data.Common;
using RendaDex.Media.Model.DB;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 缓存服务器DAO接口
    /// </summary>
    public interface ICacheServerDAO
    {
        CacheServerModel TryGetByID(long id, DbConnection connection);

        int Update(CacheServerModel model, DbConnection connection);

        int Insert(CacheServerModel model, DbConnection connection);

        bool DeleteByIDs(List<long> ids, DbConnection connection);

        List<CacheServerModel> FindAll(string ip, string port, string name, DbConnection connection);
    }
}
