/*
 * Declares the data-access contract for WeatherModel rows by city id: add, bulk add, clear, count,
 * delete and find.
 */
using System.Collections.Generic;
using System.Data.Common;
using RendaDex.Media.Model.SecondaryDB;

namespace RendaDex.Media.IDAO
{
    /// <summary>
    /// 天气预报DAO接口
    /// </summary>
    public interface IWeatherDAO
    {
        bool Add(WeatherModel model, DbConnection connection);

        /// <summary>
        /// Takes a list of lists, so several groups of WeatherModel rows go in one call.
        /// </summary>
        bool AddRange(List<List<WeatherModel>> lstModels, DbConnection connection);

        bool Clear(DbConnection connection);

        int Count(DbConnection connection);

        bool DeleteByCityId(string id, DbConnection connection);

        bool DeleteByCityId(List<string> ids, DbConnection connection);

        /// <summary>
        /// devideId is optional and defaults to null.
        /// </summary>
        List<WeatherModel> FindByCityId(string id, DbConnection connection, string devideId = null);

        List<WeatherModel> LoadAll(DbConnection connection);
    }
}
