/*
 * Runs the time-line DAOs against a live connection: program-line elements, the time parts of a
 * line, and the links between users and time slots. Each test makes its own ids, so rows from
 * other tests never match its lookups. Every DAO call takes the same open connection. The
 * user-link test first inserts a user, a program line, a time line, a resource recipe and a time
 * part, because its lookups join across those rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.DB;
using RendaDex.Media.Web.BehindCode.Models;
using Xunit;

namespace RendaDex.Tests.DBDAO.Resources
{
    public class TimeLineTests
    {
        [Fact]
        public void TimeLineDAOAddsFindsAndDeletesTheElementsOfAProgramLine()
        {
            var dao = new TimeLineDAO();
            string line = Rows.Id(), given = Rows.Id();
            using (var connection = Db.Open())
            {
                var first = new TimeLineModel { PlineId = line, EleId = "e1", EleName = "one" };
                // When the model has no ID, Add assigns one and returns it. The next assertion
                // shows the assigned value is also written back onto the model, so `first` can be
                // reused for Delete.
                string id = dao.Add(first, connection);
                Assert.Equal(first.ID, id);
                // A caller-supplied ID is kept as is and returned, instead of being replaced.
                Assert.Equal(given, dao.Add(new TimeLineModel { ID = given, PlineId = line, EleId = "e2", EleName = "two" }, connection));

                // The order of the returned rows is not relied on, so the names are sorted before
                // comparing.
                Assert.Equal(new[] { "one", "two" }, dao.FindByProgramLine(line, connection).Select(m => m.EleName).OrderBy(n => n));
                Assert.Equal("e1", dao.FindByID(id, connection).EleId);
                Assert.True(dao.Delete(first, connection));
                Assert.Null(dao.FindByID(id, connection));
                // Delete reports whether a row was removed, so a second delete of the same model
                // returns false instead of throwing.
                Assert.False(dao.Delete(first, connection));
                Assert.True(dao.DeleteByProgramLine(line, connection));
                // DeleteByProgramLine returns false when the line has no rows left.
                // TimePartDAO.DeleteByTimeLine behaves differently in this case, as the third test
                // shows.
                Assert.False(dao.DeleteByProgramLine(line, connection));
                Assert.Empty(dao.FindByProgramLine(line, connection));
            }
        }

        [Fact]
        public void TimePartDAOAddsFindsModifiesAndDeletesThePartsOfATimeLine()
        {
            var dao = new TimePartDAO();
            string line = Rows.Id();
            using (var connection = Db.Open())
            {
                var part = new TimePartModel { LineId = line, Name = "morning", IsTiming = "y", Begintime = "08:00", Length = 3600, Mode = "loop", Remark = "r" };
                string id = dao.Add(part, connection);
                Assert.Equal(part.ID, id);
                var found = dao.FindByID(id, connection);
                // Each field, including the numeric Length of 3600, must read back unchanged.
                Assert.Equal("morning y 08:00 3600 loop", string.Join(" ", found.Name, found.IsTiming, found.Begintime, found.Length, found.Mode));

                part.Name = "noon";
                part.Length = 60;
                // Modify matches on the model's ID, which Add set on `part`, and then writes the
                // changed Name and Length.
                Assert.True(dao.Modify(part, connection));
                Assert.Equal("noon 60", dao.FindByTimeLine(line, connection).Select(m => m.Name + " " + m.Length).Single());
                Assert.True(dao.Delete(part, connection));
                Assert.False(dao.DeleteById(id, connection));
                // Once the row is gone, Modify and DeleteById both return false because no row
                // matches.
                Assert.False(dao.Modify(part, connection));
                Assert.Null(dao.FindByID(id, connection));
                // A null model is rejected with ArgumentNullException before anything is sent to
                // the database.
                Assert.Throws<ArgumentNullException>(() => dao.Add(null, connection));
            }
        }

        [Fact]
        public void TimePartDAODeleteByTimeLineRemovesAllPartsWhateverTheirNumber()
        {
            var dao = new TimePartDAO();
            string one = Rows.Id(), two = Rows.Id();
            using (var connection = Db.Open())
            {
                dao.Add(new TimePartModel { LineId = one }, connection);
                dao.Add(new TimePartModel { LineId = two }, connection);
                dao.Add(new TimePartModel { LineId = two }, connection);
                // Line `one` has one part and line `two` has two. Both calls return true, so the
                // result does not depend on how many rows were removed.
                Assert.True(dao.DeleteByTimeLine(one, connection));
                Assert.True(dao.DeleteByTimeLine(two, connection));
                Assert.Empty(dao.FindByTimeLine(two, connection));
                // With no parts left, DeleteByTimeLine still returns true, unlike
                // TimeLineDAO.DeleteByProgramLine, which returns false when nothing is removed.
                Assert.True(dao.DeleteByTimeLine(two, connection));
            }
        }

        [Fact]
        public void TimerShaftDAOLinksUsersToTimeSlotsAndFindsThemWithNamesStateAndProgram()
        {
            var dao = new TimerShaftDAO();
            string user = Rows.Id(), slot = Rows.Id(), timeLine = Rows.Id(), programLine = Rows.Id(), link = Rows.Id();
            var when = new DateTime(2024, 1, 2, 3, 4, 5);
            using (var connection = Db.Open())
            {
                // These rows chain the slot to its names: the time part points to the time line,
                // the time line to the program line through plineId, and the recipe ties the user
                // to the slot with a state. FindUsersByTimePartId reads all of them.
                Db.Run(connection, "insert into user(id,name) values(@p0,'ann')", user);
                Db.Run(connection, "insert into program_line(id,ProgramName) values(@p0,'news')", programLine);
                Db.Run(connection, "insert into time_line(id,plineId) values(@p0,@p1)", timeLine, programLine);
                Db.Run(connection, "insert into resource_recipe(id,createUserId,timePartId,state) values(@p0,@p1,@p2,'checked')", Rows.Id(), user, slot);
                new TimePartDAO().Add(new TimePartModel { ID = slot, LineId = timeLine, Name = "evening" }, connection);

                Assert.True(dao.AssociatedUsers(new TimeSlotUserModel { Id = link, UserId = user, ManagerUserId = "boss", TimeSlotId = slot, Order = 2, CreateTime = when, ModifyTime = when }, connection));
                Assert.Equal(2, dao.FindTimeSlotModelByUserId(user, slot, connection).Order);
                // Matching needs both the user and the slot, so the same user with an unknown slot
                // id returns null.
                Assert.Null(dao.FindTimeSlotModelByUserId(user, Rows.Id(), connection));
                Assert.Equal("evening", new TimePartDAO().FindByUser(user, connection).Single().Name);

                var grid = dao.FindUsersByTimePartId(slot, connection).Single();
                // A single grid row combines the user name, the recipe state, the program name,
                // the time part name, the manager id and the order.
                Assert.Equal("ann checked news evening boss 2", string.Join(" ", grid.UserName, grid.State, grid.ProgramName, grid.TimePartName, grid.ManagerUserId, grid.Order));

                Assert.True(dao.ModifyAssociatedUsersById(new TimeSlotUserModel { Id = link, UserId = user, TimeSlotId = slot, Order = 5, ModifyTime = when.AddDays(1) }, connection));
                var changed = dao.FindAssociatedUsersByTimeSlotId(slot, connection).Single();
                Assert.Equal("5 boss " + when.AddDays(1), changed.Order + " " + changed.ManagerUserId + " " + changed.ModifyTime);
                // The dictionary maps a link id to its new order as a string. The string "7" is
                // read back as the integer 7.
                Assert.True(dao.ModifyOrderById(new Dictionary<string, string> { { link, "7" } }, connection));
                Assert.Equal(7, dao.FindTimeSlotModelByUserId(user, slot, connection).Order);

                Assert.True(dao.DeleteAssociatedUsersById(link, connection));
                // Deleting a link id that is already gone returns false.
                Assert.False(dao.DeleteAssociatedUsersById(link, connection));
                Assert.Empty(dao.FindAssociatedUsersByTimeSlotId(slot, connection));
            }
        }
    }
}
