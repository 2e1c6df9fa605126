/*
 * Tests the queue number DAO on a live database. The Number helper builds a queue row for a device
 * with a given creation minute. Add inserts a row, or updates the existing one when the model
 * already has an id. Unsent numbers are read per device in creation order and marked sent. The
 * page queries join the player name and honour the given filter and sort order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.SecondaryDB;
using Xunit;

namespace RendaDex.Tests.DBDAO.PlayerOperations
{
    public class QueueDAOTests
    {
        readonly QueueDAO dao = new QueueDAO();

        /// <summary>
        /// Only the minute varies between rows, so it alone decides the creation order the queries
        /// sort by.
        /// </summary>
        static QueueModel Number(string device, string number, int minute)
        {
            return new QueueModel { DeivceId = device, Number = number, Window = "w1", Business = "b", BusinessCount = 1, AllCount = 9,
                CreateTime = new DateTime(2022, 5, 6, 7, minute, 0) };
        }

        [Fact]
        public void NumbersAreAddedChangedSentAndDeleted()
        {
            string tag = Rows.NewTag(), device = tag + "da";
            using (var connection = Db.Open())
            {
                Rows.Player(connection, tag, "a", 1);
                var first = Number(device, "A001", 2);
                // Add assigns the new id to the model and also returns it.
                string id = dao.Add(first, connection);
                Assert.Equal(first.Id, id);
                // A002 is created a minute earlier than the first number.
                dao.Add(Number(device, "A002", 1), connection);

                first.Window = "w2";
                first.Number = "A011";
                // A model that already has an id updates its own row and returns the same id
                // instead of inserting a copy.
                Assert.Equal(id, dao.Add(first, connection));
                var found = dao.FindByID(id, connection);
                Assert.Equal("A011 w2 9 False", found.Number + " " + found.Window + " " + found.AllCount + " " + found.IsSend);

                var unsent = dao.FindUnSend(device, connection);
                // Unsent numbers come oldest first: A002 at minute 1, then A011 at minute 2.
                Assert.Equal(new[] { "A002", "A011" }, unsent.Select(q => q.Number));
                Assert.Equal(tag + "a 1", unsent[0].PlayerName + " " + unsent[0].CreateTime.Minute);
                // All listed ids are marked sent in one call.
                Assert.True(dao.SetSendState(unsent.Select(q => q.Id).ToList(), connection));
                Assert.Empty(dao.FindUnSend(device, connection));
                // UpdateSendState writes each model's IsSend, which is false here. So found turns
                // unsent again while A002 stays sent.
                Assert.True(dao.UpdateSendState(new List<QueueModel> { found }, connection));
                found.BusinessCount = 5;
                unsent[0].BusinessCount = 7;
                // Business counts are written to sent and unsent rows alike. A002 gets 7 although
                // it no longer shows as unsent.
                Assert.True(dao.UpdateBusinessCount(new List<QueueModel> { found, unsent[0] }, connection));
                Assert.Equal("A011 5", string.Join(",", dao.FindUnSend(device, connection).Select(q => q.Number + " " + q.BusinessCount)));
                Assert.Equal(7, dao.FindByID(unsent[0].Id, connection).BusinessCount);

                Assert.True(dao.Delete(id, connection));
                Assert.Null(dao.FindByID(id, connection));
                // Deleting an id that is already gone returns false.
                Assert.False(dao.Delete(id, connection));
                dao.Delete(unsent[0].Id, connection);
                Rows.Remove(connection, tag);
            }
        }

        [Fact]
        public void PagesJoinThePlayerAndFollowTheFilterAndOrder()
        {
            string tag = Rows.NewTag();
            using (var connection = Db.Open())
            {
                // queue_send is emptied because GetQueueData reads the rows of every device.
                Db.Run(connection, "DELETE FROM queue_send");
                Rows.Player(connection, tag, "a", 1);
                foreach (var minute in new[] { 1, 3, 2 })
                    dao.Add(Number(tag + "da", "A00" + minute, minute), connection);
                dao.Add(Number(tag + "dx", "X001", 9), connection);

                // GetQueueData returns the newest rows first from the given start and count. X001
                // at minute 9 would lead, but device dx has no player, so only numbers with a
                // known player appear.
                Assert.Equal(new[] { "A003", "A002" }, dao.GetQueueData(0, 2, connection).Select(q => q.Number));
                // The list is filtered, then sorted by number, then read from offset 1. A003 is
                // filtered out, A001 is skipped, and X001 has no player, which leaves A002.
                var page = dao.PageFind(1, 5, "qs.number", "asc", "qs.number <> 'A003'", connection);
                Assert.Equal(new[] { "A002" }, page.Select(q => q.Number));
                Rows.Remove(connection, tag);
            }
        }
    }
}
