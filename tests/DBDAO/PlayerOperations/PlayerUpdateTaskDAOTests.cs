/*
 * Exercises the player update task DAO. Its rows serve both as per-device update tasks and, with
 * Bak0 set to "1", as update package entries. The Task helper builds a model for a device (Mac), a
 * package and a creation day. The tests add tasks, read a device's unfinished task, and move tasks
 * through the finished, error and unknown setters. They also update and delete tasks, and page
 * tasks joined to player names, either in general or for one package with extra SQL conditions and
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using RendaDex.DBUtility;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.DB;
using Xunit;

namespace RendaDex.Tests.DBDAO.PlayerOperations
{
    public class PlayerUpdateTaskDAOTests
    {
        readonly PlayerUpdateTaskDAO dao = new PlayerUpdateTaskDAO();

        /// <summary>
        /// Every task starts in state 0 with remark r. day sets both creation and finish time
        /// within the same month, so a larger day means a newer task.
        /// </summary>
        static PlayerUpdateTaskModel Task(string mac, string package, string bak0, int day)
        {
            return new PlayerUpdateTaskModel { Mac = mac, PackageName = package, Bak0 = bak0, State = 0, Remark = "r",
                CreateTime = new DateTime(2022, 1, day), FinishTime = new DateTime(2022, 1, day) };
        }

        [Fact]
        public void TasksAreAddedFoundFinishedChangedAndDeleted()
        {
            string tag = Rows.NewTag(), device = tag + "da";
            using (var connection = Db.Open())
            {
                Rows.Player(connection, tag, "a", 1);
                // Two unfinished tasks for the same device, the second created a day later.
                string older = dao.Add(Task(device, "p.zip", "0", 1), connection);
                string newer = dao.Add(Task(device, "p.zip", "0", 2), connection);

                // The newest unfinished task is returned. Its PlayerName comes from the player
                // whose device matches Mac.
                var unfinished = dao.GetUnfinishedTaskByMac(device, connection);
                Assert.Equal(newer + " " + tag + "a", unfinished.Id + " " + unfinished.PlayerName);
                Assert.Equal(1, dao.SetTaskFinished(newer, connection));
                // Once the newer task is finished, the older one becomes the unfinished task
                // returned.
                Assert.Equal(older, dao.GetUnfinishedTaskByMac(device, connection).Id);
                Assert.Equal(1, dao.SetTaskError(older, connection));
                // After SetTaskError neither task counts as unfinished, and the errored task
                // stores state 2.
                Assert.Null(dao.GetUnfinishedTaskByMac(device, connection));
                Assert.Equal(2, dao.FindByID(older, connection).State);
                // An unknown id changes no row and returns 0.
                Assert.Equal(0, dao.SetTaskUnkown("none", connection));

                var task = dao.FindByID(newer, connection);
                task.Remark = "changed";
                task.PackageName = "P2.ZIP";
                // Update writes the changed fields back and returns the number of rows changed.
                // The package name "P2.ZIP" reads back as "p2.zip", and the state stays 1 from
                // SetTaskFinished.
                Assert.Equal(1, dao.Update(new List<PlayerUpdateTaskModel> { task }, connection));
                // The device's latest task is returned even though it is finished.
                var changed = dao.FindLastUpdateTaskByDeviceId(device, connection);
                Assert.Equal("changed p2.zip 1", changed.Remark + " " + changed.PackageName + " " + changed.State);

                // Both ids are deleted in one call, which returns 2.
                Assert.Equal(2, dao.DeleteByIDSet(new List<string> { older, newer }, connection));
                Assert.Null(dao.FindByID(newer, connection));
                Rows.Remove(connection, tag);
            }
        }

        [Fact]
        public void PackagesAndTasksAreToldApartByBak0AndTasksOfAPackagePage()
        {
            string tag = Rows.NewTag();
            using (var connection = Db.Open())
            {
                // The table is emptied first because the package list and Count read every row,
                // not only tagged ones.
                Db.Run(connection, "DELETE FROM player_update_task");
                Rows.Player(connection, tag, "a", 1);
                Rows.Player(connection, tag, "b", 1);
                // Rows with Bak0 "1" and no device are package entries. Rows with "0" are tasks
                // for devices da, db and the unknown dx.
                dao.Add(Task("", "v2.zip", "1", 1), connection);
                dao.Add(Task("", "v1.zip", "1", 1), connection);
                dao.Add(Task(tag + "da", "v2.zip", "0", 1), connection);
                dao.Add(Task(tag + "db", "v2.zip", "0", 2), connection);
                dao.Add(Task(tag + "dx", "v2.zip", "0", 3), connection);

                // Only package entries are listed, sorted by package name.
                Assert.Equal(new[] { "v1.zip", "v2.zip" }, dao.GetUpdatePackList(connection).Select(t => t.PackageName));
                // For a package name the package entry is returned, not a task.
                Assert.Equal("1", dao.FindByPackageName("v2.zip", connection).Bak0);
                // The fragment "v2" matches all four v2.zip rows, the package entry included.
                Assert.Equal(4, dao.FindAllByPackageName("v2", connection).Count);
                Assert.Equal(5, dao.Count(connection));
                // The join with player leaves out the task of the unknown device dx.
                Assert.Equal(new[] { tag + "b" }, dao.PageFind(0, 1, "pt.createTime", "desc", connection).Select(t => t.PlayerName));

                Func<DbParameter[]> parameters = () => new[] {
                    DbHelper.MakeInParameter("@packageName", DbType.String, 300, "v2.zip"),
                    DbHelper.MakeInParameter("@mac", DbType.String, 50, tag + "db"),
                    DbHelper.MakeInParameter("@start", DbType.Int32, 4, 0),
                    DbHelper.MakeInParameter("@limit", DbType.Int32, 4, 10) };
                // Two v2.zip rows belong to known players, da and db. dx and the package entry
                // have no player and are not counted.
                Assert.Equal(2, dao.GetByPackPathCount("v2.zip", "", parameters(), connection));
                // The condition passed in as SQL keeps only device db, whose value comes from the
                // @mac parameter.
                Assert.Equal(tag + "b", dao.FindPageByPackPath("v2.zip", " and pt.mac=@mac", 0, 10, parameters(), connection).Single().PlayerName);
                Rows.Remove(connection, tag);
            }
        }
    }
}
