using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// A row of the player_runtime table: a device's runtime on one day, in milliseconds.
    /// </summary>
    [Serializable]
    public class PlayerRuntimeModel
    {
        public string Id { get; set; }
        public string DeviceId { get; set; }
        public DateTime LogDate { get; set; }
        public long Runtime { get; set; }
    }
}
