using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Sync group or a player of a sync group (a sysconfig row whose tagkey starts with "SycGroup-" or "SycGroupPlayer-")
    /// </summary>
    [Serializable]
    public class SycGroupModel
    {
        public string TagKey { get; set; }
        public string Value { get; set; }
        public string Name { get; set; }
        public string State { get; set; }
        public string Remark { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime ModifyTime { get; set; }
        public string CreateUserId { get; set; }
        public string ModifyUserId { get; set; }
        public string PlayerId { get; set; }
        public string PlayerName { get; set; }
        public string PlayerIP { get; set; }
    }
}
