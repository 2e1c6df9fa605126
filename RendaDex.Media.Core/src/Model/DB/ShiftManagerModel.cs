using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Shift schedule (a row of the shiftmanager table)
    /// </summary>
    public class ShiftManagerModel
    {
        public string ID { get; set; }
        public string Week { get; set; }
        public string TerminalName { get; set; }
        public string Name { get; set; }
        public string Photo { get; set; }
        public DateTime CreateTime { get; set; }
    }
}
