/*
 * Declares the data-access contract for UserModel accounts. It covers lookups by login id, name,
 * id and id list, plus paging and counts. It also covers add, modify, password change and deletes,
 * and the role and group links that feed permission lookups. Every call runs on a DbConnection the
 * caller supplies.
 */
using RendaDex.Media.Model.DB;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 用户DAO接口
    /// </summary>
    public interface IUserDAO
    {
        /// <summary>
        /// Role and group assignment each have a list overload and a single-id overload, while
        /// DeleteRoleFromUser and DeleteGroupFromUser take only a user id.
        /// </summary>
        bool AllocateRoleToUser(string userId, IList<string> roleIdList, DbConnection conn);
        bool AllocateRoleToUser(string userId, string roleId, DbConnection conn);
        List<RoleModel> FindRole(string userId, Boolean enable, DbConnection conn);
        bool DeleteRoleFromUser(string userId, DbConnection conn);
        bool AllocateGroupToUser(string userId, IList<string> groupIdList, DbConnection conn);
        bool AllocateGroupToUser(string userId, string groupId, DbConnection conn);
        List<GroupModel> FindGroup(String userId, DbConnection conn);
        List<GroupModel> FindAllGroup(DbConnection conn);
        bool DeleteGroupFromUser(String userId, DbConnection conn);
        List<string> FindPermissionId(String userId, DbConnection conn);
        UserModel FindByLoginId(string loginId, DbConnection conn);
        UserModel FindByName(string name, DbConnection conn);
        /// <summary>
        /// filter is a string paired with a DbParameter array, as is the condition of the second
        /// GetCount, so values can be bound as parameters instead of written into the text.
        /// </summary>
        IList<UserModel> GetPage(int start, int limit, string sort, string direction, string filter, DbParameter[] parameters, DbConnection connection);
        UserModel FindById(string userId, DbConnection conn);
        bool ExistAccount(string account, DbConnection conn);
        List<UserModel> FindByIds(List<string> userIds, DbConnection conn);
        IList<UserModel> FindAll(DbConnection conn);
        bool DeleteByLoginId(string loginId, DbConnection conn);
        bool DeleteById(string id, DbConnection conn);
        bool DeleteById(IList<string> idList, DbConnection conn);
        bool DeleteWeChatById(IList<string> idList, DbConnection conn);
        string Add(UserModel sysUserModel, DbConnection conn);
        bool Modify(UserModel sysUserModel, DbConnection conn);
        bool ModifyPassword(string account, string password, DbConnection conn);
        /// <summary>
        /// FindByGroups and FindByRoles take lists of models rather than lists of ids.
        /// </summary>
        IList<UserModel> FindByGroups(IList<GroupModel> groups, DbConnection conn);
        IList<UserModel> FindByRoles(IList<RoleModel> roles, DbConnection conn);
        int GetCount(DbConnection connection);
        int GetCount(DbConnection connection, string condition, DbParameter[] parameters);
        List<string> FindAllUserIds(DbConnection connection);
    }
}
