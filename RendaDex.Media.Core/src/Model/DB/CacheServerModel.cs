using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Cache server (a row of the cache_server table; Id is the key shown as "CS" and the number, dbID the number)
    /// </summary>
    [Serializable]
    public class CacheServerModel
    {
        public string Id { get; set; }
        public long dbID { get; set; }
        public string Ip { get; set; }
        public int Port { get; set; }
        public string Name { get; set; }
        public string Remark { get; set; }
        public string LastModifiedUser { get; set; }
        public DateTime LastModifiedTime { get; set; }
    }
}
