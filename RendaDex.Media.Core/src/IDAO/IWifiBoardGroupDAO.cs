/*
 * Declares the data-access contract for WifiBoardGroup records keyed by an int id, with the
 * connection as the first argument.
 */
using RendaDex.Media.Model.DB;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// WiFi画板分组DAO接口
    /// </summary>
    public interface IWifiBoardGroupDAO
    {
        /// <summary>
        /// Initialize, Add, Rename and Update all take a whole WifiBoardGroup and return an int.
        /// </summary>
        int Initialize(DbConnection conn, WifiBoardGroup m);

        int Add(DbConnection conn, WifiBoardGroup m);

        int Delete(DbConnection conn, WifiBoardGroup m);

        WifiBoardGroup Get(DbConnection conn, int id);

        List<WifiBoardGroup> GetAll(DbConnection conn);

        int Rename(DbConnection conn, WifiBoardGroup m);

        int Update(DbConnection conn, WifiBoardGroup m);
    }
}
