using System;

namespace RendaDex.Media.Model
{
    /// <summary>
    /// Group or player tree node for statistics (a group or a player, linked to its parent by ParentId)
    /// </summary>
    [Serializable]
    public class ExtPlayerStatTreeNodeModel
    {
        public string Id { get; set; }
        public string ParentId { get; set; }
        public string Name { get; set; }
        public string IsGroup { get; set; }
        public string IsChecked { get; set; }
        public string Code { get; set; }
    }
}
