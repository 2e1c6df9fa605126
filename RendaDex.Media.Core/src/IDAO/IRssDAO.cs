/*
 * Declares access to RssModel entries keyed by RssName: add, delete, load all, update the value
 * and look up by name.
 */
using RendaDex.Media.Model.SecondaryDB;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// RSS DAO接口
    /// </summary>
    public interface IRssDAO
    {
        bool Add(RssModel model, DbConnection connection);

        bool Delete(string RssName, DbConnection connection);

        /// <summary>
        /// Returns only a bool for the name, while FindByName returns a string.
        /// </summary>
        bool selectByRssName(string RssName, DbConnection connection);

        List<RssModel> LoadAll(DbConnection connection);

        bool UpdateRssValue(RssModel model, DbConnection connection);

        string FindByName(string RssName, DbConnection connection);
    }
}
