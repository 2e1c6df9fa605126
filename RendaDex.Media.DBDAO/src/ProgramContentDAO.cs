/*
 * Stores a program's content as an ordered series of rows in program_content, each holding at most
 * 50000 characters, and rebuilds it by reading the rows back. Add splits and inserts, Find joins
 * the rows by their order column, and Delete removes all rows of a program.
 */
using System;
using System.Text;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Collections.Generic;
using RendaDex.DBUtility;
using RendaDex.Media.IDAO;
using RendaDex.Media.Model;


namespace RendaDex.Media.DBDAO
{
    public class ProgramContentDAO : BaseDAO, IProgramContentDAO
    {

        private readonly int content_Block = 50000;
        //插入节目内容
        public Boolean Add(String programId, String content, DbConnection connection)
        {
            // The string is cut into content_Block-sized pieces, with the last one shorter: 120000
            // characters give pieces of 50000, 50000 and 20000 with order 0, 1 and 2. Empty
            // content gives no pieces, so nothing is inserted and Add returns true.
            List<String> contents = new List<String>();
            for (int i = 0; i < content.Length; i += content_Block)
            {
                int length = content_Block;
                if (i + content_Block > content.Length)
                {
                    length = content.Length - i;
                }
                contents.Add(content.Substring(i, length));
            }

            Boolean success = true;
            for (int i = 0; i < contents.Count; i++)
            {
                String id = this.NewID();
                StringBuilder strSql = new StringBuilder();
                strSql.Append("insert into program_content(");
                strSql.Append("id,programId,[order],content,remark");
                strSql.Append(")");
                strSql.Append(" values(");
                strSql.Append("@id,@programId,@order,@content,@remark");
                strSql.Append(")");
                DbParameter[] parms ={
                             DbHelper.MakeInParameter("@id",DbType.String,50,id),
                             DbHelper.MakeInParameter("@programId",DbType.String,50,programId),
                             DbHelper.MakeInParameter("@order",DbType.Int32,50,i),
                             DbHelper.MakeInParameter("@content",DbType.String,content_Block,contents[i]),
                             DbHelper.MakeInParameter("@remark",DbType.String,50,"")
                         };
                PrepareSql(strSql);
                int rows = DbHelper.ExecuteNonQuery(connection, CommandType.Text, this.PrepareSql(strSql), parms);
                // A failed insert doesn't stop the loop; later pieces are still inserted and only
                // the returned flag shows the failure.
                success = success && rows==1;
            }
            return success;
        }

        //查询节目内容
        public String Find(String programId, DbConnection connection)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,programId,[order],content,remark");
            strSql.Append(" from program_content");
            strSql.Append(" where programId=@programId order by [order]");
            DbParameter[] parms ={
                             DbHelper.MakeInParameter("@programId",DbType.String,50,programId)
                         };
            StringBuilder programContent = new StringBuilder(string.Empty);
            using (DbDataReader dr = DbHelper.ExecuteReader(connection, CommandType.Text, PrepareSql(strSql), parms))
            {
                while (dr.Read())
                {
                    // Rows arrive ascending by order, so appending them restores the string Add
                    // split; a program with no rows gives an empty string.
                    programContent.Append(dr["content"].ToString());
                }
            }
            return programContent.ToString();
        }
           public Boolean Delete(String programId, DbConnection connection)
        {
            string strSql = "delete from program_content  where programId=@programId";
            DbParameter[] parms ={
                             DbHelper.MakeInParameter("@programId",DbType.String,50,programId)
                         };
            // True when at least one row was removed, so deleting a program that has no content
            // returns false.
            return DbHelper.ExecuteNonQuery(connection, CommandType.Text, PrepareSql(strSql), parms) > 0;
        }
    }
}
