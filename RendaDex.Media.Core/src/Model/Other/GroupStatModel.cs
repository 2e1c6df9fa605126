using System;

namespace RendaDex.Media.Model.Other
{
    /// <summary>
    /// Group and its number of players (a node of the player tree)
    /// </summary>
    [Serializable]
    public class GroupStatModel
    {
        public string Id { get; set; }
        public string ParentId { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public int TotalCount { get; set; }
        public int OnlineCount { get; set; }
    }
}
