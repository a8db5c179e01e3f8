/*
 * Finds the member of T whose StringValueAttribute has a first string equal to the given text,
 * scanning T's public fields in order, and returns default(T) when none matches.
 */
using System;

namespace TorvoVel.Enums.Extensions
{
    public static class StatusColorExtensions
    {
        public static T GetEnumByStringValueAttribute<T>(this string colorStringValue)
        {
            var fields = typeof(T).GetFields();

            foreach (var field in fields)
            {
                var attribute = System.Attribute.GetCustomAttribute(field, typeof(StringValueAttribute)) as StringValueAttribute;

                if (attribute != null && attribute.StringValue == colorStringValue)
                {
                    return (T)field.GetValue(null);
                }
            }

            return default;
        }
    }
}
