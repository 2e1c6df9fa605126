/*
 * Declares the data-access contract for RoleModel records: add, modify, delete, lookups by id and
 * name, and paging with a sort and filter. It also manages a role's permission links and user
 * links. Every call runs on a DbConnection the caller supplies.
 */
using RendaDex.Media.Model.DB;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 角色DAO接口
    /// </summary>
    public interface IRoleDAO
    {
        string Add(RoleModel roleModel, DbConnection connection);
        bool Delete(string id, DbConnection connection);
        List<RoleModel> GetAllRoleModel(DbConnection connection);
        RoleModel GetRoleById(string id, DbConnection connection);
        List<RoleModel> GetRoleByName(string name, DbConnection connection);
        bool Modify(RoleModel roleModel, DbConnection connection);
        IList<RoleModel> GetPage(int start, int limit, string sort, string direction, string filter, DbConnection connection);
        int GetCount(DbConnection connection);
        /// <summary>
        /// This overload adds a condition string to the unfiltered count above it.
        /// </summary>
        int GetCount(DbConnection connection, string condition);
        List<string> FindPermissionsByRoleId(string roleId, DbConnection connection);
        /// <summary>
        /// Takes one permission id per call, so assigning several takes one call each;
        /// DeletePermissionsByRoleId clears them in a single call.
        /// </summary>
        bool AssignPermissions(string roleId, string permissionId, DbConnection connection);
        bool DeletePermissionsByRoleId(string roleId, DbConnection connection);
        bool DeleteUserRefByRoleId(string roleId, DbConnection connection);
        List<string> FindUserIdsByGroupIds(List<string> groupIds, DbConnection connection);
    }
}
