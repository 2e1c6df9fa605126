using System;
using System.ServiceModel;
using RendaDex.Stubs.LEDEngine;
using Xunit;

namespace RendaDex.Tests.LED
{
    /// <summary>
    /// Runs the LED engine stand-in in this process, at the address RendaDex.Media.LED.dll.config
    /// names, for the tests of its collection.
    /// </summary>
    public class LEDEngineFixture : IDisposable
    {
        public const string Name = "LED engine";

        private readonly ServiceHost host = LEDEngineService.Start(LEDEngineService.Address);

        public LEDEngineService Engine
        {
            get { return (LEDEngineService)host.SingletonInstance; }
        }

        public void Dispose()
        {
            host.Close();
        }
    }

    [CollectionDefinition(LEDEngineFixture.Name)]
    public class LEDEngineCollection : ICollectionFixture<LEDEngineFixture>
    {
    }
}
