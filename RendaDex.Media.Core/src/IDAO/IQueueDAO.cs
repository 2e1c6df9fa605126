/*
 * Declares access to QueueModel rows: lookup, add, delete and filtered paging. It also declares
 * the send-tracking calls, where FindUnSend works per device id and the two send-state updates
 * take ids or models. Each call runs on a DbConnection from the caller.
 */
using RendaDex.Media.Model.SecondaryDB;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 排队叫号DAO接口
    /// </summary>
    public interface IQueueDAO
    {
        QueueModel FindByID(string id, DbConnection connection);

        string Add(QueueModel model, DbConnection connection);

        bool Delete(string id, DbConnection connection);

        IList<QueueModel> PageFind(int start, int limit, string sort, string direction, string filter, DbConnection connection);

        IList<QueueModel> FindUnSend(string deviceId, DbConnection connection);

        /// <summary>
        /// SetSendState takes ids only, while UpdateSendState takes full models; both return a
        /// bool.
        /// </summary>
        bool SetSendState(List<string> ids, DbConnection connection);

        bool UpdateSendState(List<QueueModel> modes, DbConnection connection);

        bool UpdateBusinessCount(List<QueueModel> modes, DbConnection connection);

        List<QueueModel> GetQueueData(int startIndex, int lastIndex, DbConnection connection);
    }
}
