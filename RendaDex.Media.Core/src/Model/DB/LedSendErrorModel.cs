using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// LED send error (a row of the led_sendError table)
    /// </summary>
    [Serializable]
    public class LedSendErrorModel
    {
        public string ID { get; set; }
        public string LedName { get; set; }
        public string ProgramName { get; set; }
        public string ErrorType { get; set; }
        public string ErrorContent { get; set; }
        public DateTime CreatedTime { get; set; }
    }
}
