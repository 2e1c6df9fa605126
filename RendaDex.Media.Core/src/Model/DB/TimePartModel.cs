namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Time slice (a row of the time_part table: one part of a time line)
    /// </summary>
    public class TimePartModel
    {
        public string ID { get; set; }
        public string LineId { get; set; }
        public string Name { get; set; }
        public string IsTiming { get; set; }
        public string Begintime { get; set; }
        public int Length { get; set; }
        public string Mode { get; set; }
        public string Remark { get; set; }
    }
}
