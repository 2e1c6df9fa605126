using System;

namespace RendaDex.Media.Constant
{
    /// <summary>
    /// 系统异常, its message formatted from a format string and its arguments
    /// </summary>
    public class ExSys : Exception
    {
        public ExSys(string format, params object[] args)
            : base(string.Format(format, args))
        {
        }
    }
}
