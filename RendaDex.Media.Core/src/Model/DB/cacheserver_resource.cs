using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Resource on a cache server (a row of the cacheserver_resource table)
    /// </summary>
    [Serializable]
    public class cacheserver_resource
    {
        public long rsID { get; set; }
        public long csID { get; set; }
        public int Status { get; set; }
    }
}
