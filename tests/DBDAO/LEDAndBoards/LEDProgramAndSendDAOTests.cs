/*
 * Runs LEDProgramDAO, LEDSendDAO and LEDSendErrorDAO against a live database. Each test adds rows,
 * reads them back through the finders, changes some fields and then deletes them, checking the
 * boolean or id results on the way. The program test also stores and clears a long content text.
 * The send test first adds a screen with the same device id so that sends come back with the
 * screen's name. The error test pins down newest-first order and the bounds of a single day.
 */
using System;
using System.Linq;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.DB;
using Xunit;

namespace RendaDex.Tests.DBDAO.LEDAndBoards
{
    public class LEDProgramAndSendDAOTests
    {
        static readonly DateTime Day = new DateTime(2020, 1, 2, 3, 4, 5);

        [Fact]
        public void StoresFindsChangesAndRemovesProgramsAndTheirContentInChunks()
        {
            var dao = new LEDProgramDAO();
            string name = Guid.NewGuid().ToString();
            // The fixed Day gives exact timestamps to compare, and the Guid name makes FindByName
            // return only this program.
            var program = new LEDProgramModel { Name = name, Type = "text", CreateTime = Day, ModifyTime = Day, CreateUserId = "u", ModifyUserId = "u", CategoryId = "c" };
            using (var connection = Db.Open())
            {
                string id = dao.Add(program, connection);
                Assert.Equal(id, dao.FindByName(name, connection).Single().Id);
                Assert.Contains(dao.FindAll(connection), p => p.Id == id);
                program.ModifyTime = Day.AddDays(1);
                program.ModifyUserId = "v";
                Assert.True(dao.Modify(program, connection));
                var found = dao.FindById(id, connection);
                // All fields are compared as one string. CreateUserId must still be "u" while
                // ModifyUserId and ModifyTime take their new values.
                Assert.Equal("text u v c " + Day.AddDays(1), found.Type + " " + found.CreateUserId + " " + found.ModifyUserId + " " + found.CategoryId + " " + found.ModifyTime);

                // The content is 4500 characters: 2000 'a', 2000 'b', then 500 'c'. Different
                // letters per block mean any reordered or dropped piece changes the text read
                // back.
                string content = new string('a', 2000) + new string('b', 2000) + new string('c', 500);
                Assert.True(dao.AddProgramContent(id, content, connection));
                Assert.Equal(content, dao.FindProgramContent(id, connection));
                Assert.True(dao.DeleteProgramContent(id, connection));
                // Once its content is deleted, FindProgramContent is expected to return an empty
                // string, not null.
                Assert.Equal("", dao.FindProgramContent(id, connection));

                Assert.True(dao.Delete(id, connection));
                Assert.Null(dao.FindById(id, connection));
            }
        }

        [Fact]
        public void StoresFindsChecksAndRemovesSendsWithTheNameOfTheirScreen()
        {
            var dao = new LEDSendDAO();
            var leds = new LEDDAO();
            string device = Guid.NewGuid().ToString();
            // The sends differ only in begin time and priority; Order copies the priority and
            // EndTime is one hour after BeginTime.
            Func<DateTime, int, LEDSendModel> send = (begin, priority) => new LEDSendModel
            {
                ProgramId = "p", Name = "send", DeviceId = device, Type = "text", SendState = "wait", CheckState = "new", Len = 3,
                BeginTime = begin, EndTime = begin.AddHours(1), SendTime = Day, CheckTime = Day, UncheckTime = Day, Data = "abc", Priority = priority, Order = priority, Batch = "b"
            };
            using (var connection = Db.Open())
            {
                // The screen shares the sends' DeviceId, which is where the expected LedName
                // "front" comes from.
                string led = leds.Add(new LEDModel { Name = "front", DeviceId = device, CreateTime = Day }, connection);
                string early = dao.Add(send(Day, 1), connection), late = dao.Add(send(Day.AddDays(2), 2), connection);

                // The window from Day to Day plus one day takes early, which begins at Day, and
                // leaves out late, which begins at Day plus two days.
                Assert.Equal(new[] { early }, dao.FindByDateAndDeviceId(Day, Day.AddDays(1), device, connection).Select(s => s.Id));
                // Find takes a sort column, a direction and a raw where-clause text. Sorting by
                // priority descending puts late (2) before early (1).
                Assert.Equal(new[] { late, early }, dao.Find("priority", "desc", "led_send.deviceId='" + device + "'", connection).Select(s => s.Id));
                Assert.True(dao.UpdateSendState(early, "sent", connection));
                Assert.True(dao.CheckById(early, "checker", Day.AddDays(3), connection));
                Assert.True(dao.UncheckById(late, "unchecker", Day.AddDays(4), connection));
                var found = dao.FindById(early, connection);
                // CheckById is expected to set CheckState to "checked" and store the checker and
                // its time. UpdateSendState's "sent" must be kept alongside.
                Assert.Equal("front send sent checked checker " + Day.AddDays(3) + " 3 abc 1 b " + Day, string.Join(" ", found.LedName, found.Name, found.SendState, found.CheckState, found.CheckUserId, found.CheckTime, found.Len, found.Data, found.Order, found.Batch, found.BeginTime));
                found = dao.FindByDeviceId(device, connection).Single(s => s.Id == late);
                // UncheckById sets "unchecked" with its user and time and leaves BeginTime at Day
                // plus two days.
                Assert.Equal("unchecked unchecker " + Day.AddDays(4) + " " + Day.AddDays(2), found.CheckState + " " + found.UncheckUserId + " " + found.UncheckTime + " " + found.BeginTime);

                Assert.True(dao.DeleteById(early, connection) && dao.DeleteById(late, connection));
                Assert.Null(dao.FindById(early, connection));
                // Deleting a send that is already gone returns false.
                Assert.False(dao.DeleteById(early, connection));
                leds.DeleteLED(led, connection);
            }
        }

        [Fact]
        public void StoresFindsAndRemovesSendErrorsNewestFirstAndFindsThoseOfADay()
        {
            var dao = new LEDSendErrorDAO();
            string led = Guid.NewGuid().ToString();
            string text = "no answer from the screen within 30 seconds";
            // Every error carries this test's Guid as LedName, so the queries below can filter out
            // other rows.
            Func<DateTime, LedSendErrorModel> error = time => new LedSendErrorModel { LedName = led, ProgramName = "p", ErrorType = "timeout", ErrorContent = text, CreatedTime = time };
            using (var connection = Db.Open())
            {
                // Day.Date is midnight on 2 January 2020. sameDay is at 23:00 that day, nextDay at
                // midnight on 3 January, and dayBefore at 23:00 on 1 January.
                string sameDay = dao.Add(error(Day.Date.AddHours(23)), connection), nextDay = dao.Add(error(Day.Date.AddDays(1)), connection);
                string dayBefore = dao.Add(error(Day.Date.AddHours(-1)), connection);

                // FindByDate for 2 January must take the 23:00 row and leave out both neighbours,
                // including the next midnight.
                Assert.Equal(new[] { sameDay }, dao.FindByDate(Day.Date, connection).Where(e => e.LedName == led).Select(e => e.ID));
                var all = dao.Find(connection).Where(e => e.LedName == led).ToList();
                // Find is expected to return rows newest first by CreatedTime, whatever order they
                // were added in.
                Assert.Equal(new[] { nextDay, sameDay, dayBefore }, all.Select(e => e.ID));
                Assert.Equal("p timeout " + text, all[1].ProgramName + " " + all[1].ErrorType + " " + all[1].ErrorContent);

                Assert.True(dao.DeleteById(sameDay, connection) && dao.DeleteById(nextDay, connection) && dao.DeleteById(dayBefore, connection));
                Assert.DoesNotContain(dao.Find(connection), e => e.LedName == led);
            }
        }
    }
}
