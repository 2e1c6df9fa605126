using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Play statistics (sums of the logs_day table per device, program and item)
    /// </summary>
    [Serializable]
    public class LogStatModel
    {
        public string DeviceId { get; set; }
        public string PlayerName { get; set; }
        public string ProgramId { get; set; }
        public string ProgramName { get; set; }
        public string Item { get; set; }
        public int Len { get; set; }
        public int Times { get; set; }
    }
}
