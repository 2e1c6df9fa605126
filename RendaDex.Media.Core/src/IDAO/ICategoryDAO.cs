/*
 * Declares category data access. Add returns a string of the same type as the id taken by
 * FindById, Modify's model lookup and both Delete overloads. Lists can be narrowed by type alone,
 * or by type and user id together.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using RendaDex.Media.Model.DB;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 分类目录DAO接口
    /// </summary>
    public interface ICategoryDAO
    {
        string Add(CategoryModel model, DbConnection connection);

        bool Delete(string id, DbConnection connection);

        List<CategoryModel> List(DbConnection connection);

        bool Modify(CategoryModel model, DbConnection connection);

        /// <summary>
        /// Returns a long, unlike the int counts in the other DAO interfaces, and filters on both a
        /// name and a type string.
        /// </summary>
        long Count(string name, string type, DbConnection connection);

        List<CategoryModel> FindByType(string type, DbConnection connection);

        List<CategoryModel> FindByTypeUserId(string type, string userId, DbConnection connection);

        CategoryModel FindById(string id, DbConnection connection);

        /// <summary>
        /// Bulk overload of Delete; C# picks it over the single-id version by the argument type, a
        /// List of strings.
        /// </summary>
        bool Delete(List<string> ids, DbConnection connection);
    }
}
