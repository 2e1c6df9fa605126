/*
 * Data access for LED programs, kept in `led_program`, and for their content text, kept in
 * `led_program_content`. Every method runs parameterized SQL through PrepareSql and DbHelper on
 * the connection the caller passes in; the methods share no state. Content is stored as numbered
 * chunks of at most 2000 characters: AddProgramContent splits and inserts them, FindProgramContent
 * joins them back in `order` sequence, and DeleteProgramContent removes them. Deleting a program
 * does not touch its content rows.
 */
using System.Data;
using System.Text;
using System.Data.Common;
using System.Collections.Generic;

using RendaDex.Media.Model.DB;
using RendaDex.DBUtility;

namespace RendaDex.Media.DBDAO
{
    public class LEDProgramDAO : BaseDAO , RendaDex.Media.IDAO.ILEDProgramDAO
    {
        #region ILEDProgramDAO 成员

        /// <summary>
        /// 添加led节目
        /// </summary>
        /// <param name="model">主键可以为空</param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public string Add(LEDProgramModel model, DbConnection connection)
        {
            model.Id = NewID();
           

            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into led_program (");
            strSql.Append("id,name,type,createTime,modifyTime,createUserId,modifyUserId,categoryId");
            strSql.Append(")");
            strSql.Append(" values(");
            strSql.Append("@id,@name,@type,@createTime,@modifyTime,@createUserId,@modifyUserId,@categoryId");
            strSql.Append(")");

            DbParameter[] parameters = 
            {
                DbHelper.MakeInParameter("@id", System.Data.DbType.String, 64, model.Id),
				DbHelper.MakeInParameter("@name", System.Data.DbType.String, 128,model.Name),
				DbHelper.MakeInParameter("@type", System.Data.DbType.String, 20, model.Type) ,
				DbHelper.MakeInParameter("@createTime", System.Data.DbType.DateTime, 50,model.CreateTime) ,
				DbHelper.MakeInParameter("@modifyTime", System.Data.DbType.DateTime, 50, model.ModifyTime),
				DbHelper.MakeInParameter("@createUserId", System.Data.DbType.String, 50,model.CreateUserId),
			    DbHelper.MakeInParameter("@modifyUserId", System.Data.DbType.String, 50,model.ModifyUserId),
                DbHelper.MakeInParameter("@categoryId", System.Data.DbType.String, 64, model.CategoryId)
            };

            int result = DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);

            if (result == 1)
                return model.Id;
            else
                return string.Empty;
        }


        /// <summary>
        /// Returns the program with this id, or null when none exists. A null createTime or
        /// modifyTime makes DateTime.Parse throw.
        /// </summary>
        public LEDProgramModel FindById(string id, DbConnection connection)
        {
            string strSql = "select id,name,type,createUserId,modifyUserId,createTime,modifyTime,categoryId from led_program where id = @id";

            DbParameter[] parameters = 
            {
                DbHelper.MakeInParameter("@id", System.Data.DbType.String, 64, id)
            };

            LEDProgramModel model = null;
            using (DbDataReader r = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), parameters))
            {
                if (r.Read())
                {
                    model = new LEDProgramModel();
                    model.Id = r["id"].ToString();
                    model.Name = r["name"].ToString();
                    model.Type = r["type"].ToString();
                    model.CreateUserId = r["createUserId"].ToString();
                    model.ModifyUserId = r["modifyUserId"].ToString();
                    model.CreateTime = System.DateTime.Parse(r["createTime"].ToString());
                    model.ModifyTime = System.DateTime.Parse(r["modifyTime"].ToString());
                    model.CategoryId = r["categoryId"].ToString();
                }
            }

            return model;


        }

        /// <summary>
        /// Reads every program row with no filter and no ordering. Returns an empty list when the
        /// table is empty.
        /// </summary>
        public List<LEDProgramModel> FindAll(DbConnection connection)
        {
            string strSql = "select id,name,type,createUserId,modifyUserId,createTime,modifyTime,categoryId from led_program ";

            List<LEDProgramModel> modelList = new List<LEDProgramModel>();
            using (DbDataReader r = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql)))
            {
                while (r.Read())
                {
                    LEDProgramModel model = new LEDProgramModel();
                    model.Id = r["id"].ToString();
                    model.Name = r["name"].ToString();
                    model.Type = r["type"].ToString();
                    model.CreateUserId = r["createUserId"].ToString();
                    model.ModifyUserId = r["modifyUserId"].ToString();
                    model.CreateTime = System.DateTime.Parse(r["createTime"].ToString());
                    model.ModifyTime = System.DateTime.Parse(r["modifyTime"].ToString());
                    model.CategoryId = r["categoryId"].ToString();

                    modelList.Add(model);
                }
            }

            return modelList;
        }


        /// <summary>
        /// Matches the name exactly and returns a list, because names are not assumed to be unique.
        /// </summary>
        public List<LEDProgramModel> FindByName(string name, DbConnection connection)
        {
            string strSql = "select id,name,type,createUserId,modifyUserId,createTime,modifyTime,categoryId from led_program where name = @name";

            DbParameter[] parameters = 
            {
                DbHelper.MakeInParameter("@name", System.Data.DbType.String, 128, name)
            };

            List<LEDProgramModel> modelList = new List<LEDProgramModel>();
            using (DbDataReader r = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), parameters))
            {
                while (r.Read())
                {
                    LEDProgramModel model = new LEDProgramModel();
                    model.Id = r["id"].ToString();
                    model.Name = r["name"].ToString();
                    model.Type = r["type"].ToString();
                    model.CreateUserId = r["createUserId"].ToString();
                    model.ModifyUserId = r["modifyUserId"].ToString();
                    model.CreateTime = System.DateTime.Parse(r["createTime"].ToString());
                    model.ModifyTime = System.DateTime.Parse(r["modifyTime"].ToString());
                    model.CategoryId = r["categoryId"].ToString();

                    modelList.Add(model);
                }
            }

            return modelList;



        }
        /// <summary>
        /// Overwrites all columns, including createTime and createUserId, with the model's values.
        /// The caller must therefore supply the original creation data, or it is replaced. Returns
        /// true only when exactly one row changes.
        /// </summary>
        public bool Modify(LEDProgramModel model, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update led_program set ");
            strSql.Append("name=@name,type=@type,createTime=@createTime,modifyTime=@modifyTime,createUserId=@createUserId, ");
            strSql.Append("modifyUserId=@modifyUserId,categoryId=@categoryId ");
            strSql.Append("where id = @id ");

            DbParameter[] parameters = 
            {
                DbHelper.MakeInParameter("@id", System.Data.DbType.String, 64, model.Id),
				DbHelper.MakeInParameter("@name", System.Data.DbType.String, 128,model.Name),
				DbHelper.MakeInParameter("@type", System.Data.DbType.String, 20, model.Type) ,
				DbHelper.MakeInParameter("@createTime", System.Data.DbType.DateTime, 50,model.CreateTime) ,
				DbHelper.MakeInParameter("@modifyTime", System.Data.DbType.DateTime, 50, model.ModifyTime),
				DbHelper.MakeInParameter("@createUserId", System.Data.DbType.String, 50,model.CreateUserId),
			    DbHelper.MakeInParameter("@modifyUserId", System.Data.DbType.String, 50,model.ModifyUserId),
                DbHelper.MakeInParameter("@categoryId", System.Data.DbType.String, 64, model.CategoryId)
            };

            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);
        }


        /// <summary>
        /// Removes only the led_program row. Content chunks need a separate call to
        /// DeleteProgramContent.
        /// </summary>
        public bool Delete(string id, DbConnection connection)
        {
            string strSql = "delete from led_program where id = @id";

            DbParameter[] parameters = 
            {
                DbHelper.MakeInParameter("@id", System.Data.DbType.String, 64, id)
            };

            return 1 == DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);

        }


        /// <summary>
        /// Splits content into 2000-character chunks and inserts one row per chunk, with its index
        /// as `order`. For example, 4500 characters give chunks 0 and 1 of 2000 characters each and
        /// chunk 2 of 500.
        /// </summary>
        public bool AddProgramContent(string programId, string content, DbConnection connection)
        {
            

            List<string> contentList = new List<string>();
            // Empty content produces no chunks and no rows, yet the method still returns true.
            // Null content throws when Length is read.
            for (int i = 0; i < content.Length; i = i + 2000)
            {
                int length = 2000;
                // Only the last chunk can be shorter. In the 4500 example, at i = 4000 the length
                // becomes 4500 − 4000 = 500.
                if ((i + 2000) > content.Length)
                    length = content.Length - i ;
                contentList.Add(content.Substring(i,length));
            }

            // New rows are added next to any existing rows for this program. FindProgramContent
            // concatenates every row, so old content must be removed with DeleteProgramContent
            // before it is stored again.
            for (int i = 0; i < contentList.Count; i++)
            {
                string newId = NewID();
                StringBuilder strSql = new StringBuilder();
                strSql.Append("insert into led_program_content(");
                strSql.Append("id,programId,[order],content,remark");
                strSql.Append(")");
                strSql.Append(" values(");
                strSql.Append("@id,@programId,@order,@content,@remark");
                strSql.Append(")");

                DbParameter[] parameters = 
                {
                    DbHelper.MakeInParameter("@id", System.Data.DbType.String, 50, newId),
				    DbHelper.MakeInParameter("@programId", System.Data.DbType.String, 50,programId),
				    DbHelper.MakeInParameter("@order", System.Data.DbType.Int32, 50, i) ,
				    DbHelper.MakeInParameter("@content", System.Data.DbType.String, 50,contentList[i]) ,
				    DbHelper.MakeInParameter("@remark", System.Data.DbType.String, 50, "")
                };

                // The affected-row count of each insert is ignored, so the method returns true
                // unless an exception is thrown.
                DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);
            }

            

            return true;
        }

        /// <summary>
        /// Joins every chunk of the program in ascending `order` to rebuild the stored text.
        /// Returns an empty string when the program has no content rows.
        /// </summary>
        public string FindProgramContent(string programId, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,programId,[order],content,remark");
            strSql.Append(" from led_program_content");
            strSql.Append(" where programId=@programId order by [order]");

            DbParameter[] parameters = 
            {
                DbHelper.MakeInParameter("@programId",System.Data.DbType.String,50,programId)
            };

            StringBuilder strContent = new StringBuilder(string.Empty);
            using (DbDataReader r = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), parameters))
            {
                while (r.Read())
                {
                    strContent.Append(r["content"].ToString());
                }
            }
            return strContent.ToString();
        }

        /// <summary>
        /// Returns false when the program had no content rows, which does not mean the delete
        /// failed.
        /// </summary>
        public bool DeleteProgramContent(string programId, DbConnection connection)
        {
            string strSql = "delete from led_program_content  where programId=@programId";

            DbParameter[] parameters = 
            {
                DbHelper.MakeInParameter("@programId", System.Data.DbType.String, 50,programId)
            };

            return 0 < DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parameters);
        }
        #endregion
    }
}
