/// 根据反射的最佳做法
/// 多放于设置属性类中，可以方便使用反射生成设置属性的方法,目的是要将反射创建出来的方法缓存起来
using System;
using System.Reflection;

namespace RendaDex.Media.DBDAO.Utilities
{
    /// <summary>
    /// Read-only properties are refused here, before any wrapper type is built, and the property
    /// name goes into the message.
    /// </summary>
    public static class PropertySetterFactory
    {
        /// <summary>
        /// 创建设置属性的方法
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static ISetValue CreateSetterWrapper(PropertyInfo info)
        {
            if (info == null)
                throw new ArgumentNullException("info");

            if (!info.CanWrite)
                throw new NotSupportedException(string.Format("属性{0}不支持写操作。",info.Name));
            // For a string property declared on Foo this closes the wrapper as SetterWrapper<Foo,
            // string>, whose constructor receives info on the next step.
            var wrapperType = typeof(SetterWrapper<,>).MakeGenericType(info.DeclaringType, info.PropertyType);

            return (ISetValue)Activator.CreateInstance(wrapperType,new object[]{info});
        }
    }
}
