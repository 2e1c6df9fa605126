/*
 * Declares data access for ad-list records of type AdListModel. Every member takes a DbConnection
 * from the caller, so the interface keeps no connection of its own and the caller decides how
 * calls share one.
 */
using RendaDex.Media.Model.SecondaryDB;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 广告列表DAO接口
    /// </summary>
    public interface IAdListDAO
    {
        string Add(AdListModel model, DbConnection connection);

        bool Delete(string id, DbConnection connection);

        bool Modify(AdListModel model, DbConnection connection);

        List<AdListModel> FindAll(DbConnection connection);

        AdListModel FindById(string id, DbConnection connection);

        List<AdListModel> FindByName(string name, DbConnection connection);

        /// <summary>
        /// Returns a non-nullable DateTime, so an unknown id cannot come back as null; an
        /// implementation has to return some value or throw.
        /// </summary>
        DateTime FindAdModifyTime(string id, DbConnection connection);

        bool SetAdModifyTime(string id, DateTime adModifyTime, DbConnection connection);

        List<AdListModel> FindByUserId(string userId, DbConnection connection);
    }
}
