/*
 * Stores cache servers by a numeric dbID and reads each one back with Id shown as "CS" followed by
 * that number. The tests also update servers, delete several at once, and filter by address, port
 * and name fragments. Each test starts by emptying the cache_server table, and the theory test
 * empties it again at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RendaDex.Media.DBDAO;
using RendaDex.Media.Model.DB;
using Xunit;

namespace RendaDex.Tests.DBDAO.SystemData
{
    public class CacheServerDAOTests
    {
        static CacheServerModel Server(long id, string ip, int port, string name)
        {
            return new CacheServerModel { dbID = id, Ip = ip, Port = port, Name = name, Remark = null, LastModifiedUser = "admin", LastModifiedTime = new DateTime(2024, 3, 4, 5, 6, 7) };
        }

        [Fact]
        public void InsertsFindsUpdatesAndDeletesCacheServers()
        {
            var dao = new CacheServerDAO();
            using (var connection = Db.Open())
            {
                Db.Run(connection, "DELETE FROM cache_server");
                // Looking up a missing id returns null, not an exception.
                Assert.Null(dao.TryGetByID(1, connection));
                Assert.Equal(1, dao.Insert(Server(1, "10.0.0.1", 8080, "edge one"), connection));
                Assert.Equal(1, dao.Insert(Server(2, "10.0.0.2", 9090, "edge two"), connection));
                var found = dao.TryGetByID(1, connection);
                // Server 1 reads back as "CS1". The null Remark comes back empty, which is why two
                // spaces appear after the name. The modified time must match to the second.
                Assert.Equal("CS1 10.0.0.1 8080 edge one  admin 2024-03-04 05:06:07", string.Join(" ", found.Id, found.Ip, found.Port, found.Name, found.Remark,
                    found.LastModifiedUser, found.LastModifiedTime.ToString("yyyy-MM-dd HH:mm:ss")));

                var changed = Server(1, "10.0.0.9", 8081, "core");
                Assert.Equal(1, dao.Update(changed, connection));
                Assert.Equal("10.0.0.9 8081 core", dao.TryGetByID(1, connection).Ip + " " + dao.TryGetByID(1, connection).Port + " " + dao.TryGetByID(1, connection).Name);
                // Updating an id that has no row affects 0 rows instead of inserting one.
                Assert.Equal(0, dao.Update(Server(3, "x", 1, "x"), connection));

                // Id 3 does not exist, but the call still returns true because id 1 was deleted.
                Assert.True(dao.DeleteByIDs(new List<long> { 1, 3 }, connection));
                // With id 1 already gone, nothing is deleted and the call returns false.
                Assert.False(dao.DeleteByIDs(new List<long> { 1 }, connection));
                Assert.Equal("CS2", dao.FindAll(null, null, null, connection).Single().Id);
            }
        }

        /// <summary>
        /// Each filter matches a fragment, and the filters given together must all match. Port "90"
        /// finds both 9090 and 90 but not 8080. The third case keeps only the server whose address,
        /// port and name all match.
        /// </summary>
        [Theory]
        [InlineData("0.0.1", null, null, "CS1")]
        [InlineData(null, "90", null, "CS2,CS3")]
        [InlineData("10.", "90", "two", "CS2")]
        public void FindAllMatchesEachGivenPartAndAllOfThem(string ip, string port, string name, string ids)
        {
            var dao = new CacheServerDAO();
            using (var connection = Db.Open())
            {
                Db.Run(connection, "DELETE FROM cache_server");
                dao.Insert(Server(1, "10.0.0.1", 8080, "edge one"), connection);
                dao.Insert(Server(2, "10.0.0.2", 9090, "edge two"), connection);
                dao.Insert(Server(3, "192.168.0.3", 90, "core"), connection);
                Assert.Equal(ids, string.Join(",", dao.FindAll(ip, port, name, connection).Select(s => s.Id).OrderBy(s => s)));
                Db.Run(connection, "DELETE FROM cache_server");
            }
        }
    }
}
