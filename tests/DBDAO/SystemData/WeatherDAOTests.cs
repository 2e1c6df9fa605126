/*
 * Runs WeatherDAO and CurrentWeatherDAO against a live connection, clearing the forecast tables
 * first so that counts start from zero. Forecast builds one forecast per city and day with every
 * field set, so a read-back can be compared field by field. The second test adds a player and a
 * weatherArea attribute for a device. It then checks that the device's attribute, not the city
 * asked for, decides which forecast comes back, and deletes those rows at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.SecondaryDB;
using Xunit;

namespace RendaDex.Tests.DBDAO.SystemData
{
    public class WeatherDAOTests
    {
        /// <summary>
        /// Only the city and the day of the month vary; the times and weather values stay fixed, so
        /// the joined string in the first test can be written out once.
        /// </summary>
        static WeatherModel Forecast(string city, int day)
        {
            return new WeatherModel { Id = Guid.NewGuid().ToString(), CityId = city, Date = new DateTime(2024, 5, day), CollectTime = new DateTime(2024, 5, 1, 8, 0, 0),
                DayWeather = "sun", NightWeather = "rain", MaxTemperature = 25, MinTemperature = -3, Wind = "N", WindDescription = "3", IssueTime = new DateTime(2024, 5, 1, 7, 0, 0), DisplayName = city };
        }

        [Fact]
        public void AddsFindsReplacesAndDeletesForecasts()
        {
            var dao = new WeatherDAO();
            using (var connection = Db.Open())
            {
                dao.Clear(connection);
                // A second Clear on the now-empty table is expected to return false, so Clear
                // reports whether it removed any rows.
                Assert.False(dao.Clear(connection));
                Assert.True(dao.Add(Forecast("a", 1), connection));
                var found = dao.FindByCityId("a", connection).Single();
                Assert.Equal("a 2024-05-01 00:00 2024-05-01 08:00 sun rain 25 -3 N 3 2024-05-01 07:00 a", string.Join(" ", found.CityId, found.Date.ToString("yyyy-MM-dd HH:mm"),
                    found.CollectTime.ToString("yyyy-MM-dd HH:mm"), found.DayWeather, found.NightWeather, found.MaxTemperature, found.MinTemperature, found.Wind,
                    found.WindDescription, found.IssueTime.ToString("yyyy-MM-dd HH:mm"), found.DisplayName));

                // City a already holds its day-1 forecast, yet afterwards it holds only days 2 and
                // 3, so a batch replaces a city's forecasts rather than adding to them. The empty
                // inner list is passed over and the call still returns true, which leaves 3 rows:
                // a2, a3 and b2.
                Assert.True(dao.AddRange(new List<List<WeatherModel>> { new List<WeatherModel> { Forecast("a", 2), Forecast("a", 3) }, new List<WeatherModel>(),
                    new List<WeatherModel> { Forecast("b", 2) } }, connection));
                Assert.Equal(new[] { 2, 3 }, dao.FindByCityId("a", connection).Select(w => w.Date.Day).OrderBy(d => d));
                Assert.Equal(3, dao.Count(connection));
                Assert.Equal(3, dao.LoadAll(connection).Count);

                Assert.True(dao.DeleteByCityId("b", connection));
                Assert.False(dao.DeleteByCityId("b", connection));
                // An empty list deletes nothing and gives false, while x, which has no rows, does
                // not stop a's two rows from going.
                Assert.False(dao.DeleteByCityId(new List<string>(), connection));
                Assert.True(dao.DeleteByCityId(new List<string> { "x", "a" }, connection));
                Assert.Equal(0, dao.Count(connection));
            }
        }

        [Theory]
        [InlineData("b$whatever", "b")]
        [InlineData("b", "a")]
        public void AGivenDeviceTakesTheCityFromItsWeatherArea(string weatherArea, string city)
        {
            var weather = new WeatherDAO();
            var current = new CurrentWeatherDAO();
            string player = Guid.NewGuid().ToString(), device = Guid.NewGuid().ToString();
            using (var connection = Db.Open())
            {
                weather.Clear(connection);
                current.Clear(connection);
                foreach (string id in new[] { "a", "b" })
                {
                    weather.Add(Forecast(id, 1), connection);
                    current.Add(new CurrentWeatherModel { Id = Guid.NewGuid().ToString(), CityId = id, Temperature = "1", CollectTime = DateTime.Now, IssueTime = DateTime.Now }, connection);
                }
                Db.Run(connection, "INSERT INTO player (id, deviceId, name) VALUES (@p0, @p1, 'p')", player, device);
                // The attribute id reuses the player guid, which keeps both rows unique per run
                // and lets the deletes below find them by player.
                Db.Run(connection, "INSERT INTO player_attribute (id, playerId, name, value) VALUES (@p0, @p0, 'weatherArea', @p1)", player, weatherArea);

                Assert.Equal(city, weather.FindByCityId("a", connection, device).Single().CityId);
                Assert.Equal(city, current.FindByCityId("a", connection, device).CityId);
                // With an empty device id, the city asked for comes back whatever the area.
                Assert.Equal("a", weather.FindByCityId("a", connection, "").Single().CityId);

                Db.Run(connection, "DELETE FROM player_attribute WHERE playerId = @p0", player);
                Db.Run(connection, "DELETE FROM player WHERE id = @p0", player);
            }
        }
    }
}
