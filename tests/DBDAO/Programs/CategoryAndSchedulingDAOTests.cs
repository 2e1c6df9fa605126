/*
 * Runs CategoryDAO, SchedulingDAO and SchedulingContentDAO through add, find, change and delete on
 * a live connection. Ids and types are fresh GUIDs, so assertions see only this test's rows among
 * whatever the database already holds. Category checks cover the name rule per type and the lookup
 * of categories through a user's programs. Schedule checks cover the joined category name and
 * grouping by creator, and content checks cover paging with a total. Deletes are repeated to show
 * they return true only while a row was removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.DB;
using Xunit;

namespace RendaDex.Tests.DBDAO.Programs
{
    public class CategoryAndSchedulingDAOTests
    {
        [Fact]
        public void StoresFindsChangesAndRemovesCategoriesRefusingATakenNameOfTheSameType()
        {
            var dao = new CategoryDAO();
            using (var connection = Db.Open())
            {
                string id = Guid.NewGuid().ToString(), type = Guid.NewGuid().ToString();
                Assert.Equal(id, dao.Add(new CategoryModel { Id = id, Name = "Shops", Type = type }, connection));
                // A second category with the same name and type under another id is refused: Add
                // returns an empty string and Count stays at 1.
                Assert.Equal("", dao.Add(new CategoryModel { Id = "x" + id, Name = "Shops", Type = type }, connection));
                Assert.Equal(1, dao.Count("Shops", type, connection));

                Assert.True(dao.Modify(new CategoryModel { Id = id, Name = "Malls", Type = type, Remark = "r" }, connection));
                var found = dao.FindById(id, connection);
                Assert.Equal("Malls r", found.Name + " " + found.Remark);
                // FindByType returns exactly this row because the type is a fresh GUID.
                Assert.Equal(id, dao.FindByType(type, connection).Single().Id);
                Assert.Contains(dao.List(connection), c => c.Id == id);

                Assert.True(dao.Delete(id, connection));
                Assert.Null(dao.FindById(id, connection));
                Assert.False(dao.Delete(id, connection));
            }
        }

        [Fact]
        public void FindsTheCategoriesOfAUsersProgramsOrNamingTheUserAndRemovesSeveral()
        {
            var dao = new CategoryDAO();
            var programs = new ProgramDAO();
            using (var connection = Db.Open())
            {
                string user = Guid.NewGuid().ToString(), type = Guid.NewGuid().ToString();
                var ids = new List<string> { "mine" + user, "other" + user, "named" + user };
                dao.Add(new CategoryModel { Id = ids[0], Name = "mine", Type = type }, connection);
                dao.Add(new CategoryModel { Id = ids[1], Name = "other", Type = type }, connection);
                // This category has another type, but its Remark holds the user id.
                dao.Add(new CategoryModel { Id = ids[2], Name = "named", Type = "elsewhere", Remark = user }, connection);
                var made = new[] { programs.Add(ProgramDAOTests.Program("p1", "n", user, ids[0]), connection), programs.Add(ProgramDAOTests.Program("p2", "n", user, ids[0]), connection),
                    programs.Add(ProgramDAOTests.Program("p3", "n", "someone", ids[1]), connection) };

                // Expected: mine appears once, though two of the user's programs use it, and named
                // comes in through its Remark. Other is left out because its only program belongs
                // to someone.
                Assert.Equal("mine,named", string.Join(",", dao.FindByTypeUserId(type, user, connection).Select(c => c.Name).OrderBy(n => n)));
                Assert.True(dao.Delete(ids, connection));
                Assert.Empty(dao.FindByType(type, connection));
                // An empty id list removes nothing, so Delete returns false.
                Assert.False(dao.Delete(new List<string>(), connection));
                foreach (var id in made) programs.Delete(id, connection);
            }
        }

        [Fact]
        public void StoresFindsChangesAndRemovesSchedulesByCreator()
        {
            var dao = new SchedulingDAO();
            using (var connection = Db.Open())
            {
                string user = Guid.NewGuid().ToString(), other = Guid.NewGuid().ToString(), category = Guid.NewGuid().ToString();
                new CategoryDAO().Add(new CategoryModel { Id = category, Name = "Weekly", Type = "scheduling" }, connection);
                var model = new SchedulingModel { Name = "week 1", CategoryId = category, CreateUserId = user, CreateTime = new DateTime(2024, 2, 3, 4, 5, 6), ModifyTime = new DateTime(2024, 2, 4) };
                string id = dao.Add(model, connection);
                // No category: FindAll is expected to give this schedule an empty CategoryName
                // rather than null.
                string otherId = dao.Add(new SchedulingModel { Name = "week 2", CreateUserId = other }, connection);

                var found = dao.FindById(id, connection);
                // CategoryName is filled from the category added above, and CreateTime survives to
                // the second.
                Assert.Equal("week 1 Weekly 2024-02-03 04:05:06", found.Name + " " + found.CategoryName + " " + found.CreateTime.ToString("yyyy-MM-dd HH:mm:ss"));
                found.Name = "week 3";
                found.Remark = "r";
                Assert.True(dao.Modify(found, connection));
                Assert.Equal("week 3 r", dao.FindById(id, connection).Name + " " + dao.FindById(id, connection).Remark);
                Assert.Equal("week 3,week 2", string.Join(",", dao.FindAllGroup(new List<string> { user, other }, connection).Select(s => s.Name)));
                Assert.Contains(dao.FindAll(connection), s => s.Id == otherId && s.CategoryName == "");

                Assert.True(dao.Delete(id, connection));
                Assert.Null(dao.FindById(id, connection));
                Assert.False(dao.Delete(id, connection));
                dao.Delete(otherId, connection);
                new CategoryDAO().Delete(category, connection);
            }
        }

        [Fact]
        public void StoresPagesCountsChangesAndRemovesTheProgramsOfASchedule()
        {
            var dao = new SchedulingContentDAO();
            using (var connection = Db.Open())
            {
                string scheduling = Guid.NewGuid().ToString();
                // Each Add returns the new row's id; all three rows share one schedule and the
                // same hour.
                var ids = new[] { "a", "b", "c" }.Select(name => dao.Add(new SchedulingContentModel { SchedulingId = scheduling, ProgramId = "p" + name, Name = name, BeginTime = new DateTime(2024, 3, 1, 9, 0, 0), EndTime = new DateTime(2024, 3, 1, 10, 0, 0) }, connection)).ToList();

                int total;
                // Asking for a single row still sets total to all three rows of the schedule.
                var page = dao.FindBySchedulingId(scheduling, 1, 1, out total, connection);
                Assert.Equal(3, total);
                Assert.Single(page);
                var first = dao.FindBySchedulingId(scheduling, 0, 10, out total, connection).Single(c => c.Id == ids[0]);
                Assert.Equal("a pa 09:00", first.Name + " " + first.ProgramId + " " + first.BeginTime.ToString("HH:mm"));
                first.Name = "z";
                Assert.True(dao.Modify(first, connection));
                Assert.Contains(dao.FindAll(connection), c => c.Id == ids[0] && c.Name == "z");

                Assert.True(dao.Delete(ids.Take(1).ToList(), connection));
                // Two rows remain after the single delete, and DeleteBySchedulingId removes them.
                // The repeat below finds none and returns false.
                Assert.True(dao.DeleteBySchedulingId(scheduling, connection));
                Assert.Empty(dao.FindBySchedulingId(scheduling, 0, 10, out total, connection));
                Assert.Equal(0, total);
                Assert.False(dao.DeleteBySchedulingId(scheduling, connection));
            }
        }
    }
}
