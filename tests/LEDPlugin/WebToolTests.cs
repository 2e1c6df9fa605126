/*
 * Checks that WebTool, after ServerTool is initialised with the shared fixture's plug-in core,
 * looks up LED models by device id in the fixture web server's LED table. It returns the stored
 * model, its send model, or null for an unknown id.
 */
using RendaDex.Media.Serialization;
using RendaDex.Media.Server.DeamonPlugin.LED.Utilities;
using RendaDex.Tests.LED;
using RendaDex.Tests.Plugins;
using Xunit;

namespace RendaDex.Tests.LEDPlugin
{
    [Collection(WebApplicationFixture.Name)]
    public class WebToolTests
    {
        private readonly WebApplicationFixture fixture;

        public WebToolTests(WebApplicationFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void WebToolFindsTheLEDModelOfADevice()
        {
            ServerTool.Initial(fixture.PluginCore);
            fixture.Web.LEDs["web-led"] = ObjectHelper.SerializeObject(LedLibraryTests.Model("web-led", "width=64"));
            Assert.Equal("64", WebTool.FindLEDModel("web-led").GetAttributeValueByName("width"));
            Assert.Equal("web-led", WebTool.FindLEDSendModel("web-led").DeviceId);
            // An id missing from the fixture's table gives null and does not throw.
            Assert.Null(WebTool.FindLEDModel("other-led"));
        }
    }
}
