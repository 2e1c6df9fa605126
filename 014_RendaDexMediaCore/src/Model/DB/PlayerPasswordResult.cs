using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// 播放端密码及播放端名称 (a player_password row with the name of its player)
    /// </summary>
    [Serializable]
    public class PlayerPasswordResult : PlayerPasswordModel
    {
        public string PlayerName { get; set; }
    }
}
