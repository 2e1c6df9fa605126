using System.Data.Common;

namespace RendaDex.Media.DBDAO.Utilities
{
    /// <summary>
    /// 数据设置器
    /// </summary>
    public interface ISetValue
    {
        /// <summary>
        /// 给目标对象指定成员赋值
        /// </summary>
        /// <param name="target"></param>
        /// <param name="val"></param>
        void Set(object target, object val);
    }
}
