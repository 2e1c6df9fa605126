namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Time line (a row of the time_line table: one element of a program line)
    /// </summary>
    public class TimeLineModel
    {
        public string ID { get; set; }
        public string PlineId { get; set; }
        public string EleId { get; set; }
        public string EleName { get; set; }
    }
}
