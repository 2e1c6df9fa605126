using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// 分类目录 (a row of the category table)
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
