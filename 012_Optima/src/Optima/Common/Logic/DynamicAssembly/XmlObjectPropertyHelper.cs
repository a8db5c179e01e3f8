/*
 * Reads values from object graphs, such as XML-serialized classes, by property name or
 * dot-separated path, and can total them as a double. At an array step a path is applied to every
 * element, and the results are gathered into an object[]. When a property is missing, the OrObj
 * methods fall back to an Items collection whose entries are labelled by XmlElement attributes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using DevExpress.Data.Extensions;

namespace Optima.Common.Logic.DynamicAssembly {
    [Localizable(false)]
    class XmlObjectPropertyHelper {
        /// <summary>
        /// Keeps the text after the last dot, so "A.B.C" gives "C"; null, empty or dotless names
        /// come back unchanged.
        /// </summary>
        private static string RemoveNamespace(string name) {
            if (string.IsNullOrEmpty(name))
                return name;
            
            int lastDotIndex = name.LastIndexOf('.');
            
            if (lastDotIndex < 0)
                return name;
            
            return name.Substring(lastDotIndex + 1);
        }

        public static string GetShortName(string value) {
			return RemoveNamespace(value);
		}

		/// <summary>
		/// obj must not be null. An exact-name match returns its value even when that value is
		/// null. Otherwise the method searches depth-first through child values whose type is in
		/// obj's module, and the first non-null hit wins.
		/// </summary>
		public static object GetPropertyValue(object obj, string propertyName) {
            if(IsNestedPropertyName(propertyName))
                return GetNestedPropertyValue(obj, propertyName);
            Type objType = obj.GetType();
            PropertyInfo[] properties = objType.GetProperties();
            int delimiterIndex = -1;
            delimiterIndex = properties.FindIndex(p => p.Name == propertyName);
            if(delimiterIndex >= 0)
                return properties[delimiterIndex].GetValue(obj, null);

            foreach(PropertyInfo childProperty in properties.Where(p => p.PropertyType.Module == objType.Module)) {
                object childObj = childProperty.GetValue(obj, null);
                if(childObj != null) {
                    object outObj = GetPropertyValue(childObj, propertyName);
                    if(outObj != null)
                        return outObj;
                }
            }
            return null;
        }
		public static bool IsNestedPropertyName(string propertyName) {
            return propertyName.IndexOf('.') != -1;
        }
		/// <summary>
		/// A missing property or a null value ends the walk with null. After an array step, each
		/// later segment is applied to every element through GetPropertyValue. Array results are
		/// flattened one level and nulls are dropped, so "Rows.Amount" on three rows, one of them
		/// without an amount, gives an object[2].
		/// </summary>
		public static object GetNestedPropertyValue(object obj, string name) {
            if(obj == null || string.IsNullOrEmpty(name))
                return null;
            string[] names = name.Split('.');
            foreach(string propertyName in names) {
                if(obj == null)
                    return null;
                if(!(obj is Array)) {
                    PropertyInfo info = obj.GetType().GetProperty(propertyName);
                    if(info == null)
                        return null;
                    obj = info.GetValue(obj);
                }
                else {
                    var list = new List<object>(); 
                    // The array being enumerated is fixed when the loop starts, so reassigning obj
                    // for each item does not disturb the loop.
                    foreach (var item in obj as Array) {

                        obj = GetPropertyValue(item, propertyName);
                        if (obj is Array) {
                            foreach (var subItem in obj as Array) {
                                list.Add(subItem);
                            }
                        } else if (obj != null) { 
                            list.Add(obj);
                        }
                    }
                    obj = list.ToArray();
                }
            }
            return obj;
        }
		/// <summary>
		/// Returns the position of the XmlElementAttribute whose ElementName matches, or -1 when
		/// the property is missing or no attribute matches.
		/// </summary>
		public static int FindXmlAttribute(object obj, string propertyName, string elementAttributeName) {
            PropertyInfo property = obj.GetType().GetProperty(propertyName);
            var attrs = property?.GetCustomAttributes(typeof(XmlElementAttribute), false).Cast<XmlElementAttribute>().ToList();
            if (attrs == null)
                return -1;
            return attrs.FindIndex(attr => attr.ElementName == elementAttributeName);
        }

        public static object GetItemValue(object obj, string propertyName, int itemIndex) {
            List<object> items = (obj.GetType().GetProperty(propertyName)?.GetValue(obj) as IEnumerable).Cast<object>().ToList();
            if (items.Count > itemIndex)
                return items[itemIndex];
            return null;
        }

        /// <summary>
        /// A real property wins even when its value is null. Otherwise the element name's attribute
        /// position on Items is used as the index into Items: with attributes "A" then "B", asking
        /// for "B" returns Items[1], and an Items list that is too short gives null.
        /// </summary>
        public static object GetObjectValue(object obj, string propertyName) {
            PropertyInfo property = obj.GetType().GetProperty(propertyName);
            if (property != null) {
                return property.GetValue(obj);
            } else {
                int index = FindXmlAttribute(obj, "Items", propertyName);
                if (index != -1) {
                    return GetItemValue(obj, "Items", index);
                }
            }
            return null;
        }

        /// <summary>
        /// Array elements are resolved one by one, with nested arrays going through the path
        /// method. Non-null results are collected into an object[] without flattening.
        /// </summary>
        public static object GetPropertyValueOrObj(object obj, string propertyName) {
            if (obj == null)
                return null;
            object propertyValue = null;
            if (obj is Array) {
                var values = new List<object>();
                foreach (var item in obj as Array) {
                    if (item is Array) {
                        propertyValue = GetPropertyOrObjNestedPropertyValue(item, propertyName);
                    } else {
                        propertyValue = GetObjectValue(item, propertyName);
                    }
                    if (propertyValue != null)
                        values.Add(propertyValue);
                }
                return values.ToArray();
            } else { 
                propertyValue = GetObjectValue(obj, propertyName);
            }
            return propertyValue;
        }

        /// <summary>
        /// Each dotted segment is resolved on the previous result, so an empty segment, as in
        /// "A..B", yields null.
        /// </summary>
        public static object GetPropertyOrObjNestedPropertyValue(object obj, string name) {
            if (obj == null || name == string.Empty) return null;
            if (name.IndexOf('.') == -1) {
                return GetPropertyValueOrObj(obj, name);
            }
            string[] names = name.Split('.');
            foreach (string propertyName in names) {
                if (obj == null)
                    return null;
                obj = GetPropertyOrObjNestedPropertyValue(obj, propertyName);
            }
            return obj;
        }

        /// <summary>
        /// null counts as 0, and non-string enumerables are summed recursively, so { 1, 2.5, null }
        /// gives 3.5. Strings convert as IConvertible under the current culture, and any other type
        /// throws ArgumentException.
        /// </summary>
        public static double ToDouble(object value) {
			if (value == null) return 0;
			if(value is IEnumerable enumerableValue && !(value is string)) {
				double sum = 0;
				foreach(object item in enumerableValue) {
					sum += ToDouble(item);
				}
				return sum;
			}
			if(value is IConvertible convertible) {
				return convertible.ToDouble(null);
			}
			throw new ArgumentException("Nieobsługiwany typ danych.");
		}

		public static double ToDouble(object input, string name) {
            return ToDouble(GetPropertyOrObjNestedPropertyValue(input, name));
        }
    }
}
