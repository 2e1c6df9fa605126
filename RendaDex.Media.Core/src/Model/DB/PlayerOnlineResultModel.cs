using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// The time a player was online, summed over one day, as text.
    /// </summary>
    [Serializable]
    public class PlayerOnlineResultModel
    {
        public string PlayerName { get; set; }
        public string LogDate { get; set; }
        public string OnlineTime { get; set; }
    }
}
