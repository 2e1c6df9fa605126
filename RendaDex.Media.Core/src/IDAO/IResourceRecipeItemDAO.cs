/*
 * Declares the data-access contract for ResourceRecipeItemModel items that belong to a recipe id.
 * It covers add, modify and delete, per-field updates of state, priority, volume, length, path and
 * name, and check or uncheck of id lists. It also covers calls that move state onto the parent
 * recipe, by item id or by rid. Every call runs on a DbConnection the caller supplies.
 */
using RendaDex.Media.Model.DB;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 素材DAO接口
    /// </summary>
    public interface IResourceRecipeItemDAO
    {
        string Add(ResourceRecipeItemModel model, DbConnection connection);

        bool Delete(string id, DbConnection connection);

        /// <summary>
        /// sort defaults to the text " order by priority asc", so without that argument the order
        /// asked for is ascending priority. A replacement should be an ordering clause in the same
        /// form, leading space included.
        /// </summary>
        List<ResourceRecipeItemModel> FindByRecipeId(string recipeId, DbConnection connection, string sort = " order by priority asc");

        bool Modify(ResourceRecipeItemModel model, DbConnection connection);

        int DeleteByIDSet(List<string> idSet, DbConnection connection);

        bool DeleteByRecipeId(string recipeId, DbConnection connection);

        bool UpdateState(string id, string state, DbConnection connection);

        bool UpdatePriority(string id, int priority, DbConnection connection);

        bool UpdateVolume(string id, int volume, DbConnection connection);

        bool UpdateLength(string id, int length, DbConnection connection);

        bool UpdatePath(string id, string path, DbConnection connection);

        bool UpdateName(string id, string name, DbConnection connection);

        List<ResourceRecipeItemModel> FindByIds(List<string> ids, DbConnection connection);

        /// <summary>
        /// CheckByIDSet and UnCheckByIDSet take an id list, the acting user id and a timestamp, and
        /// return an int.
        /// </summary>
        int CheckByIDSet(List<string> idSet, string userID, DateTime dateTime, DbConnection connection);

        int UnCheckByIDSet(List<string> idSet, string userID, DateTime dateTime, DbConnection connection);

        ResourceRecipeItemModel FindById(string id, DbConnection connection);

        string FindRecipeId(string id, DbConnection connection);

        /// <summary>
        /// RefreshParentState keys on an item id, and RefreshParentStateByRid and
        /// UpdateParentStateByRid key on a rid. Only UpdateParentStateByRid takes the state value
        /// explicitly.
        /// </summary>
        bool RefreshParentState(string id, DbConnection connection);

        bool RefreshParentStateByRid(string rid, DbConnection connection);

        bool UpdateParentStateByRid(string rid, string state, DbConnection connection);

        List<string> FindIdsByRecipeId(string recipeId, DbConnection connection);

        bool UpdateStateByRecipeId(string recipeId, string state, DbConnection connection);
    }
}
