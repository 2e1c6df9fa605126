using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Player attribute (a row of the player_attribute table)
    /// </summary>
    [Serializable]
    public class PlayerAttributeModel
    {
        public string Id { get; set; }
        public string PlayerId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public string Remark { get; set; }
    }
}
