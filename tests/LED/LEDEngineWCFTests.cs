/*
 * Checks that LEDEngineWCF's client reaches the LED engine shared through the LEDEngineFixture
 * collection, and that Dispose both closes that client and clears the Client property. The
 * power-on call carries XML naming the screen, and the fixture's engine records the resulting
 * state under that name.
 */
using System.ServiceModel;
using LEDEngineAPI;
using Xunit;

namespace RendaDex.Tests.LED
{
    [Collection(LEDEngineFixture.Name)]
    public class LEDEngineWCFTests
    {
        private readonly LEDEngineFixture fixture;

        public LEDEngineWCFTests(LEDEngineFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void CallsReachTheEngineAndDisposeClosesTheClient()
        {
            var engine = new LEDEngineWCF(LEDEngineFixture.Address);
            // The client is kept in a local because engine.Client is null after Dispose.
            var client = engine.Client;
            string message;

            // The out message is shown as the failure text if the call returns false.
            Assert.True(client.PowerOn(out message, "<root><led><name>wcf</name></led></root>"), message);
            engine.Dispose();

            // The engine's state is read after Dispose, so the effect of the call outlasts the
            // closed client.
            Assert.True(fixture.Engine.Screens["wcf"].Power);
            Assert.Equal(CommunicationState.Closed, client.State);
            Assert.Null(engine.Client);
        }
    }
}
