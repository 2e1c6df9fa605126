using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Face log (a row of the face_logs tables with the names of its player and program)
    /// </summary>
    public class FaceLogModel
    {
        public string Id { get; set; }
        public string DeviceId { get; set; }
        public string PlayerName { get; set; }
        public DateTime LogDate { get; set; }
        public string Category { get; set; }
        public string ProgramId { get; set; }
        public string ProgramName { get; set; }
        public string ItemType { get; set; }
        public string Item { get; set; }
        public int Gender { get; set; }
        public string AgeString { get; set; }
        public string BatchNo { get; set; }
        public string Bk { get; set; }
        public string Bk1 { get; set; }
        public string Bk2 { get; set; }
    }
}
