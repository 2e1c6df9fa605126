using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// A row of the player_online table: the time a device was online on one day, in milliseconds.
    /// </summary>
    [Serializable]
    public class PlayerOnlineModel
    {
        public string Id { get; set; }
        public string DeviceId { get; set; }
        public DateTime LogDate { get; set; }
        public long OnlineTime { get; set; }
    }
}
