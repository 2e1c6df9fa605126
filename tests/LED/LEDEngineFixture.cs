using System;
using System.Configuration;
using System.ServiceModel;
using RendaDex.Media.LED.Control.Impl;
using RendaDex.Stubs.LEDEngine;
using Xunit;

namespace RendaDex.Tests.LED
{
    /// <summary>
    /// Runs the LED engine stand-in in this process, at the address that RendaDex.Media.LED reaches (LEDEngineAddress
    /// of RendaDex.Media.LED.dll.config), for the tests of its collection.
    /// </summary>
    public class LEDEngineFixture : IDisposable
    {
        public const string Name = "LED engine";

        /// <summary>The engine's address, read as RendaDex.Media.LED's VisionShowLEDControl reads it.</summary>
        public static readonly string Address = ConfigurationManager.OpenExeConfiguration(typeof(VisionShowLEDControl).Assembly.Location)
            .AppSettings.Settings["LEDEngineAddress"].Value;

        private readonly ServiceHost host = LEDEngineService.Start(Address);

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
