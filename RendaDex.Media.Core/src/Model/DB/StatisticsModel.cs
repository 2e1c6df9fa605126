using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Play statistics by day and by hour (sums of the logs_day and logs_hour tables per item)
    /// </summary>
    [Serializable]
    public class StatisticsModel
    {
        public string LogDate { get; set; }
        public string Type { get; set; }
        public long Len { get; set; }
        public long Times { get; set; }
        public string Url { get; set; }
    }
}
