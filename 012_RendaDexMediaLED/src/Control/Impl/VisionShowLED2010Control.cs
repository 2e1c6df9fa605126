namespace RendaDex.Media.LED.Control.Impl
{
    /// <summary>
    /// 视展2010 LED控制器: driven as VisionShowLEDControl; the engine tells the two apart by the
    /// firm in the screen's description.
    /// </summary>
    public class VisionShowLED2010Control : VisionShowLEDControl
    {
    }
}
