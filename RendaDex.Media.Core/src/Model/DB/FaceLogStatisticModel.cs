namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Face statistics (viewers per item)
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
