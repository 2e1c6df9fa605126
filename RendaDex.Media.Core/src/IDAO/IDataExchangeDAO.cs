/*
 * Declares persistence for data-exchange records that carry an integer state. SetState writes that
 * state and FindByState reads by it, ClearTimeout takes an age in seconds, and AddLog writes a
 * separate DataExchangeLogModel. Most members return void, so failures can surface only as
 * exceptions.
 */
using RendaDex.Media.Model.DB;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 交换数据DAO接口
    /// </summary>
    public interface IDataExchangeDAO
    {
        string Add(DataExchangeModel model, DbConnection connection);

        void SetState(string id, int state, DbConnection connection);

        void DeleteById(string id, DbConnection connection);

        DataExchangeModel FindById(string id, DbConnection connection);

        List<DataExchangeModel> FindByState(int state, DbConnection connection);

        void ClearTimeout(int timeoutSeconds, DbConnection connection);

        void AddLog(DataExchangeLogModel model, DbConnection connection);
    }
}
