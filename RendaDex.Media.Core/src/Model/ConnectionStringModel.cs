/*
 * Holds a connection string's parts as plain strings, so Port is text and no value is validated
 * here.
 */
namespace RendaDex.Media.Model
{
    /// <summary>
    /// 连接串的各个字段
    /// </summary>
    public class ConnectionStringModel
    {
        public string Ip { get; set; }
        public string Port { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public string Database { get; set; }
    }
}
