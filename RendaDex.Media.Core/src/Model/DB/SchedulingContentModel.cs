using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Schedule content (a row of the scheduling_content table: one program of a schedule)
    /// </summary>
    [Serializable]
    public class SchedulingContentModel
    {
        public string Id { get; set; }
        public string SchedulingId { get; set; }
        public string ProgramId { get; set; }
        public string Name { get; set; }
        public DateTime BeginTime { get; set; }
        public DateTime EndTime { get; set; }
    }
}
