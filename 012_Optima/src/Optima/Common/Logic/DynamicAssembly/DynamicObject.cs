/*
 * Reflection helpers that get or set a public property, or call a public method, by name on an
 * instance of a given type. Results are cast to T.
 */
using System;

namespace Optima.Common.Logic.DynamicAssembly
{
    [System.ComponentModel.Localizable(false)]
    public static class DynamicObject<T>
    {
        public static T GetValue(object instance, Type type, string propertyName)
        {
            System.Reflection.PropertyInfo info = type.GetProperty(propertyName);
            // If the property is not found, info is null and the call throws. A value that is not
            // a T throws on the cast.
            return ((T) info.GetValue(instance, null));
        }

        public static void SetValue(object instance, Type type, string propertyName, T value)
        {
            System.Reflection.PropertyInfo info = type.GetProperty(propertyName);
            // Unlike GetValue, a missing property is silently ignored.
            info?.SetValue(instance, value, null);
        }

        public static object Invoke(object instance, Type type, string methodName)
        {
            // The method is looked up by name only, so an overloaded name raises
            // AmbiguousMatchException and an unknown name throws on Invoke.
            System.Reflection.MethodInfo info = type.GetMethod(methodName);
            return info.Invoke(instance, null);
        }

        public static T Invoke(object instance, Type type, string methodName, params object[] parameters)
        {
            System.Reflection.MethodInfo info = type.GetMethod(methodName);
            return (T)info.Invoke(instance, parameters);
        }
    }
}
