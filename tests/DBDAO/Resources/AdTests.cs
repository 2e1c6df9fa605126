/*
 * Drives AdDAO and AdListDAO against a live database connection from Db.Open and checks each
 * data-access method through the rows it leaves behind. Every test makes its own list and row ids
 * with Rows.Id, so its rows stay apart from other tests and earlier runs without any cleanup step.
 * The Ad helper turns day numbers into dates around Day, which lets the date-range test state its
 * cases as plain day spans. Steps within a test run in order on one connection, and later asserts
 * depend on the state that earlier calls left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.DB;
using RendaDex.Media.Model.SecondaryDB;
using Xunit;

namespace RendaDex.Tests.DBDAO.Resources
{
    public class AdTests
    {
        /// <summary>
        /// Base date for the Ad helper: day number 1 maps to Day itself, day 2 to one day later,
        /// and so on.
        /// </summary>
        static readonly DateTime Day = new DateTime(2024, 3, 1);

        /// <summary>
        /// Builds an ad whose BeginDate and EndDate come from day numbers, e.g. firstDay 1 and
        /// lastDay 2 give Day and Day plus one; state defaults to checked so FindAdToPlay can
        /// return it, and rIndex and priority set the listing order.
        /// </summary>
        static AdModel Ad(string list, string name, int firstDay, int lastDay, string state = "checked", string rIndex = "1", int priority = 0)
        {
            return new AdModel { AdListId = list, Name = name, Path = "/ads/" + name, Type = "image", Length = 7.5, Volume = 3, BeginDate = Day.AddDays(firstDay - 1), EndDate = Day.AddDays(lastDay - 1), IsTiming = true, BeginTime = Day, State = state, RIndex = rIndex, Priority = priority };
        }

        [Fact]
        public void AdDAOAddsFindsReviewsAndDeletesTheAdsOfAList()
        {
            var dao = new AdDAO();
            string list = Rows.Id();
            using (var connection = Db.Open())
            {
                var low = Ad(list, "low", 1, 2, "unchecked", "1", 1);
                string lowId = dao.Add(low, connection);
                string highId = dao.Add(Ad(list, "high", 1, 2, "unchecked", "1", 5), connection);
                string lastId = dao.Add(Ad(list, "last", 1, 2, "unchecked", "2", 9), connection);
                // Add writes the generated id back onto the model as well as returning it.
                Assert.Equal(low.Id, lowId);
                // Expected order is high, low, last: high and low share RIndex 1 and sort with
                // priority 5 before 1, while last comes after both under RIndex 2 despite its
                // priority 9.
                Assert.Equal(new[] { "high", "low", "last" }, dao.FindByAdListId(list, connection).Select(m => m.Name));
                var found = dao.findByIds(new List<string> { lowId }, connection).Single();
                // EndDate for lastDay 2 reads back as Day plus one day.
                Assert.Equal("7.5 3 True " + Day.AddDays(1), found.Length + " " + found.Volume + " " + found.IsTiming + " " + found.EndDate);

                low.Name = "lower";
                Assert.True(dao.Modify(low, connection));
                DateTime when = Day.AddHours(9.5);
                // Both counts are the number of rows changed; checking sets state checked plus the
                // checker id and time, unchecking sets state checkfailed and the unchecker id.
                Assert.Equal(2, dao.CheckByIDSet(new List<string> { lowId, highId }, "boss", when, connection));
                Assert.Equal(1, dao.UnCheckByIDSet(new List<string> { highId }, "boss", when, connection));
                Assert.True(dao.SetState(lastId, "paused", connection));
                var ads = dao.FindByAdListId(list, connection).ToDictionary(m => m.Id);
                Assert.Equal("lower checked boss " + when, ads[lowId].Name + " " + ads[lowId].State + " " + ads[lowId].CheckUserId + " " + ads[lowId].CheckTime);
                Assert.Equal("checkfailed boss paused", ads[highId].State + " " + ads[highId].UncheckUserId + " " + ads[lastId].State);
                // Resubmitting returns the ad to unchecked; both times equal when because the same
                // moment was given to the uncheck and the resubmit.
                Assert.Equal(1, dao.ResubmitIDSet(new List<string> { highId }, "ann", when, connection));
                var resubmitted = dao.findByIds(new List<string> { highId }, connection).Single();
                Assert.Equal("unchecked " + when + " " + when, resubmitted.State + " " + resubmitted.ResubmitTime + " " + resubmitted.UncheckTime);

                Assert.True(dao.Delete(lowId, connection));
                // A second delete of the same id finds no row and returns false.
                Assert.False(dao.Delete(lowId, connection));
                // Only highId remains of the two ids, since lowId was deleted above, so one row is
                // counted; an empty set counts zero.
                Assert.Equal(1, dao.DeleteByIDSet(new List<string> { highId, lowId }, connection));
                Assert.Equal(0, dao.DeleteByIDSet(new List<string>(), connection));
                // Removes the last remaining ad of the list; the repeat returns false once nothing
                // is left.
                Assert.True(dao.DeleteByAdListId(list, connection));
                Assert.False(dao.DeleteByAdListId(list, connection));
                Assert.Empty(dao.FindByAdListId(list, connection));
            }
        }

        [Fact]
        public void AdDAOFindAdToPlayGivesTheCheckedAdsWhoseDaysTouchTheRange()
        {
            var dao = new AdDAO();
            string list = Rows.Id();
            using (var connection = Db.Open())
            {
                dao.Add(Ad(list, "5-10", 5, 10), connection);
                dao.Add(Ad(list, "12-20", 12, 20), connection);
                dao.Add(Ad(list, "1-7", 1, 7), connection);
                dao.Add(Ad(list, "8-9 unchecked", 8, 9, "unchecked"), connection);
                dao.Add(Ad(Rows.Id(), "other list", 8, 9), connection);
                // The range Day plus 7 to Day plus 11 is days 8 to 12: 5-10 overlaps it, 12-20
                // touches it only on its first day, 1-7 ends on day 7 and is left out, and the
                // unchecked ad and the ad of another list are left out despite matching days.
                Assert.Equal(new[] { "5-10", "12-20" }, dao.FindAdToPlay(list, "any", Day.AddDays(7), Day.AddDays(11), connection).Select(m => m.Name));
            }
        }

        [Fact]
        public void AdDAOFindsThePlayersAndDevicesSentACheckedProgramNamingTheListAndRemovesPlayerLinks()
        {
            var dao = new AdDAO();
            string list = Rows.Id(), program = Rows.Id(), device = Rows.Id(), player = Rows.Id(), other = Rows.Id();
            using (var connection = Db.Open())
            {
                string ad = dao.Add(Ad(list, "a", 1, 2), connection);
                // The program content names the list in an ad element's adListId attribute, which
                // is how the program is tied to the list.
                Db.Run(connection, "insert into program_content(id,programId,content) values(@p0,@p1,@p2)", Rows.Id(), program, "<ad adListId=\"" + list + "\"/>");
                // Two checked sends go to device and an unchecked one goes to other, so only
                // device should be found, and only once.
                Db.Run(connection, "insert into program_send(id,programId,deviceId,checkState) values(@p0,@p1,@p2,'checked'),(@p3,@p1,@p2,'checked'),(@p4,@p1,@p5,'unchecked')", Rows.Id(), program, device, Rows.Id(), Rows.Id(), other);
                Db.Run(connection, "insert into player(id,deviceId) values(@p0,@p1),(@p2,@p3)", player, device, Rows.Id(), other);
                // The player on other is excluded because that device's send is unchecked.
                Assert.Equal(new[] { player }, dao.FindPlayerIds(list, connection));
                // Duplicate and unknown ad ids still give the one device once.
                Assert.Equal(new[] { device }, dao.FindDeviceIds(new List<string> { ad, ad, Rows.Id() }, connection));
                Assert.Empty(dao.FindDeviceIds(new List<string> { Rows.Id() }, connection));

                // Links the ad to two players; other is used here only as a second player id.
                Db.Run(connection, "insert into ad_player_ref(adId,playerId) values(@p0,@p1),(@p0,@p2)", ad, player, other);
                Assert.True(dao.RemoveFromPlayer(ad, player, connection));
                Assert.False(dao.RemoveFromPlayer(ad, player, connection));
                // Removes the link to the remaining player, so CleanPlayers afterwards finds
                // nothing to delete and returns false.
                Assert.True(dao.CleanPlayersByAdListId(list, connection));
                Assert.False(dao.CleanPlayers(ad, connection));
            }
        }

        [Fact]
        public void AdListDAOAddsFindsChangesAndDeletesAdListsWithTheNameOfTheirMaker()
        {
            var dao = new AdListDAO();
            string user = Rows.Id(), name = Rows.Id();
            var made = new DateTime(2024, 1, 2, 3, 4, 5);
            using (var connection = Db.Open())
            {
                // The user row supplies the maker name that the list queries return as
                // CreateUserName.
                Db.Run(connection, "insert into user(id,name) values(@p0,'ann')", user);
                var list = new AdListModel { Name = name, Type = "loop", Remark = "r", CreateUserId = user, CreateTime = made, AdModifyTime = made };
                string id = dao.Add(list, connection);
                Assert.Equal(list.Id, id);
                Assert.Equal("ann", dao.FindAll(connection).Single(m => m.Id == id).CreateUserName);
                Assert.Equal("ann " + name, dao.FindByUserId(user, connection).Select(m => m.CreateUserName + " " + m.Name).Single());
                Assert.Equal(made, dao.FindByName(name, connection).Single().CreateTime);

                list.Type = "once";
                list.CreateTime = made.AddDays(1);
                // Modify stores the new Type but not CreateTime: the read-back below still shows
                // made, not made plus one day.
                Assert.True(dao.Modify(list, connection));
                Assert.True(dao.SetAdModifyTime(id, made.AddHours(1), connection));
                var found = dao.FindById(id, connection);
                Assert.Equal("once " + made + " " + made.AddHours(1), found.Type + " " + found.CreateTime + " " + found.AdModifyTime);
                Assert.Equal(made.AddHours(1), dao.FindAdModifyTime(id, connection));

                Assert.True(dao.Delete(id, connection));
                Assert.False(dao.Delete(id, connection));
                Assert.Null(dao.FindById(id, connection));
                // After deletion the modify time reads as DateTime.MinValue rather than null, and
                // setting it affects no row.
                Assert.Equal(DateTime.MinValue, dao.FindAdModifyTime(id, connection));
                Assert.False(dao.SetAdModifyTime(id, made, connection));
            }
        }
    }
}
