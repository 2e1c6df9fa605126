namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// 人脸统计 (viewers per item)
    /// </summary>
    public class FaceLogStatisticModel
    {
        public string Item { get; set; }
        public string ItemType { get; set; }
        public int Total { get; set; }
        public int ManCount { get; set; }
        public int WomanCount { get; set; }
    }
}
