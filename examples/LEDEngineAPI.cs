// Example of LEDEngineAPI: the WCF client of the LED engine service, at the address that
// RendaDex.Media.LED reaches it on (LEDEngineAddress of RendaDex.Media.LED.dll.config, read as RendaDex.Media.LED reads it).
// Start the engine stand-in first (see the README).
LoadAssembly("System.Configuration");
using System.Configuration;
using LEDEngineAPI;
using RendaDex.Media.LED.Control.Impl;

string address = ConfigurationManager.OpenExeConfiguration(typeof(VisionShowLEDControl).Assembly.Location).AppSettings.Settings["LEDEngineAddress"].Value;
string message;
string led = "<root><led><name>LED1</name><width>128</width><height>32</height></led></root>";
using (var engine = new LEDEngineWCF(address))
{
    System.Console.WriteLine("engine time: " + engine.Client.ServerTime());
    engine.Client.PowerOn(out message, led);
    System.Console.WriteLine("power on: " + message);
    engine.Client.GetScreenStatus(out message, led);
    System.Console.WriteLine("screen status: " + message);
}
