/*
 * Stores a template's text content as ordered chunks of up to 2000 characters in template_content,
 * one row per chunk, keyed by templateId. Add splits the text and numbers the chunks, Find joins
 * them back in that order, and Delete removes them all. Add never removes existing chunks, so
 * replacing content means calling Delete before Add. Otherwise Find returns the old and new sets
 * joined.
 */
using System;
using System.Collections.Generic;
using System.Text;
using RendaDex.Media.Model.DB;
using System.Data;
using DbHelper = RendaDex.DBUtility.DbHelper;
using System.Data.Common;
using RendaDex.Media.IDAO;

namespace RendaDex.Media.DBDAO
{
    public class ProgramTemplateContentDAO : BaseDAO, IProgramTemplateContentDAO
    {

        #region IProgramTemplateContentDAO 成员

        /// <summary>
        /// content must not be null. An empty string makes no chunks, inserts nothing and returns
        /// true.
        /// </summary>
        public bool Add(string programId, string content, DbConnection connection)
        {
            List<string> content_list = new List<string>();
            // Example: 4500 characters give chunks of 2000, 2000 and 500, stored with order 0, 1
            // and 2. The last chunk takes whatever remains.
            for (int i = 0; i < content.Length; i += 2000)
            {
                int sub_length = 2000;
                if (i + 2000 > content.Length)
                    sub_length = content.Length - i;
                content_list.Add(content.Substring(i, sub_length));
            }
            // 收集的返回数值
            bool ret = true;
            //遍历每一个分割的文本
            for (var i = 0; i < content_list.Count; i++)
            {
                // Each chunk gets its own id. The chunks of one template share only templateId.
                string contentId = NewID();
                StringBuilder sb = new StringBuilder();
                sb.Append("insert into template_content(");
                sb.Append("id,templateId,[order],content,remark");
                sb.Append(")");
                sb.Append(" values(");
                sb.Append("@id,@templateId,@order,@content,@remark");
                sb.Append(")");
                DbParameter[] paramters = new DbParameter[]
                    {
                        DbHelper.MakeInParameter("@id",DbType.String,50,contentId),
                        DbHelper.MakeInParameter("@templateId", DbType.String, 50, programId),
                        DbHelper.MakeInParameter("@order", DbType.Int32, 50, i),
                        DbHelper.MakeInParameter("@content",DbType.String,50,content_list[i]),
                        DbHelper.MakeInParameter("@remark",DbType.String,50,string.Empty)
                    };
                PrepareSql(sb);
                int rows = DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sb), paramters);
                // Every chunk is inserted even after an earlier failure. The result is true only
                // if each insert affected exactly one row.
                ret = ret && rows == 1;
            }
            return ret;
        }

        /// <summary>
        /// Returns an empty string when the template has no chunks.
        /// </summary>
        public string Find(string programId, DbConnection connection)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("select id,templateId,[order],content,remark");
            sb.Append(" from template_content");
            // Ordering by the chunk number restores the split order from Add.
            sb.Append(" where templateId=@templateId order by [order]");
            DbParameter[] parameters = new DbParameter[]{
                DbHelper.MakeInParameter("@templateId",DbType.String,50,programId)
            };
            StringBuilder content = new StringBuilder(string.Empty);
            using (DbDataReader reader = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(sb), parameters))
            {
                while (reader.Read())
                {
                    content.Append(reader["content"].ToString());
                }
            }
            return content.ToString();
        }

        public bool Delete(string programId, DbConnection connection)
        {
            string sql = "delete from template_content  where templateId=@templateId";

            DbParameter[] parameters = new DbParameter[]
            {
                 DbHelper.MakeInParameter("@templateId",DbType.String,50,programId)
            };
            int row=DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(sql), parameters);
            // Returns false when the template had no chunks, even though the call did not fail.
            return 0 < row;
          }

        #endregion

    }
}
