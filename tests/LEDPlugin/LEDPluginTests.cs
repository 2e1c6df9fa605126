/*
 * End-to-end tests of the LED plug-in through the message service. A network screen's requests
 * reach the engine of LEDEngineFixture, while a channeling screen's requests go through the
 * service to the terminal on the fixture's terminal port. Each test sends a TransitRequestModel,
 * then checks the answer type and the state recorded under the screen's name. Further tests cover
 * messages nobody handles, a stopped service, the async transit helper and the plug-in's log
 * flush.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using RendaDex.Media.Model.DB;
using RendaDex.Media.Model.NetWork;
using RendaDex.Media.Serialization;
using RendaDex.Media.Server;
using RendaDex.Media.Server.DeamonPlugin.LED;
using RendaDex.Media.Server.DeamonPlugin.LED.Utilities;
using RendaDex.Media.Server.PluginManager.Utilities;
using RendaDex.Tests.LED;
using Xunit;

namespace RendaDex.Tests.LEDPlugin
{
    [Collection(LEDEngineFixture.Name)]
    public class LEDPluginTests : IClassFixture<LEDPluginFixture>
    {
        /// <summary>
        /// The second item climbs out of the program folder to a file beside it; the tests below
        /// see only a.png arrive, so that picture is not sent.
        /// </summary>
        private const string Program = "<program><element type=\"ledpicture\"><item src=\"/pic/a.png\" /><item src=\"/../secret.png\" /></element></program>";

        private readonly LEDEngineFixture engine;
        private readonly LEDPluginFixture fixture;

        public LEDPluginTests(LEDEngineFixture engine, LEDPluginFixture fixture)
        {
            this.engine = engine;
            this.fixture = fixture;
        }

        /// <summary>A folder with pic/a.png in it and secret.png beside it; the folder's name ends with a separator.</summary>
        private static string Folder()
        {
            string parent = Path.Combine(Path.GetTempPath(), "rendadex-ledplugin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(parent + "/program/pic");
            File.WriteAllBytes(parent + "/program/pic/a.png", new byte[] { 1, 2, 3 });
            File.WriteAllBytes(parent + "/secret.png", new byte[] { 9 });
            // Returning the program folder rather than its parent puts secret.png one level above
            // it.
            return parent + "/program/";
        }

        [Fact]
        public void NetworkScreenRequestsReachTheEngineAndAnswerOnTheSocket()
        {
            LEDModel led = LedLibraryTests.Model("network-led", "width=64", "height=16", "model=shizhan_vs2010");
            TransitResponseModel response;
            // LedSyncProgram carries the program text and the folder; the engine stores the text
            // and the bytes of each sent picture by its source path.
            Assert.Equal(TransitionType.LedResponse, fixture.Send(LEDPluginFixture.Request(TransitionType.LedSyncProgram, led, Program, Folder()), out response));
            var screen = engine.Engine.Screens["network-led"];
            Assert.Equal(Program, screen.Program);
            Assert.Equal(new byte[] { 1, 2, 3 }, screen.Pictures["/pic/a.png"]);
            // Every later request reuses led, so they all act on the same engine screen.
            Assert.Equal(TransitionType.LedResponse, fixture.Send(LEDPluginFixture.Request(TransitionType.LedOff, led), out response));
            Assert.False(screen.Power);
            Assert.Equal(TransitionType.LedResponse, fixture.Send(LEDPluginFixture.Request(TransitionType.LedOpen, led), out response));
            Assert.True(screen.Power);
            Assert.Equal(TransitionType.LedResponse, fixture.Send(LEDPluginFixture.Request(TransitionType.LedAdjustTime, led), out response));
            Assert.Contains("time set", response.Remark);
            Assert.NotNull(screen.Time);
            // LedText carries no content here, yet the screen's program afterwards holds a fixed
            // greeting.
            Assert.Equal(TransitionType.LedResponse, fixture.Send(LEDPluginFixture.Request(TransitionType.LedText, led), out response));
            Assert.Contains("Hello Word!", screen.Program);
            // LedOpenConnection answers with the screen's model serialised in Data, its width as
            // set.
            Assert.Equal(TransitionType.LedResponse, fixture.Send(LEDPluginFixture.Request(TransitionType.LedOpenConnection, led), out response));
            Assert.Equal("64", ObjectHelper.DeserializeObject<LEDModel>(response.Data).GetAttributeValueByName("width"));
            // LedDebugProgram gets ErrorInvokeSendService instead of LedResponse, and no response
            // body.
            Assert.Equal(TransitionType.ErrorInvokeSendService, fixture.Send(LEDPluginFixture.Request(TransitionType.LedDebugProgram, led), out response));
            Assert.Null(response);
        }

        [Fact]
        public void ChannelingScreenRequestsGoThroughTheServiceToTheTerminal()
        {
            // With communicatemode=channeling, ip and remoteport point at the fixture's terminal,
            // and channelingno becomes the serial port named in the remark.
            LEDModel led = LedLibraryTests.Model("channeling-led", "communicatemode=channeling", "ip=127.0.0.1", "remoteport=" + fixture.TerminalPort, "channelingno=2");
            TransitResponseModel response;
            Assert.Equal(TransitionType.LedResponse, fixture.Send(LEDPluginFixture.Request(TransitionType.LedSyncProgram, led, Program, Folder()), out response));
            // The remark counts one picture, because the one outside the folder is not sent.
            Assert.Equal("program with 1 pictures on channeling-led on serial port 2", response.Remark);
            var screen = fixture.Terminal.Screens["channeling-led"];
            Assert.Equal(Program, screen.Program);
            // The terminal keeps pictures as key-value pairs, so the entry keyed by a.png's path
            // is picked.
            Assert.Equal(new byte[] { 1, 2, 3 }, screen.Pictures.Single(picture => picture.Key == "/pic/a.png").Value);
            Assert.Equal(TransitionType.LedResponse, fixture.Send(LEDPluginFixture.Request(TransitionType.LedOff, led), out response));
            Assert.False(screen.Power);
            Assert.Equal(TransitionType.LedResponse, fixture.Send(LEDPluginFixture.Request(TransitionType.LedOpen, led), out response));
            Assert.True(screen.Power);
            Assert.Equal(TransitionType.LedResponse, fixture.Send(LEDPluginFixture.Request(TransitionType.LedAdjustTime, led), out response));
            Assert.NotNull(screen.Time);
        }

        [Fact]
        public void TransitAsynGetsTheTerminalsAnswer()
        {
            LEDModel led = LedLibraryTests.Model("async-led", "communicatemode=channeling", "ip=127.0.0.1", "remoteport=" + fixture.TerminalPort, "channelingno=1");
            // TransitAsyn returns the terminal's answer, whose remark names the screen, serial
            // port 1 and the new power state.
            var response = ServerTool.TransitAsyn(LEDPluginFixture.Request(TransitionType.LedOpen, led));
            Assert.Equal("async-led on serial port 1 on", response.Remark);
        }

        [Theory]
        [InlineData((TransitionType)12345, null, TransitionType.ErrorInvokeSendService)]
        [InlineData(TransitionType.PluginRequestOperate, TransitionType.LedOff, TransitionType.ErrorDeviceNoMatchLed)]
        public void MessagesNoOneTakesGetAnErrorAnswer(TransitionType type, TransitionType? transitType, TransitionType expected)
        {
            // remoteport is a free port with nothing listening on it, so no screen can answer.
            LEDModel led = LedLibraryTests.Model("closed-led", "ip=127.0.0.1", "remoteport=" + LEDPluginFixture.FreePort());
            TransitResponseModel response;
            // Without a transit type, the message is sent with no body at all.
            object request = transitType == null ? null : LEDPluginFixture.Request(transitType.Value, led);
            // An unknown message type is answered with ErrorInvokeSendService, and a
            // PluginRequestOperate for this screen with ErrorDeviceNoMatchLed.
            Assert.Equal((int)expected, LEDPluginFixture.Send(fixture.Service.ListenPort, (int)type, request, out response));
        }

        [Fact]
        public void StoppedServiceNoLongerListens()
        {
            var service = new MessageService { ListenPort = LEDPluginFixture.FreePort() };
            service.Start();
            // The first connection succeeds, proving the service was listening before Stop.
            new TcpClient("127.0.0.1", service.ListenPort).Close();
            service.Stop();
            // After Stop the port refuses connections.
            Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", service.ListenPort));
        }

        [Fact]
        public void FlushLogWritesTheConsoleToTheDaysLogFile()
        {
            var plugin = new DeamonLEDPlugin { PluginCore = new PluginCore() };
            // Start writes an initialisation line to the plug-in's Console, which FlushLog then
            // writes to the file.
            plugin.Start();
            // LogPath is set after Start, so only the flush uses the temporary folder.
            plugin.LogPath = Path.Combine(Path.GetTempPath(), "rendadex-ledlog-" + Guid.NewGuid().ToString("N"));
            plugin.FlushLog();
            // The file is named "LED-" plus the current day in yyyy-MM-dd form, with a .log
            // extension.
            string log = File.ReadAllText(Path.Combine(plugin.LogPath, "LED-" + DateTime.Now.ToString("yyyy-MM-dd") + ".log"));
            Assert.Contains("initialize LED", log);
            // Flushing also clears the console text.
            Assert.Equal("", plugin.Console.Text);
            Directory.Delete(plugin.LogPath, true);
        }
    }
}
