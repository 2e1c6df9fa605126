/*
 * Runs the SOAP client against the DB web service provided by the DBServiceFixture class fixture.
 * It checks one synchronous call and the event-based async pattern, in which an *Async method
 * returns at once and the result or error arrives later on the matching Completed event. Each
 * async test feeds that event into a TaskCompletionSource and awaits it through Raised, which
 * fails the test if the event never fires. StoredPlayer inserts a player row with one attribute
 * and deletes both on Dispose, so a test can look the player up by its unique device id.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Services.Protocols;
using DBServiceClient.DBClient;
using Xunit;
using Rows = RendaDex.Tests.DBDAO.Resources.Rows;

namespace RendaDex.Tests.DBService
{
    /// <summary>The SOAP client DBServiceClient against the stand-in of the DB web service, on MariaDB.</summary>
    public class DBServiceTests : IClassFixture<DBServiceFixture>
    {
        /// <summary>
        /// xunit builds a new class instance for each test, so each test gets its own proxy and
        /// Completed handlers do not pile up across tests.
        /// </summary>
        readonly DBServiceClient.DBClient.DBService service = new DBServiceClient.DBClient.DBService();

        /// <summary>The EventArgs that Completed was raised with, once it was, within a minute.</summary>
        static async Task<T> Raised<T>(TaskCompletionSource<T> completed)
        {
            // WhenAny completes with whichever task finishes first; asserting that it is the
            // completion task turns a timeout into a failure, and Result is then ready without
            // blocking.
            Assert.Same(completed.Task, await Task.WhenAny(completed.Task, Task.Delay(60000)));
            return completed.Task.Result;
        }

        /// <summary>A player of the database, with a platform attribute, for the test; removed after it.</summary>
        sealed class StoredPlayer : IDisposable
        {
            /// <summary>
            /// The device id is a prefix plus a GUID, so the lookup by device id cannot match any
            /// other player.
            /// </summary>
            public readonly string Id = Rows.Id(), DeviceId = "dbservice-" + Guid.NewGuid().ToString("N");

            public StoredPlayer()
            {
                using (var c = Db.Open())
                {
                    Db.Run(c, "INSERT INTO player (id, deviceId, name, state, variation, createTime) VALUES (@p0, @p1, 'hall', 0, 0, NOW())", Id, DeviceId);
                    // The attribute named platform is what the service reports as playerplatform,
                    // as the first test checks.
                    Db.Run(c, "INSERT INTO player_attribute (id, playerId, name, value) VALUES (@p0, @p1, 'platform', 'x86')", Rows.Id(), Id);
                }
            }

            public void Dispose()
            {
                using (var c = Db.Open())
                {
                    // The attribute rows refer to the player through playerId, so they are deleted
                    // before the player row.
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
                // The handler completes the task; a second raise on the same source would make
                // SetResult throw.
                service.GetAllPlayersCompleted += (sender, e) => completed.SetResult(e);
                service.GetAllPlayersAsync();
                // e.Result holds all players; only the stored one is looked for, since other rows
                // may be present.
                Assert.Contains((await Raised(completed)).Result, player => player.DeviceId == stored.DeviceId);
            }
        }

        [Fact]
        public async Task A_failing_call_raises_Completed_with_the_error()
        {
            // ResourceDAO.Insert refuses a resource without an id.
            var completed = new TaskCompletionSource<SaveResourceCompletedEventArgs>();
            service.SaveResourceCompleted += (sender, e) => completed.SetResult(e);
            service.SaveResourceAsync(new ResourceModel { Path = "none" });
            // The server-side failure is not thrown from SaveResourceAsync; it reaches the client
            // as a SoapException in the event's Error.
            Assert.IsType<SoapException>((await Raised(completed)).Error);
        }
    }
}
