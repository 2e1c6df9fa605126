using System;
using System.Collections.Generic;

namespace RendaDex.Media.Model.SecondaryDB
{
    /// <summary>
    /// Area (a row of the area table with its child areas)
    /// </summary>
    [Serializable]
    public class AreaModel
    {
        public string Id { get; set; }
        public string ParentId { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Url { get; set; }
        public int Level { get; set; }
        public string CityX { get; set; }
        public string CityY { get; set; }
        public bool ShouldCollect { get; set; }
        public List<AreaModel> Children { get; set; } = new List<AreaModel>();
    }
}
