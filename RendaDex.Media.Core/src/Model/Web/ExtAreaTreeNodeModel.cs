using System;
using RendaDex.Media.Model.SecondaryDB;

namespace RendaDex.Media.Model.Web
{
    /// <summary>
    /// Area tree node (an area with its check box and label)
    /// </summary>
    [Serializable]
    public class ExtAreaTreeNodeModel : AreaModel
    {
        public bool Checked { get; set; }
        public string Text { get; set; }
    }
}
