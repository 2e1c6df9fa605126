/*
 * Declares storage for current-weather records keyed by city id. It offers single and bulk add,
 * single and bulk delete by city id, full load, count and clear.
 */
using System.Collections.Generic;
using System.Data.Common;
using RendaDex.Media.Model.SecondaryDB;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 实时天气DAO接口
    /// </summary>
    public interface ICurrentWeatherDAO
    {
        bool Add(CurrentWeatherModel model, DbConnection connection);

        List<CurrentWeatherModel> LoadAll(DbConnection connection);

        bool DeleteByCityID(string id, DbConnection connection);

        /// <summary>
        /// devideId is optional and defaults to null, so callers can omit it and pass only the city
        /// id and connection.
        /// </summary>
        CurrentWeatherModel FindByCityId(string id, DbConnection connection, string devideId = null);

        bool Clear(DbConnection connection);

        int Count(DbConnection connection);

        /// <summary>
        /// AddRange and the list overload of DeleteByCityID mirror the single-record calls for
        /// batches, each returning one bool for the whole batch.
        /// </summary>
        bool AddRange(List<CurrentWeatherModel> models, DbConnection connection);

        bool DeleteByCityID(List<string> ids, DbConnection connection);
    }
}
