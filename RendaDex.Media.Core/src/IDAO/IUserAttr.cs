/*
 * Declares find, delete, add and count of UserAttrModel entries keyed by user id and name.
 */
using RendaDex.Media.Model.DB;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 用户属性DAO接口
    /// </summary>
    public interface IUserAttr
    {
        List<UserAttrModel> Find(string userId, string name, DbConnection conn);
        bool Delete(string userId, string name, DbConnection conn);
        bool Add(UserAttrModel model, DbConnection conn);
        /// <summary>
        /// Returns a long count and also matches on value, which Find and Delete do not take.
        /// </summary>
        long Count(string userId, string name, string value, DbConnection conn);
    }
}
