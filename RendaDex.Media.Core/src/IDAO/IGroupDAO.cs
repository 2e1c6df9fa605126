/*
 * Declares access to hierarchical groups. Groups are read by parent id (children and child
 * counts), by name, code, user or device. Add returns a string id of the same type that FindByID,
 * Delete and the parent-id lookups take.
 */
using RendaDex.Media.Model.DB;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 分组DAO接口
    /// </summary>
    public interface IGroupDAO
    {
        /// <summary>
        /// GetChildrenByParentId returns a List while FindGroupByParentId returns an IList; both
        /// take the parent id as a string.
        /// </summary>
        List<GroupModel> GetChildrenByParentId(string parentId, DbConnection conn);
        string Add(GroupModel groupModel, DbConnection connection);
        GroupModel FindByID(string id, DbConnection connection);
        bool Delete(string id, DbConnection connection);
        bool Modify(GroupModel groupModel, DbConnection connection);
        int GetChildrenCount(string parentId, DbConnection connection);
        IList<GroupModel> FindByName(string name, DbConnection connection);
        IList<GroupModel> FindByCode(string code, DbConnection connection);
        IList<GroupModel> FindGroupByUserId(string userId, DbConnection conn);
        IList<GroupModel> FindGroupByParentId(string parentId, DbConnection conn);
        /// <summary>
        /// Both methods take an existing group list along with ids, so callers pass in groups
        /// already loaded and receive an IList of GroupModel back.
        /// </summary>
        IList<GroupModel> FindAllGroupByUserIds(IList<GroupModel> groups, List<String> userIds, DbConnection conn);
        IList<GroupModel> FindChildrenGroupByUserIds(IList<GroupModel> groups, List<String> parentIds, DbConnection conn);
        List<GroupModel> FindAll(DbConnection conn);
        int GetCount(DbConnection connection);
        /// <summary>
        /// Returns a single GroupModel for a device id, not a list, so each device resolves to one
        /// group here.
        /// </summary>
        GroupModel FindGroupByDeviceId(string deviceId, DbConnection connection);
    }
}
