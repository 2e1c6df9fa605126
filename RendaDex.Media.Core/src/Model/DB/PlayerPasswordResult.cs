using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Player password and player name (a player_password row with the name of its player)
    /// </summary>
    [Serializable]
    public class PlayerPasswordResult : PlayerPasswordModel
    {
        public string PlayerName { get; set; }
    }
}
