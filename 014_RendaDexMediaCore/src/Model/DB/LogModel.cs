using System;

namespace RendaDex.Media.Model.DB
{
    /// <summary>
    /// 播放日志 (a row of the logs table)
    /// </summary>
    [Serializable]
    public class LogModel
    {
    }
}
