/*
 * Exercises PlayerRuntimeDAO and PlayerOnlineDAO against a live database connection. Each test
 * creates a player and writes runtime or online rows for its device. It then checks what Find
 * returns inside and outside a time range, and the per-player totals that Statistics reports.
 * Times are stored in milliseconds, and totals come back as time strings. Each test deletes its
 * own rows before the player row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.DB;
using Xunit;

namespace RendaDex.Tests.DBDAO.Players
{
    public class PlayerRuntimeAndOnlineDAOTests
    {
        /// <summary>
        /// Fixed start of day; every LogDate and range bound in both tests is an offset from it.
        /// </summary>
        static readonly DateTime Day = new DateTime(2024, 3, 4);

        [Fact]
        public void RuntimesAreKeptOnePerDeviceAndDayAndSummedPerPlayer()
        {
            var dao = new PlayerRuntimeDAO();
            using (var connection = Db.Open())
            {
                var player = new PlayerModel { Name = "p", DeviceId = Rows.Unique("dev-") };
                new PlayerDAO().Add(player, connection);
                dao.Add(new List<PlayerRuntimeModel> {
                    new PlayerRuntimeModel { DeviceId = player.DeviceId, LogDate = Day, Runtime = 1000 },
                    new PlayerRuntimeModel { DeviceId = player.DeviceId, LogDate = Day.AddHours(12), Runtime = 2000 } }, connection);
                // Adding a row with the same device and LogDate as an existing one replaces it.
                // The 1000 ms row at Day gives way to 3600000, while the 12:00 row stays, as the
                // Count and Find asserts show.
                dao.Add(new PlayerRuntimeModel { DeviceId = player.DeviceId, LogDate = Day, Runtime = 3600000 }, connection);
                Assert.Equal(1, dao.Count(player.DeviceId, Day, connection));
                Assert.Equal(new[] { 3600000L, 2000L }, dao.Find(player.DeviceId, Day, Day.AddDays(1), connection).OrderBy(m => m.LogDate).Select(m => m.Runtime));
                Assert.Empty(dao.Find(player.DeviceId, Day.AddDays(1), Day.AddDays(2), connection));

                var sums = dao.Statistics(new List<string> { player.DeviceId }, Day, Day.AddDays(1), connection);
                // Total runtime is 3600000 + 2000 = 3602000 ms. Statistics reports this as
                // 01:00:02, after the player name and the date in the current culture's short
                // form.
                Assert.Equal("p " + Day.ToString("d") + " 01:00:02", string.Join(",", sums.Select(s => s.PlayerName + " " + s.LogDate + " " + s.Runtime)));
                Assert.Empty(dao.Statistics(new List<string>(), Day, Day.AddDays(1), connection));

                Db.Scalar(connection, "DELETE FROM player_runtime WHERE deviceId = @p0", player.DeviceId);
                new PlayerAttributeDAO().DeleteByPlayerId(player.Id, connection);
                new PlayerDAO().DeleteByID(player.Id, connection);
            }
        }

        [Fact]
        public void OnlineTimesAreFoundPerDeviceAndSummedPerPlayerAndDay()
        {
            var dao = new PlayerOnlineDAO();
            using (var connection = Db.Open())
            {
                var player = new PlayerModel { Name = "p", DeviceId = Rows.Unique("dev-") };
                new PlayerDAO().Add(player, connection);
                foreach (var row in new[] { Tuple.Create(Day.AddHours(1), "60000"), Tuple.Create(Day.AddHours(2), "1000"), Tuple.Create(Day.AddDays(1), "5") })
                    Db.Scalar(connection, "INSERT INTO player_online (id, deviceId, logdate, onlineTime) VALUES (UUID(), @p0, @p1, @p2)", player.DeviceId, row.Item1, row.Item2);

                Assert.Equal(new[] { 60000L, 1000L }, dao.Find(player.DeviceId, Day, Day.AddHours(23), connection).OrderBy(m => m.LogDate).Select(m => m.OnlineTime));
                var sums = dao.Statistics(new List<string> { player.DeviceId, "other" }, Day, Day.AddDays(2), connection);
                // 60000 + 1000 = 61000 ms on the first day shows as 00:01:01. The 5 ms row on the
                // next day keeps its fraction. The unknown device adds nothing.
                Assert.Equal(new[] { "00:01:01", "00:00:00.0050000" }, sums.Select(s => s.OnlineTime));
                Assert.Empty(dao.Statistics(new List<string>(), Day, Day.AddDays(2), connection));

                Db.Scalar(connection, "DELETE FROM player_online WHERE deviceId = @p0", player.DeviceId);
                new PlayerAttributeDAO().DeleteByPlayerId(player.Id, connection);
                new PlayerDAO().DeleteByID(player.Id, connection);
            }
        }
    }
}
