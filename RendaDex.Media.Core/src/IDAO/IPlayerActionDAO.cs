/*
 * Declares data access for player actions: add, modify, delete and lookup by id, and a paged list.
 */
using RendaDex.Media.Model.DB;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 播放端动作DAO接口
    /// </summary>
    public interface IPlayerActionDAO
    {
        string Add(PlayerActionModel model, DbConnection connection);

        bool Delete(string id, DbConnection connection);

        bool Modify(PlayerActionModel model, DbConnection connection);

        PlayerActionModel FindById(string id, DbConnection connection);

        /// <summary>
        /// Paged by start and limit and ordered by the sort and direction strings, with no filter
        /// parameter.
        /// </summary>
        List<PlayerActionModel> FindAll(int start, int limit, string sort, string direction, DbConnection connection);
    }
}
