namespace RendaDex.Media.LED.Control.Impl
{
    /// <summary>
    /// VisionShow 2010 LED controller: driven as VisionShowLEDControl; the engine tells the two apart by the
    /// firm in the screen's description.
    /// </summary>
    public class VisionShowLED2010Control : VisionShowLEDControl
    {
    }
}
