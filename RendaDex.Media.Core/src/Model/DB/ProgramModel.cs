/*
 * Carries one program or template row: its category id and name, ten spare string slots (Bak0 to
 * Bak9), a remark, and creator and modifier ids with their times. No member is computed or
 * checked. CategoryName is a plain settable value, filled alongside CategoryId.
 */
using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// Program (a row of the program table, or of the template table, with its category's name)
    /// </summary>
    [Serializable]
    public class ProgramModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string State { get; set; }
        public string Bak0 { get; set; }
        public string Bak1 { get; set; }
        public string Bak2 { get; set; }
        public string Bak3 { get; set; }
        public string Bak4 { get; set; }
        public string Bak5 { get; set; }
        public string Bak6 { get; set; }
        public string Bak7 { get; set; }
        public string Bak8 { get; set; }
        public string Bak9 { get; set; }
        public string Remark { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime ModifyTime { get; set; }
        public string CreateUserId { get; set; }
        public string ModifyUserId { get; set; }
        public string CategoryId { get; set; }
        public string CategoryName { get; set; }
    }
}
