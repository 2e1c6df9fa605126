/*
 * Holds one setting keyed by TagKey, with its value, name, state, remark and audit stamps.
 * ny_SaveClientInfo treats a looked-up model whose TagKey is empty or null as absent, and then
 * adds the setting instead of updating it.
 */
using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// System configuration (a row of the sysconfig table)
    /// </summary>
    [Serializable]
    public class SysConfigModel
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
    }
}
