/*
 * Exercises FaceLogDAO on the per-day table named by TableName, which OpenWithRows drops,
 * recreates and fills with five rows. It also inserts one player and one program so their names
 * can be joined in. Each test asks for the devices face-d1 and face-d2 over that day and drops the
 * table at the end. Most calls pass an age range of 0 to 60, which leaves out row 5; calls passing
 * 0 to 100 take it in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using RendaDex.DBUtility;
using RendaDex.Media.DBDAO;
using Xunit;

namespace RendaDex.Tests.DBDAO.UsersAndLogs
{
    public class FaceLogDAOTests
    {
        static readonly DateTime Day = new DateTime(2001, 2, 3);
        readonly FaceLogDAO dao = new FaceLogDAO();

        static List<string> Devices() { return new List<string> { "face-d1", "face-d2" }; }

        /// <summary>
        /// The day's table with five rows: batch b1 seen twice, b2 and b4 on face-d1, b3 on
        /// face-d2; b4 is 70 years old, outside the 0 to 60 that most finds ask for.
        /// </summary>
        DbConnection OpenWithRows(out int recordsBefore)
        {
            var connection = Db.Open();
            string table = dao.TableName(Day);
            DbHelper.ExecuteNonQuery(connection, CommandType.Text, "DROP TABLE IF EXISTS " + table + "; DELETE FROM player WHERE id = 'face-p1'; DELETE FROM program WHERE id = 'face-g1'; " +
                "INSERT IGNORE INTO player (id, deviceId, name) VALUES ('face-p1', 'face-d1', 'Player one'); INSERT IGNORE INTO program (id, name) VALUES ('face-g1', 'Program one')");
            // Taken before CreateTable, so the first test can check that the total rises by
            // exactly the five rows below.
            recordsBefore = dao.GetAllRecordCount(connection);
            Assert.True(dao.CreateTable(table, connection));
            var data = dao.NewMemoryTable(table);
            // Columns, in order: id, device, time, "c", item type, item, program id, gender, age
            // as text and batch. Gender 1 feeds the man counts and 0 the woman counts.
            data.Rows.Add("1", "face-d1", Day.AddHours(9), "c", "video", "a.mp4", "face-g1", 1, "25", "b1");
            data.Rows.Add("2", "face-d1", Day.AddHours(9.5), "c", "video", "a.mp4", "face-g1", 1, "25", "b1");
            data.Rows.Add("3", "face-d1", Day.AddHours(10), "c", "video", "a.mp4", "face-g1", 0, "35", "b2");
            data.Rows.Add("4", "face-d2", Day.AddHours(11), "c", "image", "b.jpg", "face-g1", 0, "40", "b3");
            // This row has an empty program id and age 70: the 0 to 60 range drops it, and when
            // the range goes to 100 it is counted as its own group.
            data.Rows.Add("5", "face-d1", Day.AddHours(12), "c", "video", "c.mp4", "", 1, "70", "b4");
            Assert.True(dao.Insert(data, connection));
            return connection;
        }

        [Fact]
        public void InsertIntoTheDaysTableThenFindAndCountTheDetailsOfTheDevicesAndAges()
        {
            int before;
            using (var connection = OpenWithRows(out before))
            {
                Assert.Equal(before + 5, dao.GetAllRecordCount(connection));
                var details = dao.FindDetail(Devices(), "", Day, Day.AddDays(1), 0, 60, connection);
                // Newest first, with row 5 left out by age, so details[3] is row 1, the earliest.
                Assert.Equal(new[] { "4", "3", "2", "1" }, details.Select(f => f.Id));
                var first = details[3];
                Assert.Equal("face-d1 Player one Program one 1 25 b1 09:00", string.Join(" ", first.DeviceId, first.PlayerName, first.ProgramName, first.Gender, first.AgeString, first.BatchNo, first.LogDate.ToString("HH:mm")));
                // The two numbers act as row offset and count: from 4, 3, 2, 1, skipping one and
                // taking two gives 3 and 2.
                Assert.Equal(new[] { "3", "2" }, dao.FindDetailPage(Devices(), "", Day, Day.AddDays(1), 0, 60, 1, 2, connection).Select(f => f.Id));
                // Upper-case VIDEO still matches rows 1 to 3; row 5 is also video but is over 60.
                // With a null type and ages up to 100, all five rows count.
                Assert.Equal(3, dao.GetDetailCount(Devices(), "VIDEO", Day, Day.AddDays(1), 0, 60, connection));
                Assert.Equal(5, dao.GetDetailCount(Devices(), null, Day, Day.AddDays(1), 0, 100, connection));

                // The play logs' count takes no face logs.
                int playLogs = new LogsDAO().GetAllRecordCount(connection);
                DbHelper.ExecuteNonQuery(connection, CommandType.Text, "DROP TABLE " + dao.TableName(Day));
                Assert.Equal(playLogs, new LogsDAO().GetAllRecordCount(connection));
            }
        }

        [Fact]
        public void StatisticsCountDistinctBatchesByGenderPerItemAndPerDeviceProgramAndItem()
        {
            int before;
            using (var connection = OpenWithRows(out before))
            {
                // Totals count distinct batches, not rows. a.mp4 has b1 twice and b2 once, so its
                // total is 2, with b1 (gender 1) as the man and b2 (gender 0) as the woman.
                Assert.Equal(new[] { "a.mp4 video 2 1 1", "b.jpg image 1 0 1" }, dao.FindStatistic(Devices(), null, Day, Day.AddDays(1), 0, 60, connection).Select(s => string.Join(" ", s.Item, s.ItemType, s.Total, s.ManCount, s.WomanCount)));
                // Offset 1 of the two item rows leaves b.jpg.
                Assert.Equal(new[] { "b.jpg" }, dao.FindStatisticPage(Devices(), "", Day, Day.AddDays(1), 0, 60, 1, 5, connection).Select(s => s.Item));
                Assert.Equal(2, dao.GetStatisticCount(Devices(), "", Day, Day.AddDays(1), 0, 60, connection));

                // Each entry pairs a program id with an item around a bar; the second entry
                // matches no row and adds nothing.
                var resources = new List<string> { "face-g1|b.jpg", "not a resource" };
                // An empty resource list applies no filter. face-d2 has no player row, so its
                // player name is empty and leaves two spaces in the joined text.
                Assert.Equal(new[] { "face-d1 Player one Program one a.mp4 2", "face-d2  Program one b.jpg 1" }, dao.FindStat(Devices(), new List<string>(), Day, Day.AddDays(1), 0, 60, connection).Select(s => string.Join(" ", s.DeviceId, s.PlayerName, s.ProgramName, s.Item, s.Total)));
                Assert.Equal(new[] { "face-d2 b.jpg 1 0 1" }, dao.FindStatPage(Devices(), resources, Day, Day.AddDays(1), 0, 60, 0, 5, connection).Select(s => string.Join(" ", s.DeviceId, s.Item, s.Total, s.ManCount, s.WomanCount)));
                Assert.Equal(1, dao.GetStatCount(Devices(), resources, Day, Day.AddDays(1), 0, 60, connection));
                // With ages up to 100, row 5 adds a third group: face-d1, no program, c.mp4.
                Assert.Equal(3, dao.GetStatCount(Devices(), new List<string>(), Day, Day.AddDays(1), 0, 100, connection));
                DbHelper.ExecuteNonQuery(connection, CommandType.Text, "DROP TABLE " + dao.TableName(Day));
            }
        }

        [Fact]
        public void FaceStatProceduresGroupTheViewersOfTheDaysByAgeDeviceAndHour()
        {
            int before;
            using (var connection = OpenWithRows(out before))
            {
                // Trim drops the stray space when Type or Name is empty, as for face-d2 and for
                // the age and hour groups.
                Func<List<RendaDex.Media.Model.StatModel>, string> text = stats => string.Join(", ", stats.Select(s => (s.Type + " " + s.Name).Trim() + " " + s.Count1 + " " + s.Count2 + " " + s.Count3));
                // Ages fall into ten-year bands, so 25 goes to 20-29 and 70 to 70-79; row 5 counts
                // here because no age range is passed. Count1 is distinct batches, Count2 men and
                // Count3 women.
                Assert.Equal("20-29 1 1 0, 30-39 1 0 1, 40-49 1 0 1, 70-79 1 1 0", text(dao.FaceStatAge(Devices(), Day.AddDays(-1), Day.AddDays(1), connection)));
                // face-d1 has batches b1, b2 and b4: three in all, with men b1 and b4 and woman
                // b2.
                Assert.Equal("face-d1 Player one 3 2 1, face-d2 1 0 1", text(dao.FaceStatPlayer(Devices(), Day, Day.AddDays(1), connection)));
                // The rows at 09:00 and 09:30 share the 09:00 hour and the batch b1, so that hour
                // counts 1.
                Assert.Equal("09:00 1 1 0, 10:00 1 0 1, 11:00 1 0 1, 12:00 1 1 0", text(dao.FaceStatTimeGroup(Devices(), Day, Day.AddDays(1), connection)));
                // The next day holds none of these rows, so the list is empty.
                Assert.Empty(dao.FaceStatTimeGroup(Devices(), Day.AddDays(1), Day.AddDays(2), connection));
                DbHelper.ExecuteNonQuery(connection, CommandType.Text, "DROP TABLE " + dao.TableName(Day));
            }
        }
    }
}
