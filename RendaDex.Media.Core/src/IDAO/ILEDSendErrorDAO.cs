/*
 * Declares data access for LED send-error records. It covers add, a full read, a read for one
 * date, and delete by id. The reads return IList, and Add returns a string of the same type as the
 * id DeleteById takes.
 */
using RendaDex.Media.Model.DB;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// LED发送错误DAO接口
    /// </summary>
    public interface ILEDSendErrorDAO
    {
        string Add(LedSendErrorModel model, DbConnection connection);

        IList<LedSendErrorModel> FindByDate(DateTime date, DbConnection connection);

        IList<LedSendErrorModel> Find(DbConnection connection);

        bool DeleteById(string id, DbConnection connection);
    }
}
