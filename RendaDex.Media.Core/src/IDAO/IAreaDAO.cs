/*
 * Declares data access for area records (AreaModel): single inserts through Build, two tree-shaped
 * reads, counting and clearing, and a per-area collect flag. FindByShouldCollect reads that flag,
 * and SaveCollect and SetCollect write it for a list of ids at a time.
 */
using System.Collections.Generic;
using System.Data.Common;
using RendaDex.Media.Model.SecondaryDB;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 地区DAO接口
    /// </summary>
    public interface IAreaDAO
    {
        bool Build(AreaModel model, DbConnection connection);

        List<AreaModel> BuildCollectTree(DbConnection connection);

        List<AreaModel> BuildTree(DbConnection connection);

        bool Clear(DbConnection connection);

        int Count(DbConnection connection);

        List<AreaModel> FindById(List<string> ids, DbConnection connection);

        List<AreaModel> FindByShouldCollect(bool shouldCollect, DbConnection connection);

        bool SaveCollect(List<string> collectedIds, DbConnection connection);

        /// <summary>
        /// Unlike SaveCollect, takes the flag value explicitly, so the same call can set or unset
        /// it for every id in the list.
        /// </summary>
        bool SetCollect(List<string> ids, bool value, DbConnection connection);
    }
}
