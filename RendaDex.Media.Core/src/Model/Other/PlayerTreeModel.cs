using System;

namespace RendaDex.Media.Model.Other
{
    /// <summary>
    /// Player under a group (a leaf of the player tree)
    /// </summary>
    [Serializable]
    public class PlayerTreeModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string DeviceId { get; set; }
        public DateTime CreateTime { get; set; }
        public uint State { get; set; }
        public int Variation { get; set; }
        public string Platform { get; set; }
        public string GroupId { get; set; }
    }
}
