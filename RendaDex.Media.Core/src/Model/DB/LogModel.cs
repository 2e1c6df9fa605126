using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Play log (a row of the logs tables with the names of its player and program)
    /// </summary>
    [Serializable]
    public class LogModel
    {
        public string DeviceId { get; set; }
        public string PlayerName { get; set; }
        public string LogDate { get; set; }
        public string Category { get; set; }
        public string Type { get; set; }
        public string Url { get; set; }
        public int Len { get; set; }
        public string ProgramId { get; set; }
        public string ProgramName { get; set; }
    }
}
