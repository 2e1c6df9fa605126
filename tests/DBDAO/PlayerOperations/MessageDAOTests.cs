/*
 * Runs MessageDAO as a per-target message queue on a live database, covering storing, popping,
 * resetting state, delaying, deleting, skipping duplicate singletons, and the order and filters of
 * pops. Each test first empties the messages table, so the tests assume they have the table to
 * themselves. A popped message is not returned again until SetState resets it. Pops are expected
 * to take the oldest new message first by CreateTime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.DB;
using Xunit;

namespace RendaDex.Tests.DBDAO.PlayerOperations
{
    public class MessageDAOTests
    {
        readonly MessageDAO dao = new MessageDAO();

        /// <summary>
        /// CreateTime is a fixed moment plus the given seconds, so the second argument sets the pop
        /// order. Expiry is an hour ahead, so these messages count as live.
        /// </summary>
        static MessageModel Message(string id, string target, int category, int type, int second, byte[] data = null)
        {
            return new MessageModel { MessageId = id, SourceId = "s", TargetId = target, Category = category, Type = type, Data = data,
                DataLength = data == null ? 0 : data.Length, CreateTime = new DateTime(2023, 1, 1, 0, 0, second),
                ExpiredTime = DateTime.Now.AddHours(1), Priority = 1, State = 0 };
        }

        static string Ids(IEnumerable<MessageModel> messages)
        {
            return string.Join(" ", messages.Select(m => m.MessageId));
        }

        [Fact]
        public void AMessageIsStoredPoppedOnceDelayedAndDeleted()
        {
            using (var connection = Db.Open())
            {
                Db.Run(connection, "DELETE FROM messages");
                dao.StoreMessage(Message("m1", "t1", 2, 3, 0, new byte[] { 1, 2, 3 }), connection);
                Assert.True(dao.Exist("t1", 2, 3, connection));

                var popped = dao.PopMessage("t1", connection);
                Assert.Equal("m1 s 2 3 1 0 1,2,3", string.Join(" ", popped.MessageId, popped.SourceId, popped.Category, popped.Type, popped.Priority, popped.State, string.Join(",", popped.Data)));
                // A message that has been popped once is not popped again.
                Assert.Null(dao.PopMessage("t1", connection));

                // Setting the state back to 0 makes m1 poppable again.
                dao.SetState("m1", 0, connection);
                var expiry = dao.PopMessage("t1", 2, 3, connection).ExpiredTime;
                // A delay of -60 seconds moves ExpiredTime 60 seconds earlier, which is exactly
                // what 492 expects.
                dao.DelayMessage("m1", -60, connection);
                dao.SetState(new List<string> { "m1" }, 0, connection);
                Assert.Equal(expiry.AddSeconds(-60), dao.PopMessage("t1", 2, connection).ExpiredTime);

                dao.Delete("m1", connection);
                Assert.False(dao.Exist("t1", 2, connection));
            }
        }

        [Fact]
        public void ASingletonMessageIsNotStoredTwiceForTheSameTargetCategoryAndType()
        {
            using (var connection = Db.Open())
            {
                Db.Run(connection, "DELETE FROM messages");
                dao.StoreMessage(Message("m1", "t1", 2, 3, 0), connection);
                // With the singleton flag, m2 is skipped because m1 has the same target, category
                // and type, while m3 is kept because its type is new.
                dao.StoreMessage(Message("m2", "t1", 2, 3, 1), true, connection);
                dao.StoreMessage(Message("m3", "t1", 2, 4, 2), true, connection);
                // With the second flag also true, m4 is skipped although its type 5 is new. m5 is
                // kept because it goes to another target.
                dao.StoreMessage(Message("m4", "t1", 2, 5, 3), true, true, connection);
                dao.StoreMessage(Message("m5", "t2", 2, 3, 4), true, true, connection);
                // PopMessages with no filter pops every new message in creation order, so a second
                // call finds none.
                Assert.Equal("m1 m3 m5", Ids(dao.PopMessages(connection)));
                Assert.Empty(dao.PopMessages(connection));
                dao.Delete(new List<string> { "m1", "m3", "m5" }, connection);
                Assert.False(dao.Exist("t1", 2, connection));
            }
        }

        [Fact]
        public void PopsTakeTheOldestNewMessagesOfTheirCategoryAndTypeAndExpiredOnesAreCleared()
        {
            using (var connection = Db.Open())
            {
                Db.Run(connection, "DELETE FROM messages");
                int second = 0;
                foreach (var id in new[] { "a1", "a2", "b1", "b2", "c1", "c2", "d1" })
                    dao.StoreMessage(Message(id, "t", id[0] == 'a' || id[0] == 'b' ? 1 : 2, id[0] == 'a' ? 1 : 2, second++), connection);
                // The expected pops fit a leading count: two category 1, type 1 messages give a1
                // a2, and at 527 one category 1 message gives b1 because the a messages are
                // already gone.
                Assert.Equal("a1 a2", Ids(dao.PopMessages(2, 1, 1, connection)));
                Assert.Equal("b1", Ids(dao.PopMessages(1, 1, connection)));
                Assert.Equal("b2", dao.PopMessage(1, connection).MessageId);
                Assert.Equal("c1", dao.PopMessage(2, 2, connection).MessageId);
                // The c1 pop at 529 has already taken the oldest category 2 message, so one pop
                // here gives c2.
                Assert.Equal("c2", Ids(dao.PopMessages(1, connection)));
                Assert.Equal("d1", dao.PopMessage(connection).MessageId);
                Assert.Null(dao.PopMessage(connection));

                var expired = Message("e1", "t", 1, 1, 0);
                expired.ExpiredTime = DateTime.Now.AddMinutes(-1);
                dao.StoreMessage(expired, connection);
                // The seven popped messages are not removed, so only the expired e1 is cleared and
                // 7 rows remain.
                dao.ClearExpiredMessages(connection);
                Assert.Equal(7L, Convert.ToInt64(RendaDex.DBUtility.DbHelper.ExecuteScalar(connection, System.Data.CommandType.Text, "SELECT COUNT(*) FROM messages")));
            }
        }
    }
}
