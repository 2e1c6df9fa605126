/*
 * Declares access to cacheserver_resource rows, which pair an rsID with a csID, with delete and
 * find by either key and a lookup by both.
 */
using System.Collections.Generic;
using System.Data.Common;
using RendaDex.Media.Model.DB;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 缓存服务器资源DAO接口
    /// </summary>
    public interface Icacheserver_resourceDAO
    {
        int Insert(cacheserver_resource model, DbConnection connection);

        int Update(cacheserver_resource model, DbConnection connection);

        int Delete_rsID(long rsID, DbConnection connection);

        int Delete_csID(long csID, DbConnection connection);

        List<cacheserver_resource> Find_rsID(long rsID, DbConnection connection);

        List<cacheserver_resource> Find_csID(long csID, DbConnection connection);

        /// <summary>
        /// Takes rsid before csid, the reverse of the order in the method name.
        /// </summary>
        cacheserver_resource TryGetBycsID_rsID(long rsid, long csid, DbConnection connection);
    }
}
