using System;

namespace RendaDex.Media.Model.NetWork
{
    /// <summary>
    /// Relay response: Flag is ResponseFlag.YES on success, Remark the message, Data the serialized result.
    /// </summary>
    [Serializable]
    public class TransitResponseModel
    {
        public int Flag { get; set; }
        public string Remark { get; set; }
        public string Data { get; set; }
    }
}
