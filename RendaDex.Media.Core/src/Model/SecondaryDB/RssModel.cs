using System;

namespace RendaDex.Media.Model.SecondaryDB
{
    /// <summary>
    /// RSS feed (a row of the Rss table)
    /// </summary>
    public class RssModel
    {
        public int RssID { get; set; }
        public string RssName { get; set; }
        public string RssValue { get; set; }
        public DateTime UpdateTime { get; set; }
    }
}
