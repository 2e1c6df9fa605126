/*
 * Declares data-source access: add, modify, lookup by id, and single or bulk delete, plus a full
 * list.
 */
using RendaDex.Media.Model.DB;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 数据源DAO接口
    /// </summary>
    public interface IDatasourceDAO
    {
        string Add(DatasourceModel model, DbConnection connection);

        bool Delete(string id, DbConnection connection);

        bool Delete(List<string> ids, DbConnection connection);

        List<DatasourceModel> List(DbConnection connection);

        bool Modify(DatasourceModel model, DbConnection connection);

        DatasourceModel FindById(string id, DbConnection connection);

        /// <summary>
        /// Counting and paging take a filter string together with a DbParameter array. A pager can
        /// call GetCount for the total and GetPage for the window chosen by start and limit,
        /// ordered by the sort and direction strings.
        /// </summary>
        int GetCount(DbConnection connection, string condition, DbParameter[] parameters);

        IList<DatasourceModel> GetPage(int start, int limit, string sort, string direction, string filter, DbParameter[] parameters, DbConnection connection);
    }
}
