using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Program online/offline list (a row of the program_line table)
    /// </summary>
    [Serializable]
    public class ProgramLineModel
    {
        public string ID { get; set; }
        public string ProgramId { get; set; }
        public string ProgramName { get; set; }
        public DateTime BeginTime { get; set; }
        public DateTime EndTime { get; set; }
        public string Weeks { get; set; }
        public string DeviceIds { get; set; }
        public string PlayerIds { get; set; }
    }
}
