// Example of RendaDex.Media.LED: a LedPlayer drives the screen that an LEDModel describes,
// through the LED engine service named in RendaDex.Media.LED.dll.config. Start the engine
// stand-in first (see the README).
using RendaDex.Media.LED.Player;
using RendaDex.Media.Model.DB;

var model = new LEDModel { DeviceId = "LED1" };
model.Attributes.Add(new LEDAttributeModel { Name = "width", Value = "128" });
model.Attributes.Add(new LEDAttributeModel { Name = "height", Value = "32" });
model.Attributes.Add(new LEDAttributeModel { Name = "model", Value = "shizhan_vs" });
string error = null;
using (var player = new LedPlayer(model))
{
    player.SendDebugProgram("Hello", 128, 32, ref error);
    System.Console.WriteLine("debug program: " + error);
    player.SetLedPower(1, ref error);
    System.Console.WriteLine("power: " + error);
    player.AdjustTime(ref error);
    System.Console.WriteLine("time: " + error);
    var read = new LEDModel { DeviceId = "LED1" };
    player.GetLedParams(ref read, ref error);
    foreach (var attribute in read.Attributes)
        System.Console.WriteLine(attribute.Name + " = " + attribute.Value);
}
