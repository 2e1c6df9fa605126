/*
 * Reads and writes rows of the template table through a DbConnection supplied by the caller,
 * turning each row into a ProgramModel. Every statement goes through PrepareSql from BaseDAO
 * before DbHelper runs it with named parameters, so query text and values never mix except for the
 * validated sort column in PageFind. The read methods left-join category so each model also
 * carries its category name, and each repeats the same column-to-property mapping. Inserts take a
 * new id from NewID and hand it back, deletes report success only when one row changed, and state
 * filtering is driven by letter flags in a string. The class has no fields, so each call depends
 * only on its arguments and the connection passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using RendaDex.Media.Model.DB;
using RendaDex.DBUtility;
using RendaDex.Media.IDAO;
using System.Data.Common;

namespace RendaDex.Media.DBDAO
{
    /// <summary>
    /// Relies on BaseDAO for NewID and PrepareSql; the IProgramTemplateDAO members are all
    /// implemented here against the template and category tables.
    /// </summary>
    public class ProgramTemplateDAO : BaseDAO, IProgramTemplateDAO
    {
       
        /// <summary>
        /// Returns true only when exactly one row was deleted; an unknown id affects 0 rows and
        /// gives false, and a count above one would also give false even though rows were removed.
        /// </summary>
        public bool DeleteTemplate(string id, DbConnection connection)
        {
            string sql = "delete from template where id=@id";
            DbParameter[] parms ={
                                    DbHelper.MakeInParameter("@id", System.Data.DbType.String,50,id)
                                   };
            // The row count from ExecuteNonQuery is the only signal of success; no exception is
            // raised here for a missing id.
            int iRet = DbHelper.ExecuteNonQuery(connection, System.Data.CommandType.Text, PrepareSql(sql), parms);
            return iRet == 1;
        }

        /// <summary>
        /// Inserts the model under a freshly generated id, ignoring any Id already on the model,
        /// and returns that id when exactly one row was inserted or String.Empty otherwise, so
        /// callers test for an empty string rather than null.
        /// </summary>
        public string AddTemplate(ProgramModel model, DbConnection connection)
        {
            // The id is made before the insert so the same value can be bound as @id and returned
            // without reading the row back.
            string uuid = NewID();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into template(");
            // The column list, the placeholder list below and the parameter array must stay in
            // step; adding a column means changing all three.
            strSql.Append("id,name,state,bak0,bak1,bak2,bak3,bak4,bak5,bak6,bak7,bak8,bak9,remark,createTime,modifyTime,createUserId,modifyUserId,categoryId");
            strSql.Append(")");
            strSql.Append(" values(");
            strSql.Append("@id,@name,@state,@bak0,@bak1,@bak2,@bak3,@bak4,@bak5,@bak6,@bak7,@bak8,@bak9,@remark,@createTime,@modifyTime,@createUserId,@modifyUserId,@categoryId");
            strSql.Append(")");
            // Text values are declared with size 50, except categoryId with 64; createTime and
            // modifyTime are bound as DateTime values from the model.
            DbParameter[] parms ={
                                     DbHelper.MakeInParameter("@id",System.Data.DbType.String,50,uuid),
                                     DbHelper.MakeInParameter("@name",System.Data.DbType.String,50,model.Name),
                                     DbHelper.MakeInParameter("@state",System.Data.DbType.String,50,model.State),
                                     DbHelper.MakeInParameter("@bak0",System.Data.DbType.String,50,model.Bak0),
                                     DbHelper.MakeInParameter("@bak1",System.Data.DbType.String,50,model.Bak1),
                                     DbHelper.MakeInParameter("@bak2",System.Data.DbType.String,50,model.Bak2),
                                     DbHelper.MakeInParameter("@bak3",System.Data.DbType.String,50,model.Bak3),
                                     DbHelper.MakeInParameter("@bak4",System.Data.DbType.String,50,model.Bak4),
                                     DbHelper.MakeInParameter("@bak5",System.Data.DbType.String,50,model.Bak5),
                                     DbHelper.MakeInParameter("@bak6",System.Data.DbType.String,50,model.Bak6),
                                     DbHelper.MakeInParameter("@bak7",System.Data.DbType.String,50,model.Bak7),
                                     DbHelper.MakeInParameter("@bak8",System.Data.DbType.String,50,model.Bak8),
                                     DbHelper.MakeInParameter("@bak9",System.Data.DbType.String,50,model.Bak9),
                                     DbHelper.MakeInParameter("@remark",System.Data.DbType.String,50,model.Remark),
                                     DbHelper.MakeInParameter("@createTime",System.Data.DbType.DateTime,50,model.CreateTime),
                                     DbHelper.MakeInParameter("@modifyTime",System.Data.DbType.DateTime,50,model.ModifyTime),
                                     DbHelper.MakeInParameter("@createUserId",System.Data.DbType.String,50,model.CreateUserId),
                                     DbHelper.MakeInParameter("@modifyUserId",System.Data.DbType.String,50,model.ModifyUserId),
                                     DbHelper.MakeInParameter("@categoryId",System.Data.DbType.String,64,model.CategoryId)
                                 };
            int iRet = DbHelper.ExecuteNonQuery(connection, System.Data.CommandType.Text, PrepareSql(strSql), parms);
            // The equality check makes a zero-row insert look the same to the caller as any other
            // failure: an empty string.
            return iRet == 1 ? uuid : String.Empty;
        }

        /// <summary>
        /// The state argument is a set of single-letter flags: each of "n", "l" and "i" it contains
        /// adds one match on p.state. Contains is case-sensitive, so "N" matches nothing.
        /// </summary>
        public IList<ProgramModel> FindTemplateByState(string state, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            // c.id is aliased as Cid so the mapping below can read the joined category's own id
            // separately from the template's categoryId column.
            strSql.Append("select p.*,c.name as categoryName, c.id as Cid from template as p ");
            strSql.Append(" left join category as c "); 
            strSql.Append(" on p.categoryId=c.id "); 

            // A null state skips filtering entirely and every template is returned.
            if (state != null)
            {
                List<string> whereStrList = new List<string>();
                if (state.Contains("n")) whereStrList.Add("p.state=@Normal");
                if (state.Contains("l")) whereStrList.Add("p.state=@Linked");
                if (state.Contains("i")) whereStrList.Add("p.state=@Interation");
                // For "ni" this yields where (p.state=@Normal or p.state=@Interation). An empty
                // string, or one with none of the three letters, adds no where clause and so also
                // returns every template.
                if (whereStrList.Count > 0) strSql.Append(" where (" + string.Join(" or ", whereStrList.ToArray()) + ")");
            }

            // All three parameters are bound on every call, even when the where clause uses none
            // of them; their values are the literal state codes the clauses compare against.
            DbParameter[] parms ={
                                    DbHelper.MakeInParameter("@Normal", System.Data.DbType.String, 64, "n"),
                                    DbHelper.MakeInParameter("@Linked", System.Data.DbType.String, 64, "l"),
                                    DbHelper.MakeInParameter("@Interation", System.Data.DbType.String, 64, "i")
                                 };
            IList<ProgramModel> programTemplateList = new List<ProgramModel>();
            // The using block disposes the reader once all rows are consumed, before the list is
            // returned.
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, System.Data.CommandType.Text, PrepareSql(strSql), parms))
            {
                while (reader.Read())
                {
                    ProgramModel programTemplateModel = new ProgramModel();
                    // A NULL column comes back as DBNull, whose ToString is an empty string, so
                    // missing text fields become empty strings rather than null.
                    programTemplateModel.Id = reader["id"].ToString();
                    programTemplateModel.Name = reader["name"].ToString();
                    programTemplateModel.State = reader["state"].ToString();
                    programTemplateModel.Bak0 = reader["bak0"].ToString();
                    programTemplateModel.Bak1 = reader["bak1"].ToString();
                    programTemplateModel.Bak2 = reader["bak2"].ToString();
                    programTemplateModel.Bak3 = reader["bak3"].ToString();
                    programTemplateModel.Bak4 = reader["bak4"].ToString();
                    programTemplateModel.Bak5 = reader["bak5"].ToString();
                    programTemplateModel.Bak6 = reader["bak6"].ToString();
                    programTemplateModel.Bak7 = reader["bak7"].ToString();
                    programTemplateModel.Bak8 = reader["bak8"].ToString();
                    programTemplateModel.Bak9 = reader["bak9"].ToString();
                    programTemplateModel.Remark = reader["remark"].ToString();
                    // A NULL createTime gives an empty string and is filled with the current local
                    // time instead of DateTime.MinValue; any other text goes through
                    // Convert.ToDateTime, which parses with the current culture and throws on text
                    // it cannot read.
                    programTemplateModel.CreateTime = String.IsNullOrEmpty(reader["createTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(reader["createTime"].ToString());
                    programTemplateModel.ModifyTime = String.IsNullOrEmpty(reader["modifyTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(reader["modifyTime"].ToString());
                    programTemplateModel.CreateUserId = reader["createUserId"].ToString();
                    programTemplateModel.ModifyUserId = reader["modifyUserId"].ToString();
                    // CategoryId comes from the joined category's id (Cid), not from the
                    // template's own categoryId, so a template whose categoryId has no matching
                    // category row gets an empty CategoryId here, while FindTemplateByName and
                    // FindTemplateById return the stored value.
                    programTemplateModel.CategoryId = reader["Cid"].ToString();
                    programTemplateModel.CategoryName = reader["categoryName"].ToString();
                    programTemplateList.Add(programTemplateModel);
                }
            }
            return programTemplateList;
        }

        /// <summary>
        /// Matches the name exactly; nothing limits the query to one row, so every template with
        /// that name is returned, and an empty list means none matched.
        /// </summary>
        public IList<ProgramModel> FindTemplateByName(string name, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select p.*,c.name as categoryName from template as p ");
            strSql.Append(" left join category as c ");
            strSql.Append(" on p.categoryId=c.id "); 
            // The name is bound as a parameter, so quotes or wildcards in it are matched literally
            // by the equality test.
            strSql.Append(" where p.name=@name");
            DbParameter[] parms ={
                                    DbHelper.MakeInParameter("@name", System.Data.DbType.String,50,name)
                                      
                                 };
            IList<ProgramModel> programTemplateList = new List<ProgramModel>();
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, System.Data.CommandType.Text, PrepareSql(strSql), parms))
            {
                while (reader.Read())
                {
                    ProgramModel programTemplateModel = new ProgramModel();
                    programTemplateModel.Id = reader["id"].ToString();
                    programTemplateModel.Name = reader["name"].ToString();
                    programTemplateModel.State = reader["state"].ToString();
                    programTemplateModel.Bak0 = reader["bak0"].ToString();
                    programTemplateModel.Bak1 = reader["bak1"].ToString();
                    programTemplateModel.Bak2 = reader["bak2"].ToString();
                    programTemplateModel.Bak3 = reader["bak3"].ToString();
                    programTemplateModel.Bak4 = reader["bak4"].ToString();
                    programTemplateModel.Bak5 = reader["bak5"].ToString();
                    programTemplateModel.Bak6 = reader["bak6"].ToString();
                    programTemplateModel.Bak7 = reader["bak7"].ToString();
                    programTemplateModel.Bak8 = reader["bak8"].ToString();
                    programTemplateModel.Bak9 = reader["bak9"].ToString();
                    programTemplateModel.Remark = reader["remark"].ToString();
                    programTemplateModel.CreateTime = String.IsNullOrEmpty(reader["createTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(reader["createTime"].ToString());
                    programTemplateModel.ModifyTime = String.IsNullOrEmpty(reader["modifyTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(reader["modifyTime"].ToString());
                    programTemplateModel.CreateUserId = reader["createUserId"].ToString();
                    programTemplateModel.ModifyUserId = reader["modifyUserId"].ToString();
                    // Here categoryId comes from the template row itself through p.*, so it is
                    // kept even when the left join finds no category and CategoryName is empty.
                    programTemplateModel.CategoryId = reader["categoryId"].ToString();
                    programTemplateModel.CategoryName = reader["categoryName"].ToString();
                    programTemplateList.Add(programTemplateModel);
                }
            }
            return programTemplateList;
        }

        /// <summary>
        /// Returns the template with the given id, or null when no row matches, so callers must
        /// check for null before using the result.
        /// </summary>
        public ProgramModel FindTemplateById(string id, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select p.*,c.name as categoryName from template as p ");
            strSql.Append(" left join category as c ");
            strSql.Append(" on p.categoryId=c.id "); 
            strSql.Append(" where p.id=@id");
            DbParameter[] parms ={
                                   DbHelper.MakeInParameter("@id", System.Data.DbType.String,50,id)
                                 };
            ProgramModel programTemplateModel = null;
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, System.Data.CommandType.Text, PrepareSql(strSql), parms))
            {
                // Only one Read is made; if more than one row shared the id, the rest would be
                // ignored.
                if (reader.Read())
                {
                    programTemplateModel = new ProgramModel();
                    programTemplateModel.Id = reader["id"].ToString();
                    programTemplateModel.Name = reader["name"].ToString();
                    programTemplateModel.State = reader["state"].ToString();
                    programTemplateModel.Bak0 = reader["bak0"].ToString();
                    programTemplateModel.Bak1 = reader["bak1"].ToString();
                    programTemplateModel.Bak2 = reader["bak2"].ToString();
                    programTemplateModel.Bak3 = reader["bak3"].ToString();
                    programTemplateModel.Bak4 = reader["bak4"].ToString();
                    programTemplateModel.Bak5 = reader["bak5"].ToString();
                    programTemplateModel.Bak6 = reader["bak6"].ToString();
                    programTemplateModel.Bak7 = reader["bak7"].ToString();
                    programTemplateModel.Bak8 = reader["bak8"].ToString();
                    programTemplateModel.Bak9 = reader["bak9"].ToString();
                    programTemplateModel.Remark = reader["remark"].ToString();
                    programTemplateModel.CreateTime = String.IsNullOrEmpty(reader["createTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(reader["createTime"].ToString());
                    programTemplateModel.ModifyTime = String.IsNullOrEmpty(reader["modifyTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(reader["modifyTime"].ToString());
                    programTemplateModel.CreateUserId = reader["createUserId"].ToString();
                    programTemplateModel.ModifyUserId = reader["modifyUserId"].ToString();
                    programTemplateModel.CategoryId = reader["categoryId"].ToString();
                    programTemplateModel.CategoryName = reader["categoryName"].ToString();
                }
            }
            return programTemplateModel;
        }
        //start表示第几个条目，limit表示要返回几个条目，sort排序对应的字段名，direction排序方向
        public IList<ProgramModel> PageFind(int start, int limit, string sort, string direction, DbConnection conn)
        {
            // The statement is built in three parts: the join, an optional order by, then the
            // limit clause, which must come last.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select p.*,c.name as categoryName from template as p ");
            strSql.Append(" left join category as c ");
            strSql.Append(" on p.categoryId=c.id "); 
            // The sort value is placed into the SQL text, not bound as a parameter, so it is only
            // used when it looks like a plain or dotted identifier: "p.name" or "createTime" pass,
            // while "name desc" or "name;" fail the pattern and the query runs with no order by,
            // leaving row order up to the database.
            if (!String.IsNullOrEmpty(sort) && Regex.IsMatch(sort, @"^[A-Za-z_][A-Za-z0-9_.]*$"))
            {
                // Direction is kept only when it is asc or desc, ignoring case and surrounding
                // spaces, so " DESC " becomes "DESC"; null or anything else becomes empty and the
                // order by falls back to ascending.
                string safeDirection = (direction != null && (direction.Trim().Equals("asc", StringComparison.OrdinalIgnoreCase) || direction.Trim().Equals("desc", StringComparison.OrdinalIgnoreCase))) ? direction.Trim() : String.Empty;
                strSql.Append(String.Format(" order by {0} {1}", sort, safeDirection));
            }
            // In this two-argument form the first value is an offset and the second a row count,
            // so start=20 and limit=10 return the 21st through 30th rows of the ordered result.
            strSql.Append(" limit @start,@limit");
            DbParameter[] parms ={
                                     DbHelper.MakeInParameter("@start",System.Data.DbType.Int32,10,start),
                                     DbHelper.MakeInParameter("@limit",System.Data.DbType.Int32,10,limit)
                                 };
            // A page past the last row yields an empty list, not an error.
            List<ProgramModel> programTemplateList = new List<ProgramModel>();
            using (DbDataReader reader = DbHelper.ExecuteReader(conn, System.Data.CommandType.Text, PrepareSql(strSql), parms))
            {
                while (reader.Read())
                {
                    ProgramModel programTemplateModel = new ProgramModel();
                    programTemplateModel.Id = reader["id"].ToString();
                    programTemplateModel.Name = reader["name"].ToString();
                    programTemplateModel.State = reader["state"].ToString();
                    programTemplateModel.Bak0 = reader["bak0"].ToString();
                    programTemplateModel.Bak1 = reader["bak1"].ToString();
                    programTemplateModel.Bak2 = reader["bak2"].ToString();
                    programTemplateModel.Bak3 = reader["bak3"].ToString();
                    programTemplateModel.Bak4 = reader["bak4"].ToString();
                    programTemplateModel.Bak5 = reader["bak5"].ToString();
                    programTemplateModel.Bak6 = reader["bak6"].ToString();
                    programTemplateModel.Bak7 = reader["bak7"].ToString();
                    programTemplateModel.Bak8 = reader["bak8"].ToString();
                    programTemplateModel.Bak9 = reader["bak9"].ToString();
                    programTemplateModel.Remark = reader["remark"].ToString();
                    programTemplateModel.CreateTime = String.IsNullOrEmpty(reader["createTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(reader["createTime"].ToString());
                    programTemplateModel.ModifyTime = String.IsNullOrEmpty(reader["modifyTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(reader["modifyTime"].ToString());
                    programTemplateModel.CreateUserId = reader["createUserId"].ToString();
                    programTemplateModel.ModifyUserId = reader["modifyUserId"].ToString();
                    // As in FindTemplateByName, CategoryId is the template's stored categoryId
                    // rather than the joined category id.
                    programTemplateModel.CategoryId = reader["categoryId"].ToString();
                    programTemplateModel.CategoryName = reader["categoryName"].ToString();
                    programTemplateList.Add(programTemplateModel);
                }
            }
            return programTemplateList;
        }

        /// <summary>
        /// Counts every template row with a non-null id, with no state filter; a total of 45 with
        /// limit 10 means PageFind start values 0, 10, 20, 30 and 40 cover every row.
        /// </summary>
        public int Count(DbConnection connection)
        {
            string sql = "select count(id) from template";
            Object ret = DbHelper.ExecuteScalar(connection, System.Data.CommandType.Text, PrepareSql(sql));
            // Convert.ToInt32 accepts whatever numeric type the provider returns for the count,
            // such as a 64-bit integer, and turns a null result into 0.
            return Convert.ToInt32(ret);
        }

        /// <summary>
        /// Filters and maps exactly like FindTemplateByState, including the letter flags, the
        /// fallback to every row when no flag is found, and CategoryId taken from Cid; a change to
        /// one should be mirrored in the other.
        /// </summary>
        public IList<ProgramModel> FindByState(string state, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select p.*,c.name as categoryName, c.id as Cid from template as p ");
            strSql.Append(" left join category as c ");
            strSql.Append(" on p.categoryId=c.id ");

            if (state != null)
            {
                List<string> whereStrList = new List<string>();
                if (state.Contains("n")) whereStrList.Add("p.state=@Normal");
                if (state.Contains("l")) whereStrList.Add("p.state=@Linked");
                if (state.Contains("i")) whereStrList.Add("p.state=@Interation");
                // The or-joined clause list is wrapped in parentheses so the filter stays one
                // group if further conditions are ever appended after it.
                if (whereStrList.Count > 0) strSql.Append(" where (" + string.Join(" or ", whereStrList.ToArray()) + ")");
            }

            DbParameter[] parms ={
                                    DbHelper.MakeInParameter("@Normal", System.Data.DbType.String, 64, "n"),
                                    DbHelper.MakeInParameter("@Linked", System.Data.DbType.String, 64, "l"),
                                    DbHelper.MakeInParameter("@Interation", System.Data.DbType.String, 64, "i")
                                 };
            IList<ProgramModel> programTemplateList = new List<ProgramModel>();
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, System.Data.CommandType.Text, PrepareSql(strSql), parms))
            {
                while (reader.Read())
                {
                    ProgramModel programTemplateModel = new ProgramModel();
                    programTemplateModel.Id = reader["id"].ToString();
                    programTemplateModel.Name = reader["name"].ToString();
                    programTemplateModel.State = reader["state"].ToString();
                    programTemplateModel.Bak0 = reader["bak0"].ToString();
                    programTemplateModel.Bak1 = reader["bak1"].ToString();
                    programTemplateModel.Bak2 = reader["bak2"].ToString();
                    programTemplateModel.Bak3 = reader["bak3"].ToString();
                    programTemplateModel.Bak4 = reader["bak4"].ToString();
                    programTemplateModel.Bak5 = reader["bak5"].ToString();
                    programTemplateModel.Bak6 = reader["bak6"].ToString();
                    programTemplateModel.Bak7 = reader["bak7"].ToString();
                    programTemplateModel.Bak8 = reader["bak8"].ToString();
                    programTemplateModel.Bak9 = reader["bak9"].ToString();
                    programTemplateModel.Remark = reader["remark"].ToString();
                    programTemplateModel.CreateTime = String.IsNullOrEmpty(reader["createTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(reader["createTime"].ToString());
                    programTemplateModel.ModifyTime = String.IsNullOrEmpty(reader["modifyTime"].ToString()) ? DateTime.Now : Convert.ToDateTime(reader["modifyTime"].ToString());
                    programTemplateModel.CreateUserId = reader["createUserId"].ToString();
                    programTemplateModel.ModifyUserId = reader["modifyUserId"].ToString();
                    // CategoryId is empty whenever the left join finds no category, even if the
                    // template row stores a categoryId.
                    programTemplateModel.CategoryId = reader["Cid"].ToString();
                    programTemplateModel.CategoryName = reader["categoryName"].ToString();
                    programTemplateList.Add(programTemplateModel);
                }
            }
            return programTemplateList;
        }
    }
}
