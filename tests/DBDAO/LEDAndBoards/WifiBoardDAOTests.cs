/*
 * Runs WifiBoardDAO, WifiBoardDataContextDAO and WifiBoardGroupDAO against a live database. Boards
 * keyed by random MAC strings are added, reported, renamed, grouped, paged and deleted. Data
 * contexts are added, changed, bound to a board and unbound, views and column comments are made
 * and read, and board groups are seeded and renamed. Most DAO calls return a row count, and the
 * tests pin the exact counts expected for each case.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using RendaDex.DBUtility;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.DB;
using Xunit;

namespace RendaDex.Tests.DBDAO.LEDAndBoards
{
    public class WifiBoardDAOTests
    {
        static readonly DateTime Day = new DateTime(2020, 1, 2, 3, 4, 5);

        /// <summary>
        /// Takes 12 hex characters from a new Guid, so each call gives a MAC no other row shares.
        /// </summary>
        static string Mac() { return Guid.NewGuid().ToString("N").Substring(0, 12); }

        static WifiBoardModel Board(string mac)
        {
            // The template leaves battery, mode and the report fields unset.
            return new WifiBoardModel { mac = mac, groupid = 0, name = "board", width = 2.9, height = 1.5, epdsize = 29, version = "1.0", model = "m", manufacturer = "x", lastreporttime = Day };
        }

        [Fact]
        public void StoresReportsGroupsRenamesAndRemovesBoards()
        {
            var dao = new WifiBoardDAO();
            string mac = Mac(), other = Mac(), third = Mac();
            // The random group id is at least 1,000,000, so only the boards moved here are likely
            // to be in it.
            int group = new Random().Next(1000000, int.MaxValue), total;
            using (var connection = Db.Open())
            {
                // ReplaceInto takes its boards as params and returns 2 for two new rows.
                Assert.Equal(2, dao.ReplaceInto(connection, Board(mac), Board(third)));
                var board = dao.GetAll(connection, out total, 0, 10, mac).Single();
                // mode reads 1 although the template never set it, and battery prints as empty
                // because it was never stored.
                Assert.Equal("1 1 board 2.9 ", total + " " + board.mode + " " + board.name + " " + board.width + " " + board.battery);

                // For a MAC that is already stored ReportOrNew returns 2, while a new MAC such as
                // other returns 1.
                Assert.Equal(2, dao.ReportOrNew(connection, new WifiBoardModel { mac = mac, battery = 3.5, temperature = 20 }));
                Assert.Equal(1, dao.ReportOrNew(connection, Board(other)));
                Assert.Equal(1, dao.Report(connection, new WifiBoardModel { mac = mac, sleeptime = 60, temperature = 20 }));
                Assert.Equal(1, dao.Rename(connection, "renamed", mac));
                Assert.Equal(1, dao.Report(connection, new WifiBoardModel { mac = mac, sleeptime = 60, downloadstate = "done", lastreporttime = Day.AddDays(1) }));
                Assert.Equal(2, dao.MoveGroup(connection, new[] { mac, other }, group));

                // This asks for page 1 with size 1. The page holds one board, but total counts
                // both boards in the group.
                var page = dao.GetByGroupid(connection, group, 1, 1, out total);
                board = page.Single();
                Assert.Equal("2 renamed 3.5 20 60 done " + Day.AddDays(1), total + " " + board.name + " " + board.battery + " " + board.temperature + " " + board.sleeptime + " " + board.downloadstate + " " + board.lastreporttime);

                using (var transaction = connection.BeginTransaction())
                {
                    Assert.Equal(1, dao.Delete(connection, board));
                    Assert.Equal(1, dao.Delete(connection, new[] { other }));
                    transaction.Rollback();
                }
                Assert.Equal(2, dao.GetAll(connection, out total, 0, 10, mac, other).Count);
                Assert.Equal(1, dao.Delete(connection, board));
                // Delete also takes an array of MACs and returns the number of rows removed.
                Assert.Equal(2, dao.Delete(connection, new[] { other, third }));
                Assert.Empty(dao.GetAll(connection, out total, 0, 10, mac, other, third));
                // When nothing matches, total is set to 0.
                Assert.Equal(0, total);
            }
        }

        [Fact]
        public void AReportNeedsASleepTimeOfAtLeastTwo()
        {
            // The test name sets the minimum sleep time at 2, so a value of 1 must be refused with
            // ArgumentException.
            using (var connection = Db.Open())
                Assert.Throws<ArgumentException>(() => new WifiBoardDAO().Report(connection, new WifiBoardModel { mac = Mac(), sleeptime = 1 }));
        }

        [Fact]
        public void StoresChangesBindsAndRemovesDataContexts()
        {
            var dao = new WifiBoardDataContextDAO();
            var boards = new WifiBoardDAO();
            string catalog = Guid.NewGuid().ToString(), mac = Mac();
            using (var connection = Db.Open())
            {
                // The Guid catalog marks the two contexts so the reads below can find just these.
                Assert.Equal(2, dao.Add(connection, new List<WifiBoardDataContext> {
                    new WifiBoardDataContext { name = "a", content = "{\"a\":1}", catalog = catalog },
                    new WifiBoardDataContext { name = "b", content = "{\"b\":2}", catalog = catalog } }));
                // Sorting by id makes added[0] the "a" context.
                var added = dao.GetAll(connection).Where(d => d.catalog == catalog).OrderBy(d => d.id).ToList();
                added[0].name = "a2";
                added[0].content = "{}";
                // Update changes name and content and sets modifytime. Rename at 262 changes only
                // the name.
                Assert.Equal(1, dao.Update(connection, added[0]));
                added[1].name = "b2";
                Assert.Equal(1, dao.Rename(connection, added[1]));
                var found = dao.Get(connection, (long)added[0].id);
                Assert.Equal("a2 {} True", found.name + " " + found.content + " " + found.modifytime.HasValue);

                boards.ReplaceInto(connection, Board(mac));
                Assert.Equal(1, dao.BindDatacontextToBoard(connection, mac, added[0]));
                // Binding the same board a second time returns 2, and Get(mac) then lists only b2,
                // so a board holds one binding at a time.
                Assert.Equal(2, dao.BindDatacontextToBoard(connection, mac, added[1]));
                Assert.Equal("b2 {\"b\":2}", dao.Get(connection, mac).Select(d => d.name + " " + d.content).Single());
                // GetByCatalog is expected to carry the bound board's name as devicename.
                Assert.Equal("b2 board", dao.GetByCatalog(connection, catalog).Where(d => d.mac == mac).Select(d => d.name + " " + d.devicename).Single());
                Assert.Equal(1, dao.RemoveBind(connection, mac));
                Assert.Empty(dao.Get(connection, mac));

                dao.BindDatacontextToBoard(connection, mac, added[0]);
                // Deleting the board returns 2, counting its binding as well, and the board has no
                // contexts afterwards.
                Assert.Equal(2, boards.Delete(connection, Board(mac)));
                Assert.Empty(dao.Get(connection, mac));
                // A context with no id deletes nothing, so the sum is 1.
                Assert.Equal(1, dao.Delete(connection, added[0]) + dao.Delete(connection, new WifiBoardDataContext()));
                dao.Delete(connection, added[1]);
                Assert.Null(dao.Get(connection, (long)added[0].id));
            }
        }

        [Fact]
        public void MakesAndDropsViewsAndFindsColumnAndViewComments()
        {
            var dao = new WifiBoardDataContextDAO();
            using (var connection = Db.Open())
            {
                Assert.Contains(dao.GetColumns(connection), c => c.TABLE_NAME == "wifiboard" && c.COLUMN_NAME == "mac");
                // Using a fixed view name with create-or-replace lets the test run again over an
                // earlier run's view.
                dao.CreateOrReplaceVIEW(connection, "SELECT mac, name FROM wifiboard", "wifiboard_view14");
                Assert.True(DbHelper.ExistTable(connection, "wifiboard_view14"));
                // The delete before the insert makes sure one comment row exists for the view,
                // whatever earlier runs left.
                DbHelper.ExecuteNonQuery(connection, CommandType.Text, "DELETE FROM wifiboardviewcomment WHERE source = 'wifiboard_view14'; INSERT INTO wifiboardviewcomment (source, name, comment) VALUES ('wifiboard_view14', 'mac', 'address')");
                Assert.Equal("mac address", dao.GetComment(connection, "wifiboard_view14").Select(c => c.name + " " + c.comment).Single());
                dao.DropView(connection, "wifiboard_view14");
                Assert.False(DbHelper.ExistTable(connection, "wifiboard_view14"));
            }
        }

        [Fact]
        public void SeedsAddsRenamesAndRemovesBoardGroups()
        {
            var dao = new WifiBoardGroupDAO();
            // A random negative id keeps the seeded root group apart from groups that already
            // exist.
            var root = new WifiBoardGroup { id = -new Random().Next(1, int.MaxValue), name = "root" };
            string name = Guid.NewGuid().ToString();
            using (var connection = Db.Open())
            {
                // Initialize returns 1 when it inserts, 0 when the id already exists, and -1 for a
                // 300-character name, so a failed insert is reported as -1 rather than thrown.
                Assert.Equal(1, dao.Initialize(connection, root));
                Assert.Equal(0, dao.Initialize(connection, root));
                Assert.Equal(-1, dao.Initialize(connection, new WifiBoardGroup { id = root.id - 1, name = new string('n', 300) }));
                Assert.Equal(1, dao.Add(connection, new WifiBoardGroup { name = name, parentid = root.id, modifytime = Day, modifyuser = "u" }));
                var added = dao.GetAll(connection).Single(g => g.name == name);
                added.name = "renamed";
                added.modifytime = Day.AddDays(1);
                Assert.Equal(1, dao.Rename(connection, added));
                var found = dao.Get(connection, added.id);
                // Rename is expected to store the new name and modifytime and keep parentid and
                // modifyuser.
                Assert.Equal("renamed " + root.id + " " + Day.AddDays(1) + " u", found.name + " " + found.parentid + " " + found.modifytime + " " + found.modifyuser);
                // Update on a board group throws NotSupportedException, so changes go through
                // Rename.
                Assert.Throws<NotSupportedException>(() => dao.Update(connection, found));

                Assert.Equal(2, dao.Delete(connection, added) + dao.Delete(connection, root));
                Assert.Null(dao.Get(connection, added.id));
            }
        }
    }
}
