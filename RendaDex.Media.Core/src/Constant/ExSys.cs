using System;

namespace RendaDex.Media.Constant
{
    /// <summary>
    /// System exception, its message formatted from a format string and its arguments
    /// </summary>
    public class ExSys : Exception
    {
        public ExSys(string format, params object[] args)
            : base(string.Format(format, args))
        {
        }
    }
}
