/*
 * Stores and reads the area hierarchy, in which each area has a parent id and a y/n flag saying
 * whether it should be collected. It also keeps the weather tables in step with that flag. Build
 * empties the weather tables and the area table, then writes a whole tree depth-first through
 * AddInner. BuildTree and BuildCollectTree load the rows flat, sort them by id, and attach each
 * node to its parent by binary search with AreaComparer, then return the root. SaveCollect and
 * SetCollect change the flag for a comma-joined list of ids matched with FIND_IN_SET, and
 * SaveCollect also deletes weather rows of areas left uncollected.
 */
using RendaDex.Media.IDAO;
using RendaDex.Media.Model.DB;
using RendaDex.Media.Model.SecondaryDB;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using RendaDex.DBUtility;
using RendaDex.Media.Model.Web;

namespace RendaDex.Media.DBDAO
{
    public class AreaDAO : BaseDAO, IAreaDAO
    {
        /// <summary>
        /// Replaces all stored areas with the tree under model. Weather and current weather rows
        /// are keyed by cityId, which SaveCollect matches against area.url, so they are cleared
        /// together with the areas they belong to. The method returns true whenever none of the
        /// statements throws. The result of AddInner is not consulted.
        /// </summary>
        public bool Build(AreaModel model, DbConnection connection)
        {
            //清空天气的数据
            DbHelper.ExecuteNonQuery(connection, CommandType.Text,
                   "delete from weather");
            DbHelper.ExecuteNonQuery(connection, CommandType.Text,
                   "delete from currentWeather");
            DbHelper.ExecuteNonQuery(connection, CommandType.Text, "delete from area");

            //插入数据
            string result = AddInner(model, connection);
            return true;
        }

        /// <summary>
        /// Same as BuildTree but loads only rows flagged y. A flagged area whose parent is not
        /// flagged finds no parent in the loaded list and is left out of the returned tree.
        /// </summary>
        public List<AreaModel> BuildCollectTree(DbConnection connection)
        {
            return BuildTreeImpl(connection, true);
        }

        public List<AreaModel> BuildTree(DbConnection connection)
        {
            return BuildTreeImpl(connection, false);
        }

        /// <summary>
        /// Deletes every area and returns true only when at least one row existed, so an empty
        /// table gives false.
        /// </summary>
        public bool Clear(DbConnection connection)
        {
            string sql = "delete from area";
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, sql) > 0;
        }

        public int Count(DbConnection connection)
        {
            string sql = "select count(*) from area";
            return Convert.ToInt32(DbHelper.ExecuteScalar(connection, CommandType.Text, sql));
        }

        /// <summary>
        /// Loads the areas whose ids appear in ids. Ids with no row are skipped, and rows come back
        /// in database order rather than in the order of ids. The ids are joined with commas for
        /// FIND_IN_SET, so an id containing a comma cannot match as a whole, and the joined string
        /// is declared with size 1000.
        /// </summary>
        public List<AreaModel> FindById(List<string> ids, DbConnection connection)
        {
            List<AreaModel> list = new List<AreaModel>();
            string areaIds = string.Join(",", ids);
            string sql = @"select id,parentId,name,displayName,url,level,cityX,cityY,shouldCollect from Area where FIND_IN_SET(id, @adIds) ";
            DbParameter[] dbp = new DbParameter[]{
                DbHelper.MakeInParameter("@adIds", DbType.String, 1000, areaIds),

            };
            using (DbDataReader read = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sql), dbp))
            {
                while (read.Read())
                {
                    AreaModel area = new AreaModel();
                    area.Id = read["id"].ToString();
                    area.Name = read["name"].ToString();
                    area.DisplayName = read["displayName"].ToString();
                    area.ParentId = read["parentId"].ToString();
                    area.Url = read["url"].ToString();
                    area.CityX = read["cityX"].ToString();
                    area.CityY = read["cityY"].ToString();
                    area.Level = int.Parse(read["level"].ToString());
                    // Lower-casing makes both Y and y count as collected; any other value reads as
                    // false.
                    area.ShouldCollect = read["shouldCollect"].ToString().ToLower() == "y";
                    list.Add(area);
                }
            }
            return list;
        }

        public List<AreaModel> FindByShouldCollect(bool shouldCollect, DbConnection connection)
        {
            List<AreaModel> list = new List<AreaModel>();

            // The flag is stored as the text y or n, so the bool is mapped to that text before the
            // query.
            string collect = shouldCollect ? "y" : "n";
            string sql = @"select id,parentId,name,displayName,url,level,cityX,cityY,shouldCollect from area where shouldCollect=@shouldCollect";
            DbParameter[] dbp = new DbParameter[]{
                DbHelper.MakeInParameter("@shouldCollect", DbType.String, 0, collect),
            };
            using (DbDataReader read = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sql), dbp))
            {
                while (read.Read())
                {
                    AreaModel area = new AreaModel();
                    area.Id = read["id"].ToString();
                    area.Name = read["name"].ToString();
                    area.DisplayName = read["displayName"].ToString();
                    area.ParentId = read["parentId"].ToString();
                    area.Url = read["url"].ToString();
                    area.CityX = read["cityX"].ToString();
                    area.CityY = read["cityY"].ToString();
                    area.Level = int.Parse(read["level"].ToString());
                    area.ShouldCollect = read["shouldCollect"].ToString().ToLower() == "y";
                    list.Add(area);
                }
            }
            return list;
        }

        /// <summary>
        /// Marks exactly the areas in collectedIds as collected and every other area as not
        /// collected, in one update. When that update touches any row, it then deletes the weather
        /// and current weather rows of the uncollected areas. An empty list gives an empty id
        /// string, so every area is set to n and all weather tied to areas is removed.
        /// </summary>
        public bool SaveCollect(List<string> collectedIds, DbConnection connection)
        {
            string ids = string.Join(",", collectedIds);

            string collectSql = @"
UPDATE area 
SET shouldCollect =
CASE
	WHEN FIND_IN_SET( id, @ids) 
THEN 'y' ELSE 'n' END;
";
            // The declared parameter size is the length of the joined string, so it grows with the
            // list instead of using a fixed cap.
            DbParameter[] collectParams = new DbParameter[]{
                DbHelper.MakeInParameter("@ids", DbType.String, ids.Length, ids)
            };

            try
            {
                //把收集的地区设置为收集状态 y
                if (DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(collectSql), collectParams) > 0)
                {
                    //删除未收集城市的天气、当前天气数据
                    string clearWeatherSql = @"
DELETE FROM weather WHERE
	EXISTS ( 
	    SELECT 1 FROM (
            SELECT url FROM area WHERE NOT FIND_IN_SET( id, @ids ) 
        ) b 
        WHERE weather.cityId = b.url
	);
DELETE FROM currentWeather WHERE
	EXISTS ( 
	    SELECT 1 FROM (
            SELECT url FROM area WHERE NOT FIND_IN_SET( id, @ids ) 
        ) b 
        WHERE currentWeather.cityId = b.url
	);";
                    // A fresh parameter array is built for the second command rather than reusing
                    // collectParams.
                    DbParameter[] clearWeatherParams = new DbParameter[]{
                        DbHelper.MakeInParameter("@ids", DbType.String, ids.Length, ids)
                    };
                    // The two DELETE statements go in one command. Each matches weather rows whose
                    // cityId equals the url of an area not in the list, which ties weather to
                    // areas through url.
                    DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(clearWeatherSql), clearWeatherParams);
                }
            }
            catch (Exception)
            {
                // Any exception from either command yields false. By then the flag update may
                // already have been applied.
                return false;
            }
            return true;
        }

        /// <summary>
        /// 设置是否收集
        /// </summary>
        /// <param name="ids">要收集或不收集的地区列表</param>
        /// <param name="value">收集或不收集的状态</param>
        /// <param name="connection">数据库链接</param>
        /// <returns></returns>
        public bool SetCollect(List<string> ids, bool value, DbConnection connection)
        {
            // The flag is placed into the SQL text, but it can only be y or n; the ids travel as a
            // parameter.
            StringBuilder sb = new StringBuilder();
            sb.Append("update area set ");
            sb.AppendFormat("shouldCollect='{0}' ", value ? "y" : "n");
            sb.AppendFormat("where FIND_IN_SET(id, @ids)");
            DbParameter[] param = new DbParameter[] {
                DbHelper.MakeInParameter("@ids", DbType.String,1000, string.Join(",",ids.ToArray()))
            };
            // Success means the affected count equals the number of ids passed. For example, ids
            // {"a","a"} match one row, giving 1 against a count of 2, so the method returns false.
            // An id with no row has the same effect.
            return ids.Count == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sb), param);
        }

        /// <summary>
        /// Inserts model, then each of its children recursively, depth-first. It returns an empty
        /// string as soon as any insert does not affect exactly one row, leaving the rows inserted
        /// so far in place. Otherwise it returns the id of the last node written. For a root R with
        /// leaf children A then B, the result is B's id.
        /// </summary>
        private string AddInner(AreaModel model, DbConnection connection)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("insert into area ");
            sb.Append("(id,parentId,name,displayName,url,level,cityX,cityY,shouldCollect) ");
            sb.Append("values (@id, @parentId, @name, @displayName, @url, @level, @cityX, @cityY, @shouldCollect)");

            //插入到数据库
            DbParameter[] param ={
                                     DbHelper.MakeInParameter("@id", DbType.String, 64, model.Id),
                                     DbHelper.MakeInParameter("@parentId", DbType.String, 64, model.ParentId),
                                     DbHelper.MakeInParameter("@name", DbType.String, 64, model.Name),
                                     DbHelper.MakeInParameter("@displayName", DbType.String, 64, model.DisplayName),
                                     DbHelper.MakeInParameter("@url", DbType.String, 64, model.Url),
                                     DbHelper.MakeInParameter("@level", DbType.String, 64, model.Level),
                                     DbHelper.MakeInParameter("@cityX", DbType.String, 64, model.CityX),
                                     DbHelper.MakeInParameter("@cityY", DbType.String, 64, model.CityY),
                                     DbHelper.MakeInParameter("@shouldCollect", DbType.String, 2, model.ShouldCollect ? "y" : "n"),
                                 };
            // The level is bound as a string parameter although the model holds a number.
            if (DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sb), param) == 1)
            {
                if (model.Children != null && model.Children.Count > 0)
                {
                    string result = string.Empty;
                    foreach (AreaModel child in model.Children)
                    {
                        result = AddInner(child, connection);
                        // Stops at the first failed subtree, so later siblings are not inserted.
                        if (result == string.Empty) return result;
                    }
                    return result;
                }
                else
                {
                    return model.Id;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// check selects only rows flagged y. The rows are turned into ExtAreaTreeNodeModel nodes,
        /// sorted by id, and linked to their parents, and the node with an empty parent id is
        /// returned as the only element. Any exception is swallowed, leaving whatever was added so
        /// far, usually an empty list. If no node has an empty parent id, Find yields null and a
        /// null element is returned.
        /// </summary>
        private List<AreaModel> BuildTreeImpl(DbConnection conn, bool check)
        {
            string sql;
            if (check)
                sql = "SELECT id,parentId,name,displayName,url,level,cityX,cityY,shouldCollect FROM area WHERE shouldCollect = 'y';";
            else
                sql = "SELECT id,parentId,name,displayName,url,level,cityX,cityY,shouldCollect FROM area ;";

            List<AreaModel> areasTreeList = new List<AreaModel>();
            try
            {
                List<area> allAreaList = FillCollection<area>(conn, CommandType.Text, sql);
                List<AreaModel> temps = new List<AreaModel>();
                if (allAreaList.Count > 0)
                {
                    // The sort puts temps in id order, which the binary search in FillAreasChidren
                    // relies on. Both this ordering and AreaComparer compare strings the same way,
                    // so the search sees a list ordered by its own rule.
                    allAreaList.Sort((a, b) => a.id.CompareTo(b.id));
                    for (int i = 0; i < allAreaList.Count; i++)
                    {
                        area area = allAreaList[i];
                        ExtAreaTreeNodeModel node = new ExtAreaTreeNodeModel()
                        {
                            Id = area.id,
                            Name = area.name,
                            DisplayName = area.displayName,
                            ParentId = area.parentId,
                            Url = area.url,
                            CityX = area.cityX,
                            CityY = area.cityY,
                            Checked = area.shouldCollect == "y",
                            Level = area.level,
                            Text = area.displayName,
                        };
                        temps.Add(node);
                    }
                    AreaComparer comparer = new AreaComparer();
                    // Each node is attached to its parent inside the same flat list. Parents
                    // therefore collect their children in id order, and every node stays in temps
                    // as well.
                    foreach (AreaModel temp in temps)
                    {
                        FillAreasChidren(temps, temp, comparer);
                    }
                    // The tree is reached through the root object, whose Children now lead to
                    // every attached descendant.
                    AreaModel root = temps.Find(x => string.IsNullOrEmpty(x.ParentId));
                    areasTreeList.Add(root);
                }
            }
            catch (Exception)
            { 

            }
            return areasTreeList;
        }

        /// <summary>
        /// 填充省、市、地区
        /// </summary>
        /// <param name="list">所有的地区</param>
        /// <param name="node">当前地区节点</param>
        /// <param name="comparer">比较器</param>
        private void FillAreasChidren(List<AreaModel> list, AreaModel node, IComparer<AreaModel> comparer)
        {
            // Adds node to the Children of the entry in the sorted list whose Id equals
            // node.ParentId. Nodes with no parent id, and nodes whose parent is missing from the
            // list, are left unattached. The parent's Children list must already exist.
            if (node == null || list.Count < 1) return;
            string parentId = node.ParentId;
            if (string.IsNullOrEmpty(parentId)) return;

            AreaModel parentNode = new AreaModel()
            {
                Id = parentId
            };

            // A probe model carrying only the parent id is searched for. For example, with sorted
            // ids "1", "11", "12" and node "12" whose ParentId is "1", the search returns index 0,
            // and "12" joins the children of "1". A negative result means the parent is absent.
            int index = list.BinarySearch(parentNode, comparer);
            if (index < 0) return;
            list[index].Children.Add(node);
        }

        /// <summary>
        /// 获取指定父地区下的已收集的地区
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="parentId"></param>
        /// <returns></returns>
        private List<AreaModel> GetCollectedChildren(DbConnection connection, string parentId)
        {
            // Builds the collected subtree under parentId with one query per node. A null or empty
            // parentId selects the top-level rows, where parentId is null or empty. Children are
            // loaded for every row, but a node is kept only if it is flagged y, so flagged
            // descendants of an unflagged node are dropped with it.
            List<AreaModel> models = new List<AreaModel>();
            DataSet ds = null;
            string sql = string.Empty;
            if (string.IsNullOrEmpty(parentId))
            {
                sql =
                    @"select id,parentId,name,displayName,url,level,cityX,cityY,shouldCollect from area where parentId is null or parentId=''";
                ds = DbHelper.ExecuteDataset(connection, CommandType.Text,
                      PrepareSql(sql));
            }
            else
            {
                sql =
                  @"select id,parentId,name,displayName,url,level,cityX,cityY,shouldCollect from area where parentId=@parentId ";
                DbParameter[] param ={
                                     DbHelper.MakeInParameter("@parentId", DbType.String, 64, parentId)
                                 };
                ds = DbHelper.ExecuteDataset(connection, CommandType.Text,
                      PrepareSql(sql), param);
            }

            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    ExtAreaTreeNodeModel node = new ExtAreaTreeNodeModel();
                    node.Id = dr["id"].ToString();
                    node.Name = dr["name"].ToString();
                    node.DisplayName = dr["displayName"].ToString();
                    node.ParentId = dr["parentId"].ToString();
                    node.Url = dr["url"].ToString();
                    node.CityX = dr["cityX"].ToString();
                    node.CityY = dr["cityY"].ToString();
                    // Unlike FindById, the comparison here is case-sensitive, so only a lowercase
                    // y counts.
                    node.Checked = dr["shouldCollect"].ToString() == "y";
                    node.Level = int.Parse(dr["level"].ToString());
                    node.Text = node.DisplayName;

                    // Recurses before the flag test, so the whole subtree below each row is
                    // queried whether or not the row itself is kept.
                    node.Children = GetCollectedChildren(connection, node.Id);

                    if (node.Checked)
                        models.Add(node);
                }
            }
            return models;
        }
    }

    /// <summary>
    /// Orders areas by Id so that BuildTreeImpl can find parents with List.BinarySearch. It must
    /// agree with the sort applied to the list before searching.
    /// </summary>
    public class AreaComparer : IComparer<AreaModel>
    {

        public int Compare(AreaModel x, AreaModel y)
        {
            // A null x sorts first, and a null y sorts after x; when both are null, the x check
            // wins and the result is -1.
            if (x == null) return -1;
            if (y == null) return 1;
            return string.Compare(x.Id, y.Id);
        }
    }
}
