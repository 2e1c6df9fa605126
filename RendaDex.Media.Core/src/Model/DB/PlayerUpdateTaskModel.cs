using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Player update task (a row of the player_update_task table; rows with Bak0 "1" are update packages)
    /// </summary>
    [Serializable]
    public class PlayerUpdateTaskModel
    {
        public string Id { get; set; }
        public string Mac { get; set; }
        public string PlayerName { get; set; }
        public string PackageName { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime FinishTime { get; set; }
        public int State { get; set; }
        public string Remark { get; set; }
        public string Bak0 { get; set; }
        public string Bak1 { get; set; }
        public string Bak2 { get; set; }
    }
}
