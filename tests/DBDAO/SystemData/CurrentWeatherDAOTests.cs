/*
 * Stores the current weather of each city, keyed by city id, with upsert, bulk upsert and delete
 * by one city or by a list of cities. The table is cleared first, so the counts include only the
 * rows added here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.SecondaryDB;
using Xunit;

namespace RendaDex.Tests.DBDAO.SystemData
{
    public class CurrentWeatherDAOTests
    {
        static CurrentWeatherModel Now(string id, string city, string temperature)
        {
            return new CurrentWeatherModel { Id = id, CityId = city, WindDirection = "NE", WindLevel = 4, Humidity = "60%", Temperature = temperature,
                CollectTime = new DateTime(2024, 5, 1, 8, 0, 0), IssueTime = new DateTime(2024, 5, 1, 7, 30, 0), DisplayName = "A" };
        }

        [Fact]
        public void AddsFindsUpsertsAndDeletesTheWeatherOfCities()
        {
            var dao = new CurrentWeatherDAO();
            using (var connection = Db.Open())
            {
                dao.Clear(connection);
                Assert.Null(dao.FindByCityId("a", connection));
                Assert.True(dao.Add(Now("1", "a", "21"), connection));
                var found = dao.FindByCityId("a", connection);
                // Every field must read back, including the signed-free humidity text and both
                // times to the minute.
                Assert.Equal("1 a NE 4 60% 21 2024-05-01 08:00 2024-05-01 07:30 A", string.Join(" ", found.Id, found.CityId, found.WindDirection, found.WindLevel,
                    found.Humidity, found.Temperature, found.CollectTime.ToString("yyyy-MM-dd HH:mm"), found.IssueTime.ToString("yyyy-MM-dd HH:mm"), found.DisplayName));

                // a has one row (updated), b none (inserted), c two (replaced by one).
                dao.Add(Now("2", "c", "1"), connection);
                dao.Add(Now("3", "c", "2"), connection);
                // AddRange upserts per city. City a's row is updated and takes the new id 4, city
                // b's row is inserted, and city c's two rows are replaced by one, which gives 3
                // rows.
                Assert.True(dao.AddRange(new List<CurrentWeatherModel> { Now("4", "a", "-5"), Now("5", "b", "30"), Now("6", "c", "3") }, connection));
                Assert.Equal(3, dao.Count(connection));
                Assert.Equal("4 a -5,5 b 30,6 c 3", string.Join(",", dao.LoadAll(connection).Select(w => w.Id + " " + w.CityId + " " + w.Temperature).OrderBy(s => s)));

                Assert.True(dao.DeleteByCityID("a", connection));
                Assert.False(dao.DeleteByCityID("a", connection));
                // An empty list deletes nothing and returns false.
                Assert.False(dao.DeleteByCityID(new List<string>(), connection));
                // The call returns false because "x" has no row, but b's row is still deleted. The
                // final count of 0, after only c is removed next, shows this.
                Assert.False(dao.DeleteByCityID(new List<string> { "b", "x" }, connection));
                Assert.True(dao.DeleteByCityID(new List<string> { "c" }, connection));
                Assert.Equal(0, dao.Count(connection));
            }
        }
    }
}
