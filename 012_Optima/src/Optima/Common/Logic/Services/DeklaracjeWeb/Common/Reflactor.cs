/*
 * Reads and writes a value on a derived instance by a property path such as "A.B" or "A/B". Each
 * segment is looked up by name through reflection on the current object's runtime type.
 * Intermediate segments move to that property's value, and the last segment is read or written.
 */
using System;
using System.Linq;

namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
    public class Reflactor
    {
        public virtual void Set(string _propertyPath, object _value)
        {
            // Set accepts both '.' and '/' as separators, as does Get.
            string[] pathItems = _propertyPath.Split(new char[] { '.', '/' });
            // Both separators behave the same, so "A/B" and "A.B" address the same property.
            int count = pathItems.Count();

            object obj = this;

            for (int i = 0; i < count; i++)
            {
                System.Reflection.PropertyInfo property = obj.GetType().GetProperty(pathItems[i]);
                // A segment with no matching public property is skipped and the walk continues on
                // the same object. For example, in "A.X.B" with no X, B is looked up on A's value.
                if (property != null)
                {
                    if (i == count - 1)
                    {
                        if (obj != null)
                        {
                            // Convert.ChangeType converts the value to the property's type. For
                            // example, the string "42" written to an int property stores 42; a
                            // value that cannot be converted throws.
                            property.SetValue(obj, Convert.ChangeType(_value, property.PropertyType));
                        }
                    }
                    else
                    {
                        obj = property.GetValue(obj);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the last segment names no property, or when the property's value
        /// itself is null.
        /// </summary>
        public virtual object Get(string _propertyPath)
        {
            object result = null;

            // Both '.' and '/' separate segments here, as in Set.
            string[] pathItems = _propertyPath.Split(new char[] { '.', '/' });
            int count = pathItems.Count();

            object obj = this;

            for (int i = 0; i < count; i++)
            {
                System.Reflection.PropertyInfo property = obj.GetType().GetProperty(pathItems[i]);
                if (property != null)
                {
                    if(i == count - 1)
                    {
                        if (obj != null)
                        {
                            result = property.GetValue(obj);
                        }
                    }
                    else
                    {
                        obj = property.GetValue(obj);
                    }
                }
            }

            return result;
        }
    }
}
