namespace RendaDex.Media.Serialization
{
    /// <summary>
    /// The send-retry plug-in's configuration, in SendRetryConfiguration.xml: Interval is in seconds.
    /// </summary>
    public class SendRetryConfiguration
    {
        public bool Enable { get; set; }

        public int Interval { get; set; }

        public string QueryString { get; set; }
    }
}
