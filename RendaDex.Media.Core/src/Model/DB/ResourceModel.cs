using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Resource (a row of the resources table: a media file)
    /// </summary>
    public class ResourceModel
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public long Size { get; set; }
        public string Extension { get; set; }
        public string Category { get; set; }
        public string Hash { get; set; }
        public DateTime ModifyTime { get; set; }
        public string ModifyUser { get; set; }
        public decimal Duration { get; set; }
        public int State { get; set; }
    }
}
