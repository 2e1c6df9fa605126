using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Area table (a row of the area table as it is stored; shouldCollect holds 'y' or 'n')
    /// </summary>
    [Serializable]
    public class area
    {
        public string id { get; set; }
        public string parentId { get; set; }
        public string name { get; set; }
        public string displayName { get; set; }
        public string url { get; set; }
        public int level { get; set; }
        public string cityX { get; set; }
        public string cityY { get; set; }
        public string shouldCollect { get; set; }
    }
}
