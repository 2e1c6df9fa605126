/*
 * Holds one LED program's name, type and category, with its creator, its last modifier and both
 * times; [Serializable] allows runtime serialization of it.
 */
using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// LED program (a row of the led_program table)
    /// </summary>
    [Serializable]
    public class LEDProgramModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime ModifyTime { get; set; }
        public string CreateUserId { get; set; }
        public string ModifyUserId { get; set; }
        public string CategoryId { get; set; }
    }
}
