using System.Collections.Generic;

namespace RendaDex.Media.Serialization
{
    /// <summary>
    /// The scheduler's configuration, in SchedulerConfiguration.xml: the times of day of the
    /// terminal-status batch, and the pause between passes in seconds.
    /// </summary>
    public class SchedulerConfiguration
    {
        public List<string> Jobs { get; set; }

        public int ScanInterval { get; set; }
    }
}
