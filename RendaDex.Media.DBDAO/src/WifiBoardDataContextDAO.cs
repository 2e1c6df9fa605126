/*
 * Reads and writes data contexts in the wifiboarddatacontext table and binds them to boards by MAC
 * address through the wifiboard2datacontext link table. It also lists schema column comments and
 * creates or drops views. Every method runs its statement through DbHelper on a caller-supplied
 * DbConnection, and reads are mapped to model objects by BaseDAO's FillObject and FillCollection.
 * The row-writing methods return 0 without contacting the database when the model, its id or the
 * MAC they need is missing.
 */
using RendaDex.Media.IDAO;
using RendaDex.Media.Model;
using RendaDex.Media.Model.DB;
using RendaDex.DBUtility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;

namespace RendaDex.Media.DBDAO
{
    public class WifiBoardDataContextDAO : BaseDAO, IWifiboardDataContextDAO
    {
        #region IDocument 成员
        /// <summary>
        /// 批量 向数据库新增文档
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        public int  Add(DbConnection conn, IList<WifiBoardDataContext> list)
        {
            // With no items nothing runs, so the statement built below always holds at least one
            // value tuple.
            if (list == null || list.Count == 0)
            {
                return 0;
            }

            StringBuilder sb = new StringBuilder("INSERT INTO wifiboarddatacontext (name, content, catalog) VALUES ");
            int count = 0;
            List<DbParameter> prms = new List<DbParameter>();
            foreach (WifiBoardDataContext item in list)
            {
                // Parameter names are prefixed with the item index so every tuple has distinct
                // names. For example, the second item uses @1_name, @1_content and @1_catalog.
                DbParameter nameP = DbHelper.MakeInParameter(string.Format("@{0}_name",count), DbType.String, 255, item.name);
                DbParameter contentP = DbHelper.MakeInParameter(string.Format("@{0}_content", count), DbType.String, 10000, item.content);
                DbParameter catalogP = DbHelper.MakeInParameter(string.Format("@{0}_catalog", count), DbType.String, 255, item.catalog);
                sb.AppendFormat("({0},{1},{2}),",nameP.ParameterName,contentP.ParameterName,catalogP.ParameterName);
                prms.Add(nameP);
                prms.Add(contentP);
                prms.Add(catalogP);
                count++;
            }

            // Turns the trailing comma after the last tuple into a space; with two items the text
            // ends "(@1_name,@1_content,@1_catalog) ", and all items go out as one multi-row
            // INSERT.
            sb[sb.Length-1]=' ';
            return DbHelper.ExecuteNonQuery(conn, CommandType.Text, sb.ToString(), prms.ToArray());
        }

        /// <summary>
        /// 从数据库中删除一个文档（物理删除）
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        public int Delete(DbConnection conn, WifiBoardDataContext m)
        {
            if (m == null)
                return 0;

            StringBuilder sbSql = new StringBuilder("DELETE FROM wifiboarddatacontext WHERE ");
            DbParameter[] prms = null;

            // Only a context with an id is deleted, matched on id alone; without an id nothing
            // runs and 0 is returned.
            if (m.id != null)
            {
                sbSql.AppendFormat("id={0} ", m.id);
            }
            else
            {
                return 0;
            }

            return DbHelper.ExecuteNonQuery(conn, CommandType.Text, sbSql.ToString(), prms);
        }

        /// <summary>
        /// 更新某个内容对象
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        public int Update(DbConnection conn, WifiBoardDataContext m)
        {
            if (m == null || m.id == null)
                return 0;

            StringBuilder sb = new StringBuilder("UPDATE wifiboarddatacontext SET ");
            // modifytime is written as a literal taken from the application's local clock,
            // formatted as year-month-day hours:minutes:seconds, not from the database clock.
            sb.AppendFormat("name=@name, catalog=@catalog, content=@content, modifytime='{0}' WHERE id=@id",
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            DbParameter[] prms = new DbParameter[]{
                RendaDex.DBUtility.DbHelper.MakeInParameter("@id", DbType.Int32, 11, m.id),
                DbHelper.MakeInParameter("@name", DbType.String, 255, m.name),
                DbHelper.MakeInParameter("@catalog", DbType.String, 255, m.catalog),
                DbHelper.MakeInParameter("@content", DbType.String, 10000, m.content)
            };

            return DbHelper.ExecuteNonQuery(conn, CommandType.Text, sb.ToString(), prms);
        }

        /// <summary>
        /// 更新某个内容对象
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        public int Rename(DbConnection conn, WifiBoardDataContext m)
        {
            if (m == null || m.id == null)
                return 0;

            StringBuilder sb = new StringBuilder("UPDATE wifiboarddatacontext SET ");
            // Unlike Update, only name and modifytime change; content and catalog keep their
            // stored values.
            sb.AppendFormat("name=@name, modifytime='{0}' WHERE id=@id", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            DbParameter[] prms = new DbParameter[]{
                RendaDex.DBUtility.DbHelper.MakeInParameter("@id", DbType.Int32, 11, m.id.Value),
                DbHelper.MakeInParameter("@name", DbType.String, 255, m.name),
            };

            return DbHelper.ExecuteNonQuery(conn, CommandType.Text, sb.ToString(), prms);
        }

        public int BindDatacontextToBoard(DbConnection conn, string mac, WifiBoardDataContext dt)
        {
            if(dt == null || dt.id == null || string.IsNullOrEmpty(mac))
                return 0;

            // REPLACE inserts the row after first deleting any existing row that collides with it
            // on a primary or unique key, so re-binding does not raise a duplicate-key error.
            string sql = "REPLACE INTO wifiboard2datacontext (mac,datacontextid) VALUES (@mac, @id)";
            DbParameter[] prms = new DbParameter[]{
                DbHelper.MakeInParameter("@mac", DbType.String, 50, mac),
                DbHelper.MakeInParameter("@id", DbType.Int32, 11, dt.id)
            };
            return DbHelper.ExecuteNonQuery(conn, CommandType.Text, sql, prms);
        }

        public int RemoveBind(DbConnection conn, string mac)
        {
            if (string.IsNullOrEmpty(mac))
                return 0;

            // Removes every binding row for this MAC, whichever data contexts they point at.
            string sql = "DELETE FROM wifiboard2datacontext WHERE mac = @mac";
            return DbHelper.ExecuteNonQuery(conn, CommandType.Text, sql, 
                new DbParameter[]{
                    DbHelper.MakeInParameter("@mac", DbType.String, 50, mac)});
        }

        /// <summary>
        /// 根据内容编号查询相应的内容
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public WifiBoardDataContext Get(DbConnection conn, long id)
        {
            string sql = string.Format("SELECT * FROM wifiboarddatacontext WHERE id={0}",id);

            // The reader is disposed when the using statement ends, after FillObject has mapped
            // it.
            using (DbDataReader dr = DbHelper.ExecuteReader(conn,CommandType.Text, sql))
                return FillObject<WifiBoardDataContext>(dr);
        }

        /// <summary>
        /// 查询数据库中所有内容
        /// </summary>
        /// <returns></returns>
        public IList<WifiBoardDataContext> GetAll(DbConnection conn)
        {
            string sql = " SELECT * FROM wifiboarddatacontext";
            return FillCollection<WifiBoardDataContext>(conn, CommandType.Text, sql, new DbParameter[] { });
        }

        public IList<WifiBoardDataContext> Get(DbConnection conn, string mac)
        {
            StringBuilder sb = new StringBuilder("SELECT wdt.* FROM wifiboarddatacontext wdt JOIN wifiboard2datacontext w2t ON wdt.id = w2t.datacontextid");
            // With a MAC, LIMIT 1 caps the result at one context; with a null or empty MAC no
            // filter is added, and every bound context is returned once per binding row.
            if (!string.IsNullOrEmpty(mac))
                sb.Append(" WHERE w2t.mac=@mac LIMIT 1");
            var prms = DbHelper.MakeInParameter("@mac", DbType.String, 255, mac);
            return FillCollection<WifiBoardDataContext>(conn, CommandType.Text, sb.ToString(), new DbParameter[] { prms });
        }

        /// <summary>
        /// 根据文档目录找本数据上下文列表
        /// </summary>
        /// <param name="catalog"></param>
        /// <returns></returns>
        public IList<WifiBoardDataContext> GetByCatalog(DbConnection conn, string catalog)
        {
            // The RIGHT JOIN keeps every wifiboard row, so a board with no bound context still
            // appears with its device name and mac, with null context columns.
            StringBuilder sb = new StringBuilder(@"
SELECT 
    wdt.id,
    wifiboard.`name` AS devicename, 
    wifiboard.mac,
    wdt.name,
    wdt.catalog,
    wdt.content,
    wdt.modifytime
FROM wifiboarddatacontext wdt 
    JOIN wifiboard2datacontext w2t ON wdt.id = w2t.datacontextid
    RIGHT JOIN wifiboard 
    ON w2t.mac=wifiboard.mac");
            // Filtering on catalog removes those unbound boards, because their NULL catalog never
            // equals @catalog.
            if (!string.IsNullOrEmpty(catalog))
                sb.Append(" WHERE wdt.catalog=@catalog");

            var prms = DbHelper.MakeInParameter("@catalog", DbType.String, 255, catalog);
            return FillCollection<WifiBoardDataContext>(conn, CommandType.Text, sb.ToString(), new DbParameter[] { prms });
        }

        public IList<Information_Schema> GetColumns(DbConnection conn)
        {
            string sql = @"
SELECT
	TABLE_NAME,
	t.TABLE_COMMENT,
	COLUMN_NAME,
	COLUMN_COMMENT
    FROM
	    information_schema.`COLUMNS`
	    JOIN ( SELECT TABLE_NAME AS 'TABLENAME', TABLE_COMMENT FROM information_schema.`TABLES` WHERE TABLE_SCHEMA = @schema AND TABLE_NAME LIKE 'wifiboard%' ) t ON t.TABLENAME = information_schema.`COLUMNS`.TABLE_NAME
WHERE
	TABLE_SCHEMA = @schema
	AND TABLE_NAME LIKE 'wifiboard%'
";
            // The schema is the connection's current database, so the query lists the columns,
            // column comments and table comments of each table there whose name starts with
            // wifiboard.
            DbParameter schemaP = DbHelper.MakeInParameter("@schema", DbType.String, 255, conn.Database);
            return FillCollection<Information_Schema>(conn, CommandType.Text, sql, new DbParameter[] { schemaP });
        }

        public IList<wifiboardviewcomment> GetComment(DbConnection conn, string source)
        {
            string sql = "SELECT * FROM wifiboardviewcomment WHERE source=@source";
            // The reader stays open only while FillCollection maps its rows into
            // wifiboardviewcomment objects.
            using (var dr = DbHelper.ExecuteReader(conn, CommandType.Text, sql, DbHelper.MakeInParameter("@source", DbType.String, 255, source)))
            {
                return FillCollection<wifiboardviewcomment>(dr);
            }
        }

        public void CreateOrReplaceVIEW(DbConnection conn, string sql, string name)
        {
            // The view name and query are put into the statement text; WITH CHECK OPTION makes the
            // database refuse inserts or updates through the view that would produce rows its
            // query does not select.
            string createSql = string.Format("CREATE OR REPLACE VIEW {0} AS {1} WITH CHECK OPTION", name, sql);
            DbParameter sqlP= DbHelper.MakeInParameter("@sql", DbType.String, 10000, sql);
            DbParameter nameP = DbHelper.MakeInParameter("@name", DbType.String, 255, name);
            DbHelper.ExecuteScalar(conn, CommandType.Text, createSql, sqlP, nameP);
        }

        public void DropView(DbConnection conn, string name)
        {
            // No IF EXISTS is given, so dropping a view that does not exist makes the database
            // raise an error.
            string dropSql = string.Format("DROP VIEW {0}", name);
            DbHelper.ExecuteNonQuery(conn, CommandType.Text, dropSql,DbHelper.MakeInParameter("@name", DbType.String, 255, name));
        }
        #endregion
    }
}
