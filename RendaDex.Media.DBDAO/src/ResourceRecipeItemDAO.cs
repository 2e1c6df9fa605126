/*
 * Reads and writes recipe item rows in resource_recipe_item and keeps the state column of their
 * parent row in resource_recipe in step with them. Every method works on a DbConnection the caller
 * passes in and builds parameterized SQL through DbHelper; the one exception is the caller's sort
 * clause, which is pasted into the text once IsSafeSort has vetted its characters. Add, Delete,
 * Modify, UpdateState, DeleteByIDSet, CheckByIDSet and UnCheckByIDSet write first and then call
 * RefreshParentState or RefreshParentStateByRid. That refresh counts the recipe's items per state
 * and picks the parent state from the counts, and each of these methods reports failure whenever
 * the refresh returns false. DeleteByRecipeId and UpdateStateByRecipeId set the parent state
 * directly, while the single-field setters for priority, volume, length, path and name leave it
 * alone.
 */
using System.Data.Common;
using System.Collections.Generic;
using System;
using System.Data;
using RendaDex.DBUtility;
using System.Text;
using RendaDex.Media.Model.DB;
using RendaDex.Media.IDAO;
using NLog;

namespace RendaDex.Media.DBDAO
{
    /// <summary>
    /// 素材表 的摘要说明
    /// </summary>
    public class ResourceRecipeItemDAO : BaseDAO, IResourceRecipeItemDAO
    {
        // 数据表名
        private const string TABLE_NAME = "resource_recipe_item";
        /// <summary>
        /// Parent table whose state column is derived from its items; RefreshParentStateByRid,
        /// DeleteByRecipeId and UpdateParentStateByRid write to it.
        /// </summary>
        private const string TABLE_PARENT_NAME = "resource_recipe";
        /// <summary>
        /// Default argument of FindByRecipeId and the fallback when IsSafeSort rejects the caller's
        /// clause; it is appended to the SQL text as it stands.
        /// </summary>
        private const string DEFAULT_SORT = " order by priority asc";

        #region Add Delete Modify
        /// <summary>
        /// Inserts one item under a freshly generated id and then refreshes its recipe's state.
        /// Returns the new id, or string.Empty when the insert did not affect exactly one row or
        /// the refresh returned false, so callers cannot tell those two cases apart.
        /// </summary>
        public string Add(ResourceRecipeItemModel model, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("insert into {0} (", TABLE_NAME);
            strSql.Append("id,recipeId,type,name,path,length,volume,state,priority,checkUserId,checkTime");
            strSql.Append(") values( ");
            strSql.Append("@id,@rid,@type,@name,@path,@length,@volume,@state,@priority,@checkuid,@checktime)");
            // Any id the caller set is overwritten here, and the model keeps the new id even when
            // the method then returns string.Empty.
            model.Id = NewID();
            DbParameter[] parameters = {
					DbHelper.MakeInParameter("@id", DbType.String,64, model.Id),
					DbHelper.MakeInParameter("@rid", DbType.String,64,model.RecipeId),
                    DbHelper.MakeInParameter("@type", DbType.String,20,model.Type),
                    DbHelper.MakeInParameter("@name", DbType.String,256,model.Name),
                    DbHelper.MakeInParameter("@path", DbType.String,256,model.Path),
                    DbHelper.MakeInParameter("@length", DbType.Decimal,50,model.Length),
                    DbHelper.MakeInParameter("@volume", DbType.Int32, 50, model.Volume),
                    DbHelper.MakeInParameter("@state", DbType.String,16,model.State),
                    DbHelper.MakeInParameter("@priority", DbType.Int32, 4, model.Priority),
                    DbHelper.MakeInParameter("@checkuid", DbType.String,64,model.CheckUserId),
                    DbHelper.MakeInParameter("@checktime", DbType.DateTime,0,model.CheckTime)};
            int rows = DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql.ToString(), parameters);
            if (rows == 1)
            {
                // The refresh has to follow the insert, because it finds the recipe through the
                // new row and counts that row among the recipe's items.
                if (RefreshParentState(model.Id, connection))
                    return model.Id;
            }
            return string.Empty;
        }

        /// <summary>
        /// Deletes one item by id and re-derives its recipe's state. Returns false without deleting
        /// when the id has no recipeId, and otherwise true only if the refresh succeeded and
        /// exactly one row was removed.
        /// </summary>
        public bool Delete(string id, DbConnection connection)
        {
            string strSql = string.Format("delete from {0} where id=@id", TABLE_NAME);
            DbParameter[] parameters = {
					DbHelper.MakeInParameter("@id", DbType.String,64,id)};
            // The recipe id is read before the delete, since once the row is gone it can no longer
            // be looked up.
            string rid = base.FieldString(TABLE_NAME, "recipeId", "id", id, connection, string.Empty);
            if (string.IsNullOrEmpty(rid))
                return false;
            int rows = DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql.ToString(), parameters);
            // The refresh runs even when no row was deleted, and rows is checked only after it.
            if(RefreshParentStateByRid(rid, connection))
                return rows == 1;
            return false;
        }

        /// <summary>
        /// Lists a recipe's items in the order the sort clause gives, which defaults to priority
        /// ascending.
        /// </summary>
        public List<ResourceRecipeItemModel> FindByRecipeId(string recipeId, DbConnection connection, string sort = DEFAULT_SORT)
        {
            // sort goes into the SQL text unparameterized, so a clause with any character outside
            // IsSafeSort's set is replaced; " order by name desc" is kept, while " order by name;"
            // falls back to DEFAULT_SORT. Null or empty passes and adds no ordering.
            if (!IsSafeSort(sort)) sort = DEFAULT_SORT;
            string strSql = string.Format("select * from {0}  where recipeId=@rid {1}", TABLE_NAME, sort);
            DbParameter[] parameters = { 
				DbHelper.MakeInParameter("@rid", DbType.String, 64,recipeId)            
			};

            List<ResourceRecipeItemModel> modelset = new List<ResourceRecipeItemModel>();
            
                using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, strSql, parameters))
                {
                    while (dr.Read())
                    {
                        ResourceRecipeItemModel model = new ResourceRecipeItemModel();
                        model.Id = dr["id"].ToString();
                        model.RecipeId = dr["recipeId"].ToString();
                        model.Type = dr["type"].ToString();
                        model.Name = dr["name"].ToString();
                        model.State = dr["state"].ToString();
                        model.Path = dr["path"].ToString();
                        // length, volume and priority are parsed from their text form, so a NULL
                        // in any of them reads as an empty string, makes Parse throw
                        // FormatException and ends the whole listing.
                        model.Length = decimal.Parse(dr["length"].ToString());
                        model.Volume = int.Parse(dr["volume"].ToString());
                        model.Priority = int.Parse(dr["priority"].ToString());
                        model.CheckUserId = dr["checkUserId"].ToString();
                        // A NULL checkTime becomes the current time, so afterwards it cannot be
                        // told apart from a real check time.
                        model.CheckTime = string.IsNullOrEmpty(dr["checkTime"].ToString())
                            ? DateTime.Now : DateTime.Parse(dr["checkTime"].ToString());
                        modelset.Add(model);
                    }
                }
            
            return modelset;
        }

        /// <summary>
        /// Overwrites every listed item field except checkTime for the row with model.Id, then
        /// refreshes the parent; returns true only when a row changed and the refresh succeeded.
        /// </summary>
        public bool Modify(ResourceRecipeItemModel model, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("update {0} set ", TABLE_NAME);
            strSql.Append("recipeId=@rid,type=@type,name=@name,path=@path,length=@length,volume=@volume,state=@state,priority=@priority,checkUserId=@checkuid");
            strSql.Append(" where id=@id");
            DbParameter[] parameters = {
					DbHelper.MakeInParameter("@id", DbType.String,64, model.Id),
					DbHelper.MakeInParameter("@rid", DbType.String,64,model.RecipeId),
                    DbHelper.MakeInParameter("@type", DbType.String,20,model.Type),
                    DbHelper.MakeInParameter("@name", DbType.String,256,model.Name),
                    DbHelper.MakeInParameter("@path", DbType.String,256,model.Path),
                    DbHelper.MakeInParameter("@length", DbType.Decimal,50,model.Length),
                    DbHelper.MakeInParameter("@volume", DbType.Int32, 50, model.Volume),
                    DbHelper.MakeInParameter("@state", DbType.String,16,model.State),
                    DbHelper.MakeInParameter("@priority", DbType.Int32, 4, model.Priority),
                    DbHelper.MakeInParameter("@checkuid", DbType.String,64,model.CheckUserId),
                    DbHelper.MakeInParameter("@checktime", DbType.DateTime,0,model.CheckTime)};
            int rows = DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql.ToString(), parameters);
            // The refresh finds the recipe through the updated row, so if RecipeId changed, only
            // the new recipe is re-derived; this method does not refresh the recipe the item left.
            if(rows > 0 && RefreshParentState(model.Id, connection))
                return true;
            else
                return false;
        }
        #endregion Add Update Delete

        #region 单个字段更改
        /// <summary>
        /// Deletes every item whose id is in idSet and returns how many went, or 0 when nothing
        /// matched or the refresh returned false.
        /// </summary>
        public int DeleteByIDSet(List<string> idSet, DbConnection connection)
        {
            // An empty list returns here, before idSet[0] is read.
            if(idSet.Count == 0) return 0;
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("delete from {0} ", TABLE_NAME);
            strSql.Append("where FIND_IN_SET(id, @idSet) ");
            DbParameter[] parameters = { 
				DbHelper.MakeInParameter("@idSet", DbType.String, 1000,string.Join(",", idSet.ToArray()))  
			};
            // The recipe is looked up before the delete, while its first item still exists.
            string rid = FindRecipeId(idSet[0], connection);
            int rows = DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql.ToString(), parameters);
            // Only the recipe of the first id is refreshed, and 0 is returned when that refresh
            // fails even though rows were deleted.
            if (rows > 0 && RefreshParentStateByRid(rid, connection))
            {
                return rows;
            }
            return 0;
        }

        /// <summary>
        /// Removes all items of a recipe and marks the recipe "empty" directly, which is what
        /// RefreshParentStateByRid would derive for a recipe with no items. Returns false, leaving
        /// the parent as it was, when the recipe had no items.
        /// </summary>
        public bool DeleteByRecipeId(string recipeId, DbConnection connection)
        {
            string strSql = string.Format("delete  from {0} where recipeId=@rid ", TABLE_NAME);
            DbParameter[] parameters = { 
				DbHelper.MakeInParameter("@rid", DbType.String,64,recipeId)   
			};
            int rows = DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql.ToString(), parameters);
            if (rows > 0 && base.UpdateField(
                                    TABLE_PARENT_NAME, "id", recipeId,
                                    "state", "empty", connection))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets one item's state, then re-derives the recipe's state from all of its items; true
        /// only when a row changed and the refresh succeeded.
        /// </summary>
        public bool UpdateState(string id, string state, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("update {0} set ", TABLE_NAME);
            strSql.Append("state=@state ");
            strSql.Append("where id = @id");
            DbParameter[] parameters = { 
				DbHelper.MakeInParameter("@state", DbType.String,16,state),
                DbHelper.MakeInParameter("@id", DbType.String, 64, id)  
			};
            int rows = DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql.ToString(), parameters);
            if (rows > 0 && RefreshParentState(id, connection))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// These single-field setters go through base.UpdateField and do not refresh the parent,
        /// since none of them changes state.
        /// </summary>
        public bool UpdatePriority(string id, int priority, DbConnection connection)
        {
            return UpdateField(TABLE_NAME, "id", id, "priority", priority, connection);
        }

        public bool UpdateVolume(string id, int volume, DbConnection connection)
        {
            return UpdateField(TABLE_NAME, "id", id, "volume", volume, connection);
        }

        public bool UpdateLength(string id, int length, DbConnection connection)
        {
            return UpdateField(TABLE_NAME, "id", id, "length", length, connection);
        }
        public bool UpdatePath(string id, string path, DbConnection connection)
        {
            return UpdateField(TABLE_NAME, "id", id, "path", path, connection);
        }

        public bool UpdateName(string id, string name, DbConnection connection)
        {
            return UpdateField(TABLE_NAME, "id", id, "name", name, connection);
        }

        #endregion

        /// <summary>
        /// Loads the items whose ids are in the list, mapped as in FindByRecipeId plus the owning
        /// user taken from the path. An empty list joins to an empty string, which FIND_IN_SET
        /// matches against nothing, so the result is empty; no order is requested.
        /// </summary>
        public List<ResourceRecipeItemModel> FindByIds(List<string> ids, DbConnection connection)
        {
            string strSql = string.Format("select * from {0} where FIND_IN_SET(id, @ids) ", TABLE_NAME);
            DbParameter[] parameters = { 
				DbHelper.MakeInParameter("@ids", DbType.String, 1000,string.Join(",",ids.ToArray()))  
			};

            List<ResourceRecipeItemModel> modelset = new List<ResourceRecipeItemModel>();
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, strSql, parameters))
            {
                while (dr.Read())
                {
                    ResourceRecipeItemModel model = new ResourceRecipeItemModel();
                    model.Id = dr["id"].ToString();
                    model.RecipeId = dr["recipeId"].ToString();
                    model.Type = dr["type"].ToString();
                    model.Name = dr["name"].ToString();
                    model.State = dr["state"].ToString();
                    model.Path = dr["path"].ToString();
                    model.Length = decimal.Parse(dr["length"].ToString());
                    model.Volume = int.Parse(dr["volume"].ToString());
                    model.Priority = int.Parse(dr["priority"].ToString());
                    model.CheckUserId = dr["checkUserId"].ToString();
                    model.CheckTime = string.IsNullOrEmpty(dr["checkTime"].ToString())
                        ? DateTime.Now : DateTime.Parse(dr["checkTime"].ToString());
                    // GetResourceUser cuts the user segment out of the path; a null path throws
                    // here.
                    model.UserName = GetResourceUser(model.Path);
                    modelset.Add(model);
                }
            }
            return modelset;
        }

        /// <summary>
        /// Marks every listed item "checked" with the checking user and time, then refreshes the
        /// recipe of the first id. Returns the number of updated rows, or 0 if none matched or the
        /// refresh returned false.
        /// </summary>
        public int CheckByIDSet(List<string> idSet, string userID, DateTime dateTime, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("update {0} set ", TABLE_NAME);
            strSql.Append("checkTime=@checkTime,checkUserId=@checkUserId,state=@state ");
            strSql.Append("where FIND_IN_SET(id, @idSet) ");
            DbParameter[] parameters = { 
                DbHelper.MakeInParameter("@state", DbType.String, 20, "checked"),
                DbHelper.MakeInParameter("@checkUserId", DbType.String,64, userID),
                DbHelper.MakeInParameter("@checkTime", DbType.DateTime, 50, dateTime) ,
				DbHelper.MakeInParameter("@idSet", DbType.String, 1000,string.Join(",", idSet.ToArray()))  
			};
            int rows = 0;
            rows = DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql.ToString(), parameters);
            // With an empty idSet the joined string is empty, nothing matches and rows is 0, so &&
            // stops before idSet[0] could throw.
            if (rows > 0 && RefreshParentState(idSet[0], connection))
            {
                return rows;
            }
            return 0;
        }

        /// <summary>
        /// Counterpart of CheckByIDSet: sets "rejected" and records the user and time in the
        /// unCheck columns, leaving checkUserId and checkTime as they were.
        /// </summary>
        public int UnCheckByIDSet(List<string> idSet, string userID, DateTime dateTime, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("update {0} set ", TABLE_NAME);
            strSql.Append("unCheckTime=@unCheckTime,unCheckUserId=@unCheckUserId,state=@state ");
            strSql.Append("where FIND_IN_SET(id, @idSet) ");
            DbParameter[] parameters = { 
                DbHelper.MakeInParameter("@state", DbType.String, 64, "rejected"),
                DbHelper.MakeInParameter("@unCheckUserId", DbType.String,64, userID),
                DbHelper.MakeInParameter("@unCheckTime", DbType.DateTime, 50, dateTime) ,
				DbHelper.MakeInParameter("@idSet", DbType.String, 1000,string.Join(",", idSet.ToArray()))  
			};
            int rows = 0;
            rows = DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql.ToString(), parameters);
            // As in CheckByIDSet, the refresh runs only after rows changed, and only for the first
            // id's recipe.
            if (rows > 0 && RefreshParentState(idSet[0], connection))
            {
                return rows;
            }
            return 0;
        }

        /// <summary>
        /// Returns the item with this id, or null when no row matches; Id is copied from the
        /// argument rather than read back.
        /// </summary>
        public ResourceRecipeItemModel FindById(string id, DbConnection connection)
        {
            string strSql = string.Format("select * from {0} where id=@id ", TABLE_NAME);
            DbParameter[] parameters =  {
				DbHelper.MakeInParameter("@id", DbType.String, 64, id)  
			};

            ResourceRecipeItemModel model = null;
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, strSql, parameters))
            {
                if (dr.Read())
                {
                    model = new ResourceRecipeItemModel();
                    model.Id = id;
                    model.RecipeId = dr["recipeId"].ToString();
                    model.Type = dr["type"].ToString();
                    model.Name = dr["name"].ToString();
                    model.State = dr["state"].ToString();
                    model.Path = dr["path"].ToString();
                    model.Length = decimal.Parse(dr["length"].ToString());
                    model.Volume = int.Parse(dr["volume"].ToString());
                    model.Priority = int.Parse(dr["priority"].ToString());
                    model.CheckUserId = dr["checkUserId"].ToString();
                    model.CheckTime = string.IsNullOrEmpty(dr["checkTime"].ToString()) 
                        ? DateTime.Now : DateTime.Parse(dr["checkTime"].ToString());
                }
            }
            return model;
        }

        /// <summary>
        /// Returns the item's recipeId, or string.Empty when the item is not found.
        /// </summary>
        public string FindRecipeId(string id, DbConnection connection)
        {
            return base.FieldString(TABLE_NAME, "recipeId", "id", id, connection, string.Empty);
        }

        /// <summary>
        /// 刷新父计划状态
        /// </summary>
        /// <param name="id"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public bool RefreshParentState(string id, DbConnection connection)
        {
            // An unknown id gives string.Empty here, which RefreshParentStateByRid turns into
            // false without touching any row.
            string rid = base.FieldString(TABLE_NAME, "recipeId", "id", id, connection, string.Empty);
            return RefreshParentStateByRid(rid, connection);
        }

        /// <summary>
        /// Derives the recipe's state from how many of its items are in each state and writes it to
        /// the parent row. Returns false for an empty rid, for a mix the rules below do not cover,
        /// or when the write fails.
        /// </summary>
        public bool RefreshParentStateByRid(string rid, DbConnection connection)
        {
            if (string.IsNullOrEmpty(rid)) return false;
            string strSql = string.Format("select state,count(id) as num from {0} where recipeid=@rid group by state", TABLE_NAME);
            DbParameter[] parameters = { 
                DbHelper.MakeInParameter("@rid", DbType.String, 20, rid)  
			};

            string state; int num;
            Dictionary<string, int> dic = new Dictionary<string, int>();
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, strSql, parameters))
            {
                while (dr.Read())
                {
                    state = dr["state"].ToString();
                    // A count that does not parse is taken as 1.
                    if (!int.TryParse(dr["num"].ToString(), out num)) num = 1;
                    // A null or empty item state (DBNull reads as an empty string) is counted
                    // under "empty"; the two come as two groups.
                    if (!string.IsNullOrEmpty(state))
                    {
                        dic.Add(state, num);
                    }
                    else
                    {
                        dic["empty"] = (dic.ContainsKey("empty") ? dic["empty"] : 0) + num;
                    }
                }
            }
            
                // With no item rows the parent is set to "empty", as DeleteByRecipeId does. Only
                // "empty", "unchecked", "checked" and "rejected" are counted, so items in any
                // other state add nothing to sum, and a recipe holding only such items is set to
                // "empty".
                if (dic.Count == 0) return base.UpdateField(TABLE_PARENT_NAME, "id", rid, "state", "empty", connection);
                // ch, uc, rj and em hold the counts of checked, unchecked, rejected and empty
                // items, and sum holds their total.
                int sum = 0, ch = 0, uc = 0, rj = 0, em = 0;
                if (dic.ContainsKey("empty")) em = dic["empty"];
                if (dic.ContainsKey("unchecked")) uc = dic["unchecked"];
                if (dic.ContainsKey("checked")) ch = dic["checked"];
                if (dic.ContainsKey("rejected")) rj = dic["rejected"];
                sum = em + uc + ch + rj;
                if (sum == 0)
                {
                    return base.UpdateField(
                        TABLE_PARENT_NAME, "id", rid,
                        "state", "empty", connection);
                }
                else
                {
                    // Checked mixed with unchecked or rejected gives "changed", e.g. ch=2, uc=1.
                    // Otherwise, no checked and no rejected gives "unchecked", including a recipe
                    // holding only empty items (em=2), and so does all rejected (rj=sum). All
                    // checked gives "checked". Anything else, such as rj=1 with uc=1, or ch=1 with
                    // em=1, returns false and leaves the parent unchanged.
                    if (ch > 0 && (rj > 0 || uc > 0))
                        return base.UpdateField(
                            TABLE_PARENT_NAME, "id", rid,
                            "state", "changed", connection);
                    else if ((ch == 0 && rj == 0) || (rj == sum))
                        return base.UpdateField(
                            TABLE_PARENT_NAME, "id", rid,
                            "state", "unchecked", connection);
                    else if (ch == sum)
                        return base.UpdateField(
                            TABLE_PARENT_NAME, "id", rid,
                            "state", "checked", connection);
                    else
                    {
                        return false;
                    }
                }
            
        }

        /// <summary>
        /// Writes the given state to the parent row without looking at its items; true when at
        /// least one row changed, false for an empty rid.
        /// </summary>
        public bool UpdateParentStateByRid(string rid, string state, DbConnection connection)
        {
            if(string.IsNullOrEmpty(rid)) return false;
            string strSql = string.Format("update {0} set state=@state where id=@rid", TABLE_PARENT_NAME);
            DbParameter[] parameters = { 
					DbHelper.MakeInParameter("@state", DbType.String,64, state),   
			        DbHelper.MakeInParameter("@rid", DbType.String,20,rid) 
			};
            return 0 < DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql, parameters);
        }

        /// <summary>
        /// Returns the ids of all items of a recipe in no requested order; the list is empty when
        /// the recipe has none.
        /// </summary>
        public List<string> FindIdsByRecipeId(string recipeId, DbConnection connection)
        {
            string strSql =  string.Format("select id from {0} where recipeId=@rid", TABLE_NAME);
            List<string> ids = new List<string>();
            DbParameter[] parameters = { 
				DbHelper.MakeInParameter("@rid", DbType.String, 64,recipeId)
			};
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, strSql, parameters))
            {
                while (dr.Read())
                {
                    ids.Add(dr["id"].ToString());
                }
            }
            return ids;
        }

        /// <summary>
        /// Sets every item of the recipe to state and then sets the parent directly. "checked" and
        /// "unchecked" are copied, and any other value, e.g. "rejected", makes the parent
        /// "unchecked", which matches what RefreshParentStateByRid derives when all items are
        /// rejected.
        /// </summary>
        public bool UpdateStateByRecipeId(string recipeId, string state, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("update {0} set ", TABLE_NAME);
            strSql.Append("state=@state ");
            strSql.Append("where recipeid = @rid");
            DbParameter[] parameters = { 
				DbHelper.MakeInParameter("@state", DbType.String,16, state),
                DbHelper.MakeInParameter("@rid", DbType.String, 64, recipeId) 
			};
            int rows = 0;
            rows = DbHelper.ExecuteNonQuery(connection, CommandType.Text, strSql.ToString(), parameters);
            string refreshState;
            if (state == "checked" || state == "unchecked") refreshState = state;
            else refreshState = "unchecked";
            // The parent is written even when no item rows changed, and its result is ignored: the
            // return value reflects only the item update.
            UpdateParentStateByRid(recipeId, refreshState, connection);
            return rows > 0;
        }

        /// <summary>
        /// 从素材的path中获取序列的所属用户
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private string GetResourceUser(string path)
        {
            // Skips past "resources" plus one separator (9 + 1 = 10 characters) and keeps the
            // segment up to the next slash or backslash, so "/data/resources/u01/a.mp4" gives
            // "u01". Without "resources", IndexOf returns -1 and the cut starts at index 9.
            return path.Substring(path.IndexOf("resources") + 10).Split(new char[2]{'\\', '/'})[0];
        }

        /// <summary>
        /// Accepts null or empty, and otherwise only letters, digits, spaces, commas, underscores
        /// and dots, so quotes, semicolons, parentheses, dashes and comment markers cannot reach
        /// the query text; char.IsLetterOrDigit also admits non-ASCII letters.
        /// </summary>
        private static bool IsSafeSort(string sort)
        {
            if (string.IsNullOrEmpty(sort)) return true;
            foreach (char c in sort)
            {
                if (!char.IsLetterOrDigit(c) && c != ' ' && c != ',' && c != '_' && c != '.')
                    return false;
            }
            return true;
        }

    }
}
