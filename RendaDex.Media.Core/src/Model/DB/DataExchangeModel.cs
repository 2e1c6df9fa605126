using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Data exchange (a row of the DataExchange table). State: 0=action, 1=success, 2=fail.
    /// </summary>
    public class DataExchangeModel
    {
        public string Id { get; set; }
        public string TargetId { get; set; }
        public int Category { get; set; }
        public int Type { get; set; }
        public DateTime InTime { get; set; }
        public int State { get; set; }
        public DateTime? OutTime { get; set; }
        public string Content { get; set; }
    }
}
