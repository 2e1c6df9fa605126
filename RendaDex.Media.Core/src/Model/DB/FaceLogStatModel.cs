namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Face statistics (viewers per device, program and item)
    /// </summary>
    public class FaceLogStatModel
    {
        public string DeviceId { get; set; }
        public string PlayerName { get; set; }
        public string ProgramId { get; set; }
        public string ProgramName { get; set; }
        public string Item { get; set; }
        public int Total { get; set; }
        public int ManCount { get; set; }
        public int WomanCount { get; set; }
    }
}
