using System;

namespace RendaDex.Media.Model.NetWork
{
    /// <summary>
    /// Relay request: TransitType is the operation, Data the serialized LED model, Content the program,
    /// Remark the program's folder, ImageData the serialized pictures.
    /// </summary>
    [Serializable]
    public class TransitRequestModel
    {
        public int TransitType { get; set; }
        public string Data { get; set; }
        public string Content { get; set; }
        public string Remark { get; set; }
        public string ImageData { get; set; }
    }
}
