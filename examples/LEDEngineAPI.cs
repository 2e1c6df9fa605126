// Example of 002 (LEDEngineAPI): the WCF client of the LED engine service. Start the engine
// stand-in first (see the README); it listens on net.tcp://127.0.0.1:8731/LEDEngine.
using LEDEngineAPI;

string message;
string led = "<root><led><name>LED1</name><width>128</width><height>32</height></led></root>";
using (var engine = new LEDEngineWCF("net.tcp://127.0.0.1:8731/LEDEngine"))
{
    System.Console.WriteLine("engine time: " + engine.Client.ServerTime());
    engine.Client.PowerOn(out message, led);
    System.Console.WriteLine("power on: " + message);
    engine.Client.GetScreenStatus(out message, led);
    System.Console.WriteLine("screen status: " + message);
}
