/*
 * Runs ActionLogDAO, LogsDAO and DebugsDAO against a live connection, keying rows by a fresh guid
 * or a fixed day and removing what they add at the end. LogsDAO writes to the day's table named by
 * TableName, next to a face log table for the same day. Its tests check paging, type filters, time
 * bounds and the join to player and program names. DebugsDAO and FindHardwareInfo use the tables
 * that NewMemoryTable gives when called without a name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using RendaDex.DBUtility;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.File;
using Xunit;

namespace RendaDex.Tests.DBDAO.UsersAndLogs
{
    public class ActionLogDAOTests
    {
        [Fact]
        public void AddFindAndDeleteActionLogsByTypeAccountAndDays()
        {
            var dao = new ActionLogDAO();
            // A fresh type keeps these logs apart from any others, since every find and delete
            // below is filtered by it.
            string type = Guid.NewGuid().ToString("N");
            var day = new DateTime(2001, 2, 3);
            using (var connection = Db.Open())
            {
                // Hour 24 + 1 lands at 01:00 on the next day, just past a range that starts and
                // ends on day.
                foreach (var log in new[] { Tuple.Create("ann", 10), Tuple.Create("bob", 23), Tuple.Create("ann", 24 + 1) })
                    Assert.NotEmpty(dao.Add(connection, new ActionLogModel { Id = Guid.NewGuid().ToString(), Type = type, Account = log.Item1, UserName = "n", Ip = "ip", Actions = "login", Time = day.AddHours(log.Item2) }));

                // With the same start and end day the whole day is taken, newest first: bob at 23
                // comes before ann at 10, and ann's next-day log is left out.
                var found = dao.Find(connection, type, day, day);
                Assert.Equal(new[] { "bob 23", "ann 10" }, found.Select(l => l.Account + " " + l.Time.Hour));
                Assert.Equal("n ip login", found[0].UserName + " " + found[0].Ip + " " + found[0].Actions);
                Assert.Equal(2, dao.Find(connection, type, day, day.AddDays(1), "ann").Count);

                // Only ann's log on the day goes. Her next-day log at 01:00 remains and, being the
                // newest, comes first.
                Assert.True(dao.delete(connection, type, day, day, "ann"));
                Assert.Equal(new[] { "ann 1", "bob 23" }, dao.Find(connection, type, day, day.AddDays(1)).Select(l => l.Account + " " + l.Time.Hour));
                // With no account given, every log of the type in the range is deleted.
                Assert.True(dao.delete(connection, type, day, day.AddDays(1)));
                Assert.Empty(dao.Find(connection, type, day, day.AddDays(1)));
            }
        }
    }

    public class LogsDAOTests
    {
        static readonly DateTime Day = new DateTime(2001, 2, 3);

        [Fact]
        public void InsertIntoTheDaysTableThenFindPagesAndCountsTheLogsOfTheDevices()
        {
            var dao = new LogsDAO();
            using (var connection = Db.Open())
            {
                string table = dao.TableName(Day);
                DbHelper.ExecuteNonQuery(connection, CommandType.Text, "DROP TABLE IF EXISTS " + table + "; DELETE FROM player WHERE id = 'logs-p1'; DELETE FROM program WHERE id = 'logs-g1'; " +
                    "INSERT IGNORE INTO player (id, deviceId, name) VALUES ('logs-p1', 'd1', 'Player one'); INSERT IGNORE INTO program (id, name) VALUES ('logs-g1', 'Program one')");
                // Counted before the face table and the play table are created, so the only rise
                // can come from the four play rows.
                int before = dao.GetAllRecordCount(connection);
                // The face logs of the day are not play logs.
                var faces = new FaceLogDAO();
                var face = faces.NewMemoryTable(faces.TableName(Day));
                face.Rows.Add("1", "d1", Day, "c", "video", "a.mp4", "", 1, "25", "b1");
                Assert.True(faces.CreateTable(face.TableName, connection) && faces.Insert(face, connection));
                Assert.True(dao.CreateTable(table, connection));
                // A second CreateTable on the existing table is still expected to return true.
                Assert.True(dao.CreateTable(table, connection));
                var data = dao.NewMemoryTable(table);
                // Columns, in order: device, time, action, type, url, length and program id; only
                // the first row names a program.
                data.Rows.Add("d1", Day.AddHours(9), "play", "video", "a.mp4", 5, "logs-g1");
                data.Rows.Add("d1", Day.AddHours(10), "play", "image", "b.jpg", 3, "");
                data.Rows.Add("d2", Day.AddHours(11), "play", "video", "c.mp4", 7, "");
                data.Rows.Add("d3", Day.AddHours(12), "play", "video", "d.mp4", 1, "");
                Assert.True(dao.Insert(data, connection));
                Assert.Equal(before + 4, dao.GetAllRecordCount(connection));

                int total;
                // The empty device id adds nothing: the total is 3 for d1 and d2, with d3 outside
                // the list. Offset 1 and count 1 pick d1's b.jpg, whose player name comes from the
                // player row.
                var page = dao.FindPage(new List<string> { "d1", "", "d2" }, "", Day, Day.AddDays(1), 1, 1, out total, connection);
                Assert.Equal(3, total);
                Assert.Equal("d1 image b.jpg 3 Player one", string.Join(" ", page.Select(l => string.Join(" ", l.DeviceId, l.Type, l.Url, l.Len, l.PlayerName))));
                // The range ends at 10:00, and only a.mp4 at 09:00 is both video and in range; its
                // program id yields Program one.
                var videos = dao.Find(new List<string> { "d1", "d2" }, "video", Day, Day.AddHours(10), connection);
                Assert.Equal(new[] { "a.mp4 Program one 2001-02-03 09:00:00Z" }, videos.Select(l => l.Url + " " + l.ProgramName + " " + l.LogDate));
                // VIDEO matches a.mp4 and c.mp4 whatever the case. In the next call, with no type
                // and an end at 10:00, the rows at 09:00 and 10:00 both count, so the end bound is
                // inclusive.
                Assert.Equal(2, dao.GetCount(new List<string> { "d1", "d2" }, "VIDEO", Day, Day.AddDays(1), connection));
                Assert.Equal(2, dao.GetCount(new List<string> { "d1", "d2" }, "", Day, Day.AddHours(10), connection));
                // A range ending at midnight, before the first log at 09:00, gives an empty page
                // and a zero total and count.
                Assert.Empty(dao.FindPage(new List<string> { "d1" }, "", Day.AddDays(-1), Day, 0, 10, out total, connection));
                Assert.Equal(0, total + dao.GetCount(new List<string> { "d1" }, "", Day.AddDays(-1), Day, connection));
                DbHelper.ExecuteNonQuery(connection, CommandType.Text, "DROP TABLE " + table + ", " + face.TableName);
            }
        }

        [Fact]
        public void FindHardwareInfoGivesThePlayerNameAndHardwareOfEachDevice()
        {
            var dao = new LogsDAO();
            using (var connection = Db.Open())
            {
                string device = Guid.NewGuid().ToString("N");
                Db.Run(connection, "INSERT IGNORE INTO player (id, deviceId, name) VALUES (@p0, @p0, 'screen')", device);
                // Without a name, the memory table targets the logs table that the statement below
                // deletes from.
                var data = dao.NewMemoryTable();
                data.Rows.Add(device, Day, "hardware", "", "cpu x");
                data.Rows.Add(device, Day, "play", "", "a.mp4");
                Assert.True(dao.Insert(data, connection));

                // Only the hardware row is read, paired with the player's name; the play row and
                // the unknown device other add nothing.
                Assert.Equal(new[] { Tuple.Create("screen", "cpu x") }, dao.FindHardwareInfo(new List<string> { device, "other" }, connection));
                Db.Run(connection, "DELETE FROM logs WHERE deviceID = @p0; DELETE FROM player WHERE id = @p0", device);
            }
        }
    }

    public class DebugsDAOTests
    {
        [Fact]
        public void InsertFindRecentAndClearTheDebugsOfADevice()
        {
            var dao = new DebugsDAO();
            string device = Guid.NewGuid().ToString("N");
            var day = new DateTime(2001, 2, 3);
            using (var connection = Db.Open())
            {
                var data = dao.NewMemoryTable();
                // The row from the day before falls outside every FindRecent below, and other's
                // row must never appear for device.
                data.Rows.Add(device, day.AddDays(-1), "a.bin", "before");
                data.Rows.Add(device, day.AddHours(9), "a.bin", "first");
                data.Rows.Add(device, day.AddHours(10), "b.bin", "second");
                data.Rows.Add("other", day.AddHours(10), "b.bin", "other");
                Assert.True(dao.Insert(data, connection));

                // Both of the day's rows come back in time order even though the given time is
                // noon; null means no file filter.
                Assert.Equal(new[] { "first", "second" }, dao.FindRecent(device, day.AddHours(12), null, connection));
                // A file list keeps only rows whose file is named in it: b.bin gives second, and
                // c.bin matches nothing.
                Assert.Equal(new[] { "second" }, dao.FindRecent(device, day, new[] { "b.bin", "c.bin" }, connection));
                dao.Clear(device, connection);
                // Clearing other too leaves the shared table as it was before the test.
                dao.Clear("other", connection);
                Assert.Empty(dao.FindRecent(device, day.AddDays(-1), null, connection));
            }
        }
    }
}
