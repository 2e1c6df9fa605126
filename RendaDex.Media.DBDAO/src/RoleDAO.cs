/*
 * Reads and writes rows of the role table and its link tables role_permission, role_user_ref and
 * group_user_ref. Each method builds one SQL statement with named parameters and runs it through
 * DbHelper on the DbConnection the caller passes in. No method here opens or closes that
 * connection, so the caller controls its lifetime and can run several calls on it in turn, such as
 * clearing a role's permissions and then assigning new ones. Column values are read with ToString
 * into RoleModel objects or string lists, and write methods report success by checking the
 * affected-row count.
 */
using System;
using System.Collections.Generic;
using System.Text;
using RendaDex.Media.IDAO;
using RendaDex.Media.Model.DB;
using RendaDex.DBUtility;
using System.Data.Common;
using System.Data;


namespace RendaDex.Media.DBDAO
{

    /// <summary>
    /// Every statement goes through PrepareSql before DbHelper runs it, and new ids come from
    /// NewID, both inherited from BaseDAO.
    /// </summary>
    public class RoleDAO : BaseDAO, IRoleDAO
    {
     
        #region IRoleDAO 成员

        public string Add(RoleModel roleModel, DbConnection connection)
        {
            if (roleModel == null)
                throw new ArgumentNullException("roleModel");
            // The new id is written onto the caller's model before the insert runs, so the model
            // keeps it even when the insert fails and this method returns string.Empty.
            roleModel.Id = NewID();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into role ");
            strSql.Append(" (id,name,state)");
            strSql.Append("values (@id,@name,@state )");
            DbParameter[] parameters = {
					DbHelper.MakeInParameter("@id", DbType.String,64,roleModel.Id),
					DbHelper.MakeInParameter("@name", DbType.String,128,roleModel.Name),
                    DbHelper.MakeInParameter("@state", DbType.String,1,roleModel.State)};

            // Exactly one affected row counts as success and yields the new id; any other count
            // yields an empty string, so callers should test the result with string.IsNullOrEmpty
            // rather than for null.
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters) == 1 ? roleModel.Id : string.Empty;

        }

        public bool Delete(string id, DbConnection connection)
        {
            string strSql = "delete from role where id=@id";
            DbParameter[] parameters = {
					DbHelper.MakeInParameter("@id", DbType.String, 64, id)			
			};
            // Any positive count is success; an id that matches no row affects 0 rows and returns
            // false without an exception.
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters) > 0;
        }

        public List<RoleModel> GetAllRoleModel(DbConnection connection)
        {
             List<RoleModel> list = new List<RoleModel>();
             string strSql = "select id,name,state from role";

             using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql)))
             {
                 while (dr.Read())
                 {

                     RoleModel model = new RoleModel();
                     // ToString turns a database NULL into an empty string, so Id, Name and State
                     // may be empty but are never null.
                     model.Id = dr["id"].ToString();
                     model.Name = dr["name"].ToString();
                     model.State = dr["state"].ToString();
                     list.Add(model);
                 }
             }
             return list;
        }

        public RoleModel GetRoleById(string id, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            RoleModel model = null;
            strSql.Append("select id,name, state from role");
            strSql.Append(" where id=@id");
            DbParameter[] parameters = {
					DbHelper.MakeInParameter("@id", DbType.String, 64, id)			
			};

            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), parameters))
            {
                // Only the first matching row is read; with no match the method returns null, so
                // callers must check the result before use.
                if (dr.Read())
                {
                    model = new RoleModel();
                    model.Id = dr["id"].ToString();
                    model.Name = dr["name"].ToString();
                    model.State = dr["state"].ToString();
                }
            }
            return model;

        }

        public List<RoleModel> GetRoleByName(string name, DbConnection connection)
        {
            List<RoleModel> list = new List<RoleModel>();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,name,state from role");
            strSql.Append(" where name=@name");
            DbParameter[] parameters = {
					DbHelper.MakeInParameter("@name", DbType.String,64,name)			
			};
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), parameters))
            {
                // Every role whose name equals the argument is returned, since this query does not
                // treat names as unique; an unknown name gives an empty list.
                while (dr.Read())
                {
                    RoleModel model = new RoleModel();
                    model.Id = dr["id"].ToString();
                    model.Name = dr["name"].ToString();
                    model.State = dr["state"].ToString();
                    list.Add(model);
                }
            }
            return list;
        }

        public bool Modify(RoleModel roleModel, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update role set ");
            strSql.Append("name=@name,state=@state where id=@id");

            DbParameter[] parameters = {
					DbHelper.MakeInParameter("@name", DbType.String,128,roleModel.Name),
					DbHelper.MakeInParameter("@state", DbType.String,1,roleModel.State),
                    DbHelper.MakeInParameter("@id", DbType.String,64,roleModel.Id)};
            // True only when exactly one row changed; an id that matches no row gives false. Id
            // only selects the row and is not itself updated.
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters) == 1;
        }

        public System.Collections.Generic.IList<RoleModel> GetPage(int start, int limit, string sort, string direction, string filter, DbConnection connection)
        {
            List<RoleModel> list = new List<RoleModel>();
            StringBuilder sql = new StringBuilder();
            sql.Append("select id,name,state from role ");
            // filter is appended as raw SQL text after where, so it must be a complete condition
            // on the role columns; null or empty means all rows.
            if (!string.IsNullOrEmpty(filter))
                sql.Append("where " + filter + " ");
            // sort and direction are inserted as a column name and a keyword; when sort is empty,
            // direction is ignored.
            if (!string.IsNullOrEmpty(sort))
                sql.Append(string.Format("order by {0} {1} ", sort, direction));
            // The clauses are appended in the order where, order by, limit that SQL requires.
            // limit offset,count skips start rows and then takes limit rows: start 20 and limit 10
            // give the 21st to 30th rows.
            sql.Append(string.Format("limit {0},{1}", start, limit));

            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sql)))
            {
                while (dr.Read())
                {

                    RoleModel model = new RoleModel();
                    model.Id = dr["id"].ToString();
                    model.Name = dr["name"].ToString();
                    model.State = dr["state"].ToString();
                    list.Add(model);
                }
            }
            return list;
        }

        public int GetCount(DbConnection connection)
        {
            string sql = "select count(id) from role";
            // Convert.ToInt32 turns the scalar count, whatever numeric type the provider returns
            // for it, into an int.
            return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(sql)));

        }

        public int GetCount(DbConnection connection, string condition)
        {           
            StringBuilder sql = new StringBuilder("select count(id) from role  ");
            // condition is raw SQL placed after where, in the same form as GetPage's filter, so
            // the two can be paired to fetch a page and its total.
            if (!string.IsNullOrEmpty(condition))
                sql.Append("where " + condition);

            return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(sql)));
        }

        public List<string> FindPermissionsByRoleId(string roleId, DbConnection connection)
        {
            List<string> permissionIds = new List<string>();
            // distinct collapses repeated role_permission rows for the same permission, which
            // AssignPermissions does not prevent.
            string strSql = "select distinct(permissionId) from role_permission where roleId =@roleId";
            DbParameter[] dp = {
            DbHelper.MakeInParameter("@roleId", DbType.String, 64, roleId)
            };
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), dp))
            {
                while (dr.Read())
                {
                    permissionIds.Add(dr["permissionId"].ToString());
                }
            }

            return permissionIds;
        }

        public bool AssignPermissions(string roleId, string permissionId, DbConnection connection)
        {
            // Each call inserts a new link row with a fresh id and does not check whether this
            // roleId and permissionId pair already exists.
            string strSql = "insert into role_permission (id,roleId,permissionId) values (@id,@roleId,@permissionId)";
            DbParameter[] parameters = {
					DbHelper.MakeInParameter("@id", DbType.String,64,NewID()),
					DbHelper.MakeInParameter("@roleId", DbType.String,64,roleId),
					DbHelper.MakeInParameter("@permissionId", DbType.String,64,permissionId)
			};


            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters) == 1;
        }

        public bool DeletePermissionsByRoleId(string roleId, DbConnection connection)
        {
            string strSql = "delete from role_permission where roleId=@roleId";
            DbParameter[] parameters = {
					DbHelper.MakeInParameter("@roleId", DbType.String, 64, roleId)			
			};
            // A role with no permissions deletes 0 rows and returns false, so false here does not
            // by itself mean the call failed.
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters) > 0;
        }

        public bool DeleteUserRefByRoleId(string roleId, DbConnection connection)
        {
            string strSql = "delete from role_user_ref where roleId=@roleId";
            DbParameter[] parameters = {
					DbHelper.MakeInParameter("@roleId", DbType.String, 64, roleId)
			};
            // As with permissions, a role with no user links returns false.
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters) > 0;
        }

        public List<string> FindUserIdsByGroupIds(List<string> groupIds, DbConnection connection)
        {
            List<string> userIds = new List<string>();
            // An empty list returns an empty result at once without a query; a null list throws
            // NullReferenceException here.
            if (groupIds.Count == 0) return userIds;

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select userId from group_user_ref ");
            // FIND_IN_SET matches groupId against the comma-separated list sent as one parameter,
            // so group ids must not contain commas: groups g1 and g2 are sent as g1,g2.
            strSql.AppendFormat("where FIND_IN_SET(groupId, @groupId) ");    
            DbParameter[] parameters = {
					DbHelper.MakeInParameter("@groupId", DbType.String,1000, string.Join(",", groupIds.ToArray()))};

            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), parameters))
            {
                while (dr.Read())
                {
                    string uid = dr["userId"].ToString();
                    // A user in several of the groups comes back once per group; the Contains
                    // check keeps only the first occurrence, so the list preserves read order.
                    if (!userIds.Contains(uid))
                        userIds.Add(uid);
                }
            }

            return userIds;
        }

        #endregion
    }
}
