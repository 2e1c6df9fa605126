/*
 * Reads and writes rows of the program table, plus the program_send and program_content link rows
 * that Delete removes. Reads left-join the category table to pick up the category name. Every
 * method takes a DbConnection from the caller and runs parameterised SQL through DbHelper. The SQL
 * text is passed through PrepareSql first, except in IsExist, which hands its text over as
 * written. The read methods copy each result row into a ProgramModel column by column, replacing
 * empty timestamps with the current time. No state is kept between calls: Add or AddForSubServer
 * creates a row, the finders, Count and IsExist read it, the Modify methods change it and Delete
 * removes it with its links.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Collections;

using RendaDex.Media.Model;
using RendaDex.Media.Model.DB;

using RendaDex.DBUtility;
using RendaDex.Media.IDAO;




namespace RendaDex.Media.DBDAO
{
    /// <summary>
    /// Program data access with no fields of its own; each method works only through its connection
    /// argument, so opening, closing and sharing that connection stay with the caller.
    /// </summary>
    public class ProgramDAO : BaseDAO, IProgramDAO
    {
        #region 通用基本方法
        /// <summary>
        /// Inserts a new program under a freshly generated key and returns that key, or an empty
        /// string when the insert does not report exactly one affected row. Any Id already set on
        /// the model is ignored; AddForSubServer is the variant that keeps a given key.
        /// </summary>
        public String Add(ProgramModel model, DbConnection connection)
        {
            // 生成一个StringBuilder对象
            string id = NewID();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into program(");
            strSql.Append("id,name,state,bak0,bak1,bak2,bak3,bak4,bak5,bak6,bak7,bak8,bak9,remark,createTime,modifyTime,createUserId,modifyUserId,categoryId");
            strSql.Append(")");
            strSql.Append(" values(");
            strSql.Append("@id,@name,@state,@bak0,@bak1,@bak2,@bak3,@bak4,@bak5,@bak6,@bak7,@bak8,@bak9,@remark,@createTime,@modifyTime,@createUserId,@modifyUserId,@categoryId");
            strSql.Append(")");
            // Each placeholder in the values list has one parameter here; text columns are
            // declared with size 50 except categoryId at 64, and both timestamps are typed
            // DateTime.
            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@id", DbType.String, 50, id),
                DbHelper.MakeInParameter("@name", DbType.String, 50, model.Name),
                DbHelper.MakeInParameter("@state", DbType.String, 50, model.State),
                DbHelper.MakeInParameter("@bak0", DbType.String, 50, model.Bak0),
                DbHelper.MakeInParameter("@bak1", DbType.String, 50, model.Bak1),
                DbHelper.MakeInParameter("@bak2", DbType.String, 50, model.Bak2),
                DbHelper.MakeInParameter("@bak3", DbType.String, 50, model.Bak3),
                DbHelper.MakeInParameter("@bak4", DbType.String, 50, model.Bak4),
                DbHelper.MakeInParameter("@bak5", DbType.String, 50, model.Bak5),
                DbHelper.MakeInParameter("@bak6", DbType.String, 50, model.Bak6),
                DbHelper.MakeInParameter("@bak7", DbType.String, 50, model.Bak7),
                DbHelper.MakeInParameter("@bak8", DbType.String, 50, model.Bak8),
                DbHelper.MakeInParameter("@bak9", DbType.String, 50, model.Bak9),
                DbHelper.MakeInParameter("@remark", DbType.String, 50, model.Remark),
                DbHelper.MakeInParameter("@createTime", DbType.DateTime, 50, model.CreateTime),
                DbHelper.MakeInParameter("@modifyTime", DbType.DateTime, 50, model.ModifyTime),
                DbHelper.MakeInParameter("@createUserId", DbType.String, 50, model.CreateUserId),
                DbHelper.MakeInParameter("@modifyUserId", DbType.String, 50, model.ModifyUserId),
                DbHelper.MakeInParameter("@categoryId", DbType.String, 64, model.CategoryId)
            };

            // A result of 1 is the only success case; 0 rows or any other count yields
            // string.Empty, so callers must test for the empty string, not for null.
            int result = DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);
            if (result == 1)
                return id;
            else
                return string.Empty;
        }
        /// <summary>
        /// Same insert as Add, but keeps the key already on the model when it is non-blank, so a
        /// row can be stored under an Id chosen elsewhere. A null, empty or whitespace-only Id
        /// falls back to a newly generated key. A duplicate key is not checked here; IsExist can
        /// answer that before the call.
        /// </summary>
        public String AddForSubServer(ProgramModel model, DbConnection connection)
        {
            // 生成一个StringBuilder对象
            string id = string.Empty;
            // IsNullOrWhiteSpace makes a blank Id count as missing: Id "   " gets NewID(), while
            // Id "abc" is inserted as "abc".
            if (string.IsNullOrWhiteSpace(model.Id))
            {
                id = NewID();
            }
            else
            {
                id = model.Id;
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into program(");
            strSql.Append("id,name,state,bak0,bak1,bak2,bak3,bak4,bak5,bak6,bak7,bak8,bak9,remark,createTime,modifyTime,createUserId,modifyUserId,categoryId");
            strSql.Append(")");
            strSql.Append(" values(");
            strSql.Append("@id,@name,@state,@bak0,@bak1,@bak2,@bak3,@bak4,@bak5,@bak6,@bak7,@bak8,@bak9,@remark,@createTime,@modifyTime,@createUserId,@modifyUserId,@categoryId");
            strSql.Append(")");
            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@id", DbType.String, 50, id),
                DbHelper.MakeInParameter("@name", DbType.String, 50, model.Name),
                DbHelper.MakeInParameter("@state", DbType.String, 50, model.State),
                DbHelper.MakeInParameter("@bak0", DbType.String, 50, model.Bak0),
                DbHelper.MakeInParameter("@bak1", DbType.String, 50, model.Bak1),
                DbHelper.MakeInParameter("@bak2", DbType.String, 50, model.Bak2),
                DbHelper.MakeInParameter("@bak3", DbType.String, 50, model.Bak3),
                DbHelper.MakeInParameter("@bak4", DbType.String, 50, model.Bak4),
                DbHelper.MakeInParameter("@bak5", DbType.String, 50, model.Bak5),
                DbHelper.MakeInParameter("@bak6", DbType.String, 50, model.Bak6),
                DbHelper.MakeInParameter("@bak7", DbType.String, 50, model.Bak7),
                DbHelper.MakeInParameter("@bak8", DbType.String, 50, model.Bak8),
                DbHelper.MakeInParameter("@bak9", DbType.String, 50, model.Bak9),
                DbHelper.MakeInParameter("@remark", DbType.String, 50, model.Remark),
                DbHelper.MakeInParameter("@createTime", DbType.DateTime, 50, model.CreateTime),
                DbHelper.MakeInParameter("@modifyTime", DbType.DateTime, 50, model.ModifyTime),
                DbHelper.MakeInParameter("@createUserId", DbType.String, 50, model.CreateUserId),
                DbHelper.MakeInParameter("@modifyUserId", DbType.String, 50, model.ModifyUserId),
                DbHelper.MakeInParameter("@categoryId", DbType.String, 64, model.CategoryId)
            };

            // Returns the key actually used, whether generated or given, when exactly one row is
            // inserted, otherwise string.Empty.
            int result = DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);
            if (result == 1)
                return id;
            else
                return string.Empty;
        }
        /// <summary>
        /// 分页查询素材
        /// </summary>
        /// <param name="start">起始位置</param>
        /// <param name="limit">查询条数</param>
        /// <param name="sort">要排序的字段名</param>
        /// <param name="direction">排序方向:DESC或者空</param>
        /// <param name="conn">数据库连接</param>
        /// <returns></returns>
        public IList<ProgramModel> PageFind(int start, int limit, string sort, string direction, DbConnection conn)
        {

            // The left join keeps programs whose categoryId matches no category; for those rows
            // categoryName comes back null and ends up as an empty string in the model.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select p.*,c.name as categoryName from program as p ");
            strSql.Append(" left join category as c ");
            strSql.Append(" on p.categoryId=c.id ");
            // Sort column and direction are pasted into the SQL text instead of being bound, so
            // they go in only when IsSafeOrderBy accepts them. A rejected or empty sort simply
            // drops the ORDER BY instead of failing, and the page contents then follow whatever
            // row order the database returns.
            if (!string.IsNullOrEmpty(sort) && IsSafeOrderBy(sort, direction))
                strSql.Append(string.Format(" order by {0} {1}", sort, direction));


            // Offset-then-count form: start=20 and limit=10 skip 20 rows and return at most the
            // next 10, that is rows 21 to 30 of the ordering.
            strSql.Append(" limit @start,@limit");




            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@start", DbType.Int32, 100,start),
                DbHelper.MakeInParameter("@limit", DbType.Int32, 100,limit)
                
            };
            // The list exists before the query runs, so a page with no rows returns an empty list
            // rather than null.
            List<ProgramModel> programmodels = new List<ProgramModel>();
            // The reader is disposed when the using block ends, after every row has been copied
            // into the list.
            using (DbDataReader Reader = DbHelper.ExecuteReader(conn, CommandType.Text, PrepareSql(strSql), parameters))
            {
                while (Reader.Read())
                {
                    ProgramModel programModel = new ProgramModel();

                    // ToString() on a database null yields an empty string, so nullable text
                    // columns arrive as "" rather than null in the model.
                    programModel.Id = Reader["id"].ToString();
                    programModel.Name = Reader["name"].ToString();
                    programModel.State = Reader["state"].ToString();
                    programModel.Bak0 = Reader["bak0"].ToString();
                    programModel.Bak1 = Reader["bak1"].ToString();
                    programModel.Bak2 = Reader["bak2"].ToString();
                    programModel.Bak3 = Reader["bak3"].ToString();
                    programModel.Bak4 = Reader["bak4"].ToString();
                    programModel.Bak5 = Reader["bak5"].ToString();
                    programModel.Bak6 = Reader["bak6"].ToString();
                    programModel.Bak7 = Reader["bak7"].ToString();
                    programModel.Bak8 = Reader["bak8"].ToString();
                    programModel.Bak9 = Reader["bak9"].ToString();
                    programModel.Remark = Reader["remark"].ToString();
                    // An empty timestamp becomes DateTime.Now at read time, so such rows look
                    // freshly created; other values are turned into text and parsed back with
                    // Convert.ToDateTime under the current culture.
                    programModel.CreateTime = (string.IsNullOrEmpty(Reader["createTime"].ToString())) ? DateTime.Now : Convert.ToDateTime(Reader["createTime"].ToString());
                    programModel.ModifyTime = (string.IsNullOrEmpty(Reader["modifyTime"].ToString())) ? DateTime.Now : Convert.ToDateTime(Reader["modifyTime"].ToString());
                    programModel.CreateUserId = Reader["createUserId"].ToString();
                    programModel.ModifyUserId = Reader["modifyUserId"].ToString();
                    programModel.CategoryId = Reader["categoryId"].ToString();
                    // categoryName is the alias given to c.name in the join, not a column of
                    // program itself.
                    programModel.CategoryName = Reader["categoryName"].ToString();


                    programmodels.Add(programModel);
                }
            }
            return programmodels;

        }
        /// <summary>
        /// Accepts a sort of one identifier: a letter or underscore followed by letters, digits,
        /// underscores or dots, so "p.name" and "createTime" pass while "name desc", "1id" or
        /// "id;x" fail. Direction may be null, empty, blank, or ASC or DESC in any letter case
        /// after trimming; anything else rejects the whole pair.
        /// </summary>
        private static bool IsSafeOrderBy(string sort, string direction)
        {
            if (!Regex.IsMatch(sort, @"^[A-Za-z_][A-Za-z0-9_\.]*$"))
                return false;
            if (string.IsNullOrEmpty(direction))
                return true;
            // Trimming applies only to the check; PageFind inserts the untrimmed direction, so "
            // desc " passes and is used with its surrounding spaces, which SQL ignores.
            string dir = direction.Trim();
            return dir.Length == 0
                || string.Equals(dir, "ASC", StringComparison.OrdinalIgnoreCase)
                || string.Equals(dir, "DESC", StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Counts rows whose id is not null, giving 0 for an empty table; Convert.ToInt32 also
        /// turns a null scalar into 0.
        /// </summary>
        public int Count(DbConnection connection)
        {
            string strSql = "select count(id) from program";

            object Result = DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(strSql));
            return Convert.ToInt32(Result);
        }

        /// <summary>
        /// Moves one program to another category. Returns true when at least one row changed, false
        /// when no program has that id; the target category is not checked to exist.
        /// </summary>
        public Boolean UpdateCategoryId(string id, string categoryId, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("UPDATE program SET categoryId=@categoryId WHERE id=@id ");

            // Both values are bound as parameters rather than concatenated into the statement.
            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@id", DbType.String, 50,id),
                DbHelper.MakeInParameter("@categoryId", DbType.String, 50,categoryId)
            };

            int result = DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);
            return (result > 0);
        }
        /// <summary>
        /// Returns the program with the given id, including its category name, or null when no row
        /// matches, so callers must null-check the result.
        /// </summary>
        public ProgramModel FindById(string id, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select p.*,c.name as categoryName from program as p ");
            strSql.Append(" left join category as c ");
            strSql.Append(" on p.categoryId=c.id ");
            // p.id is qualified because both joined tables have an id column.
            strSql.Append(" where p.id=@id");

            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@id", DbType.String, 50,id)
            };

            ProgramModel programModel = null;
            using (DbDataReader Reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), parameters))
            {
                // if rather than while: at most one row is read even if several were to match.
                if (Reader.Read())
                {
                    programModel = new ProgramModel();
                    programModel.Id = Reader["id"].ToString();
                    programModel.Name = Reader["name"].ToString();
                    programModel.State = Reader["state"].ToString();
                    programModel.Bak0 = Reader["bak0"].ToString();
                    programModel.Bak1 = Reader["bak1"].ToString();
                    programModel.Bak2 = Reader["bak2"].ToString();
                    programModel.Bak3 = Reader["bak3"].ToString();
                    programModel.Bak4 = Reader["bak4"].ToString();
                    programModel.Bak5 = Reader["bak5"].ToString();
                    programModel.Bak6 = Reader["bak6"].ToString();
                    programModel.Bak7 = Reader["bak7"].ToString();
                    programModel.Bak8 = Reader["bak8"].ToString();
                    programModel.Bak9 = Reader["bak9"].ToString();
                    programModel.Remark = Reader["remark"].ToString();
                    programModel.CreateTime = (string.IsNullOrEmpty(Reader["createTime"].ToString())) ? DateTime.Now : Convert.ToDateTime(Reader["createTime"].ToString());
                    programModel.ModifyTime = (string.IsNullOrEmpty(Reader["modifyTime"].ToString())) ? DateTime.Now : Convert.ToDateTime(Reader["modifyTime"].ToString());
                    programModel.CreateUserId = Reader["createUserId"].ToString();
                    programModel.ModifyUserId = Reader["modifyUserId"].ToString();
                    programModel.CategoryId = Reader["categoryId"].ToString();
                    programModel.CategoryName = Reader["categoryName"].ToString();
                }
            }

            return programModel;
        }
        /// <summary>
        /// 根据节目目录ID查询节目
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<ProgramModel> FindByCategoryId(string id, DbConnection connection)
        {
            // Unlike the other finders, this query has no category join and hands the reader to
            // FillCollection from the base class, so no categoryName column is selected here.
            string strSql = "select p.* from program p WHERE p.categoryId = @cid";
            DbParameter[] parameters = {
                                           DbHelper.MakeInParameter("@cid", System.Data.DbType.String, 64, id)
                                       };
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), parameters))
            {
                // Returning from inside the using still disposes the reader, after FillCollection
                // has consumed it.
                return FillCollection<ProgramModel>(dr);
            }

        }
        /// <summary>
        /// Returns every program with its category name, unpaged and unordered; an empty table
        /// gives an empty list, never null.
        /// </summary>
        public List<ProgramModel> FindAllSimple(DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select p.*,c.name as categoryName from program as p ");
            strSql.Append(" left join category as c ");
            strSql.Append(" on p.categoryId=c.id ");

            List<ProgramModel> programModelList = new List<ProgramModel>();
            ProgramModel programModel = null;
            using (DbDataReader Reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql)))
            {
                while (Reader.Read())
                {
                    // A new model is created for each row, so reusing the outer variable does not
                    // make list entries share one object.
                    programModel = new ProgramModel();
                    programModel.Id = Reader["id"].ToString();
                    programModel.Name = Reader["name"].ToString();
                    programModel.State = Reader["state"].ToString();
                    programModel.Bak0 = Reader["bak0"].ToString();
                    programModel.Bak1 = Reader["bak1"].ToString();
                    programModel.Bak2 = Reader["bak2"].ToString();
                    programModel.Bak3 = Reader["bak3"].ToString();
                    programModel.Bak4 = Reader["bak4"].ToString();
                    programModel.Bak5 = Reader["bak5"].ToString();
                    programModel.Bak6 = Reader["bak6"].ToString();
                    programModel.Bak7 = Reader["bak7"].ToString();
                    programModel.Bak8 = Reader["bak8"].ToString();
                    programModel.Bak9 = Reader["bak9"].ToString();
                    programModel.Remark = Reader["remark"].ToString();
                    programModel.CreateTime = (string.IsNullOrEmpty(Reader["createTime"].ToString())) ? DateTime.Now : Convert.ToDateTime(Reader["createTime"].ToString());
                    programModel.ModifyTime = (string.IsNullOrEmpty(Reader["modifyTime"].ToString())) ? DateTime.Now : Convert.ToDateTime(Reader["modifyTime"].ToString());
                    programModel.CreateUserId = Reader["createUserId"].ToString();
                    programModel.ModifyUserId = Reader["modifyUserId"].ToString();
                    programModel.CategoryId = Reader["categoryId"].ToString();
                    programModel.CategoryName = Reader["categoryName"].ToString();

                    programModelList.Add(programModel);
                }
            }

            return programModelList;
        }
        /// <summary>
        /// Exact equality on name, not a pattern match; several programs can share a name, so the
        /// result is a list, empty when none match.
        /// </summary>
        public IList<ProgramModel> FindByName(string name, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select p.*,c.name as categoryName from program as p ");
            strSql.Append(" left join category as c ");
            strSql.Append(" on p.categoryId=c.id ");
            strSql.Append(" where p.name=@name");

            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@name", DbType.String, 50,name)
            };

            IList<ProgramModel> programModelList = new List<ProgramModel>();
            using (DbDataReader Reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), parameters))
            {
                while (Reader.Read())
                {
                    ProgramModel programModel = new ProgramModel();
                    programModel.Id = Reader["id"].ToString();
                    programModel.Name = Reader["name"].ToString();
                    programModel.State = Reader["state"].ToString();
                    programModel.Bak0 = Reader["bak0"].ToString();
                    programModel.Bak1 = Reader["bak1"].ToString();
                    programModel.Bak2 = Reader["bak2"].ToString();
                    programModel.Bak3 = Reader["bak3"].ToString();
                    programModel.Bak4 = Reader["bak4"].ToString();
                    programModel.Bak5 = Reader["bak5"].ToString();
                    programModel.Bak6 = Reader["bak6"].ToString();
                    programModel.Bak7 = Reader["bak7"].ToString();
                    programModel.Bak8 = Reader["bak8"].ToString();
                    programModel.Bak9 = Reader["bak9"].ToString();
                    programModel.Remark = Reader["remark"].ToString();
                    programModel.CreateTime = (string.IsNullOrEmpty(Reader["createTime"].ToString())) ? DateTime.Now : Convert.ToDateTime(Reader["createTime"].ToString());
                    programModel.ModifyTime = (string.IsNullOrEmpty(Reader["modifyTime"].ToString())) ? DateTime.Now : Convert.ToDateTime(Reader["modifyTime"].ToString());
                    programModel.CreateUserId = Reader["createUserId"].ToString();
                    programModel.ModifyUserId = Reader["modifyUserId"].ToString();
                    programModel.CategoryId = Reader["categoryId"].ToString();
                    programModel.CategoryName = Reader["categoryName"].ToString();

                    programModelList.Add(programModel);
                }
            }

            return programModelList;
        }
        /// <summary>
        /// 判断主键是否已经存在
        /// </summary>
        /// <param name="connection">数据库连接对象</param>
        /// <param name="id">主键</param>
        /// <returns></returns>
        public bool IsExist(DbConnection connection, string id)
        {
            // count(*) gives how many rows carry the key, and any value above zero counts as
            // existing.
            string strSql = @" select count(*) from program where id = @id ";
            DbParameter[] parameters ={
                                          DbHelper.MakeInParameter("@id",DbType.String,100,id)
                                      };
            object result = DbHelper.ExecuteScalar(connection, CommandType.Text, strSql, parameters);
            int count = 0;
            // A null scalar or a value Convert.ToInt32 cannot handle leaves count at 0 and reports
            // false; only conversion errors are swallowed, and errors from running the query are
            // outside the try.
            try
            {
                if (result != null)
                    count = Convert.ToInt32(result);
            }
            catch { }
            return (count > 0);
        }

        /// <summary>
        /// Overwrites every column of the row matched by model.Id from the model, including
        /// createTime, createUserId and bak7. Fields left unset on the model are written as they
        /// are, so the full row should be loaded first, for example with FindById. Returns true
        /// only when exactly one row is updated, so an unknown id gives false.
        /// </summary>
        public Boolean Modify(ProgramModel model, DbConnection connection)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("update program set ");
            strSql.Append("name=@name,state=@state,bak0=@bak0,bak1=@bak1,bak2=@bak2,bak3=@bak3,bak4=@bak4,bak5=@bak5,bak6=@bak6,bak7=@bak7,bak8=@bak8,bak9=@bak9,remark=@remark,createTime=@createTime,modifyTime=@modifyTime,createUserId=@createUserId,modifyUserId=@modifyUserId,categoryId=@categoryId");
            strSql.Append(" where id=@id");
            // @id feeds only the WHERE clause; every other parameter fills the SET list.
            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@name", DbType.String, 50, model.Name),
                DbHelper.MakeInParameter("@state", DbType.String, 50, model.State),
                DbHelper.MakeInParameter("@bak0", DbType.String, 50, model.Bak0),
                DbHelper.MakeInParameter("@bak1", DbType.String, 50, model.Bak1),
                DbHelper.MakeInParameter("@bak2", DbType.String, 50, model.Bak2),
                DbHelper.MakeInParameter("@bak3", DbType.String, 50, model.Bak3),
                DbHelper.MakeInParameter("@bak4", DbType.String, 50, model.Bak4),
                DbHelper.MakeInParameter("@bak5", DbType.String, 50, model.Bak5),
                DbHelper.MakeInParameter("@bak6", DbType.String, 50, model.Bak6),
                DbHelper.MakeInParameter("@bak7", DbType.String, 50, model.Bak7),
                DbHelper.MakeInParameter("@bak8", DbType.String, 50, model.Bak8),
                DbHelper.MakeInParameter("@bak9", DbType.String, 50, model.Bak9),
                DbHelper.MakeInParameter("@remark", DbType.String, 50, model.Remark),
                DbHelper.MakeInParameter("@createTime", DbType.DateTime, 50, model.CreateTime),
                DbHelper.MakeInParameter("@modifyTime", DbType.DateTime, 50, model.ModifyTime),
                DbHelper.MakeInParameter("@createUserId", DbType.String, 50, model.CreateUserId),
                DbHelper.MakeInParameter("@modifyUserId", DbType.String, 50, model.ModifyUserId),
                DbHelper.MakeInParameter("@id", DbType.String, 50, model.Id),
                DbHelper.MakeInParameter("@categoryId", DbType.String, 64, model.CategoryId)
            };

            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);
        }
        /// <summary>
        /// 修改节目名称
        /// </summary>
        /// <param name="id">节目ID</param>
        /// <param name="name">节目名称</param>
        /// <param name="connection">数据库连接</param>
        /// <returns></returns>
        public bool ModifyProgramName(string id, String name, DbConnection connection)
        {
            // Changes only the name column; true only when exactly one row is updated, so an
            // unknown id returns false.
            string strSql = "update program set name = @name where id = @id";
            DbParameter[] parameters ={
                                   DbHelper.MakeInParameter("@id", DbType.String, 50, id),
                                   DbHelper.MakeInParameter("@name", DbType.String, 50, name)                                      
                                  };
            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);
        }

        /// <summary>
        /// Removes a program together with its rows in program_send and program_content. The three
        /// statements are queued as parallel lists, so sqls[i] runs with paramters[i], and are
        /// handed to DbHelper in one call whose boolean becomes the result.
        /// </summary>
        public Boolean Delete(string id, DbConnection connection)
        {
            List<DbParameter[]> paramters = new List<DbParameter[]>();
            List<String> sqls = new List<string>();
            String sql = null;
            DbParameter[] para = null;
            //删除节目和播放表之间的关系
            sql = @"delete from program_send where programId=@id";
            // Each statement gets its own new parameter array, keeping every entry in paramters
            // paired with exactly one SQL string.
            para = new DbParameter[] { DbHelper.MakeInParameter("@id", DbType.String, 50, id) };
            sqls.Add(sql);
            paramters.Add(para);
            //删除节目与内容之间的关系
            sql = @"delete from program_content where programId=@id";
            para = new DbParameter[] { DbHelper.MakeInParameter("@id", DbType.String, 50, id) };
            sqls.Add(sql);
            paramters.Add(para);
            // The program row is queued last, after the link rows that refer to it through
            // programId.
            sql = @"delete from program where id=@id";
            para = new DbParameter[] { DbHelper.MakeInParameter("@id", DbType.String, 50, id) };
            sqls.Add(sql);
            paramters.Add(para);

            return DbHelper.ExecuteNoneQueryBatForce(connection, sqls, paramters);
        }
        /// <summary>
        /// 根据节目状态查询素材
        /// </summary>
        /// <param name="state">节目状态</param>
        /// <param name="connection">数据库连接</param>
        /// <returns></returns>
        public IList<ProgramModel> FindByState(String state, DbConnection connection)
        {

            // state is read as a set of letters: n, l and i each add one OR-ed equality test, so
            // "nl" gives where (p.state=@Normal or p.state=@Linked). Other characters are ignored,
            // and a null state or one with none of the three letters adds no WHERE at all,
            // returning every program.
            StringBuilder strSql = new StringBuilder();
            // c.id is selected as Cid and used for CategoryId below, so a program whose category
            // row is missing gets an empty CategoryId here, while finders without this alias read
            // p.categoryId.
            strSql.Append(@"select p.*,c.name as categoryName, c.id as Cid from program as p ");
            strSql.Append(" left join category as c ");
            strSql.Append(" on p.categoryId=c.id ");
            if (state != null)
            {
                var stateList = new List<string>();
                if(state.Contains("n"))stateList.Add("p.state=@Normal");
                if (state.Contains("l")) stateList.Add("p.state=@Linked");
                if (state.Contains("i")) stateList.Add("p.state=@Interation");
                // Guards against a state with none of the known letters, which would otherwise
                // append an empty where ().
                if (stateList.Count > 0)
                    strSql.Append(" where " + "(" + string.Join(" or ", stateList.ToArray()) + ")"); 
            }
            
            // All three parameters are always supplied even when the WHERE uses fewer of them or
            // none; the bound values are the single letters n, l and i, compared against p.state.
            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@Normal", DbType.String, 2000,"n"),
                DbHelper.MakeInParameter("@Linked", DbType.String, 2000,"l"),
                DbHelper.MakeInParameter("@Interation", DbType.String, 2000,"i"),
                
            };
            IList<ProgramModel> programModelList = new List<ProgramModel>();
            using (DbDataReader Reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), parameters))
            {
                while (Reader.Read())
                {
                    ProgramModel programModel = new ProgramModel();
                    programModel.Id = Reader["id"].ToString();
                    programModel.Name = Reader["name"].ToString();
                    programModel.State = Reader["state"].ToString();
                    programModel.Bak0 = Reader["bak0"].ToString();
                    programModel.Bak1 = Reader["bak1"].ToString();
                    programModel.Bak2 = Reader["bak2"].ToString();
                    programModel.Bak3 = Reader["bak3"].ToString();
                    programModel.Bak4 = Reader["bak4"].ToString();
                    programModel.Bak5 = Reader["bak5"].ToString();
                    programModel.Bak6 = Reader["bak6"].ToString();
                    programModel.Bak7 = Reader["bak7"].ToString();
                    programModel.Bak8 = Reader["bak8"].ToString();
                    programModel.Bak9 = Reader["bak9"].ToString();
                    programModel.Remark = Reader["remark"].ToString();
                    programModel.CreateTime = (string.IsNullOrEmpty(Reader["createTime"].ToString())) ? DateTime.Now : Convert.ToDateTime(Reader["createTime"].ToString());
                    programModel.ModifyTime = (string.IsNullOrEmpty(Reader["modifyTime"].ToString())) ? DateTime.Now : Convert.ToDateTime(Reader["modifyTime"].ToString());
                    programModel.CreateUserId = Reader["createUserId"].ToString();
                    programModel.ModifyUserId = Reader["modifyUserId"].ToString();
                    programModel.CategoryId = Reader["Cid"].ToString();
                    programModel.CategoryName = Reader["categoryName"].ToString();
                    programModelList.Add(programModel);
                }
            }

            return programModelList;
        }
        /// <summary>
        /// Runs the single-user query once for each entry in userIds and concatenates the results
        /// in list order. An empty list returns an empty list without touching the database. A user
        /// listed twice has their programs added twice, and a null list throws in the foreach.
        /// </summary>
        public IList<ProgramModel> FindByStateUserId(string state,List<string> userIds, DbConnection connection)
        {
            var programModelall = new List<ProgramModel>();
            foreach (var userId in userIds)
            {
                // The SQL is rebuilt on every pass, though only the bound @userId differs between
                // iterations.
                StringBuilder strSql = new StringBuilder();
                strSql.Append(@"select p.*,c.name as categoryName, c.id as Cid from program as p ");
                strSql.Append(" left join category as c ");
                strSql.Append(" on p.categoryId=c.id ");
                if (state != null)
                {
                    var stateList = new List<string>();
                    if (state.Contains("n")) stateList.Add("p.state=@Normal");
                    if (state.Contains("l")) stateList.Add("p.state=@Linked");
                    if (state.Contains("i")) stateList.Add("p.state=@Interation");
                    // Example: state "i" with user u1 gives where (p.state=@Interation) and
                    // p.createUserId=@userId with u1 bound; state "x" keeps only the user filter.
                    if (stateList.Count > 0)
                        strSql.Append(" where " + "(" + string.Join(" or ", stateList.ToArray()) + ")" + " and p.createUserId= @userId ");
                    else
                        strSql.Append(" where p.createUserId=@userId");
                }
                else
                {
                    strSql.Append(" where p.createUserId=@userId");
                }

                DbParameter[] parameters = {
                DbHelper.MakeInParameter("@Normal", DbType.String, 10,"n"),
                DbHelper.MakeInParameter("@Linked", DbType.String, 10,"l"),
                DbHelper.MakeInParameter("@Interation", DbType.String, 10,"i"),
                 DbHelper.MakeInParameter("@userId", DbType.String, 100,userId)
            };
                // Each iteration opens and disposes its own reader before the next query, so only
                // one reader is open on the connection at a time.
                using (DbDataReader Reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), parameters))
                {
                    while (Reader.Read())
                    {
                        ProgramModel programModel = new ProgramModel();
                        programModel.Id = Reader["id"].ToString();
                        programModel.Name = Reader["name"].ToString();
                        programModel.State = Reader["state"].ToString();
                        programModel.Bak0 = Reader["bak0"].ToString();
                        programModel.Bak1 = Reader["bak1"].ToString();
                        programModel.Bak2 = Reader["bak2"].ToString();
                        programModel.Bak3 = Reader["bak3"].ToString();
                        programModel.Bak4 = Reader["bak4"].ToString();
                        programModel.Bak5 = Reader["bak5"].ToString();
                        programModel.Bak6 = Reader["bak6"].ToString();
                        programModel.Bak7 = Reader["bak7"].ToString();
                        programModel.Bak8 = Reader["bak8"].ToString();
                        programModel.Bak9 = Reader["bak9"].ToString();
                        programModel.Remark = Reader["remark"].ToString();
                        programModel.CreateTime = (string.IsNullOrEmpty(Reader["createTime"].ToString())) ? DateTime.Now : Convert.ToDateTime(Reader["createTime"].ToString());
                        programModel.ModifyTime = (string.IsNullOrEmpty(Reader["modifyTime"].ToString())) ? DateTime.Now : Convert.ToDateTime(Reader["modifyTime"].ToString());
                        programModel.CreateUserId = Reader["createUserId"].ToString();
                        programModel.ModifyUserId = Reader["modifyUserId"].ToString();
                        programModel.CategoryId = Reader["Cid"].ToString();
                        programModel.CategoryName = Reader["categoryName"].ToString();
                        programModelall.Add(programModel);
                    }
                }
            }
            return programModelall;
        }
        /// <summary>
        /// 根据UserId，状态查找节目
        /// </summary>
        /// <param name="state">节目状态</param>
        /// <param name="userId">创建用户ID</param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public IList<ProgramModel> FindByStateUserId(String state,String userId, DbConnection connection)
        {

            // Same state-letter filter as FindByState, but always combined with an equality test
            // on createUserId, so only programs created by that user come back. With a null or
            // unrecognised state the user filter applies alone.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(@"select p.*,c.name as categoryName, c.id as Cid from program as p ");
            strSql.Append(" left join category as c ");
            strSql.Append(" on p.categoryId=c.id ");
            if (state != null)
            {
                var stateList = new List<string>();
                if (state.Contains("n")) stateList.Add("p.state=@Normal");
                if (state.Contains("l")) stateList.Add("p.state=@Linked");
                if (state.Contains("i")) stateList.Add("p.state=@Interation");
                if (stateList.Count > 0)
                    strSql.Append(" where " + "(" + string.Join(" or ", stateList.ToArray()) + ")" + " and p.createUserId=@userId");
                else
                    strSql.Append(" where p.createUserId=@userId");
            }
            else {
                strSql.Append(" where p.createUserId=@userId");
            }

            // The state letters are bound with size 10 and the user id with size 100; the letter
            // values match those used in FindByState.
            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@Normal", DbType.String, 10,"n"),
                DbHelper.MakeInParameter("@Linked", DbType.String, 10,"l"),
                DbHelper.MakeInParameter("@Interation", DbType.String, 10,"i"),
                DbHelper.MakeInParameter("@userId", DbType.String, 100,userId)
            };
            IList<ProgramModel> programModelList = new List<ProgramModel>();
            using (DbDataReader Reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), parameters))
            {
                while (Reader.Read())
                {
                    ProgramModel programModel = new ProgramModel();
                    programModel.Id = Reader["id"].ToString();
                    programModel.Name = Reader["name"].ToString();
                    programModel.State = Reader["state"].ToString();
                    programModel.Bak0 = Reader["bak0"].ToString();
                    programModel.Bak1 = Reader["bak1"].ToString();
                    programModel.Bak2 = Reader["bak2"].ToString();
                    programModel.Bak3 = Reader["bak3"].ToString();
                    programModel.Bak4 = Reader["bak4"].ToString();
                    programModel.Bak5 = Reader["bak5"].ToString();
                    programModel.Bak6 = Reader["bak6"].ToString();
                    programModel.Bak7 = Reader["bak7"].ToString();
                    programModel.Bak8 = Reader["bak8"].ToString();
                    programModel.Bak9 = Reader["bak9"].ToString();
                    programModel.Remark = Reader["remark"].ToString();
                    programModel.CreateTime = (string.IsNullOrEmpty(Reader["createTime"].ToString())) ? DateTime.Now : Convert.ToDateTime(Reader["createTime"].ToString());
                    programModel.ModifyTime = (string.IsNullOrEmpty(Reader["modifyTime"].ToString())) ? DateTime.Now : Convert.ToDateTime(Reader["modifyTime"].ToString());
                    programModel.CreateUserId = Reader["createUserId"].ToString();
                    programModel.ModifyUserId = Reader["modifyUserId"].ToString();
                    // CategoryId again comes from the joined c.id (Cid), so it is empty when the
                    // category row is absent.
                    programModel.CategoryId = Reader["Cid"].ToString();
                    programModel.CategoryName = Reader["categoryName"].ToString();
                    programModelList.Add(programModel);
                }
            }

            return programModelList;
        }

        /// <summary>
        /// Moves every program in oldCategoryId to newCategoryId with one statement. Returns true
        /// when at least one row moved, false when the old category holds no programs;
        /// newCategoryId is not checked to exist.
        /// </summary>
        public Boolean ModifyCategory(string newCategoryId, string oldCategoryId, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update program set ");
            strSql.Append("categoryId=@newCategoryId");
            strSql.Append(" where categoryId=@oldCategoryId");
            DbParameter[] parameters = {
                DbHelper.MakeInParameter("@newCategoryId", DbType.String, 50, newCategoryId),
                DbHelper.MakeInParameter("@oldCategoryId", DbType.String, 64, oldCategoryId)
                                       };

            return 0 < DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);
        }
        /// <summary>
        /// 修改节目备注
        /// </summary>
        /// <param name="id">节目ID</param>
        /// <param name="remark">备注</param>
        /// <param name="connection">数据库连接</param>
        /// <returns></returns>
        public bool ModifyProgramRemark(string id, string remark, DbConnection connection)
        {
            // Changes only the remark column, bound with size 50 as in Add; true only when exactly
            // one row is updated.
            string strSql = "update program set remark = @remark where id = @id";
            DbParameter[] parameters ={
                                   DbHelper.MakeInParameter("@id", DbType.String, 50, id),
                                   DbHelper.MakeInParameter("@remark", DbType.String, 50, remark)
                                  };
            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);
        }
        /// <summary>
        /// 修改节目加锁
        /// </summary>
        /// <param name="id">节目ID</param>
        /// <param name="lockPassword">节目密码</param>
        /// <param name="connection">数据库连接</param>
        /// <returns></returns>
        public bool ModifyProgramLock(string id, string lockPassword, DbConnection connection)
        {
            // Stores the lock value in the bak7 column, which the finders map to Bak7 and which
            // Add and Modify write from the model, so a later Modify replaces it with whatever
            // model.Bak7 holds.
            string strSql = "update program set Bak7 = @lockPassword where id = @id";
            DbParameter[] parameters ={
                DbHelper.MakeInParameter("@id", DbType.String, 50, id),
                DbHelper.MakeInParameter("@lockPassword", DbType.String, 50, lockPassword)  };
            // True only when exactly one program row is updated; an unknown id gives false.
            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);
        }
        /// <summary>
        /// 根据节目id查询加锁密码
        /// </summary>
        /// <param name="id">节目id</param>
        /// <param name="connection">数据库连接</param>
        /// <returns></returns>
        public string GetProgramLockById(string id, DbConnection connection)
        {
            // Reads back the bak7 value that ModifyProgramLock writes.
            string strSql = "select Bak7 from program where id = @id";
            DbParameter[] parameters ={
                DbHelper.MakeInParameter("@id", DbType.String, 50, id)
            };
            object result= DbHelper.ExecuteScalar(connection, CommandType.Text, PrepareSql(strSql),parameters);
            // ExecuteScalar gives null when no program has the id, which returns an empty string;
            // a database null in bak7 also becomes an empty string through ToString, so the two
            // cases cannot be told apart.
            if(result==null) return "";
            else return result.ToString();
        }
        #endregion
    }
}
