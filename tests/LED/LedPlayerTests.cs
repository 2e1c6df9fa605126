/*
 * Checks that LedPlayer reports failures through its ref error string rather than by throwing. One
 * case is a program whose pictures are missing from the given folder; the other is a parameter
 * read for a screen the engine does not know.
 */
using System.IO;
using RendaDex.Media.LED.Player;
using RendaDex.Media.Model.DB;
using Xunit;

namespace RendaDex.Tests.LED
{
    [Collection(LEDEngineFixture.Name)]
    public class LedPlayerTests
    {
        /// <summary>
        /// Two picture items whose paths are relative to the program folder; the folder passed
        /// below holds neither of them.
        /// </summary>
        private const string Program = "<program><element type=\"ledpicture\"><item src=\"/pic/a.png\" /><item src=\"/pic/b.png\" /></element></program>";

        [Fact]
        public void FailuresComeBackInError()
        {
            string error = null;
            LEDModel model = LedLibraryTests.Model("nowhere", "model=shizhan_vs2010");
            using (var player = new LedPlayer(model))
            {
                // The send fails and the error names a.png.
                Assert.False(player.SendProgram(Program, Path.GetTempPath() + "rendadex-missing", ref error));
                Assert.Contains("a.png", error);
                // "nowhere" is not known to the engine, so reading its parameters fails with
                // "unknown screen".
                Assert.False(player.GetLedParams(ref model, ref error));
                Assert.Contains("unknown screen", error);
            }
        }
    }
}
