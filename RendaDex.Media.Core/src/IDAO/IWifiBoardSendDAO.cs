/*
 * Declares access to WifiBoardSend records and their WifiBoardSendHis history. It covers batch
 * add, updates, delete by mac, a scalar lookup by mac, a move into history, and paged queries over
 * a time range. The connection is always the first argument.
 */
using RendaDex.Media.Model.DB;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// WiFi画板发送记录DAO接口
    /// </summary>
    public interface IWifiBoardSendDAO
    {
        WifiBoardSend Get(DbConnection conn, int id);

        int Add(DbConnection conn, IList<WifiBoardSend> models);

        int MoveToHis(DbConnection conn, WifiBoardSendHis model);

        int AddHis(DbConnection conn, WifiBoardSendHis model);

        int Delete(DbConnection conn, string mac);

        /// <summary>
        /// The paged queries take start and limit and report the total through out; they filter by
        /// mac, by nothing extra, or by name for history.
        /// </summary>
        IList<WifiBoardSend> Get(DbConnection conn, string mac, DateTime starttime, DateTime endtime, int start, int limit, out int total);

        IList<WifiBoardSend> GetAll(DbConnection conn, DateTime starttime, DateTime endtime, int start, int limit, out int total);

        IList<WifiBoardSendHis> GetHis(DbConnection conn, string name, DateTime starttime, DateTime endtime, int start, int limit, out int total);

        /// <summary>
        /// Takes start and limit but returns a single record and no total.
        /// </summary>
        WifiBoardSendHis GetRecentHis(DbConnection conn, string mac, DateTime starttime, DateTime endtime, int start, int limit);

        object GetScala(DbConnection conn, string mac);

        int Update(DbConnection conn, WifiBoardSend model);

        int UpdateHis(DbConnection conn, WifiBoardSendHis model);
    }
}
