using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Services.Protocols;
using DBServiceClient.DBClient;
using Xunit;
using Rows = RendaDex.Tests.DBDAO.Issue12.Rows;

namespace RendaDex.Tests.DBService
{
    /// <summary>The SOAP client of 008 against the stand-in of the DB web service, on MariaDB.</summary>
    public class DBServiceTests : IClassFixture<DBServiceFixture>
    {
        readonly DBServiceClient.DBClient.DBService service = new DBServiceClient.DBClient.DBService();

        /// <summary>The EventArgs that Completed was raised with, once it was, within a minute.</summary>
        static async Task<T> Raised<T>(TaskCompletionSource<T> completed)
        {
            Assert.Same(completed.Task, await Task.WhenAny(completed.Task, Task.Delay(60000)));
            return completed.Task.Result;
        }

        /// <summary>A player of the database, with a platform attribute, for the test; removed after it.</summary>
        sealed class StoredPlayer : IDisposable
        {
            public readonly string Id = Rows.Id(), DeviceId = "dbservice-" + Guid.NewGuid().ToString("N");

            public StoredPlayer()
            {
                using (var c = Db.Open())
                {
                    Db.Run(c, "INSERT INTO player (id, deviceId, name, state, variation, createTime) VALUES (@p0, @p1, 'hall', 0, 0, NOW())", Id, DeviceId);
                    Db.Run(c, "INSERT INTO player_attribute (id, playerId, name, value) VALUES (@p0, @p1, 'platform', 'x86')", Rows.Id(), Id);
                }
            }

            public void Dispose()
            {
                using (var c = Db.Open())
                {
                    Db.Run(c, "DELETE FROM player_attribute WHERE playerId = @p0", Id);
                    Db.Run(c, "DELETE FROM player WHERE id = @p0", Id);
                }
            }
        }

        [Fact]
        public void FindPlayerByDeviceId_returns_the_stored_player()
        {
            using (var stored = new StoredPlayer())
            {
                PlayerModel player = service.FindPlayerByDeviceId(stored.DeviceId);
                Assert.Equal(new[] { stored.Id, "hall", "x86" }, new[] { player.Id, player.Name, player.playerplatform });
                Assert.Equal("platform", player.Attributes.Single().Name);
            }
        }

        [Fact]
        public async Task GetAllPlayers_raises_Completed_with_the_players()
        {
            using (var stored = new StoredPlayer())
            {
                var completed = new TaskCompletionSource<GetAllPlayersCompletedEventArgs>();
                service.GetAllPlayersCompleted += (sender, e) => completed.SetResult(e);
                service.GetAllPlayersAsync();
                Assert.Contains((await Raised(completed)).Result, player => player.DeviceId == stored.DeviceId);
            }
        }

        [Fact]
        public void Player_attributes_are_updated()
        {
            using (var stored = new StoredPlayer())
            using (var c = Db.Open())
            {
                Assert.True(service.UpdateIP(stored.DeviceId, "10.1.2.3"));
                Assert.Equal("10.1.2.3", Db.Scalar(c, "SELECT value FROM player_attribute WHERE playerId = @p0 AND name = 'player_network_ip'", stored.Id));
            }
        }

        [Fact]
        public async Task A_message_call_raises_Completed_with_the_popped_messages()
        {
            string target = Rows.Id();
            service.StoreMessage("source", target, 9016, 1, new byte[] { 1, 2 }, DateTime.Now.AddHours(1), 0);
            var completed = new TaskCompletionSource<PopCategoryMessagesCompletedEventArgs>();
            service.PopCategoryMessagesCompleted += (sender, e) => completed.SetResult(e);
            service.PopCategoryMessagesAsync(10, 9016);
            ResponseModel message = (await Raised(completed)).Result.Single(m => (string)m.Second == target);
            Assert.Equal(new byte[] { 1, 2 }, message.Fifth);
            using (var c = Db.Open())
            {
                Assert.Equal(1, Convert.ToInt32(Db.Scalar(c, "SELECT state FROM messages WHERE MessageId = @p0", message.First)));
                Db.Run(c, "DELETE FROM messages WHERE TargetId = @p0", target);
            }
        }

        [Fact]
        public async Task A_failing_call_raises_Completed_with_the_error()
        {
            // ResourceDAO.Insert refuses a resource without an id.
            var completed = new TaskCompletionSource<SaveResourceCompletedEventArgs>();
            service.SaveResourceCompleted += (sender, e) => completed.SetResult(e);
            service.SaveResourceAsync(new ResourceModel { Path = "none" });
            Assert.IsType<SoapException>((await Raised(completed)).Error);
        }

        [Fact]
        public void Resources_and_cache_server_links_are_stored()
        {
            long id = DateTime.Now.Ticks;
            string path = "dbservice/" + id + ".mp4";
            Assert.True(service.SaveResource(new ResourceModel { Id = id, Name = "clip", Path = path, ModifyTime = DateTime.Now }));
            Assert.True(service.SycResouceToCacheServer(id, 5));
            using (var c = Db.Open())
            {
                Assert.Equal(id, service.GetResouceID(path));
                Assert.Equal("clip", Db.Scalar(c, "SELECT name FROM resources WHERE path = @p0", path));
                Assert.Equal(0, service.GetSycStatus(id, 5));
                Assert.Equal(1, Convert.ToInt32(Db.Scalar(c, "SELECT COUNT(*) FROM cacheserver_resource WHERE rsid = @p0", id)));
                Db.Run(c, "DELETE FROM cacheserver_resource WHERE rsid = @p0", id);
                Assert.True(service.DeleteResource(id));
                Assert.Null(Db.Scalar(c, "SELECT name FROM resources WHERE path = @p0", path));
            }
        }

        [Fact]
        public void Weather_lists_are_stored_by_city()
        {
            string city = Rows.Id();
            var issued = new DateTime(2024, 5, 1, 8, 0, 0);
            Assert.True(service.SaveWeatherList(new[] { 1, 2 }.Select(day => new WeatherModel { Id = Rows.Id(), CityId = city, Date = issued.AddDays(day), IssueTime = issued, DayWeather = "sun" }).ToArray()));
            using (var c = Db.Open())
            {
                Assert.Equal(2, Convert.ToInt32(Db.Scalar(c, "SELECT COUNT(*) FROM weather WHERE cityId = @p0", city)));
                Assert.Equal(issued, service.FindIssueTimeListByCityId(city));
                Db.Run(c, "DELETE FROM weather WHERE cityId = @p0", city);
            }
        }

        [Fact]
        public void A_backup_dumps_the_database()
        {
            string tag = Rows.Id(), file = Path.GetTempFileName();
            using (var c = Db.Open())
            {
                Db.Run(c, "INSERT INTO sysconfig (tagkey, value) VALUES (@p0, 'backup')", tag);
                Assert.True(service.BackupDB(file));
                Db.Run(c, "DELETE FROM sysconfig WHERE tagkey = @p0", tag);
            }
            Assert.Contains(tag, File.ReadAllText(file));
            File.Delete(file);
        }

        [Fact]
        public void Counts_are_those_of_the_database()
        {
            using (var c = Db.Open())
                Assert.Equal(Convert.ToInt32(Db.Scalar(c, "SELECT COUNT(*) FROM program")), service.ny_UploadLoadProgramCount());
        }
    }
}
