/*
 * Declares data access for LED send records. These can be added, read by id, device or date range,
 * and filtered by sort, direction and filter strings. Their send state and check status are
 * updated in place.
 */
using RendaDex.Media.Model.DB;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// LED发送记录DAO接口
    /// </summary>
    public interface ILEDSendDAO
    {
        string Add(LEDSendModel model, DbConnection connection);

        /// <summary>
        /// Narrows by a begin and end time plus one device id.
        /// </summary>
        List<LEDSendModel> FindByDateAndDeviceId(DateTime beginTime, DateTime endTime, string deviceId, DbConnection connection);

        /// <summary>
        /// The send state is passed as a string, not an enum or int.
        /// </summary>
        bool UpdateSendState(string id, string sendState, DbConnection connection);

        IList<LEDSendModel> Find(string sort, string direction, string filter, DbConnection connection);

        LEDSendModel FindById(string id, DbConnection connection);

        List<LEDSendModel> FindByDeviceId(string deviceId, DbConnection connection);

        /// <summary>
        /// CheckById and UncheckById take the user id and a DateTime alongside the record id, so
        /// each change carries who made it and when.
        /// </summary>
        bool UncheckById(string id, string userId, DateTime dateTime, DbConnection connection);

        bool CheckById(string id, string userId, DateTime dateTime, DbConnection connection);

        bool DeleteById(string id, DbConnection connection);
    }
}
