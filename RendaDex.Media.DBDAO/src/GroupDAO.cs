/*
 * Maps rows of the group table and its two link tables, group_user_ref and group_player_ref, to
 * GroupModel objects. Every method builds parameterised SQL, passes the text through the inherited
 * PrepareSql, and runs it on the DbConnection the caller supplies. Single-row lookups return null
 * when nothing matches, and list lookups return an empty list. Delete clears both link tables
 * before the group row. FindAllGroupByUserIds collects each user's linked groups, then hands their
 * ids to FindChildrenGroupByUserIds, which calls itself level by level until a level has no
 * children.
 */
using System;
using System.Collections.Generic;
using System.Text;
using RendaDex.Media.IDAO;
using RendaDex.Media.Model.DB;
using DbHelper = RendaDex.DBUtility.DbHelper;
using System.Data;
using System.Data.Common;

namespace RendaDex.Media.DBDAO
{
    /// <summary>
    /// Data access for groups, which form a tree through parentId; an empty or null parentId marks
    /// a root group.
    /// </summary>
    public class GroupDAO : BaseDAO, IGroupDAO
    {
        #region IGroupDAO 成员

        /// <summary>
        /// Returns the direct children of parentId, sorted by name, or the root groups when
        /// parentId is null or empty.
        /// </summary>
        public List<GroupModel> GetChildrenByParentId(string parentId, DbConnection conn)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("select *");
            sb.Append(" from {group} ");

            // Both null and empty string count as "no parent", so stored roots may carry either
            // value.
            if (string.IsNullOrEmpty(parentId))
            {
                sb.Append(" where parentId is null or parentId=''");
            }
            else
            {
                sb.Append(" where parentId =?parentId");
            }

            sb.Append(" order by name asc");
            // The parameter is bound on both branches, even though the root query text never
            // refers to it.
            DbParameter[] parameters = new DbParameter[]{
                DbHelper.MakeInParameter("?parentId", DbType.String,200,parentId)
            };
            List<GroupModel> model = new List<GroupModel>();
            using (DbDataReader reader = DbHelper.ExecuteReader(conn, CommandType.Text, PrepareSql(sb), parameters))
            {
                while (reader.Read())
                {
                    GroupModel m = new GroupModel();
                    // A NULL column arrives as DBNull, whose ToString gives an empty string, so
                    // mapped fields are empty rather than null.
                    m.Id = reader["id"].ToString();
                    m.ParentId = reader["parentId"].ToString();
                    m.Code = reader["code"].ToString();
                    m.Name = reader["name"].ToString();
                    m.Desc = reader["desc"].ToString();
                    m.Remark = reader["remark"].ToString();
                    model.Add(m);
                }
            }
            return model;
        }


        /// <summary>
        /// 添加分组信息
        /// </summary>
        /// <param name="groupModel"></param>
        /// <returns></returns>
        public string Add(GroupModel groupModel, DbConnection connection)
        {
            // A null model yields an empty string, the same value returned when the insert fails.
            if (null == groupModel) return string.Empty;
            // The new Id is written into the caller's model before the insert, so the model keeps
            // it even when the method returns an empty string.
            groupModel.Id = NewID();
            StringBuilder sb = new StringBuilder();
            // desc is an SQL keyword, so the column name is bracketed.
            sb.Append("Insert Into {group} (id,parentId,code,name,[desc],remark)");
            sb.Append("Values (@id,@parentId,@code,@name,@desc,@remark)");
            DbParameter[] p ={
                                DbHelper.MakeInParameter("@id",DbType.String,64,groupModel.Id),
                                DbHelper.MakeInParameter("@parentId",DbType.String,64,groupModel.ParentId),
                                DbHelper.MakeInParameter("@code",DbType.String,64,groupModel.Code),
                                DbHelper.MakeInParameter("@name",DbType.String,128,groupModel.Name),
                                DbHelper.MakeInParameter("@desc",DbType.String,256,groupModel.Desc),
                                DbHelper.MakeInParameter("@remark",DbType.String,64,groupModel.Remark),
                             };
            // Success means exactly one affected row; any other count returns an empty string.
            if (1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sb), p))
            {
                return groupModel.Id;
            }
            return string.Empty;
        }

        /// <summary>
        /// 根据分组的Id查询分组信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public GroupModel FindByID(string id, DbConnection connection)
        {
            // Stays null when no row has this id, and callers get null in that case.
            GroupModel model = null;
            StringBuilder sb = new StringBuilder();
            sb.Append("select id,parentId,code,name,[desc],remark ");
            sb.Append("from {group} ");
            sb.Append("where id=@id");
            DbParameter[] p ={
                                DbHelper.MakeInParameter("@id",DbType.String,64,id),
                             };
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sb), p))
            {
                // Only the first row is read; id is expected to be unique.
                if (reader.Read())
                {
                    model = new GroupModel();
                    model.Id = reader["id"].ToString();
                    model.ParentId = reader["parentId"].ToString();
                    model.Code = reader["code"].ToString();
                    model.Name = reader["name"].ToString();
                    model.Desc = reader["desc"].ToString();
                    model.Remark = reader["remark"].ToString();
                }
            }
            return model;
        }
        /// <summary>
        /// 根据分组的Id删除分组信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool Delete(string id, DbConnection connection)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("delete from {group} ");
            sb.Append("where id=@id");
            DbParameter[] p ={
                                DbHelper.MakeInParameter("@id",DbType.String,64,id),
                             };
            // Link rows for terminals and users are removed first, so no link row is left pointing
            // at the deleted id. They are removed even when no group with this id exists.
            DeleteGroupPlayerRef(id, connection);
            DeleteGroupUserRef(id, connection);
            // Only the group row itself is deleted. Child groups whose parentId equals this id are
            // left as they are.
            if (1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sb), p))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 修改分组信息
        /// </summary>
        /// <param name="groupModel"></param>
        /// <returns></returns>
        public bool Modify(GroupModel groupModel, DbConnection connection)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("update  {group}  set ");
            // The id identifies the row and is not changed; every other column is overwritten,
            // including with empty values from the model.
            sb.Append("parentId=@parentId ,code=@code,name=@name,[desc]=@desc,remark=@remark  ");
            sb.Append(" where id=@id");
            DbParameter[] p ={
                                DbHelper.MakeInParameter("@parentId",DbType.String,64,groupModel.ParentId),
                                DbHelper.MakeInParameter("@code",DbType.String,64,groupModel.Code),
                                DbHelper.MakeInParameter("@name",DbType.String,128,groupModel.Name),
                                DbHelper.MakeInParameter("@desc",DbType.String,256,groupModel.Desc),
                                DbHelper.MakeInParameter("@remark",DbType.String,64,groupModel.Remark),
                                DbHelper.MakeInParameter("@id",DbType.String,64,groupModel.Id),
                             };
            // Returns false when no row has the model's Id.
            if (1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sb), p))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 根据分组的id查询分组的总数
        /// </summary>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public int GetChildrenCount(string parentId, DbConnection connection)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("select count(*)  from {group} ");
            // Counts root groups when parentId is null or empty, the same rule
            // GetChildrenByParentId uses.
            if (string.IsNullOrEmpty(parentId))
            {
                sb.Append("where parentId is Null or parentId=''");

            }
            else
                sb.Append(" where parentId = @parentId");
            DbParameter[] p ={
                                DbHelper.MakeInParameter("@parentId",DbType.String,64,parentId),
                             };
            // COUNT returns zero, not NULL, when nothing matches, so the conversion always gets a
            // number.
            return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(sb), p));
        }


        /// <summary>
        /// 根据分组名称群组分组
        /// </summary>
        /// <param name="name">分组名称</param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public IList<GroupModel> FindByName(string name, DbConnection connection)
        {

            StringBuilder sb = new StringBuilder();
            sb.Append("select id,parentId,code,name,[desc],remark ");
            sb.Append("from {group} ");
            // This is an exact match, and names are not unique. The result may hold several
            // groups, or none, in no defined order.
            sb.Append("where name=@name");
            DbParameter[] p ={
                                DbHelper.MakeInParameter("@name",DbType.String,64,name),
                             };
            List<GroupModel> model = new List<GroupModel>();
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sb), p))
            {
                while (reader.Read())
                {
                    GroupModel m = new GroupModel();
                    m.Id = reader["id"].ToString();
                    m.ParentId = reader["parentId"].ToString();
                    m.Code = reader["code"].ToString();
                    m.Name = reader["name"].ToString();
                    m.Desc = reader["desc"].ToString();
                    m.Remark = reader["remark"].ToString();
                    model.Add(m);
                }
            }
            return model;
        }

        /// <summary>
        /// 删除分组之前先删除该分组下的终端
        /// </summary>
        /// <param name="groupId"></param>
        private void DeleteGroupPlayerRef(string groupId, DbConnection connection)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("delete from group_player_ref ");
            sb.Append("where groupId=@groupId");
            DbParameter[] p ={
                                DbHelper.MakeInParameter("@groupId",DbType.String,64,groupId),
                             };
            DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sb), p);
        }
        /// <summary>
        /// 删除分组之前先删除该分组下的用户
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="connection"></param>
        private void DeleteGroupUserRef(string groupId, DbConnection connection)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("delete from group_user_ref ");
            sb.Append("where groupId=@groupId");
            DbParameter[] p ={
                                DbHelper.MakeInParameter("@groupId",DbType.String,64,groupId),
                             };
            DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sb), p);
        }


        /// <summary>
        /// 根据分组的编码查找分组信息
        /// </summary>
        /// <param name="code"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public IList<GroupModel> FindByCode(string code, DbConnection connection)
        {

            StringBuilder sb = new StringBuilder();
            sb.Append("select id,parentId,code,name,[desc],remark ");
            sb.Append("from {group} ");
            sb.Append("where code=@code");
            DbParameter[] p ={
                                DbHelper.MakeInParameter("@code",DbType.String,64,code),
                             };
            List<GroupModel> model = new List<GroupModel>();
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sb), p))
            {
                while (reader.Read())
                {
                    GroupModel m = new GroupModel();
                    m.Id = reader["id"].ToString();
                    m.ParentId = reader["parentId"].ToString();
                    m.Code = reader["code"].ToString();
                    m.Name = reader["name"].ToString();
                    m.Desc = reader["desc"].ToString();
                    m.Remark = reader["remark"].ToString();
                    model.Add(m);
                }
            }
            return model;
        }


        /// <summary>
        /// 根据用户Id查询该用户直接关联的分组
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public IList<GroupModel> FindGroupByUserId(string userId, DbConnection conn)
        {
            // Returns only groups with a link row for this user. A group linked to the user twice
            // appears twice, because the query has no distinct.
            string sql = "select g.id,g.parentId,g.code,g.name,g.[desc],g.remark  from {group} as g inner join group_user_ref as ref on g.id=ref.groupId where ref.userId=@userId";
            sql = PrepareSql(sql);
            DbParameter[] parameter = new DbParameter[]{
                DbHelper.MakeInParameter("@userId", DbType.String, 64, userId)
            };
            IList<GroupModel> model = new List<GroupModel>();
            using (DbDataReader reader = DbHelper.ExecuteReader(conn, CommandType.Text, PrepareSql(sql), parameter))
            {
                while (reader.Read())
                {
                    GroupModel m = new GroupModel();
                    m.Id = reader["id"].ToString();
                    m.ParentId = reader["parentId"].ToString();
                    m.Code = reader["code"].ToString();
                    m.Name = reader["name"].ToString();
                    m.Desc = reader["desc"].ToString();
                    m.Remark = reader["remark"].ToString();
                    model.Add(m);
                }
            }
            return model;
        }

        /// <summary>
        /// 根据父Id查找所有子分组
        /// </summary>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public IList<GroupModel> FindGroupByParentId(string parentId, DbConnection conn)
        {
            // The left join on group_user_ref can repeat a group once per user link. Distinct
            // folds those repeats back into one row, so each child of parentId appears once.
            // Groups with no links at all are still returned.
            string sql = "select distinct g.id,g.parentId,g.code,g.name,g.[desc],g.remark  from {group} as g left join group_user_ref as ref on g.id=ref.groupId where g.parentId=@parentId";
            sql = PrepareSql(sql);
            DbParameter[] parameter = new DbParameter[]{
                DbHelper.MakeInParameter("@parentId", DbType.String, 64, parentId)
            };
            IList<GroupModel> model = new List<GroupModel>();
            using (DbDataReader reader = DbHelper.ExecuteReader(conn, CommandType.Text, PrepareSql(sql), parameter))
            {
                while (reader.Read())
                {
                    GroupModel m = new GroupModel();
                    m.Id = reader["id"].ToString();
                    m.ParentId = reader["parentId"].ToString();
                    m.Code = reader["code"].ToString();
                    m.Name = reader["name"].ToString();
                    m.Desc = reader["desc"].ToString();
                    m.Remark = reader["remark"].ToString();
                    model.Add(m);
                }
            }
            return model;
        }

        /// <summary>
        /// Appends to groups (created when null) the groups each user is directly linked to, then
        /// all their descendants. The linked groups are not de-duplicated, so a group reachable from
        /// two users, or linked to one user twice, is added more than once; a child comes once for
        /// each time its parent does, whatever the users linked to the child.
        /// </summary>
        public IList<GroupModel> FindAllGroupByUserIds(IList<GroupModel> groups, List<String> userIds, DbConnection conn)
        {
            // The caller can pass an existing list to extend. userIds must not be null, or the
            // foreach throws.
            if (groups == null) groups = new List<GroupModel>();

            //查询根分组
            foreach (string userId in userIds)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("select g.id,g.parentId,g.code,g.name,g.[desc],g.remark  ");
                sb.Append("from {group} as g ");
                sb.Append("inner join group_user_ref as ref on g.id=ref.groupId ");
                sb.Append("where ref.userId=@userId");
                DbParameter[] p ={
                 DbHelper.MakeInParameter("@userId",DbType.String,64,userId),
                 };

                List<string> pIds = new List<string>();
                // Rows are loaded into a DataSet, so the reader is closed before the recursive
                // queries below use the same connection.
                DataSet ds = DbHelper.ExecuteDataset(conn, CommandType.Text, PrepareSql(sb), p);

                // A result without tables is skipped, and that user adds nothing.
                if (ds.Tables.Count == 0) continue;
                DataTable dt = ds.Tables[0];
                foreach (DataRow row in dt.Rows)
                {
                    GroupModel m = new GroupModel();
                    string id = row["id"].ToString(); m.Id = id; pIds.Add(id);
                    m.ParentId = row["parentId"].ToString();
                    m.Code = row["code"].ToString();
                    m.Name = row["name"].ToString();
                    m.Desc = row["desc"].ToString();
                    m.Remark = row["remark"].ToString();
                    groups.Add(m);
                }

                // Recursion starts only when this user has linked groups. Example: user U is
                // linked to A, A has children B and C, and B has child D. The list gains A, then B
                // and C, then D.
                if (pIds.Count > 0)
                {
                    FindChildrenGroupByUserIds(groups, pIds, conn);
                }
            }

            return groups;
        }

        /// <summary>
        /// 根据用户标识读取子分组信息
        /// </summary>
        /// <param name="groups"></param>
        /// <param name="parentIds"></param>
        /// <param name="conn"></param>
        /// <returns></returns>
        public IList<GroupModel> FindChildrenGroupByUserIds(IList<GroupModel> groups, List<String> parentIds, DbConnection conn)
        {
            //查询子分组
            foreach (string parentId in parentIds)
            {
                // Each parentId is queried on its own. The ids found at one level are passed to
                // the next call, which runs depth-first over each batch. The parentId links must
                // form a tree: no visited set is kept, so the recursion stops only when a level
                // returns no rows. groups must not be null once any child row is found.
                StringBuilder sb = new StringBuilder();
                sb.Append("select distinct g.id,g.parentId,g.code,g.name,g.[desc],g.remark  ");
                sb.Append("from {group} as g ");
                sb.Append("left join group_user_ref as ref on g.id=ref.groupId ");
                sb.Append("where g.parentId=@parentId");
                DbParameter[] p ={
                                DbHelper.MakeInParameter("@parentId",DbType.String,64,parentId),
                             };

                // Collects only this parent's children, so the next call descends one level below
                // this parentId.
                List<string> pIds = new List<string>();
                DataSet ds = DbHelper.ExecuteDataset(conn, CommandType.Text, PrepareSql(sb), p);

                if (ds.Tables.Count == 0) continue;
                DataTable dt = ds.Tables[0];
                foreach (DataRow row in dt.Rows)
                {
                    GroupModel m = new GroupModel();
                    string id = row["id"].ToString(); m.Id = id; pIds.Add(id);
                    m.ParentId = row["parentId"].ToString();
                    m.Code = row["code"].ToString();
                    m.Name = row["name"].ToString();
                    m.Desc = row["desc"].ToString();
                    m.Remark = row["remark"].ToString();
                    groups.Add(m);
                }

                // An empty level ends this branch of the recursion.
                if (pIds.Count > 0)
                {
                    FindChildrenGroupByUserIds(groups, pIds, conn);
                }
            }

            return groups;
        }

        /// <summary>
        /// Returns every group, flat and in no defined order. Callers rebuild the tree from
        /// ParentId.
        /// </summary>
        public List<GroupModel> FindAll(DbConnection conn)
        {
            string sql = "select * from {group}";

            List<GroupModel> groups = new List<GroupModel>();
            using (DbDataReader reader = DbHelper.ExecuteReader(conn, CommandType.Text, PrepareSql(sql)))
            {
                while (reader.Read())
                {
                    GroupModel group = new GroupModel();
                    group.Id = reader["id"].ToString();
                    group.ParentId = reader["parentId"].ToString();
                    group.Code = reader["code"].ToString();
                    group.Name = reader["name"].ToString();
                    group.Desc = reader["desc"].ToString();
                    group.Remark = reader["remark"].ToString();
                    groups.Add(group);
                }
            }
            return groups;
        }
        #endregion

        #region IGroupDAO 成员


        /// <summary>
        /// Counts all groups, both roots and children.
        /// </summary>
        public int GetCount(DbConnection connection)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("select count(*)  from {group} ");
            return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(sb)));
        }

        #endregion

        #region IGroupDAO 成员

        /// <summary>
        /// 根据终端设备Id查找所属分组
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public GroupModel FindGroupByDeviceId(string deviceId, DbConnection connection)
        {
            // Stays null when no terminal has this deviceId, or when that terminal has no group
            // link.
            GroupModel model = null;

            StringBuilder sb = new StringBuilder();
            // Joins player to group through group_player_ref. The table names are written out
            // quoted in the query text, which still passes through PrepareSql.
            sb.Append("select g.* from `group` as g join `group_player_ref` as gp on g.id=gp.groupId JOIN `player` as p ON p.id =gp.playerId where p.deviceId=@deviceId");

            DbParameter[] p ={
                                DbHelper.MakeInParameter("@deviceId", DbType.String,64,deviceId),
                             };
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sb), p))
            {
                // Only the first match is used. If a terminal is linked to several groups, which
                // one comes first is not fixed, since the query has no order.
                if (reader.Read())
                {
                    model = new GroupModel();
                    model.Id = reader["id"].ToString();
                    model.ParentId = reader["parentId"].ToString();
                    model.Code = reader["code"].ToString();
                    model.Name = reader["name"].ToString();
                    model.Desc = reader["desc"].ToString();
                    model.Remark = reader["remark"].ToString();
                }
            }
            return model;
        }

        #endregion
    }
}
