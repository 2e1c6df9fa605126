/*
 * Tests ProgramSendDAO on a live connection. Send builds a send row whose program id and batch
 * derive from the device id. Player writes only the player and player_attribute columns the DAO's
 * joins read, using the device id as the player id. Each test uses fresh GUID device ids, filters
 * results to them, and ends with Remove, which clears every table these sends touch. Cases cover
 * the check workflow, the player join in Find and PageFind, reserved and dated lookups, retry
 * selection, and which send is current.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using RendaDex.DBUtility;
using RendaDex.Media.DBDAO;
using RendaDex.Media.IDAO;
using RendaDex.Media.Model.DB;
using Xunit;

namespace RendaDex.Tests.DBDAO.Programs
{
    public class ProgramSendDAOTests
    {
        readonly ProgramSendDAO dao = new ProgramSendDAO();

        static ProgramSendModel Send(string deviceId, string name, DateTime begin, DateTime end, string type = "normal", string sendState = "success", int priority = 0)
        {
            // The program id is the device id plus -program, so two sends for one device share a
            // program; Batch is the device id itself.
            return new ProgramSendModel { ProgramId = deviceId + "-program", Name = name, DeviceId = deviceId, Type = type, SendState = sendState, CheckState = "checked", BeginTime = begin, EndTime = end, Priority = priority, Batch = deviceId, SendTime = DateTime.Now };
        }

        /// <summary>
        /// A player row, with only the columns these joins read.
        /// </summary>
        static void Player(DbConnection connection, string deviceId, int state, string downloadThreshold = null)
        {
            // insert ignore leaves an existing row alone instead of failing. The player's id
            // equals its device id, which Remove relies on for player_attribute.
            Db.Run(connection, "insert ignore into player (id,deviceId,name,state) values (@p0,@p0,@p1,@p2)", deviceId, "Player " + deviceId, state);
            if (downloadThreshold != null)
                Db.Run(connection, "insert ignore into player_attribute (id,playerId,name,value) values (@p0,@p0,'downloadthreshold',@p1)", deviceId, downloadThreshold);
        }

        static void Remove(DbConnection connection, params string[] deviceIds)
        {
            // FIND_IN_SET matches each id as a whole item of the comma-joined list.
            // player_attribute is matched on playerId, which Player set to the device id.
            foreach (var table in new[] { "program_send", "program_send_log", "player", "player_attribute" })
                Db.Run(connection, "delete from " + table + " where FIND_IN_SET(" + (table == "player_attribute" ? "playerId" : "deviceId") + ", @p0)", string.Join(",", deviceIds));
        }

        [Fact]
        public void StoresFindsChecksAndRemovesSendsOfAPlayer()
        {
            using (var connection = Db.Open())
            {
                string device = Guid.NewGuid().ToString();
                Player(connection, device, 1);
                var ids = new List<string> { dao.Add(Send(device, "first", DateTime.Today, DateTime.Today.AddDays(1)), connection), dao.Add(Send(device, "second", DateTime.Today, DateTime.Today.AddDays(1)), connection) };

                var found = dao.FindById(ids[0], connection);
                Assert.Equal("first Player " + device + " normal checked", found.Name + " " + found.PlayerName + " " + found.Type + " " + found.CheckState);
                // FindByBatchAndProgram counts both sends, since their batch and program id come
                // from the same device id.
                Assert.Equal(2, dao.FindByBatchAndProgram(device, device + "-program", connection));
                // Both sends share a program, and only the second log row is marked y.
                Assert.Equal("n,y", Db.Scalar(connection, "select group_concat(isProgramAlreadySend order by name) from program_send_log where deviceId=@p0", device));
                Assert.Contains(device + "-program", dao.GetAllProgramSendLogProgramId(connection));

                Assert.Equal(2, dao.UncheckByIDSet(ids, "u1", DateTime.Now, connection));
                Assert.Equal(1, dao.CancelByIDSet(ids.Take(1).ToList(), "u2", DateTime.Now, connection));
                Assert.Equal(1, dao.DismissByIDSet(ids.Skip(1).ToList(), "u3", DateTime.Now, connection));
                Assert.True(dao.UpdateSendState(ids[1], "sending", connection));
                // After uncheck, cancel and dismiss, the first send is cancelled with u1 and u2.
                // The second is checkfailed with u1, and u3 lands in CheckUserId, not
                // CancelUserId.
                Assert.Equal("cancelled u1 u2,checkfailed u1 u3 sending", string.Join(",", dao.FindByBatch(new List<string> { device }, connection).OrderBy(s => s.Name).Select(s => s.CheckState + " " + s.UncheckUserId + " " + s.CancelUserId + s.CheckUserId + (s.SendState == "sending" ? " sending" : ""))));
                // CheckByIDSet returns both the cancelled and the checkfailed row to checked.
                Assert.Equal(2, dao.CheckByIDSet(ids, "u4", DateTime.Now, connection));
                Assert.Equal("checked", dao.FindById(ids[1], connection).CheckState);

                Assert.Equal(1, dao.DeleteByIDSet(ids.Take(1).ToList(), connection));
                Assert.Null(dao.FindById(ids[0], connection));
                // One send still remains for the device, so DeleteByDeviceId returns true.
                Assert.True(((IProgramSendDAO)dao).DeleteByDeviceId(device, connection));
                Assert.Empty(dao.FindByBatch(new List<string> { device }, connection));
                Remove(connection, device);
            }
        }

        [Fact]
        public void FindJoinsPlayersOptionallyAndPageFindOnlySendsWithAPlayer()
        {
            using (var connection = Db.Open())
            {
                string withPlayer = Guid.NewGuid().ToString(), without = Guid.NewGuid().ToString(), batch = Guid.NewGuid().ToString();
                Player(connection, withPlayer, 1);
                var sends = new List<ProgramSendModel> { Send(withPlayer, "a", DateTime.Today, DateTime.Today), Send(without, "b", DateTime.Today, DateTime.Today) };
                sends.ForEach(s => s.Batch = batch);
                dao.AddS(sends, connection);

                // Find lists both sends, including b, whose device has no player row, while
                // PageFind returns only a. AddS still logs both.
                Assert.Equal("a,b", string.Join(",", dao.Find("ps.name", "asc", "ps.batch='" + batch + "'", connection).Select(s => s.Name)));
                Assert.Equal("a", string.Join(",", dao.PageFind(0, 10, "ps.name", "asc", "ps.batch='" + batch + "'", connection).Select(s => s.Name)));
                Assert.Equal(2L, Db.Scalar(connection, "select count(*) from program_send_log where batch=@p0", batch));
                Remove(connection, withPlayer, without);
            }
        }

        [Fact]
        public void FindsReservedAndDatedSendsOfADevice()
        {
            using (var connection = Db.Open())
            {
                string device = Guid.NewGuid().ToString();
                DateTime day = DateTime.Today;
                dao.Add(Send(device, "reserved", day, day.AddDays(1), "reserved"), connection);
                dao.Add(Send(device, "inside", day.AddHours(1), day.AddHours(2), "text"), connection);
                dao.Add(Send(device, "outside", day.AddDays(3), day.AddDays(4)), connection);

                Assert.Equal("reserved", dao.FindReservedByDeviceId(device, connection).Single().Name);
                // Only the send lying inside the range comes back. The reserved send is left out
                // though its dates cover the same day, and an empty device id finds nothing.
                Assert.Equal("inside", dao.FindByDateAndDeviceId(day, day.AddDays(1), device, connection).Single().Name);
                Assert.Empty(dao.FindByDateAndDeviceId(day, day.AddDays(1), "", connection));
                Remove(connection, device);
            }
        }

        [Fact]
        public void RetriesUnsentSendsOfOnlinePlayersDueWithinTheirDownloadThreshold()
        {
            using (var connection = Db.Open())
            {
                string now = Guid.NewGuid().ToString(), offline = Guid.NewGuid().ToString(), soon = Guid.NewGuid().ToString(), late = Guid.NewGuid().ToString();
                Player(connection, now, 1); Player(connection, offline, 0); Player(connection, soon, 1, "5"); Player(connection, late, 1);
                DateTime hour = DateTime.Now.AddHours(1);
                // now is online with a send running now, and offline has state 0. soon starts
                // about four days out with a downloadthreshold of 5, and late starts ten days out
                // with no threshold attribute. Only now and soon are expected to be retried.
                dao.Add(Send(now, "now", hour.AddHours(-2), hour, sendState: "unsent"), connection);
                dao.Add(Send(offline, "offline", hour.AddHours(-2), hour, sendState: "unsent"), connection);
                dao.Add(Send(soon, "soon", hour.AddDays(4), hour.AddDays(6), sendState: "unsent"), connection);
                dao.Add(Send(late, "late", hour.AddDays(10), hour.AddDays(11), sendState: "unsent"), connection);

                var retried = dao.FindRetryDeviceIds(connection);
                Assert.Equal(new[] { now, soon }.OrderBy(d => d), retried.Where(d => new[] { now, offline, soon, late }.Contains(d)).OrderBy(d => d));
                Remove(connection, now, offline, soon, late);
            }
        }

        [Fact]
        public void PlaysTheTimedSendFirstAndTheLatestDownloadedOne()
        {
            using (var connection = Db.Open())
            {
                string device = Guid.NewGuid().ToString();
                DateTime now = DateTime.Now;
                var older = Send(device, "older", now.AddDays(-2), now.AddDays(2));
                older.SendTime = now.AddMinutes(-10);
                dao.Add(older, connection);
                dao.Add(Send(device, "newer", now.AddDays(-1), now.AddDays(2)), connection);
                // Both sends cover now; the newer one, with the later SendTime and start, is the
                // one playing and current.
                Assert.Equal("newer", dao.FindPlayingProgramByDeviceId(device, connection).Single().Name);
                Assert.Equal("newer", dao.GetCurrentProgram(connection, device).Name);

                Assert.True(dao.UpdateDownLoadStatus(connection, device, "downloading"));
                // After the download status update, GetCurrentProgram is expected to return the
                // older send with DownLoadStatus 1.
                Assert.Equal("older 1", dao.GetCurrentProgram(connection, device).Name + " " + dao.GetCurrentProgram(connection, device).DownLoadStatus);

                // A priority 1 send covering today takes precedence over both for the playing and
                // the current program.
                string timed = dao.Add(Send(device, "timed", now.Date, now.Date.AddDays(1).AddSeconds(-1), priority: 1), connection);
                Assert.Equal("timed", dao.FindPlayingProgramByDeviceId(device, connection).Single().Name);
                Assert.Equal(timed, dao.GetCurrentProgram(connection, device).Id);
                Remove(connection, device);
            }
        }
    }
}
