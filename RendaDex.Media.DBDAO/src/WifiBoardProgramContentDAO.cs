/*
 * Keeps each program's content record in wifiboardprogram_content, keyed by a string program id.
 * Add writes the content, thumbnail bytes and category name. GetContent reads the content text
 * back, and Delete removes the records. Each method runs one statement through DbHelper on the
 * caller's connection, after the null checks each one makes on its own input.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using RendaDex.Media.IDAO;
using RendaDex.Media.Model;
using RendaDex.Media.Model.DB;
using RendaDex.DBUtility;

namespace RendaDex.Media.DBDAO
{
    public class WifiboardProgramContentDAO : BaseDAO, IWifiBoardProgramContent
    {
        /// <summary>
        /// 从数据库中删除一个文档（物理删除）
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        public int Delete(System.Data.Common.DbConnection conn, WifiBoardProgramContent m)
        {
            if (m == null) return 0;

            string sql = "DELETE FROM wifiboardprogram_content WHERE programid " + "=@id";
            // Every row with this program id is removed, not just the first.
            DbParameter id = DbHelper.MakeInParameter("@id", DbType.String, 0, m.programid);

            return DbHelper.ExecuteNonQuery(conn, CommandType.Text, sql, id);
        }

        /// <summary>
        /// 根据节目编号，取得节目内容
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public WifiBoardProgramContent GetContent(DbConnection conn, string programid)
        {
            if (string.IsNullOrEmpty(programid)) return null;

            string sql = "SELECT t.content FROM wifiboardprogram_content t WHERE t.programid" + "=@id";
            DbParameter id = DbHelper.MakeInParameter("@id", DbType.String, 255, programid);

            // When no row matches or the stored content is NULL, the scalar is not a string, so
            // content becomes null.
            string content = DbHelper.ExecuteScalar(conn, CommandType.Text, sql, id) as string;

            // Only content is filled; programid and the other fields keep their defaults, so
            // callers must keep the id they passed in.
            WifiBoardProgramContent m = new WifiBoardProgramContent()
            {
                content = content,
            };
            return m;
        }

        public int Add(System.Data.Common.DbConnection conn, WifiBoardProgramContent m)
        {
            if (m == null || string.IsNullOrEmpty(m.programid)) return 0;

            StringBuilder sbsql = new StringBuilder("INSERT INTO wifiboardprogram_content (programid,content,thumbnail,categoryname)");
            sbsql.Append("VALUES ( @pid, @content, @thumbnail, @categoryname)");
            DbParameter pid = RendaDex.DBUtility.DbHelper.MakeInParameter("@pid", DbType.String, 255, m.programid);
            DbParameter contentp = RendaDex.DBUtility.DbHelper.MakeInParameter("@content", DbType.String, 255, m.content);
            // The thumbnail is sent as binary bytes, while the other three values go as strings.
            DbParameter thumbnailp = RendaDex.DBUtility.DbHelper.MakeInParameter("@thumbnail", DbType.Binary, 1024, m.thumbnail);
            DbParameter categoryname = RendaDex.DBUtility.DbHelper.MakeInParameter("@categoryname", DbType.String, 1024, m.categoryname);

            return DbHelper.ExecuteNonQuery(conn, CommandType.Text, sbsql.ToString(), pid, contentp, thumbnailp, categoryname);
        }
    }

}
