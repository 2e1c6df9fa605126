using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Category (a row of the category table)
    /// </summary>
    [Serializable]
    public class CategoryModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string Remark { get; set; }
    }
}
