using System;
using System.IO;
using RendaDex.Media.LED.Player;
using RendaDex.Media.Model.DB;
using Xunit;

namespace RendaDex.Tests.LED
{
    [Collection(LEDEngineFixture.Name)]
    public class LedPlayerTests
    {
        private const string Program = "<program><element type=\"ledpicture\"><item src=\"/pic/a.png\" /><item src=\"/pic/b.png\" /></element></program>";

        private readonly LEDEngineFixture fixture;

        public LedPlayerTests(LEDEngineFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void PlayerDrivesTheScreenThroughTheEngine()
        {
            string folder = Path.Combine(Path.GetTempPath(), "rendadex-led-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder + "/pic");
            File.WriteAllBytes(folder + "/pic/a.png", new byte[] { 1, 2, 3 });
            File.WriteAllBytes(folder + "/pic/b.png", new byte[] { 4, 5 });
            LEDModel model = LedLibraryTests.Model("player", "width=64", "height=16", "bright=5", "model=shizhan_vs");
            string error = null;
            bool sent, off, on, timed;
            using (var player = new LedPlayer(model))
            {
                sent = player.SendProgram(Program, folder, ref error);
                off = player.SetLedPower(0, ref error) && !fixture.Engine.Screens["player"].Power;
                on = player.SetLedPower(1, ref error) && fixture.Engine.Screens["player"].Power;
                timed = player.AdjustTime(ref error);
            }
            Directory.Delete(folder, true);
            LEDModel bare = LedLibraryTests.Model("player", "model=shizhan_vs");
            using (var player = new LedPlayer(bare))
            {
                Assert.True(player.GetLedParams(ref bare, ref error), error);
            }

            var screen = fixture.Engine.Screens["player"];
            Assert.True(sent && off && on && timed, error);
            Assert.Equal(Program, screen.Program);
            Assert.Equal(new byte[] { 1, 2, 3 }, screen.Pictures["/pic/a.png"]);
            Assert.Equal(new byte[] { 4, 5 }, screen.Pictures["/pic/b.png"]);
            Assert.NotNull(screen.Time);
            Assert.Equal("64", bare.GetAttributeValueByName("width"));
            Assert.Equal("5", bare.GetAttributeValueByName("bright"));
        }

        [Fact]
        public void FailuresComeBackInError()
        {
            string error = null;
            LEDModel model = LedLibraryTests.Model("nowhere", "model=shizhan_vs2010");
            using (var player = new LedPlayer(model))
            {
                Assert.False(player.SendProgram(Program, Path.GetTempPath() + "rendadex-missing", ref error));
                Assert.Contains("a.png", error);
                Assert.False(player.GetLedParams(ref model, ref error));
                Assert.Contains("unknown screen", error);
            }
        }
    }
}
