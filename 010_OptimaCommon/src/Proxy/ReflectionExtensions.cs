/*
 * Reflection helpers returning a method's parameter types as an array and a type's interfaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Optima.Common.Proxy
{
    public static class ReflectionExtensions
    {
        public static Type[] GetParameterTypes(this MethodBase methodBase)
        {
            return methodBase.GetParameters().Select(p => p.ParameterType).ToArray();
        }

        public static IEnumerable<Type> GetAllInterfaces(this Type type)
        {
            if (type.IsInterface)
            {
                // GetInterfaces on an interface omits the interface itself, so it is appended to
                // the list.
                return new List<Type>(type.GetInterfaces()) { type };
            }

            return type.GetInterfaces();

        }
    }
}
