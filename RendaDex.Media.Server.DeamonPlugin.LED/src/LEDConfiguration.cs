namespace RendaDex.Media.Serialization
{
    /// <summary>
    /// The LED plug-in's configuration, in LEDConfiguration.xml: TimeOut is in seconds.
    /// </summary>
    public class LEDConfiguration
    {
        public int TimeOut { get; set; }
    }
}
