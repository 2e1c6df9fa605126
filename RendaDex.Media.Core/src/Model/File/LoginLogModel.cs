/*
 * A login log entry carrying only an id and user name.
 */
namespace RendaDex.Media.Model.File
{
    /// <summary>
    /// 登录日志
    /// </summary>
    public class LoginLogModel
    {
        public string Id { get; set; }
        public string UserName { get; set; }
    }
}
