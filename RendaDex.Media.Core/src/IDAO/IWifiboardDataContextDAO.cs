/*
 * Declares access to WifiBoardDataContext records, covering batch add, update, rename, delete and
 * listing. It also covers binding a context to a board mac and reading column and comment
 * metadata. It can create or drop database views, and the connection is always the first argument.
 */
using RendaDex.Media.Model.DB;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// WiFi画板数据上下文DAO接口
    /// </summary>
    public interface IWifiboardDataContextDAO
    {
        int Add(DbConnection conn, IList<WifiBoardDataContext> list);

        int Delete(DbConnection conn, WifiBoardDataContext m);

        int Update(DbConnection conn, WifiBoardDataContext m);

        int Rename(DbConnection conn, WifiBoardDataContext m);

        /// <summary>
        /// BindDatacontextToBoard and RemoveBind key on a board mac string.
        /// </summary>
        int BindDatacontextToBoard(DbConnection conn, string mac, WifiBoardDataContext dt);

        int RemoveBind(DbConnection conn, string mac);

        WifiBoardDataContext Get(DbConnection conn, long id);

        IList<WifiBoardDataContext> GetAll(DbConnection conn);

        IList<WifiBoardDataContext> Get(DbConnection conn, string mac);

        IList<WifiBoardDataContext> GetByCatalog(DbConnection conn, string catalog);

        IList<Information_Schema> GetColumns(DbConnection conn);

        IList<wifiboardviewcomment> GetComment(DbConnection conn, string source);

        /// <summary>
        /// CreateOrReplaceVIEW takes SQL text and a view name, DropView takes only the name, and
        /// both return void.
        /// </summary>
        void CreateOrReplaceVIEW(DbConnection conn, string sql, string name);

        void DropView(DbConnection conn, string name);
    }
}
