/*
 * Sets one property through a delegate bound once to its public setter, first converting loose
 * values such as database column values into the property type. Set runs ConvertValue and then
 * that delegate, while SetValue assigns a value that is already typed. ConvertValue uses a static
 * table of Convert.ToX(object) functions keyed by result type, which the static constructor fills.
 * As a static of a generic class, that table is built separately for each closed SetterWrapper
 * type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Data;

using NLog;

namespace RendaDex.Media.DBDAO.Utilities
{
    public class SetterWrapper<TTarget, TValue> : ISetValue
    {
        protected static Logger nlog = LogManager.GetCurrentClassLogger();

        private Action<TTarget, TValue> _setter;

        public SetterWrapper(PropertyInfo property)
        {
            var method = property.GetSetMethod();
            // The delegate is open on the instance, so its first argument is the object being set
            // and one wrapper serves every TTarget instance.
            _setter = (Action<TTarget, TValue>)Delegate.CreateDelegate(typeof(Action<TTarget, TValue>), null, method);
        }

        public void Set(object target, object val)
        {
            TValue tv = default(TValue);
            try{
                tv = ConvertValue<TValue>(val);
            }
            catch(InvalidCastException ex)
            {
                Type targetType = typeof(TValue);
                nlog.Error("从 {0} 类型到 {1} 的转换失败", val.GetType().Name, targetType.Name);
                // InvalidCastException arrives here from paths such as the direct cast in
                // ConvertFromObject; it is logged with both type names and rethrown unchanged.
                throw;
            }
            _setter((TTarget)target, tv);
        }

        public void SetValue(TTarget target, TValue value)
        {
            _setter(target, value);
        }

        private static Dictionary<Type, Delegate> fTable = new Dictionary<Type, Delegate>();

        static SetterWrapper()
        {
            var tConvert = typeof(Convert);
            var objtype = typeof(object);
            var tFunc = typeof(Func<,>);
            var methods = tConvert.GetMethods(BindingFlags.Static | BindingFlags.Public).Where(m => m.Name.StartsWith("To") && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == objtype);
            foreach (var m in methods)
            {
                var ps = m.GetParameters();
                if (ps.Length == 1 && ps[0].ParameterType == objtype)
                {
                    // Each Convert.ToX(object) becomes a Func<object, X> stored under X; for
                    // example, Convert.ToInt32(object) is stored under typeof(int).
                    var gfun = tFunc.MakeGenericType(new Type[] { objtype, m.ReturnType });
                    var f = Delegate.CreateDelegate(gfun, m);
                    fTable[m.ReturnType] = f;
                }
            }
        }

        protected T ConvertValue<T>(object value)
        {
            if (value == null || value == System.DBNull.Value)
                return default(T);

            var to = typeof(T);
            var undertype = Nullable.GetUnderlyingType(to);
            // For int? with value "42", the entry for int runs Convert.ToInt32 and the boxed 42
            // casts to int?; a nullable whose underlying type has no entry falls through to the
            // switch with type code Object.
            if (undertype != null)
            {
                Delegate deleg = null;
                if (fTable.TryGetValue(undertype, out deleg))
                {
                    var v = deleg.DynamicInvoke(value);
                    return (T)v;
                }
            }

            T outvalue = default(T);
            switch (Type.GetTypeCode(to))
            {
                case TypeCode.Empty:
                    outvalue = default(T);
                    break;
                case TypeCode.Object:
                    outvalue = ConvertFromObject<T>(value);
                    break;
                case TypeCode.DBNull :
                    object tmp = DBNull.Value;
                    outvalue = (T)tmp;
                    break;
                default:
                    try
                    {
                        var f = fTable[to] as Func<object, T>;
                        outvalue = f(value);
                    }
                    catch (FormatException ex)
                    {
                        if (value is string)
                        {
                            // A string that Convert rejects with a format error is retried through
                            // T's static Parse(string); an exception thrown by Parse leaves the
                            // method, because the sibling handler below does not cover code inside
                            // this handler.
                            var m = to.GetMethod("Parse", new[] { typeof(string) });
                            if (m != null)
                                outvalue = (T)m.Invoke(null, new object[] { value });
                        }
                    }
                    catch (Exception ex)
                    {
                        outvalue = default(T);
                    }
                    break;
            }
            return outvalue;
        }

        /// <summary>
        /// Object-coded targets are cast directly, so the value must already be a T; derived
        /// classes can override this to convert.
        /// </summary>
        protected virtual T ConvertFromObject<T>(object obj)
        {
            return (T)obj;
        }

        private bool IsNullable(Type type)
        {
            return Nullable.GetUnderlyingType(type) != null;
        }
    }
}
