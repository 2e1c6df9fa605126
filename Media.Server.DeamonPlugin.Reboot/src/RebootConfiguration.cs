namespace RendaDex.Media.Serialization
{
    /// <summary>
    /// The reboot plug-in's configuration, in RebootConfiguration.xml: Interval is in seconds,
    /// LastRunTime is the end of the last window asked for.
    /// </summary>
    public class RebootConfiguration
    {
        public bool Enable { get; set; }

        public int Interval { get; set; }

        public string LastRunTime { get; set; }

        public string QueryString { get; set; }

        public void Save()
        {
            ConfigurationHelper<RebootConfiguration>.Save(this);
        }
    }
}
