using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Player password (a row of the player_password table)
    /// </summary>
    [Serializable]
    public class PlayerPasswordModel
    {
        public string DeviceID { get; set; }
        public string LastPassword { get; set; }
        public DateTime LastTime { get; set; }
        public string Password { get; set; }
        public DateTime CreateTime { get; set; }
        public int Enable { get; set; }
    }
}
