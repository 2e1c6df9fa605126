/*
 * Reads and writes user rows and the links that tie users to roles, groups and permissions, plus
 * deleting rows from a weixinuser table. Every method takes a caller-owned DbConnection, builds
 * parameterized SQL, passes the text through PrepareSql from BaseDAO and runs it with DbHelper.
 * Row readers map each column with ToString, so NULL columns become empty strings and empty date
 * columns become DateTime.Now. Writes report success by comparing the affected-row count with what
 * was expected. Lookups by group or role run in two steps: first collect user ids from the link
 * table, then load the matching users. Allocating roles or groups only inserts links, so replacing
 * a user's set means calling the matching Delete method first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RendaDex.Media.IDAO;
using RendaDex.Media.Model.DB;
using System.Text;
using RendaDex.Media.Model;
using RendaDex.DBUtility;
using System.Data.Common;
using System.Data;
using System.Collections;
using System.Text.RegularExpressions;

namespace RendaDex.Media.DBDAO
{
    /// <summary>
    /// Has no fields, so one instance can serve any number of calls. Every operation works on the
    /// connection passed in; this class never opens or closes it.
    /// </summary>
    public class UserDAO : BaseDAO, IUserDAO
    {

        /// <summary>
        /// Adds one role link per id, in list order, and stops at the first insert that does not
        /// report exactly one row. An empty list returns true without touching the database. Links
        /// already inserted for earlier ids are not removed by this method when a later one fails.
        /// </summary>
        public bool AllocateRoleToUser(string userId, IList<string> roleIdList, System.Data.Common.DbConnection conn)
        {
            bool result = true;
            foreach (var item in roleIdList)
            {
                // The short-circuit on result keeps the single-id overload from running again
                // after a failure. The break then leaves the loop at once.
                result = result && this.AllocateRoleToUser(userId, item, conn);
                if (!result)
                {
                    break;
                }
            }
            return result;
        }


        /// <summary>
        /// Inserts one role_user_ref row. The row key comes from NewID on the base class, so every
        /// call adds a new row. Calling it twice with the same pair adds a second link unless the
        /// table itself prevents that.
        /// </summary>
        public bool AllocateRoleToUser(string userId, string roleId, System.Data.Common.DbConnection conn)
        {

            StringBuilder sqlBuilder = new StringBuilder();
            sqlBuilder.Append("insert into role_user_ref(id,userId, roleId )");
            sqlBuilder.Append(" values(@id,@userId,@roleId )");
            // Each value is bound as a parameter instead of being pasted into the SQL text. Ids
            // are declared as 64-character strings.
            DbParameter[] parms = new DbParameter[]
            {
                DbHelper.MakeInParameter("@id",DbType.String,64,NewID()),
                DbHelper.MakeInParameter("@userId",DbType.String,64,userId),
                DbHelper.MakeInParameter("@roleId",DbType.String,64,roleId)
            };
            // True only when the driver reports exactly one inserted row. Zero rows, or a count
            // above one, gives false.
            return 1 == DbHelper.ExecuteNonQuery(conn, CommandType.Text, this.PrepareSql(sqlBuilder), parms);
        }

        /// <summary>
        /// Returns the roles linked to the user whose state column matches the flag. Only id, name
        /// and state are read into each RoleModel, and the result is empty when nothing matches.
        /// </summary>
        public List<RoleModel> FindRole(string userId, Boolean enable, System.Data.Common.DbConnection conn)
        {
            string sqlStr = "select role.id , role.name,role.state from role inner join role_user_ref on role.id=role_user_ref.roleId " +
                "where role_user_ref.userId=@userId and role.state=@state ";
            DbParameter[] parms = new DbParameter[]
            {
            DbHelper.MakeInParameter("@userId",System.Data.DbType.String,1,userId) ,
            DbHelper.MakeInParameter("@state",System.Data.DbType.String,1,enable?'1':'0'), 
            };
            List<RoleModel> list = new List<RoleModel>();
            using (DbDataReader reader = DbHelper.ExecuteReader(conn, CommandType.Text, this.PrepareSql(sqlStr), parms))
            {
                // Reads every matching row. The using block disposes the reader even if mapping a
                // row throws.
                while (reader.Read())
                {
                    RoleModel roleModel = new RoleModel();
                    roleModel.Id = reader["id"].ToString();
                    roleModel.Name = reader["name"].ToString();
                    roleModel.State = reader["state"].ToString();
                    list.Add(roleModel);
                }
            }
            return list;
        }
        /// <summary>
        /// Removes every role link for the user in one statement. Returns true when at least one
        /// row was deleted, so a user with no roles yields false even though nothing went wrong.
        /// </summary>
        public bool DeleteRoleFromUser(string userId, System.Data.Common.DbConnection conn)
        {
            string sqlStr = @"delete from role_user_ref where userId=@userId";
            DbParameter[] parms = new DbParameter[]{
                DbHelper.MakeInParameter("@userId",DbType.String,64,userId)
            };

            // Any positive count counts as success here, unlike the single-row inserts, which
            // require exactly one.
            return DbHelper.ExecuteNonQuery(conn, System.Data.CommandType.Text, this.PrepareSql(sqlStr), parms) > 0;

        }

        /// <summary>
        /// Works like the role version: links groups one by one in list order, stops at the first
        /// failed insert and returns true for an empty list. Links made before a failure stay in
        /// place.
        /// </summary>
        public bool AllocateGroupToUser(string userId, IList<string> groupIdList, System.Data.Common.DbConnection conn)
        {
            bool result = true;
            foreach (var item in groupIdList)
            {
                result = result && this.AllocateGroupToUser(userId, item, conn);
                if (!result)
                {
                    break;
                }
            }
            return result;
        }


        /// <summary>
        /// Inserts one group_user_ref row keyed by NewID. Returns true only when exactly one row
        /// was written.
        /// </summary>
        public bool AllocateGroupToUser(string userId, string groupId, System.Data.Common.DbConnection conn)
        {

            StringBuilder sqlBuilder = new StringBuilder();
            sqlBuilder.Append("insert into group_user_ref(id,userId, groupId )");
            sqlBuilder.Append(" values(@id,@userId,@groupId )");
            DbParameter[] parms = new DbParameter[]
            {
                DbHelper.MakeInParameter("@id",DbType.String,64,NewID()),
                DbHelper.MakeInParameter("@userId",DbType.String,64,userId),
                DbHelper.MakeInParameter("@groupId",DbType.String,64,groupId)
            };
            return 1 == DbHelper.ExecuteNonQuery(conn, CommandType.Text, this.PrepareSql(sqlBuilder), parms);
        }

        /// <summary>
        /// Loads the groups linked to a user, sorted by name ascending. A user with no links gives
        /// an empty list.
        /// </summary>
        public List<GroupModel> FindGroup(String userId, System.Data.Common.DbConnection conn)
        {
            StringBuilder sqlBuilder = new StringBuilder();
            // desc is a reserved word in SQL, so the column is bracketed here. The reader still
            // finds it under the plain name "desc".
            sqlBuilder.Append("select g.id,g.parentId,g.code,g.name,g.[desc],g.remark  ");
            sqlBuilder.Append("from {group} as g ");
            sqlBuilder.Append("inner join group_user_ref as ref on g.id=ref.groupId ");
            sqlBuilder.Append("where ref.userId=@userId order by g.name asc");
            DbParameter[] parms = new DbParameter[]
                {
                    DbHelper.MakeInParameter("@userId",DbType.String,64,userId) 
                };
            List<GroupModel> list = new List<GroupModel>();
            using (DbDataReader reader = DbHelper.ExecuteReader(conn, CommandType.Text, this.PrepareSql(sqlBuilder), parms))
            {
                while (reader.Read())
                {
                    GroupModel groupModel = new GroupModel();
                    groupModel.Id = reader["id"].ToString();
                    groupModel.ParentId = reader["parentId"].ToString();
                    groupModel.Code = reader["code"].ToString();
                    groupModel.Name = reader["name"].ToString();
                    groupModel.Desc = reader["desc"].ToString();
                    groupModel.Remark = reader["remark"].ToString();
                    list.Add(groupModel);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns every group row, sorted by name, with the same column mapping as FindGroup.
        /// Takes no parameters and never filters.
        /// </summary>
        public List<GroupModel> FindAllGroup(DbConnection conn)
        {
            string sqlStr = "select id,parentId,code,name,[desc],remark from {group} order by name asc";
            List<GroupModel> list = new List<GroupModel>();

            using (DbDataReader reader = DbHelper.ExecuteReader(conn, CommandType.Text, this.PrepareSql(sqlStr)))
            {
                while (reader.Read())
                {
                    GroupModel groupModel = new GroupModel();
                    groupModel.Id = reader["id"].ToString();
                    groupModel.ParentId = reader["parentId"].ToString();
                    groupModel.Code = reader["code"].ToString();
                    groupModel.Name = reader["name"].ToString();
                    groupModel.Desc = reader["desc"].ToString();
                    groupModel.Remark = reader["remark"].ToString();
                    list.Add(groupModel);
                }
            }
            return list;
        }

        /// <summary>
        /// Removes all of the user's group links. As with DeleteRoleFromUser, the result is false
        /// when the user had no links.
        /// </summary>
        public bool DeleteGroupFromUser(String userId, System.Data.Common.DbConnection conn)
        {
            string sqlStr = @" delete from group_user_ref where userId=@userId";
            DbParameter[] parms = new DbParameter[]{
                DbHelper.MakeInParameter("@userId",DbType.String,64,userId)
            };

            return DbHelper.ExecuteNonQuery(conn, System.Data.CommandType.Text, this.PrepareSql(sqlStr), parms) > 0;

        }

        /// <summary>
        /// Collects the distinct permission ids reachable from the user through roles whose state
        /// is '1'. Duplicates that come from several roles granting the same permission are removed
        /// by DISTINCT.
        /// </summary>
        public List<string> FindPermissionId(String userId, System.Data.Common.DbConnection conn)
        {
            // Although written as left joins, the WHERE conditions on r.state and ru.userId
            // discard rows that have no matching role or link. So only permissions attached to an
            // enabled role that is linked to this user come back.
            string sqlStr = @"select distinct rp.permissionId as permissionId
                        from role_permission rp
                        left join role r on r.id=rp.roleId
                        left join role_user_ref ru on r.id=ru.roleId
                        where  r.state='1' and ru.userId=@userId";
            DbParameter[] parms = new DbParameter[]{
                DbHelper.MakeInParameter("@userId",DbType.String,64,userId)
            };
            List<string> list = new List<string>();
            using (DbDataReader reader = DbHelper.ExecuteReader(conn, CommandType.Text, this.PrepareSql(sqlStr), parms))
            {
                while (reader.Read())
                {
                    list.Add(reader["permissionId"].ToString());
                }
            }
            return list;
        }

        /// <summary>
        /// Looks up a user by account and maps the first row, password included, into a UserModel.
        /// Returns null when no row matches.
        /// </summary>
        public UserModel FindByLoginId(string loginId, System.Data.Common.DbConnection conn)
        {
            // Only null is rejected early. An empty account string still runs the query and
            // normally finds no row.
            if (null == loginId)
            {
                return null;
            }
            StringBuilder sqlBuilder = new StringBuilder();
            sqlBuilder.Append("select * ");
            sqlBuilder.Append(" from user");
            sqlBuilder.Append(" where account=@account");
            DbParameter[] parms = new DbParameter[]
                {
                     DbHelper.MakeInParameter("@account",DbType.String,64,loginId) 
                };
            UserModel userModel = null;

            using (DbDataReader reader = DbHelper.ExecuteReader(conn, CommandType.Text, this.PrepareSql(sqlBuilder), parms))
            {
                // Only the first row is read. If several rows share the account, the rest are
                // ignored.
                if (reader.Read())
                {
                    userModel = new UserModel();
                    userModel.Id = reader["id"].ToString();
                    userModel.Account = reader["account"].ToString();
                    userModel.Password = reader["password"].ToString();
                    userModel.Code = reader["code"].ToString();
                    userModel.Name = reader["name"].ToString();
                    userModel.State = reader["state"].ToString();
                    // DBNull converts to an empty string, so a NULL date column becomes the
                    // current time instead of throwing. Any other text is parsed with
                    // Convert.ToDateTime, which throws on a value it cannot read.
                    userModel.ExpiredTime = string.Empty == reader["expiredTime"].ToString() ? DateTime.Now : Convert.ToDateTime(reader["expiredTime"].ToString());
                    userModel.CreateTime = string.Empty == reader["createTime"].ToString() ? DateTime.Now : Convert.ToDateTime(reader["createTime"].ToString());
                    userModel.ModifyTime = string.Empty == reader["modifyTime"].ToString() ? DateTime.Now : Convert.ToDateTime(reader["modifyTime"].ToString());
                    userModel.CreateUserId = reader["createUserId"].ToString();
                    userModel.ModifyUserId = reader["modifyUserId"].ToString();

                    userModel.Bak0 = reader["bak0"].ToString();
                    userModel.Bak1 = reader["bak1"].ToString();
                    userModel.Bak2 = reader["bak2"].ToString();
                    userModel.Bak3 = reader["bak3"].ToString();
                    userModel.Bak4 = reader["bak4"].ToString();
                    userModel.Bak5 = reader["bak5"].ToString();
                    userModel.Bak6 = reader["bak6"].ToString();
                    userModel.Bak7 = reader["bak7"].ToString();
                    userModel.Bak8 = reader["bak8"].ToString();
                    userModel.Bak9 = reader["bak9"].ToString();

                    userModel.Remark = reader["remark"].ToString();
                }
            }
            return userModel;
        }

        /// <summary>
        /// Same mapping as FindByLoginId, but matches the name column and returns the first
        /// matching row only.
        /// </summary>
        public UserModel FindByName(string name, System.Data.Common.DbConnection conn)
        {
            // Unlike FindByLoginId, an empty name also returns null without querying.
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            StringBuilder sqlBuilder = new StringBuilder();
            sqlBuilder.Append("select * ");
            sqlBuilder.Append(" from user");
            sqlBuilder.Append(" where name=@name");
            DbParameter[] parms = new DbParameter[]
                {
                     DbHelper.MakeInParameter("@name",DbType.String,64,name) 
                };
            UserModel userModel = null;

            using (DbDataReader reader = DbHelper.ExecuteReader(conn, CommandType.Text, this.PrepareSql(sqlBuilder), parms))
            {
                if (reader.Read())
                {
                    userModel = new UserModel();
                    userModel.Id = reader["id"].ToString();
                    userModel.Account = reader["account"].ToString();
                    userModel.Password = reader["password"].ToString();
                    userModel.Code = reader["code"].ToString();
                    userModel.Name = reader["name"].ToString();
                    userModel.State = reader["state"].ToString();
                    userModel.ExpiredTime = string.Empty == reader["expiredTime"].ToString() ? DateTime.Now : Convert.ToDateTime(reader["expiredTime"].ToString());
                    userModel.CreateTime = string.Empty == reader["createTime"].ToString() ? DateTime.Now : Convert.ToDateTime(reader["createTime"].ToString());
                    userModel.ModifyTime = string.Empty == reader["modifyTime"].ToString() ? DateTime.Now : Convert.ToDateTime(reader["modifyTime"].ToString());
                    userModel.CreateUserId = reader["createUserId"].ToString();
                    userModel.ModifyUserId = reader["modifyUserId"].ToString();

                    userModel.Bak0 = reader["bak0"].ToString();
                    userModel.Bak1 = reader["bak1"].ToString();
                    userModel.Bak2 = reader["bak2"].ToString();
                    userModel.Bak3 = reader["bak3"].ToString();
                    userModel.Bak4 = reader["bak4"].ToString();
                    userModel.Bak5 = reader["bak5"].ToString();
                    userModel.Bak6 = reader["bak6"].ToString();
                    userModel.Bak7 = reader["bak7"].ToString();
                    userModel.Bak8 = reader["bak8"].ToString();
                    userModel.Bak9 = reader["bak9"].ToString();

                    userModel.Remark = reader["remark"].ToString();
                }
            }
            return userModel;
        }

        public IList<UserModel> GetPage(int start, int limit, string sort, string direction, string filter, DbParameter[] parameters, System.Data.Common.DbConnection connection)
        {
            StringBuilder sqlBuilder = new StringBuilder();
            sqlBuilder.Append("select id,account,[password],name,code,state,code,remark,expiredTime,createUserId,createTime,modifyUserId,modifyTime,");
            sqlBuilder.Append(" bak0,bak1,bak2,bak3,bak4,bak5,bak6,bak7,bak8,bak9 ");
            sqlBuilder.Append(" from {user} ");

            // The filter is appended as raw SQL after "where", so any values in it must come in as
            // parameters in the parameters array.
            if (!String.IsNullOrEmpty(filter))
                sqlBuilder.Append("where " + filter + " ");

            // Column and direction are checked before they are formatted into the text, because
            // they cannot be bound as parameters. Example: sort "name" with direction "DESC"
            // appends "order by name DESC". A blank direction appends "order by name " and leaves
            // the database default order.
            if (!string.IsNullOrEmpty(sort))
                sqlBuilder.Append(string.Format("order by {0} {1} ", CheckSortColumn(sort), CheckSortDirection(direction)));

            // When start and limit are both 0, no LIMIT clause is added and every matching row
            // comes back. Otherwise the LIMIT offset,count form applies: start 20 with limit 10
            // returns matching rows 21 to 30.
            if (start != 0 || limit != 0)
            {
                sqlBuilder.Append("limit @start,@limit");
            }

            List<UserModel> list = new List<UserModel>();

            // The caller's parameter array is passed through unchanged.
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, this.PrepareSql(sqlBuilder), parameters))
            {
                while (reader.Read())
                {
                    UserModel userModel = new UserModel();
                    userModel.Id = reader["id"].ToString();
                    userModel.Account = reader["account"].ToString();
                    userModel.Password = reader["password"].ToString();
                    userModel.Code = reader["code"].ToString();
                    userModel.Name = reader["name"].ToString();
                    userModel.State = reader["state"].ToString();
                    userModel.Remark = reader["remark"].ToString();
                    // The expiredTime check compares with string.Empty while the next two use
                    // IsNullOrEmpty. Since ToString on a reader value yields an empty string for
                    // DBNull, both forms fall back to DateTime.Now for NULL.
                    userModel.ExpiredTime = string.Empty == reader["expiredTime"].ToString() ? DateTime.Now : Convert.ToDateTime(reader["expiredTime"].ToString());
                    userModel.CreateUserId = reader["createUserId"].ToString();
                    userModel.CreateTime =string.IsNullOrEmpty( reader["createTime"].ToString())?DateTime.Now:Convert.ToDateTime(reader["createTime"].ToString());
                    userModel.ModifyUserId = reader["modifyUserId"].ToString();
                    userModel.ModifyTime = string.IsNullOrEmpty(reader["modifyTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(reader["modifyTime"].ToString());

                    userModel.Bak0 = reader["bak0"].ToString();
                    userModel.Bak1 = reader["bak1"].ToString();
                    userModel.Bak2 = reader["bak2"].ToString();
                    userModel.Bak3 = reader["bak3"].ToString();
                    userModel.Bak4 = reader["bak4"].ToString();
                    userModel.Bak5 = reader["bak5"].ToString();
                    userModel.Bak6 = reader["bak6"].ToString();
                    userModel.Bak7 = reader["bak7"].ToString();
                    userModel.Bak8 = reader["bak8"].ToString();
                    userModel.Bak9 = reader["bak9"].ToString();

                    list.Add(userModel);
                }

            }

            return list;
        }

        /// <summary>
        /// Accepts one identifier, bare or in square brackets, with at most one dotted qualifier.
        /// Returns it trimmed. Examples: " u.name " gives "u.name" and "[desc]" passes, while "name
        /// desc" or "name;x" throws ArgumentException. A null sort is never passed in, because
        /// GetPage only calls this after an IsNullOrEmpty check.
        /// </summary>
        private static string CheckSortColumn(string sort)
        {
            string column = sort.Trim();
            // The whole string must match from ^ to $. Each part must start with a letter or
            // underscore, followed by letters, digits or underscores.
            if (!Regex.IsMatch(column, @"^(\[[A-Za-z_][A-Za-z0-9_]*\]|[A-Za-z_][A-Za-z0-9_]*)(\.(\[[A-Za-z_][A-Za-z0-9_]*\]|[A-Za-z_][A-Za-z0-9_]*))?$"))
                throw new ArgumentException("sort");
            return column;
        }

        /// <summary>
        /// Allows only asc or desc, in any letter case, and returns the trimmed text as given.
        /// Anything else throws ArgumentException.
        /// </summary>
        private static string CheckSortDirection(string direction)
        {
            // Null, empty or whitespace-only input returns an empty string, so the ORDER BY clause
            // carries no direction at all.
            if (string.IsNullOrEmpty(direction) || direction.Trim().Length == 0)
                return string.Empty;
            string dir = direction.Trim();
            if (string.Equals(dir, "asc", StringComparison.OrdinalIgnoreCase) || string.Equals(dir, "desc", StringComparison.OrdinalIgnoreCase))
                return dir;
            throw new ArgumentException("direction");
        }

        /// <summary>
        /// Loads one user by primary key, password included, with the same mapping as
        /// FindByLoginId. Returns null when the id is not found.
        /// </summary>
        public UserModel FindById(string userId, System.Data.Common.DbConnection conn)
        {

            string sqlStr = "select *  from user where id=@id";
            DbParameter[] parms = new DbParameter[]
            {
                DbHelper.MakeInParameter("@id",DbType.String,64,userId) 
            };
            UserModel userModel = null;

            using (DbDataReader reader = DbHelper.ExecuteReader(conn, CommandType.Text, this.PrepareSql(sqlStr), parms))
            {
                if (reader.Read())
                {
                    userModel = new UserModel();
                    userModel.Id = reader["id"].ToString();
                    userModel.Account = reader["account"].ToString();
                    userModel.Password = reader["password"].ToString();
                    userModel.Code = reader["code"].ToString();
                    userModel.Name = reader["name"].ToString();
                    userModel.State = reader["state"].ToString();
                    userModel.ExpiredTime = string.Empty == reader["expiredTime"].ToString() ? DateTime.Now : Convert.ToDateTime(reader["expiredTime"].ToString());
                    userModel.CreateTime = string.Empty == reader["createTime"].ToString() ? DateTime.Now : Convert.ToDateTime(reader["createTime"].ToString());
                    userModel.ModifyTime = string.Empty == reader["modifyTime"].ToString() ? DateTime.Now : Convert.ToDateTime(reader["modifyTime"].ToString());
                    userModel.CreateUserId = reader["createUserId"].ToString();
                    userModel.ModifyUserId = reader["modifyUserId"].ToString();

                    userModel.Bak0 = reader["bak0"].ToString();
                    userModel.Bak1 = reader["bak1"].ToString();
                    userModel.Bak2 = reader["bak2"].ToString();
                    userModel.Bak3 = reader["bak3"].ToString();
                    userModel.Bak4 = reader["bak4"].ToString();
                    userModel.Bak5 = reader["bak5"].ToString();
                    userModel.Bak6 = reader["bak6"].ToString();
                    userModel.Bak7 = reader["bak7"].ToString();
                    userModel.Bak8 = reader["bak8"].ToString();
                    userModel.Bak9 = reader["bak9"].ToString();

                    userModel.Remark = reader["remark"].ToString();
                }
            }
            return userModel;
        }

        /// <summary>
        /// Counts users with the given account. Any count above zero means the account is taken.
        /// </summary>
        public bool ExistAccount(string account, System.Data.Common.DbConnection conn)
        {
            string sqlStr = "select count(id)  from user where account=@Account";
            DbParameter[] parms = new DbParameter[]
            {
                DbHelper.MakeInParameter("@account",DbType.String,64,account) 
            };
            return Convert.ToInt32(DbHelper.ExecuteScalar(conn, CommandType.Text, this.PrepareSql(sqlStr), parms)) > 0;
        }

        /// <summary>
        /// Runs one query per id, in list order, and adds a model only when that id exists. Missing
        /// ids are skipped, so the result can be shorter than the input. An empty list returns an
        /// empty list without querying. Password is not copied into these models.
        /// </summary>
        public List<UserModel> FindByIds(List<string> userIds, System.Data.Common.DbConnection conn)
        {
            List<UserModel> list = new List<UserModel>();
            UserModel userModel = null;
            foreach (var item in userIds)
            {
                StringBuilder sqlBuilder = new StringBuilder();
                sqlBuilder.Append("select * ");
                sqlBuilder.Append(" from user");
                sqlBuilder.Append(" where id=@id");
                DbParameter[] parms = new DbParameter[]
                {
                     DbHelper.MakeInParameter("@id",DbType.String,64,item) 
                };

                // A new reader and parameter array are made on every pass. Each reader is disposed
                // before the next query runs on the same connection.
                using (DbDataReader reader = DbHelper.ExecuteReader(conn, CommandType.Text, this.PrepareSql(sqlBuilder), parms))
                {
                    if (reader.Read())
                    {
                        // A fresh model is created for every found row. Reusing the outer variable
                        // is harmless, because each instance is added to the list before the
                        // variable is reassigned.
                        userModel = new UserModel();
                        userModel.Id = reader["id"].ToString();
                        userModel.Account = reader["account"].ToString();
                        userModel.Code = reader["code"].ToString();
                        userModel.Name = reader["name"].ToString();
                        userModel.State = reader["state"].ToString();
                        userModel.ExpiredTime = reader["expiredTime"].ToString() == string.Empty ? DateTime.Now : Convert.ToDateTime(reader["expiredTime"].ToString());
                        userModel.CreateTime = string.Empty == reader["createTime"].ToString() ? DateTime.Now : Convert.ToDateTime(reader["createTime"].ToString());
                        userModel.ModifyTime = string.Empty == reader["modifyTime"].ToString() ? DateTime.Now : Convert.ToDateTime(reader["modifyTime"].ToString());
                        userModel.CreateUserId = reader["createUserId"].ToString();
                        userModel.ModifyUserId = reader["modifyUserId"].ToString();

                        userModel.Bak0 = reader["bak0"].ToString();
                        userModel.Bak1 = reader["bak1"].ToString();
                        userModel.Bak2 = reader["bak2"].ToString();
                        userModel.Bak3 = reader["bak3"].ToString();
                        userModel.Bak4 = reader["bak4"].ToString();
                        userModel.Bak5 = reader["bak5"].ToString();
                        userModel.Bak6 = reader["bak6"].ToString();
                        userModel.Bak7 = reader["bak7"].ToString();
                        userModel.Bak8 = reader["bak8"].ToString();
                        userModel.Bak9 = reader["bak9"].ToString();

                        userModel.Remark = reader["remark"].ToString();
                        list.Add(userModel);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Returns every user row, unfiltered and unsorted. Password is selected but not copied
        /// into the models.
        /// </summary>
        public IList<UserModel> FindAll(DbConnection conn)
        {
            StringBuilder sqlBuilder = new StringBuilder();
            sqlBuilder.Append("select id,account,[password],name,code,state,code,remark,expiredTime,createUserId,createTime,modifyUserId,modifyTime,");
            sqlBuilder.Append(" bak0,bak1,bak2,bak3,bak4,bak5,bak6,bak7,bak8,bak9 ");
            sqlBuilder.Append(" from {user} ");
            List<UserModel> list = new List<UserModel>();
            using (DbDataReader reader = DbHelper.ExecuteReader(conn, CommandType.Text, this.PrepareSql(sqlBuilder)))
            {
                while (reader.Read())
                {
                    UserModel userModel = new UserModel();
                    userModel.Id = reader["id"].ToString();
                    userModel.Account = reader["account"].ToString();
                    userModel.Code = reader["code"].ToString();
                    userModel.Name = reader["name"].ToString();
                    userModel.State = reader["state"].ToString();
                    userModel.Remark = reader["remark"].ToString();
                    userModel.ExpiredTime = string.Empty == reader["expiredTime"].ToString() ? DateTime.Now : Convert.ToDateTime(reader["expiredTime"].ToString());
                    userModel.CreateUserId = reader["createUserId"].ToString();
                    userModel.CreateTime =string.IsNullOrEmpty( reader["createTime"].ToString())?DateTime.Now:Convert.ToDateTime(reader["createTime"].ToString());
                    userModel.ModifyUserId = reader["modifyUserId"].ToString();
                    userModel.ModifyTime = string.IsNullOrEmpty(reader["modifyTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(reader["modifyTime"].ToString());

                    userModel.Bak0 = reader["bak0"].ToString();
                    userModel.Bak1 = reader["bak1"].ToString();
                    userModel.Bak2 = reader["bak2"].ToString();
                    userModel.Bak3 = reader["bak3"].ToString();
                    userModel.Bak4 = reader["bak4"].ToString();
                    userModel.Bak5 = reader["bak5"].ToString();
                    userModel.Bak6 = reader["bak6"].ToString();
                    userModel.Bak7 = reader["bak7"].ToString();
                    userModel.Bak8 = reader["bak8"].ToString();
                    userModel.Bak9 = reader["bak9"].ToString();

                    list.Add(userModel);
                }
            }
            return list;
        }

        /// <summary>
        /// Deletes the user with the given account. True only when exactly one row was removed.
        /// Links in role_user_ref and group_user_ref are not touched by this statement.
        /// </summary>
        public bool DeleteByLoginId(string loginId, System.Data.Common.DbConnection conn)
        {
            string sqlStr = "delete from {user} where account=@account";
            DbParameter[] parms = new DbParameter[]
            {
                DbHelper.MakeInParameter("@account",DbType.String,64,loginId) 
            };

            return 1 == DbHelper.ExecuteNonQuery(conn, CommandType.Text, this.PrepareSql(sqlStr), parms);
        }

        /// <summary>
        /// Deletes a user by id and reports true only for exactly one deleted row. Link rows are
        /// left to the separate Delete methods.
        /// </summary>
        public bool DeleteById(string id, System.Data.Common.DbConnection conn)
        {
            string sqlStr = "delete from {user} where id=@id";
            DbParameter[] parms = new DbParameter[]
            {
                DbHelper.MakeInParameter("@id",DbType.String,200,id) 
            };

            return 1 == DbHelper.ExecuteNonQuery(conn, CommandType.Text, this.PrepareSql(sqlStr), parms);
        }
        /// <summary>
        /// Calls the single-id delete for each id and ignores each result. It returns true in every
        /// case, including an empty list or ids that match no row.
        /// </summary>
        public bool DeleteById(IList<string> idList, System.Data.Common.DbConnection conn)
        {
            foreach (var item in idList)
                DeleteById(item, conn);
            return true;
        }

        /// <summary>
        /// Deletes weixinuser rows whose userId is in the list, using one IN clause with one
        /// parameter per id. Returns true only when the number of deleted rows equals the number of
        /// ids. Duplicate ids, or ids without a row, make it false even though matching rows were
        /// still deleted.
        /// </summary>
        public bool DeleteWeChatById(IList<string> idList, System.Data.Common.DbConnection conn)
        {
            StringBuilder sqlBuilder = new StringBuilder();
            List<DbParameter> parmList = new List<DbParameter>();
            foreach (var item in idList)
            {
                // Parameter names are numbered by the count already added, so three ids produce
                // @userId0,@userId1,@userId2.
                string parmName = "@userId" + parmList.Count;
                sqlBuilder.AppendFormat("{0},", parmName);
                parmList.Add(DbHelper.MakeInParameter(parmName, DbType.String, 64, item));
            }
            // An empty list never reaches this block. Without the guard, Remove would fail on an
            // empty builder and the SQL would have an empty IN list.
            if (sqlBuilder.Length > 0)
            {
                // Strips the trailing comma left by the loop, so "@userId0,@userId1," becomes
                // "@userId0,@userId1".
                sqlBuilder.Remove(sqlBuilder.Length - 1, 1);
                string sqlStr = string.Format("delete from weixinuser where userId in ({0})", sqlBuilder.ToString());

                // The expected count is idList.Count, not the number of distinct ids.
                return DbHelper.ExecuteNonQuery(conn, CommandType.Text, this.PrepareSql(sqlStr), parmList.ToArray()) == idList.Count;
            }
            return false;
        }

        /// <summary>
        /// Inserts a user row from the model and returns its id. It returns an empty string when
        /// the insert does not report exactly one row. A null model throws ArgumentNullException.
        /// </summary>
        public string Add(UserModel sysUserModel, System.Data.Common.DbConnection conn)
        {

            if (null == sysUserModel)
            {
                throw new ArgumentNullException("sysUserModel");
            }
            // A missing id is filled with a new Guid string and written back into the caller's
            // model. After the call the model carries the id either way.
            if (string.IsNullOrEmpty(sysUserModel.Id))
            {
                sysUserModel.Id = Guid.NewGuid().ToString();
            }
            StringBuilder sqlBuilder = new StringBuilder();
            sqlBuilder.Append("insert into {user} ");
            sqlBuilder.Append("(id,account,[password],state,name,code,createUserId,createTime,modifyUserId,modifyTime,remark,expiredTime,");
            sqlBuilder.Append("bak0,bak1,bak2,bak3,bak4,bak5,bak6,bak7,bak8,bak9 )");
            sqlBuilder.Append("values(@id,@account,@password,@state,@name,@code,@createUserId,@createTime,@modifyUserId,@modifyTime,@remark,@expiredTime,");
            sqlBuilder.Append("@bak0,@bak1,@bak2,@bak3,@bak4,@bak5,@bak6,@bak7,@bak8,@bak9 )");
            DbParameter[] parms = new DbParameter[]{
                DbHelper.MakeInParameter("@id",DbType.String,64,sysUserModel.Id),
                DbHelper.MakeInParameter("@account",DbType.String,64,sysUserModel.Account),
                DbHelper.MakeInParameter("@password",DbType.String,128,sysUserModel.Password),
                DbHelper.MakeInParameter("@state",DbType.String,1,sysUserModel.State),
                DbHelper.MakeInParameter("@name",DbType.String,128,sysUserModel.Name),
                DbHelper.MakeInParameter("@code",DbType.String,64,sysUserModel.Code),
                DbHelper.MakeInParameter("@expiredTime",DbType.DateTime,50,sysUserModel.ExpiredTime),
                DbHelper.MakeInParameter("@createUserId",DbType.String,40,sysUserModel.CreateUserId),
                DbHelper.MakeInParameter("@createTime",DbType.DateTime,50,sysUserModel.CreateTime),
                DbHelper.MakeInParameter("@modifyUserId",DbType.String,40,sysUserModel.ModifyUserId),
                DbHelper.MakeInParameter("@modifyTime",DbType.DateTime,50,sysUserModel.ModifyTime),
                DbHelper.MakeInParameter("@remark",DbType.String,50,sysUserModel.Remark),

                DbHelper.MakeInParameter("@bak0",DbType.String,300,sysUserModel.Bak0),
                DbHelper.MakeInParameter("@bak1",DbType.String,300,sysUserModel.Bak1),
                DbHelper.MakeInParameter("@bak2",DbType.String,300,sysUserModel.Bak2),
                DbHelper.MakeInParameter("@bak3",DbType.String,300,sysUserModel.Bak3),
                DbHelper.MakeInParameter("@bak4",DbType.String,300,sysUserModel.Bak4),
                DbHelper.MakeInParameter("@bak5",DbType.String,300,sysUserModel.Bak5),
                DbHelper.MakeInParameter("@bak6",DbType.String,300,sysUserModel.Bak6),
                DbHelper.MakeInParameter("@bak7",DbType.String,300,sysUserModel.Bak7),
                DbHelper.MakeInParameter("@bak8",DbType.String,300,sysUserModel.Bak8),
                DbHelper.MakeInParameter("@bak9",DbType.String,300,sysUserModel.Bak9)
            };

            // Only a single affected row counts as success. The id is returned so callers can use
            // it for follow-up calls such as AllocateRoleToUser.
            int result = DbHelper.ExecuteNonQuery(conn, System.Data.CommandType.Text, this.PrepareSql(sqlBuilder), parms);
            if (result == 1)
                return sysUserModel.Id;
            else
                return string.Empty;
        }


        /// <summary>
        /// Overwrites every stored column of the row matching the model's Id, including
        /// createUserId and createTime. Callers must start from a fully loaded model, or those
        /// fields are replaced with whatever the model holds. Returns true only when exactly one
        /// row changed.
        /// </summary>
        public bool Modify(UserModel sysUserModel, System.Data.Common.DbConnection conn)
        {

            StringBuilder sqlBuilder = new StringBuilder();
            sqlBuilder.Append("update {user} set ");
            sqlBuilder.Append("account=@account,[password]=@password,code=@code,remark=@remark,name=@name,state=@state,expiredTime=@expiredTime,createUserId=@createUserId,createTime=@createTime,modifyUserId=@modifyUserId,modifyTime=@modifyTime,");
            sqlBuilder.Append("bak0=@bak0,bak1=@bak1,bak2=@bak2,bak3=@bak3,bak4=@bak4,bak5=@bak5,bak6=@bak6,bak7=@bak7,bak8=@bak8,bak9=@bak9 where id=@id");
            DbParameter[] parms = new DbParameter[]{
                DbHelper.MakeInParameter("@id",DbType.String,64,sysUserModel.Id),
                DbHelper.MakeInParameter("@account",DbType.String,64,sysUserModel.Account),
                DbHelper.MakeInParameter("@password",DbType.String,128,sysUserModel.Password),
                DbHelper.MakeInParameter("@state",DbType.String,1,sysUserModel.State),
                DbHelper.MakeInParameter("@name",DbType.String,128,sysUserModel.Name),
                DbHelper.MakeInParameter("@code",DbType.String,64,sysUserModel.Code),
                DbHelper.MakeInParameter("@expiredTime",DbType.DateTime,50,sysUserModel.ExpiredTime),
                DbHelper.MakeInParameter("@createUserId",DbType.String,40,sysUserModel.CreateUserId),
                DbHelper.MakeInParameter("@createTime",DbType.DateTime,50,sysUserModel.CreateTime),
                DbHelper.MakeInParameter("@modifyUserId",DbType.String,40,sysUserModel.ModifyUserId),
                DbHelper.MakeInParameter("@modifyTime",DbType.DateTime,50,sysUserModel.ModifyTime),
                DbHelper.MakeInParameter("@remark",DbType.String,50,sysUserModel.Remark),
                DbHelper.MakeInParameter("@bak0",DbType.String,300,sysUserModel.Bak0),
                DbHelper.MakeInParameter("@bak1",DbType.String,300,sysUserModel.Bak1),
                DbHelper.MakeInParameter("@bak2",DbType.String,300,sysUserModel.Bak2),
                DbHelper.MakeInParameter("@bak3",DbType.String,300,sysUserModel.Bak3),
                DbHelper.MakeInParameter("@bak4",DbType.String,300,sysUserModel.Bak4),
                DbHelper.MakeInParameter("@bak5",DbType.String,300,sysUserModel.Bak5),
                DbHelper.MakeInParameter("@bak6",DbType.String,300,sysUserModel.Bak6),
                DbHelper.MakeInParameter("@bak7",DbType.String,300,sysUserModel.Bak7),
                DbHelper.MakeInParameter("@bak8",DbType.String,300,sysUserModel.Bak8),
                DbHelper.MakeInParameter("@bak9",DbType.String,300,sysUserModel.Bak9)

            };

            return 1 == DbHelper.ExecuteNonQuery(conn, System.Data.CommandType.Text, this.PrepareSql(sqlBuilder), parms);
        }

        /// <summary>
        /// Sets the password for the given account and returns true only when exactly one row was
        /// updated. An unknown account yields false.
        /// </summary>
        public bool ModifyPassword(string account, string password, DbConnection conn)
        {
            string sqlStr = @"update user set password=@password where account=@account";
            DbParameter[] parms = new DbParameter[]{
                DbHelper.MakeInParameter("@account",DbType.String,64,account),
                DbHelper.MakeInParameter("@password",DbType.String,128,password),
            };

            return 1 == DbHelper.ExecuteNonQuery(conn, CommandType.Text, this.PrepareSql(sqlStr), parms);
        }
        /// <summary>
        /// Finds users in any of the given groups. It first collects their ids through
        /// FindIdByGroup, then loads those users in one query. Password is not copied into the
        /// models. Empty group lists or groups without members give an empty list.
        /// </summary>
        public IList<UserModel> FindByGroups(IList<GroupModel> groups, System.Data.Common.DbConnection conn)
        {
            // The id list can hold the same user twice when they belong to several groups. The
            // FIND_IN_SET query below still returns each user row once.
            List<string> userIds = FindIdByGroup(groups, conn);
            List<UserModel> list = new List<UserModel>();
            // Returning early skips the second query when no links were found.
            if (userIds.Count < 1)
                return list;
            StringBuilder sqlBuilder = new StringBuilder();
            sqlBuilder.Append("select id,account,[password],name,state,code,remark,expiredTime,createUserId,createTime,modifyUserId,modifyTime,");
            sqlBuilder.Append("bak0,bak1,bak2,bak3,bak4,bak5,bak6,bak7,bak8,bak9 ");
            sqlBuilder.Append("from {user} ");
            // FIND_IN_SET checks whether id appears in the single comma-separated string bound to
            // @userIds. Ids u1 and u7, for example, are bound as "u1,u7". The parameter is
            // declared with size 1000, which bounds the joined text.
            sqlBuilder.AppendFormat( "where FIND_IN_SET(id, @userIds) ");
            DbParameter[] parms = new DbParameter[]
            {
                DbHelper.MakeInParameter("@userIds", DbType.String,1000, string.Join(",",userIds.ToArray()))
            };
            using (DbDataReader reader = DbHelper.ExecuteReader(conn, CommandType.Text, this.PrepareSql(sqlBuilder), parms))
            {
                while (reader.Read())
                {
                    UserModel userModel = new UserModel();
                    userModel.Id = reader["id"].ToString();
                    userModel.Account = reader["account"].ToString();
                    userModel.Code = reader["code"].ToString();
                    userModel.Name = reader["name"].ToString();
                    userModel.State = reader["state"].ToString();
                    userModel.Remark = reader["remark"].ToString();
                    userModel.ExpiredTime = string.IsNullOrEmpty(reader["expiredTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(reader["expiredTime"].ToString());
                    userModel.CreateUserId = reader["createUserId"].ToString();
                    userModel.CreateTime =string.IsNullOrEmpty( reader["createTime"].ToString())?DateTime.Now:Convert.ToDateTime(reader["createTime"].ToString());
                    userModel.ModifyUserId = reader["modifyUserId"].ToString();
                    userModel.ModifyTime = string.IsNullOrEmpty(reader["modifyTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(reader["modifyTime"].ToString());

                    userModel.Bak0 = reader["bak0"].ToString();
                    userModel.Bak1 = reader["bak1"].ToString();
                    userModel.Bak2 = reader["bak2"].ToString();
                    userModel.Bak3 = reader["bak3"].ToString();
                    userModel.Bak4 = reader["bak4"].ToString();
                    userModel.Bak5 = reader["bak5"].ToString();
                    userModel.Bak6 = reader["bak6"].ToString();
                    userModel.Bak7 = reader["bak7"].ToString();
                    userModel.Bak8 = reader["bak8"].ToString();
                    userModel.Bak9 = reader["bak9"].ToString();

                    list.Add(userModel);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the user ids linked to any of the given groups, one entry per link row. A user
        /// in two of the groups therefore appears twice.
        /// </summary>
        private List<string> FindIdByGroup(IList<GroupModel> groups, DbConnection con)
        {

            List<string> retVal = new List<string>();
            // An empty group list returns at once without querying. A null list throws here.
            if (groups.Count < 1)
                return retVal;
            string selectUserSql = "select UserId from group_user_ref where FIND_IN_SET(groupId, @groups) ";
            // Group ids are joined with commas into one parameter. Groups g1 and g2, for example,
            // become "g1,g2", which FIND_IN_SET then matches against groupId.
            string[] values = groups.Select(x => x.Id).ToArray();
            DbParameter[] parms = new DbParameter[]
            {
                DbHelper.MakeInParameter("@groups", DbType.String,1000, string.Join(",",values))
            };
            using (DbDataReader reader = DbHelper.ExecuteReader(con, CommandType.Text, this.PrepareSql(selectUserSql), parms))
            {
                while (reader.Read())
                {
                    retVal.Add(reader["UserId"].ToString());
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns the user ids linked to any of the given roles, one entry per link row. It uses a
        /// parameterized IN list instead of FIND_IN_SET.
        /// </summary>
        private List<string> FindIdByRole(IList<RoleModel> roles, DbConnection con)
        {
            List<string> retVal = new List<string>();
            // This early return also keeps the IN list from breaking. With no roles, removing the
            // last character would strip the opening parenthesis instead of a comma.
            if (roles.Count < 1)
                return retVal;
            string selectUserSql = "select UserId from role_user_ref where roleId in";

            StringBuilder valueBuilder = new StringBuilder("(");
            List<DbParameter> parmList = new List<DbParameter>();

            foreach (RoleModel role in roles)
            {
                string parmName = "@roleId" + parmList.Count;
                valueBuilder.AppendFormat("{0},", parmName);
                parmList.Add(DbHelper.MakeInParameter(parmName, DbType.String, 64, role.Id));
            }

            // Replaces the trailing comma with the closing parenthesis. Two roles give "
            // in(@roleId0,@roleId1)".
            valueBuilder.Remove(valueBuilder.Length - 1, 1);
            valueBuilder.Append(")");
            selectUserSql += valueBuilder.ToString();
            using (DbDataReader reader = DbHelper.ExecuteReader(con, CommandType.Text, this.PrepareSql(selectUserSql), parmList.ToArray()))
            {
                while (reader.Read())
                {
                    retVal.Add(reader["UserId"].ToString());
                }
            }
            return retVal;
        }
        /// <summary>
        /// Finds users holding any of the given roles: ids come from FindIdByRole, then the users
        /// are loaded with one IN query. Password is not copied into the models, and the result is
        /// empty when no links exist.
        /// </summary>
        public IList<UserModel> FindByRoles(IList<RoleModel> roles, DbConnection conn)
        {
            List<string> userIds = this.FindIdByRole(roles, conn);
            List<UserModel> list = new List<UserModel>();
            // Skipping the query when no ids were found also keeps the IN-list building below from
            // running on an empty list.
            if (userIds.Count < 1)
                return list;
            StringBuilder userValueBuilder = new StringBuilder("(");
            List<DbParameter> parmList = new List<DbParameter>();

            // One parameter per id, named @id0, @id1 and so on. A user linked through several
            // roles gets several parameters, but IN still returns that user once.
            foreach (var item in userIds)
            {
                string parmName = "@id" + parmList.Count;
                userValueBuilder.AppendFormat("{0},", parmName);
                parmList.Add(DbHelper.MakeInParameter(parmName, DbType.String, 64, item));
            }
            userValueBuilder.Remove(userValueBuilder.Length - 1, 1);
            userValueBuilder.Append(")");
            StringBuilder sqlBuilder = new StringBuilder();
            sqlBuilder.Append("select id,account,[password],name,state,code,remark,expiredTime,createUserId,createTime,modifyUserId,modifyTime,");
            sqlBuilder.Append("bak0,bak1,bak2,bak3,bak4,bak5,bak6,bak7,bak8,bak9 ");
            sqlBuilder.Append("from {user} ");
            // The IN list is appended as parameter names only, so no id value is written into the
            // SQL text itself.
            sqlBuilder.AppendFormat("where id in {0}", userValueBuilder.ToString());
            using (DbDataReader reader = DbHelper.ExecuteReader(conn, CommandType.Text, this.PrepareSql(sqlBuilder), parmList.ToArray()))
            {
                while (reader.Read())
                {
                    UserModel userModel = new UserModel();
                    userModel.Id = reader["id"].ToString();
                    userModel.Account = reader["account"].ToString();
                    userModel.Code = reader["code"].ToString();
                    userModel.Name = reader["name"].ToString();
                    userModel.State = reader["state"].ToString();
                    userModel.Remark = reader["remark"].ToString();
                    userModel.ExpiredTime = string.IsNullOrEmpty(reader["expiredTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(reader["expiredTime"].ToString());
                    userModel.CreateUserId = reader["createUserId"].ToString();
                    userModel.CreateTime =string.IsNullOrEmpty( reader["createTime"].ToString())?DateTime.Now:Convert.ToDateTime(reader["createTime"].ToString());
                    userModel.ModifyUserId = reader["modifyUserId"].ToString();
                    userModel.ModifyTime = string.IsNullOrEmpty(reader["modifyTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(reader["modifyTime"].ToString());

                    userModel.Bak0 = reader["bak0"].ToString();
                    userModel.Bak1 = reader["bak1"].ToString();
                    userModel.Bak2 = reader["bak2"].ToString();
                    userModel.Bak3 = reader["bak3"].ToString();
                    userModel.Bak4 = reader["bak4"].ToString();
                    userModel.Bak5 = reader["bak5"].ToString();
                    userModel.Bak6 = reader["bak6"].ToString();
                    userModel.Bak7 = reader["bak7"].ToString();
                    userModel.Bak8 = reader["bak8"].ToString();
                    userModel.Bak9 = reader["bak9"].ToString();

                    list.Add(userModel);
                }
            }
            return list;
        }

        /// <summary>
        /// Counts all user rows. ExecuteScalar's result is converted to int.
        /// </summary>
        public int GetCount(System.Data.Common.DbConnection connection)
        {
            string sqlStr = "select count(id) from user";
            return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, this.PrepareSql(sqlStr)));
        }

        /// <summary>
        /// Counts users matching an optional raw WHERE condition. The parameters array must cover
        /// every parameter the condition uses. An empty condition counts every row, the same as the
        /// other overload.
        /// </summary>
        public int GetCount(DbConnection connection, string condition, DbParameter[] parameters)
        {
            StringBuilder sqlBuilder = new StringBuilder("select count(id) from user  ");
            if (!String.IsNullOrEmpty(condition))
                sqlBuilder.Append("where " + condition);
            return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, this.PrepareSql(sqlBuilder), parameters));
        }


        /// <summary>
        /// Returns the id of every user row, in whatever order the database yields them.
        /// </summary>
        public List<string> FindAllUserIds(System.Data.Common.DbConnection connection)
        {
            string sqlStr = "select id from user";
            List<string> list = new List<string>();
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, this.PrepareSql(sqlStr)))
            {
                while (reader.Read())
                {
                    list.Add(reader["id"].ToString());
                }
            }
            return list;
        }
    }
}
