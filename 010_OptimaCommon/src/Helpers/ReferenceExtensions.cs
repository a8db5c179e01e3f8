/*
 * Lets a caller read a value from, or run an action on, an object that may be null, returning a
 * default or skipping the action instead of dereferencing null.
 */
using System;

namespace Optima.Common.Helpers
{
    /// <summary>
    /// Pomocnik do bawic sie null-ami
    /// </summary>
    public static class ReferenceExtensions
    {
        public static TProperty NotNull<T, TProperty>(this T @object, Func<T, TProperty> getter)
            where T : class
        {
            return NotNull(@object, getter, default(TProperty));
        }

        public static TProperty NotNull<T, TProperty>(this T @object, Func<T, TProperty> getter, TProperty defaultValue)
            where T : class
        {
            if (@object == null || getter == null)
                return defaultValue;
            return getter(@object);
        }

        /// <summary>
        /// Returns whether the action ran; a null action with a non-null object throws when it is
        /// invoked.
        /// </summary>
        public static bool NotNull<T>(this T @object, Action<T> action)
            where T : class
        {
            if (@object != null)
            {
                action(@object);
                return true;
            }
            return false;
        }
    }
}
