/*
 * Runs the Wi-Fi board program, program group, program content and send DAOs against a live
 * database. Programs are added, searched with paging and deleted. A group is linked to a program
 * through categoryid. Content with a binary thumbnail and a non-ASCII category is stored and read
 * back. Sends are paged by time window and MAC, updated, and moved into a history table whose rows
 * are paged and updated.
 */
using System;
using System.Data;
using System.Linq;
using RendaDex.DBUtility;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.DB;
using Xunit;

namespace RendaDex.Tests.DBDAO.LEDAndBoards
{
    public class WifiBoardProgramAndSendDAOTests
    {
        static readonly DateTime Day = new DateTime(2020, 1, 2, 3, 4, 5);

        [Fact]
        public void StoresFindsChangesAndRemovesBoardPrograms()
        {
            var dao = new WifiBoardProgramDAO();
            string id = Guid.NewGuid().ToString();
            int total;
            using (var connection = Db.Open())
            {
                Assert.Equal(1, dao.Add(new WifiBoardProgram { id = id, name = "program " + id, modifyTime = Day, categoryName = "c", categoryid = 7 }, connection));
                // The second program's id contains the first one's id but its name does not.
                Assert.Equal(1, dao.Add(new WifiBoardProgram { id = id + "x", name = "other", modifyTime = Day }, connection));
                var found = dao.Get(id, connection);
                // T1 was never set and reads 0, and bak reads as an empty string rather than null.
                Assert.Equal("program " + id + " 0 '' " + Day, found.name + " " + found.T1 + " '" + found.bak + "' " + found.modifyTime);
                found.remark = "r";
                found.T3 = 3;
                found.categoryName = "d";
                Assert.Equal(1, dao.Update(found, connection));
                // The 20-character slice of the id appears in both ids but only in the first name.
                // Search finding one row with total 1 means it matches on the name.
                var searched = dao.Search(id.Substring(3, 20), 0, 10, out total, connection).Single();
                // categoryid is expected to come back as 0 even though Add was given 7.
                Assert.Equal("r 3 d 0", searched.remark + " " + searched.T3 + " " + searched.categoryName + " " + searched.categoryid);
                Assert.Equal(1, total);

                Assert.Equal(1, dao.Delete(id, connection));
                dao.Delete(id + "x", connection);
                Assert.Null(dao.Get(id, connection));
                // Deleting with an empty id removes nothing and returns 0.
                Assert.Equal(0, dao.Delete("", connection));
            }
        }

        [Fact]
        public void StoresListsAndRemovesProgramGroupsWithTheirPrograms()
        {
            var dao = new WifiBoardProgramGroupDAO();
            var programs = new WifiBoardProgramDAO();
            string name = Guid.NewGuid().ToString();
            using (var connection = Db.Open())
            {
                Assert.Equal(1, dao.Add(connection, new WifiBoardGroup { name = name }));
                // Add returns only a count, so the new group's id is read back by its unique name.
                var group = dao.GetAll(connection).Single(g => g.name == name);
                // Setting the program's categoryid to the group id is what puts the program in
                // that group.
                programs.Add(new WifiBoardProgram { id = name, name = "p", modifyTime = Day, categoryid = group.id }, connection);
                Assert.Equal(new[] { name + " p" }, dao.GetGroupPrograms(connection, group.id).Select(p => p.id + " " + p.name));

                Assert.Equal(1, dao.Delete(connection, group));
                // After the group is deleted it lists no programs. The program row itself is still
                // removed separately after this.
                Assert.Empty(dao.GetGroupPrograms(connection, group.id));
                programs.Delete(name, connection);
            }
        }

        [Fact]
        public void StoresFindsAndRemovesProgramContent()
        {
            var dao = new WifiboardProgramContentDAO();
            string programid = Guid.NewGuid().ToString(), content = "{\"items\":[" + new string('1', 300) + "]}";
            using (var connection = Db.Open())
            {
                Assert.Equal(1, dao.Add(connection, new WifiBoardProgramContent { programid = programid, content = content, thumbnail = new byte[] { 1, 2 }, categoryname = "\u5206\u7c7b c" }));
                Assert.Equal(content, dao.GetContent(connection, programid).content);
                // The category is read with raw SQL to show the non-ASCII characters reached the
                // column unchanged.
                Assert.Equal("\u5206\u7c7b c", Db.Scalar(connection, "select categoryname from wifiboardprogram_content where programid=@p0", programid));
                Assert.Equal(1, dao.Delete(connection, new WifiBoardProgramContent { programid = programid }));
                // After a delete, GetContent returns an object with null content. For an empty
                // program id it returns null itself.
                Assert.Null(dao.GetContent(connection, programid).content);
                Assert.Null(dao.GetContent(connection, ""));
                // Content with no programid is not stored, and Add returns 0.
                Assert.Equal(0, dao.Add(connection, new WifiBoardProgramContent { content = content }));
            }
        }

        [Fact]
        public void StoresPagesUpdatesAndMovesSendsToTheirHistory()
        {
            var dao = new WifiBoardSendDAO();
            string mac = Guid.NewGuid().ToString("N").Substring(0, 12);
            // The two sends differ only in createtime, one hour apart.
            Func<DateTime, WifiBoardSend> send = created => new WifiBoardSend { cmdid = "c", mac = mac, name = "s", createtime = created, programid = "p", programname = "n", thumbnail = "t", pattern = 1, synchronizecontents = 1, refreshside = "left" };
            var his = new WifiBoardSendHis { mac = mac, name = mac, programid = "p", programname = "n", snapshot = new byte[] { 1, 2 }, sendtime = Day, updatetime = Day.AddMinutes(30), sender = "u", state = 1, remark = "first", synchronizecontents = 1, refreshside = "left" };
            int total;
            using (var connection = Db.Open())
            {
                Assert.Equal(2, dao.Add(connection, new[] { send(Day), send(Day.AddHours(1)) }));
                // Page 0 of size 1 yields the send created at Day plus one hour, so newest comes
                // first, and total still counts both.
                var latest = dao.Get(connection, mac, Day, Day.AddDays(1), 0, 1, out total).Single();
                Assert.Equal("2 " + Day.AddHours(1), total + " " + latest.createtime);
                // GetScala is expected to yield 1 for this MAC while it has sends, and null at 443
                // after Delete.
                Assert.Equal(1, Convert.ToInt32(dao.GetScala(connection, mac)));
                Assert.Equal(2, dao.GetAll(connection, Day, Day.AddDays(1), 0, 1000, out total).Count(s => s.mac == mac));
                // The first half hour of the fixed 2020 Day must hold only the earlier send across
                // all MACs, so total is 1.
                Assert.Single(dao.GetAll(connection, Day, Day.AddMinutes(30), 0, 1000, out total));
                Assert.Equal(1, total);
                latest.name = "sent";
                latest.sendtime = Day.AddHours(2);
                Assert.Equal(1, dao.Update(connection, latest));
                var found = dao.Get(connection, latest.id);
                Assert.Equal("sent " + Day.AddHours(2) + " left 1", found.name + " " + found.sendtime + " " + found.refreshside + " " + found.synchronizecontents);

                // MoveToHis returns 2, and afterwards only latest is left among this MAC's sends.
                Assert.Equal(2, dao.MoveToHis(connection, his));
                Assert.Equal(new[] { latest.id }, dao.Get(connection, mac, Day, Day.AddDays(1), 0, 10, out total).Select(s => s.id));
                his.updatetime = Day.AddHours(3);
                his.remark = "second";
                Assert.Equal(1, dao.AddHis(connection, his));
                // GetRecentHis with offset 0 and size 1 gives the row with the later updatetime
                // ("second"). Offset 1 gives "first".
                Assert.Equal("second", dao.GetRecentHis(connection, mac, Day, Day.AddDays(1), 0, 1).remark);
                var older = dao.GetRecentHis(connection, mac, Day, Day.AddDays(1), 1, 1);
                Assert.Equal("first 2 1 left", older.remark + " " + older.snapshot.Length + " " + older.synchronizecontents + " " + older.refreshside);
                Assert.Equal(2, dao.GetHis(connection, mac, Day, Day.AddDays(1), 0, 10, out total).Count);
                Assert.Equal(2, total);
                // A 6-character slice of the MAC still matches, and the one-hour window keeps just
                // one of the two history rows.
                Assert.Single(dao.GetHis(connection, mac.Substring(2, 6), Day, Day.AddHours(1), 0, 10, out total));
                Assert.Equal(1, total);
                older.state = 2;
                Assert.Equal(1, dao.UpdateHis(connection, older));
                // Changing the older row's state does not change which row GetRecentHis returns
                // first.
                Assert.Equal("second", dao.GetRecentHis(connection, mac, Day, Day.AddDays(1), 0, 1).remark);

                Assert.Equal(1, dao.Delete(connection, mac));
                Assert.Null(dao.GetScala(connection, mac));
                // The history rows are removed with raw SQL. The DAO's Delete above returned 1 for
                // this MAC's one remaining send.
                Db.Run(connection, "DELETE FROM wifiboardsendhis WHERE mac = @p0", mac);
            }
        }
    }
}
