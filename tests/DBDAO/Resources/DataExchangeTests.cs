/*
 * Runs DataExchangeDAO against the database, where a record stays in the pending table while its
 * state is 0 and moves to DataExchangeLog once it is set to a finished state or times out. Logged
 * reads the log side, so each test can check both where a record went and what it carried.
 */
using System;
using System.Linq;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.DB;
using Xunit;

namespace RendaDex.Tests.DBDAO.Resources
{
    public class DataExchangeTests
    {
        /// <summary>
        /// Builds a pending record for a new target with fixed category 2, type 3 and a small JSON
        /// content.
        /// </summary>
        static DataExchangeModel Record(DateTime inTime)
        {
            return new DataExchangeModel { TargetId = Rows.Id(), Category = 2, Type = 3, InTime = inTime, Content = "{\"a\":1}" };
        }

        static string Logged(System.Data.Common.DbConnection connection, string id)
        {
            // Yields state and out time joined by a space, with none when OutTime is null, e.g. 2
            // none for a failed record.
            return Convert.ToString(Db.Scalar(connection, "select concat(State,' ',ifnull(OutTime,'none')) from DataExchangeLog where Id=@p0", id));
        }

        [Fact]
        public void DataExchangeDAOAddsFindsAndMovesFinishedRecordsToTheLog()
        {
            var dao = new DataExchangeDAO();
            var now = DateTime.Now.AddSeconds(-1);
            using (var connection = Db.Open())
            {
                var done = Record(new DateTime(2024, 1, 2, 3, 4, 5));
                string doneId = dao.Add(done, connection), failedId = dao.Add(Record(now), connection);
                Assert.Equal(done.Id, doneId);
                var found = dao.FindById(doneId, connection);
                Assert.Equal(done.TargetId + " 2 3 0 {\"a\":1} " + done.InTime + " False", string.Join(" ", found.TargetId, found.Category, found.Type, found.State, found.Content, found.InTime, found.OutTime.HasValue));
                Assert.Contains(dao.FindByState(0, connection), m => m.Id == failedId && m.State == 0 && m.Content == found.Content);

                // Setting state 0 keeps the record pending; only states 1 and 2 move it to the
                // log.
                dao.SetState(doneId, 0, connection);
                Assert.NotNull(dao.FindById(doneId, connection));
                dao.SetState(doneId, 1, connection);
                dao.SetState(failedId, 2, connection);
                Assert.Null(dao.FindById(doneId, connection));
                Assert.DoesNotContain(dao.FindByState(0, connection), m => m.Id == failedId);
                // State 1 stamps OutTime with the current time, so only the year prefix is
                // compared; state 2 leaves it null.
                Assert.StartsWith("1 " + DateTime.Now.Year, Logged(connection, doneId));
                Assert.Equal("2 none", Logged(connection, failedId));
                // Once moved, the record is no longer found, and SetState on it throws
                // ArgumentNullException.
                Assert.Throws<ArgumentNullException>(() => dao.SetState(doneId, 1, connection));
            }
        }

        [Fact]
        public void DataExchangeDAOClearTimeoutLogsOnlyPendingRecordsOlderThanTheTimeoutAsFailed()
        {
            var dao = new DataExchangeDAO();
            using (var connection = Db.Open())
            {
                string old = dao.Add(Record(DateTime.Now.AddHours(-2)), connection), recent = dao.Add(Record(DateTime.Now), connection);
                // With a 3600-second timeout the two-hour-old record is logged as state 2 with no
                // out time, while the one just added stays pending.
                dao.ClearTimeout(3600, connection);
                Assert.Equal("2 none", Logged(connection, old));
                Assert.Null(dao.FindById(old, connection));
                Assert.NotNull(dao.FindById(recent, connection));
                dao.DeleteById(recent, connection);
                Assert.Null(dao.FindById(recent, connection));
            }
        }
    }
}
