/*
 * Checks how StatisticDAO rolls raw play logs into hourly and daily tables and reports sums and
 * counts from them. It also covers per-device stats, viewer counts by item type from per-day
 * face_logs tables, counts or record lists for action and send logs, and player group and
 * online-time data. Each test inserts rows keyed by a new GUID and deletes them afterwards, in a
 * finally block for the rollup test. That keeps reruns and the shared tables from changing the
 * sums.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RendaDex.Media.DBDAO;
using Xunit;

namespace RendaDex.Tests.DBDAO.SystemData
{
    public class StatisticDAOTests
    {
        static readonly DateTime Day = new DateTime(2001, 1, 2);

        [Fact]
        public void RollsPlayLogsUpByHourAndDayAndFindsTheSums()
        {
            var dao = new StatisticDAO();
            string device = Guid.NewGuid().ToString();
            var devices = new List<string> { device };
            using (var connection = Db.Open())
            {
                try
                {
                    // Each tuple gives the hours after Day, the item type, the item and the
                    // length. The first three fall on Day, and the last two fall on the next day
                    // at 09:00 and 10:00.
                    foreach (var log in new[] { Tuple.Create(10.25, "video", "a.mp4", 10), Tuple.Create(10.75, "video", "a.mp4", 5), Tuple.Create(11.1, "image", "b.jpg", 3),
                        Tuple.Create(33.0, "video", "a.mp4", 7), Tuple.Create(34.0, "runapk", "c.apk", 1) })
                        Db.Run(connection, "INSERT INTO logs (deviceID, logdate, programID, itemtype, item, len) VALUES (@p0, @p1, 'p', @p2, @p3, @p4)",
                            device, Day.AddHours(log.Item1), log.Item2, log.Item3, log.Item4.ToString());

                    // The range is 10:30 to 11:00, yet the hourly rows found next cover both plays
                    // at 10:15 and 10:45 (10+5=15, 2 plays) plus the image at 11:06. Running the
                    // rollup twice still returns 2 and does not double the sums.
                    Assert.Equal(2, dao.Statistic_Hour(Day.AddHours(10.5), Day.AddHours(11), connection));
                    Assert.Equal(2, dao.Statistic_Hour(Day.AddHours(10.5), Day.AddHours(11), connection));
                    Assert.Equal(new[] { Day.ToString("d") + " 10时 video a.mp4 15 2", Day.ToString("d") + " 11时 image b.jpg 3 1" },
                        dao.FindHour(devices, Day, Day.AddDays(1), "", connection).Select(Describe).OrderBy(s => s));

                    // The daily rollup over Day to Day+1 includes both days, giving 4 groups:
                    // video and image on Day, then video and runapk on the next day.
                    Assert.Equal(4, dao.Statistic_Day(Day, Day.AddDays(1), connection));
                    Assert.Equal(4, dao.Statistic_Day(Day, Day.AddDays(1), connection));
                    // The type filter "VIDEO" matches the stored "video" and combines both days:
                    // 10+5+7=22 over 3 plays.
                    Assert.Equal(new[] { "video a.mp4 22 3" }, dao.FindDay(devices, Day, Day.AddDays(1), "VIDEO", connection).Select(s => Describe(s).Substring(Day.ToString("d").Length + 1)));
                    // The daily rows are labelled with the range as "start -- end" in short date
                    // form.
                    Assert.Equal(Day.ToString("d") + " -- " + Day.AddDays(1).ToString("d") + " runapk c.apk 1 1", Describe(dao.FindDay(devices, Day, Day.AddDays(1), "runapk", connection).Single()));
                    // A null type counts all three item groups, and "image" counts only its own.
                    Assert.Equal(3, dao.GetFindDayCount(devices, Day, Day.AddDays(1), null, connection));
                    Assert.Equal(1, dao.GetFindDayCount(devices, Day, Day.AddDays(1), "image", connection));
                    Assert.Equal(2, dao.FindDayPage(devices, Day, Day.AddDays(1), "", 1, 5, connection).Count);
                }
                finally
                {
                    Db.Run(connection, "DELETE FROM logs WHERE deviceID = @p0", device);
                    Db.Run(connection, "DELETE FROM logs_day WHERE deviceId = @p0", device);
                    Db.Run(connection, "DELETE FROM logs_hour WHERE deviceId = @p0", device);
                }
            }
        }

        /// <summary>
        /// Joins the log date label, type, url, total length and play count with single spaces.
        /// </summary>
        static string Describe(RendaDex.Media.Model.DB.StatisticsModel s)
        {
            return string.Join(" ", s.LogDate, s.Type, s.Url, s.Len, s.Times);
        }

        [Fact]
        public void StatSumsEachDeviceProgramAndItemWithTheirNamesLongestFirst()
        {
            var dao = new StatisticDAO();
            string id = Guid.NewGuid().ToString("N"), d1 = id + "1", d2 = id + "2";
            var devices = new List<string> { d1, d2 };
            using (var connection = Db.Open())
            {
                Db.Run(connection, "INSERT INTO player (id, deviceId, name) VALUES (@p0, @p0, 'first player')", d1);
                Db.Run(connection, "INSERT INTO program (id, name) VALUES (@p0, 'the program')", id);
                // Each tuple gives the device, item, day offset and length. Device 1 has item a on
                // days 0 and 1 and item b on day 0. Device 2 has item a on days 1 and 3.
                foreach (var row in new[] { Tuple.Create(d1, "a", 0, 10), Tuple.Create(d1, "a", 1, 20), Tuple.Create(d1, "b", 0, 5), Tuple.Create(d2, "a", 1, 40), Tuple.Create(d2, "a", 3, 80) })
                    Db.Run(connection, "INSERT INTO logs_day (deviceId, programId, logdate, item, itemtype, len, times) VALUES (@p0, @p1, @p2, @p3, 'video', @p4, 1)",
                        row.Item1, id, Day.AddDays(row.Item3), row.Item2, row.Item4.ToString());

                // The range runs from Day 05:00 to Day+1 01:00. It still includes whole day 0 and
                // day 1, so device 1's item a sums 10+20=30 over 2 days. Device 2's day-3 row is
                // left out. Device 2 has no player row, so its player name is empty.
                Assert.Equal(new[] { "1 a 30 2 first player the program", "1 b 5 1 first player the program", "2 a 40 1  the program" },
                    dao.Stat(devices, new List<string>(), Day.AddHours(5), Day.AddDays(1).AddHours(1), connection).Select(s =>
                        string.Join(" ", s.DeviceId.Substring(id.Length), s.Item, s.Len, s.Times, s.PlayerName, s.ProgramName)).OrderBy(s => s));
                // A resource is "programId|item". The three-part entry matches nothing, so only
                // the two item-a groups are counted.
                var resources = new List<string> { id + "|a", "no programme|x|y" };
                Assert.Equal(2, dao.GetStatCount(devices, resources, Day, Day.AddDays(1), connection));
                // An empty resource list applies no filter, giving 3 groups. A single entry
                // without "|" matches nothing.
                Assert.Equal(3, dao.GetStatCount(devices, new List<string>(), Day, Day.AddDays(1), connection));
                Assert.Equal(0, dao.GetStatCount(devices, new List<string> { "malformed" }, Day, Day.AddDays(1), connection));
                Assert.Equal(new[] { "1 a 30 2" }, dao.StatPage(devices, resources, Day, Day.AddDays(1), 1, 5, connection).Select(s =>
                    string.Join(" ", s.DeviceId.Substring(id.Length), s.Item, s.Len, s.Times)));

                Db.Run(connection, "DELETE FROM logs_day WHERE programId = @p0", id);
                Db.Run(connection, "DELETE FROM program WHERE id = @p0", id);
                Db.Run(connection, "DELETE FROM player WHERE id = @p0", d1);
            }
        }

        [Fact]
        public void StatItemTypeCountsViewersMenAndWomenPerItemTypeOverTheDailyFaceLogTables()
        {
            var dao = new StatisticDAO();
            string device = Guid.NewGuid().ToString();
            using (var connection = Db.Open())
            {
                foreach (var day in new[] { "20010102", "20010103" })
                    Db.Run(connection, "CREATE TABLE IF NOT EXISTS face_logs_" + day + " (id VARCHAR(64) PRIMARY KEY, deviceId VARCHAR(64), logDate DATETIME, itemType VARCHAR(64), gender INT, batchNo VARCHAR(64))");
                // Each tuple gives the day offset, item type, gender and batch number. The two
                // rows on day 0 share batch b1.
                foreach (var face in new[] { Tuple.Create(0, "video", 1, "b1"), Tuple.Create(0, "video", 1, "b1"), Tuple.Create(1, "video", 0, "b2"), Tuple.Create(1, "image", 0, "b3") })
                    Db.Run(connection, "INSERT INTO face_logs_" + Day.AddDays(face.Item1).ToString("yyyyMMdd") + " VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                        Guid.NewGuid().ToString(), device, Day.AddDays(face.Item1).AddHours(9), face.Item2, face.Item3.ToString(), face.Item4);

                var devices = new List<string> { device, "other" };
                // Rows are counted by batch, so b1 counts once. Video has 2 batches, 1 with gender
                // 1 and 1 with gender 0. Image has 1 batch with gender 0. The second device has no
                // rows and adds nothing.
                Assert.Equal(new[] { "video 2 1 1", "image 1 0 1" }, dao.StatItemType(devices, Day, Day.AddDays(5), connection).Select(s => string.Join(" ", s.Type, s.Count1, s.Count2, s.Count3)));
                // The device list passed in must be left in the same order.
                Assert.Equal(device, devices[0]);
                // Ending at Day 12:00 keeps only day 0, so video has one batch, with gender 1.
                Assert.Equal("video 1 1 0", dao.StatItemType(new List<string> { device }, Day, Day.AddHours(12), connection).Select(s => string.Join(" ", s.Type, s.Count1, s.Count2, s.Count3)).Single());

                Db.Run(connection, "DROP TABLE face_logs_20010102, face_logs_20010103");
            }
        }

        [Fact]
        public void ActionAndSendStatisticsCountPerKeyOrListEachRecordInTheRange()
        {
            var dao = new StatisticDAO();
            // The account and user name filters are sent in 10 characters, so the account is short.
            string id = Guid.NewGuid().ToString("N").Substring(0, 8), device = id + "d";
            var devices = new List<string> { device };
            using (var connection = Db.Open())
            {
                Db.Run(connection, "INSERT INTO player (id, deviceId, name) VALUES (@p0, @p0, 'hall')", device);
                for (int i = 0; i < 4; i++)
                {
                    // Rows 0 to 2 fall on Day at hours 0 to 2, and row 3 falls two days later,
                    // outside the range. Row 1 is the only logout and "menu" action, and row 2 is
                    // sent under the other account.
                    DateTime time = Day.AddHours(i == 3 ? 48 : i);
                    string action = i == 1 ? "logout" : "login", content = i == 1 ? "menu" : "home";
                    Db.Run(connection, "INSERT INTO actionlog (id, account, userName, actions, time) VALUES (@p0, @p1, 'Ann Lee', @p2, @p3)", id + i, id, action, time);
                    Db.Run(connection, "INSERT INTO player_action (Id, DeviceId, ActionTime, Content, Ip) VALUES (@p0, @p1, @p2, @p3, '10.1.1.1')", id + i, device, time, content);
                    Db.Run(connection, "INSERT INTO program_send_log (id, programId, name, deviceId, sendTime, account, userName) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, 'Ann Lee')",
                        id + i, id + (i % 2), "program " + (i % 2), device, time, i == 2 ? "other" : id);
                }
                DateTime end = Day.AddDays(1);
                // Joins the count and text fields of each stat, puts "ID" in place of the test id,
                // and trims the empty trailing fields.
                Func<List<RendaDex.Media.Model.StatModel>, string> text = stats => string.Join(",", stats.Select(s =>
                    string.Join(" ", s.Count1, s.Bk1, s.Bk2, s.Bk3, s.Bk4, s.Bk5).Replace(id, "ID").Trim()));

                // Mode "0" counts each action for the account, with the name matched by a
                // fragment: login at hours 0 and 2, and logout at hour 1.
                Assert.Equal("2 login ID Ann Lee ID_Ann Lee,1 logout ID Ann Lee ID_Ann Lee", text(dao.StatActionlog(Day, end, "0", id, "Ann", connection)));
                Assert.Equal("", text(dao.StatActionlog(Day, end, "0", id, "Bob", connection)));
                // Mode "1" lists each record with a count of 0, newest first, so the hour-2 login
                // comes first.
                Assert.Equal("0 Ann Lee login " + Day.AddHours(2) + " ID", text(dao.StatActionlog(Day, end, "1", id, "", connection)).Split(',')[0]);

                Assert.Equal("2 home,1 menu", text(dao.StatPlayerAction(devices, Day, end, "0", new List<string>(), "", connection)));
                // The content list keeps only the listed values. "x" matches nothing.
                Assert.Equal("1 menu", text(dao.StatPlayerAction(devices, Day, end, "0", new List<string> { "menu", "x" }, "", connection)));
                // Mode "1" with "om" keeps only records whose content contains that fragment. The
                // newest is the hour-2 "home" action, shown with the player name and a formatted
                // time.
                Assert.Equal("0 IDd hall home " + Day.AddHours(2).ToString("yyyy-MM-dd HH:mm:ss") + " 10.1.1.1", text(dao.StatPlayerAction(devices, Day, end, "1", new List<string>(), "om", connection)).Split(',')[0]);

                // In mode "0", send logs are counted per account: 2 under the test account and 1
                // under the other.
                Assert.Equal("2 ID Ann Lee,1 other Ann Lee", text(dao.StatProgramSendLog(devices, Day, end, "0", new List<string>(), connection)));
                // In mode "1", the list filters by account, so the other account's hour-2 send is
                // left out. The hour-1 and hour-0 sends follow, newest first.
                Assert.Equal("0 ID Ann Lee program 1 " + Day.AddHours(1) + ",0 ID Ann Lee program 0 " + Day,
                    text(dao.StatProgramSendLog(devices, Day, end, "1", new List<string> { id }, connection)));

                foreach (var table in new[] { "actionlog", "player_action", "program_send_log" })
                    Db.Run(connection, "DELETE FROM " + table + " WHERE id LIKE CONCAT(@p0, '%')", id);
                Db.Run(connection, "DELETE FROM player WHERE id = @p0", device);
            }
        }

        [Fact]
        public void PlayerGroupsListGroupsAndPlayersAndTheirOnlineTimeOfADay()
        {
            var dao = new StatisticDAO();
            string id = Guid.NewGuid().ToString("N");
            using (var connection = Db.Open())
            {
                // group g1 > g2; player 1 in g2, player 2 in g1, player 3 in none
                Db.Run(connection, "INSERT INTO `group` (id, parentId, code, name) VALUES (@p0, NULL, '1', 'top'), (@p1, @p0, '1.1', 'sub')", id + "g1", id + "g2");
                for (int i = 1; i <= 3; i++)
                    Db.Run(connection, "INSERT INTO player (id, deviceId, name) VALUES (@p0, @p0, @p1)", id + i, "player " + i);
                // Each tuple of parameters pairs a group with a player. The player id is also used
                // as the reference id.
                Db.Run(connection, "INSERT INTO group_player_ref (id, groupId, playerId) VALUES (@p1, @p0, @p1), (@p3, @p2, @p3)", id + "g2", id + 1, id + "g1", id + 2);
                // Player 1 is online for 3,600,000 and 1,830,000 ms on Day. Player 3's 60,000 ms
                // fall on the next day.
                Db.Run(connection, "INSERT INTO player_online (id, deviceId, logdate, onlineTime) VALUES (@p0, @p1, @p2, 3600000), (@p3, @p1, @p4, 1830000), (@p5, @p6, @p7, 60000)",
                    id + "o1", id + 1, Day.AddHours(8), id + "o2", Day.AddHours(20), id + "o3", id + 3, Day.AddDays(1));

                // Each player node takes its group as parent and the group's code. Player 3 has no
                // group, so both are empty. Groups are flagged with IsGroup 1.
                Assert.Equal(new[] { "1 0 0 player 1 1.1 g2", "2 0 0 player 2 1 g1", "3 0 0 player 3", "g1 1 0 top 1", "g2 1 0 sub 1.1 g1" },
                    dao.GetStatPlayerGroup(connection).Where(n => n.Id.StartsWith(id)).Select(n =>
                        string.Join(" ", n.Id, n.IsGroup, n.IsChecked, n.Name, n.Code, n.ParentId).Replace(id, "").Trim()).OrderBy(s => s));
                // Each group is listed with the players of itself and its subgroups, so g1
                // includes player 1 through g2. Bk4 is 1 for code "1" and 2 for code "1.1".
                Assert.Equal(new[] { "g1 top 1 1 g1 2 player 2", "g1 top 1 1 g2 1 player 1", "g2 sub 1.1 2 g2 1 player 1" },
                    dao.GetStatPlayerGroup2(connection).Where(n => n.Bk1.StartsWith(id)).Select(n =>
                        string.Join(" ", n.Bk1, n.Bk2, n.Bk3, n.Bk4, n.Bk5, n.Bk6, n.Bk7).Replace(id, "")).OrderBy(s => s));
                // Player 1's 3,600,000+1,830,000 = 5,430,000 ms is 90.5 minutes, shown as 90.
                // Player 3 has no time on that day, so it shows 0 minutes and flag 0.
                Assert.Equal(new[] { "1 player 1 90 1 2001-01-02", "3 player 3 0 0 2001-01-02" },
                    dao.GetOnlineOffLineBaseData(new List<string> { id + 1, id + 3 }, Day.AddHours(12), connection).Select(s =>
                        string.Join(" ", s.Bk1, s.Bk2, s.Count1, s.Bk3, s.Bk4).Replace(id, "")));

                Db.Run(connection, "DELETE FROM player_online WHERE id LIKE CONCAT(@p0, '%')", id);
                Db.Run(connection, "DELETE FROM group_player_ref WHERE playerId LIKE CONCAT(@p0, '%')", id);
                Db.Run(connection, "DELETE FROM player WHERE id LIKE CONCAT(@p0, '%')", id);
                Db.Run(connection, "DELETE FROM `group` WHERE id LIKE CONCAT(@p0, '%')", id);
            }
        }
    }
}
