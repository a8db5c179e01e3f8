/*
 * Builds and reads a JSON tree held in one dynamic root token, addressed by path strings whose
 * segments are separated by '.' or '/'. Set walks the path and creates objects along it, and a
 * trailing "[]" marks an array to append to. Get and GetV2 walk an existing tree, and GetV2 also
 * understands "name[n]" indexing and can count arrays. GetArray and GetArrayCount address arrays
 * by a path plus an element index. JString serializes the tree and reparses it into a fresh root,
 * and GetHash takes an SHA-1 of that text up to a reference-number key.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common {
    public class DynamicClasser {
        /// <summary>
        /// Every method reads or writes this tree. It is dynamic, so indexers and Add bind at run
        /// time to whatever JToken it holds: an object, an array or a value.
        /// </summary>
        protected dynamic root;

        public DynamicClasser() {
            // Starts from an empty JSON object so that Set can add top-level keys at once.
            root = new JObject();
        }

        public DynamicClasser(string _jstring) {
            root = JToken.Parse(_jstring);
        }

        /// <summary>
        /// Replaces the whole tree, so tokens obtained earlier through JSON are no longer part of
        /// root afterwards.
        /// </summary>
        public void Initialize(string _value) {
            root = JToken.Parse(_value);
        }

        /// <summary>
        /// Cuts the segment at its last "[]" and drops everything from there on, so "Pozycje[]"
        /// becomes "Pozycje". A segment without "[]" is returned unchanged.
        /// </summary>
        private string Name(string _value) {
            string name = _value;

            if (_value.LastIndexOf("[]") != -1) {
                name = _value.Substring(0, _value.LastIndexOf("[]"));
            }

            return name;
        }

        /// <summary>
        /// Only a segment ending exactly in "[]" counts here, so "Pozycje[2]" is not an array
        /// segment for Set, unlike IsArrayProperty used by GetV2. A null segment gives false.
        /// </summary>
        protected bool IsArray(string _value) {
            bool is_array = false;

            if (_value != null) {
                is_array = _value.EndsWith("[]", StringComparison.Ordinal);
            }

            return is_array;
        }

        /// <summary>
        /// Each segment is looked up by its Name, with any "[]" stripped. For example,
        /// Set("Pozycje[]", null) followed by Set("Pozycje[].Kwota", 5) appends an empty object and
        /// then writes Kwota=5 into it.
        /// </summary>
        public virtual void Set(string _propertyPath, Object _value) {
            string[] properties = _propertyPath.Split(new[] { '.', '/' });
            int properties_count = properties.Count();

            dynamic current = root;
            for (int i = 0; i < properties_count; ++i) {
                string name = Name(properties[i]);
                if (i == properties_count - 1) {
                    // A final "[]" segment never overwrites. It reuses the existing array or
                    // creates one, then appends one element.
                    if (IsArray(properties[i])) {
                        if (current[name] == null) {
                            current = (current[name] = new JArray());
                        } else {
                            current = current[name];
                        }
                        // IsPrimitiveType also accepts DBNull (its TypeCode is not Object) and
                        // empty strings, so HasValue filters these out. Such values, and any
                        // non-primitive object, append an empty object instead, which later
                        // "name[].field" paths fill.
                        if (IsPrimitiveType(_value) && HasValue(_value)) {
                            current.Add(new JValue(_value));
                        } else {
                            current.Add(new JObject());
                        }
                    } else {
                        // A plain final segment replaces whatever token the key held; a null
                        // _value is stored as a JSON null.
                        JValue value = new JValue(_value);
                        current[name] = value;
                    }
                } else {
                    // A missing intermediate key always gets an object, even when the segment ends
                    // in "[]". Arrays therefore only come into being through a final "[]" segment.
                    if (current[name] == null) {
                        current = (current[name] = new JObject());
                    } else if (IsArray(properties[i])) {
                        // An existing array in the middle of the path resolves to its last
                        // element, which is the item most recently appended by Set.
                        current = ((JArray)current[name]).Last();
                    } else {
                        current = current[name];
                    }
                }

            }
        }

        /// <summary>
        /// Plain key lookup with no bracket handling. Once a key is missing, current stays null and
        /// the result is null. The leaf is assigned to a JValue, so the path must end on a scalar.
        /// </summary>
        public virtual Object Get(Object _root, string _propertyPath) {
            JValue LastValue = null;
            string[] properties = _propertyPath.Split(new[] { '.', '/' });
            int properties_count = properties.Count();

            dynamic current = _root;
            for (int i = 0; i < properties_count; ++i) {
                if (i == properties_count - 1) {
                    if (current != null) {
                        LastValue = current[properties[i]];
                    }
                }
                else {
                    current = (current != null) ? current[properties[i]] : null;
                }
            }

            return LastValue;
        }

        /// <summary>
        /// Returns one of three kinds of result: a JValue for a plain leaf, an int count for a
        /// bracketed leaf, or null. "Pozycje[1].Kwota" takes element 1 of Pozycje and reads Kwota
        /// from it.
        /// </summary>
        public virtual Object GetV2(Object _root, string _propertyPath) {
            JValue LastValue = null;
            string[] properties = _propertyPath.Split(new[] { '.', '/' });
            int properties_count = properties.Count();

            dynamic current = _root;
            for (int i = 0; i < properties_count; ++i) {
                if (i == properties_count - 1) {
                    if (current != null) {
                        // Ostatni element nie jest tablica
                        if (!IsArrayProperty(properties[i])) {
                            // No null checks are made between segments, unlike Get.
                            LastValue = current[properties[i]];
                        } else {
                            JArray array = null;
                            string name = ArrayNameV2(properties[i]);
                            if (name != String.Empty) {
                                array = current[name] as JArray;
                            } else {
                                array = current as JArray;
                            }

                            if (array != null) {
                                // A bracketed final segment yields the array length; any index
                                // inside the brackets is ignored. -1 means the key does not hold
                                // an array.
                                return array.Count;
                            } else {
                                return -1;
                            }
                        }
                    }
                } else {
                    if (!IsArrayProperty(properties[i])) {
                        current = current[properties[i]];
                    } else {
                        string name = ArrayNameV2(properties[i]);
                        int index = ArrayIndex(properties[i]);

                        dynamic object_array = (name != string.Empty) ? current[name] : current;
                        // The remaining segments are rejoined with '.', which Split accepts again.
                        // An empty name, as in "[0].Kwota", means current itself is the list being
                        // indexed.
                        return GetV2(object_array[index], MakePropertyPath(i + 1, properties));
                    }
                }
            }

            return LastValue;
        }

        /// <summary>
        /// Same walk as Get(Object, string), but starting at root.
        /// </summary>
        public virtual Object Get(string _propertyPath) {
            JValue LastValue = null;
            string[] properties = _propertyPath.Split(new[] { '.', '/' });
            int properties_count = properties.Count();

            dynamic current = root;
            for (int i = 0; i < properties_count; ++i) {
                if (i == properties_count - 1) {
                    if (current != null) {
                        LastValue = current[properties[i]];
                    }
                }
                else {
                    current = (current != null) ? current[properties[i]] : null;
                }
            }

            return LastValue;
        }

        /// <summary>
        /// Same rules as GetV2(Object, string), but starting at root. The recursion hands the
        /// chosen element to that overload.
        /// </summary>
        public virtual Object GetV2(string _propertyPath) {
            JValue LastValue = null;
            string[] properties = _propertyPath.Split(new[] { '.', '/' });
            int properties_count = properties.Count();

            dynamic current = root;
            for (int i = 0; i < properties_count; ++i) {
                if (i == properties_count - 1) {
                    if (current != null) {
                        // Ostatni element nie jest tablica
                        if (!IsArrayProperty(properties[i])) {
                            LastValue = current[properties[i]];
                        } else {
                            JArray array = null;
                            string name = ArrayNameV2(properties[i]);
                            if (name != String.Empty) {
                                array = current[name] as JArray;
                            } else {
                                array = current as JArray;
                            }

                            if (array != null) {
                                return array.Count;
                            } else {
                                return -1;
                            }
                        }
                    }
                } else {
                    if (!IsArrayProperty(properties[i])) {
                        current = current[properties[i]];
                    } else {
                        string name = ArrayNameV2(properties[i]);
                        int index = ArrayIndex(properties[i]);

                        // Pobieranie wartości z tablicy, jeżeli nie ma nazwy to jest to lista
                        dynamic object_array_dynamic = (name != string.Empty) ? current[name] : current;
                        dynamic object_array = object_array_dynamic;

                        // Wywołanie rekurencyjne tej metody dla elementu z tablicy
                        return GetV2(object_array[index], MakePropertyPath(i + 1, properties));
                    }
                }
            }

            return LastValue;
        }
       
        /// <summary>
        /// An empty _propertyPath means root itself is the array. Otherwise the path is walked by
        /// plain keys to reach the array, and _property is read from element _index.
        /// </summary>
        public virtual Object GetArray(string _propertyPath, int _index, string _property) {
            JValue LastValue = null;
            dynamic current = root;

            if (_propertyPath != String.Empty) {
                string[] array_properties = _propertyPath.Split(new[] { '.', '/' });
                int array_properties_count = array_properties.Count();

                for (int i = 0; i < array_properties_count; ++i) {
                    if (i == array_properties_count - 1) {
                        if (current != null) {
                            current = current[array_properties[i]];
                        }
                    } else {
                        current = current[array_properties[i]];
                    }
                }
            }
            JArray array = current;

            // An index at or beyond the array length yields null rather than an exception.
            if (array.Count() > _index) {
                if (IsSingleProperty(_property)) {
                    LastValue = array[_index][_property] as JValue;
                } else {
                    // A dotted _property is resolved by Get relative to the element, so
                    // "Adres.Miasto" reads a nested value.
                    LastValue = (JValue)Get(array[_index], _property);
                }
            }

            return LastValue;
        }

        /// <summary>
        /// Walks the path like GetArray, but a missing or non-array target gives 0, whereas GetV2
        /// reports -1 for the same case.
        /// </summary>
        public virtual int GetArrayCount(string _propertyPath) {
            JValue LastValue = null;
            dynamic current = root;

            if (_propertyPath != String.Empty) {
                string[] array_properties = _propertyPath.Split(new[] { '.', '/' });
                int array_properties_count = array_properties.Count();

                for (int i = 0; i < array_properties_count; ++i) {
                    if (i == array_properties_count - 1) {
                        if (current != null) {
                            current = current[array_properties[i]];
                        }
                    } else {
                        current = current[array_properties[i]];
                    }
                }
            }
            JArray array = current as JArray;

            if (array != null) {
                return array.Count;
            }

            return 0;
        }

        public JToken JSON {
            get {
                return (root as JToken);
            }
        }

        public string JString {
            get {
                // Serializing and parsing again rebuilds root from text. Token types afterwards
                // are those the parser infers, and references taken through JSON before this call
                // detach from root.
                string STRING = JsonConvert.SerializeObject(root as JToken);
                Initialize(STRING);  
                return JsonConvert.SerializeObject(root as JToken);
            }
        }

        /// <summary>
        /// Hashes the serialized tree, so calling it also rebuilds root through JString.
        /// </summary>
        public string GetHash() {
            string content = this.JString;
            int index = content.IndexOf("EDeklaracja_NumerReferencyjny");

            if (index != -1) {
                // Everything from the first occurrence of the key name onward is cut off,
                // including any later properties. Only the text before that key affects the hash.
                content = content.Substring(0, index);
            }

            using (var sha1 = new SHA1Managed()) {
                byte[] hashbyte = sha1.ComputeHash(Encoding.UTF8.GetBytes(content));
                // SHA-1 gives 20 bytes, which become 40 uppercase hex characters.
                StringBuilder hash_string = new StringBuilder(hashbyte.Length * 2);

                foreach (var b in hashbyte) {
                    // can be "x2" if you want lowercase
                    hash_string.Append(b.ToString("X2"));
                }

                return hash_string.ToString();
            }
        }

        public bool IsSingleProperty(string _propertyPath) {
            // True when the path has no '.' or '/' separator, so it names a key of the element
            // directly.
            return (_propertyPath.Split(new[] { '.', '/' }).Count() <= 1);
        }

        public bool IsArrayProperty(string _propertyPath) {
            // True when the segment contains any '[' or ']', including "name[]" and "[3]".
            return (_propertyPath.Split(new[] { '[', ']' }).Count() > 1);
        }

        /// <summary>
        /// Splitting "Pozycje[1]" on brackets gives "Pozycje", "1" and an empty tail, and the entry
        /// third from the end is the name. "[1]" gives an empty name.
        /// </summary>
        public string ArrayNameV2(string _propertyPath) {
            string name = "";
            if (IsArrayProperty( _propertyPath)) {
                string[] properties = _propertyPath.Split(new[] { '[', ']' });
                int properties_count = properties.Count();

                if (properties_count >= 3 && properties[properties_count - 3] != string.Empty) {
                    name = properties[properties_count - 3];
                }
            }
            
            return name;
        }

        /// <summary>
        /// Reads the text inside the last bracket pair. "Pozycje[]" yields -1, and non-numeric text
        /// makes Convert.ToInt32 throw FormatException.
        /// </summary>
        public int ArrayIndex(string _propertyPath) {
            int index = -1;
            if (IsArrayProperty(_propertyPath)) {
                string[] properties = _propertyPath.Split(new[] { '[', ']' });
                int properties_count = properties.Count();

                if (properties_count >= 3 && properties[properties_count - 2] != string.Empty) {
                    index = Convert.ToInt32(properties[properties_count - 2]);
                }
            }
            
            return index;
        }

        /// <summary>
        /// Joins the segments from _fromIndex onward with '.'. A start index past the end gives an
        /// empty path.
        /// </summary>
        public string MakePropertyPath(int _fromIndex, string[] _properties) {
            string path = "";
            for (int i = _fromIndex; i < _properties.Count(); ++i) {
                if (path != String.Empty) {
                    path += ("." + _properties[i]);
                } else {
                    path = _properties[i] ?? "";
                }
            }

            return path;
        }

        /// <summary>
        /// Same classification as the one-argument overload, but it also reports the result through
        /// isPrimitive; null gives false.
        /// </summary>
        public bool IsPrimitiveType(Object _value, out bool isPrimitive) {
            if (_value == null) {
                isPrimitive = false;
                return false;
            }

            Type type = _value.GetType();

            // Sprawdzanie czy jest typ prosty
            isPrimitive = type.IsPrimitive
                                    || type == typeof(String)
                                    || type == typeof(Decimal)
                                    || type == typeof(DateTime)
                                    || type == typeof(TimeSpan)
                                    || type == typeof(Guid)
                                    || type.IsEnum
                                    || (Convert.GetTypeCode(_value) != TypeCode.Object);

            return isPrimitive;
        }

        /// <summary>
        /// TimeSpan and Guid are not IConvertible and need their explicit checks. Other convertible
        /// types pass through the TypeCode test.
        /// </summary>
        public bool IsPrimitiveType(Object _value) {
            if (_value == null) {
                return false;
            }

            Type type = _value.GetType();

            // Sprawdzanie czy jest typ prosty
            return type.IsPrimitive
                                    || type == typeof(String)
                                    || type == typeof(Decimal)
                                    || type == typeof(DateTime)
                                    || type == typeof(TimeSpan)
                                    || type == typeof(Guid)
                                    || type.IsEnum
                                    || (Convert.GetTypeCode(_value) != TypeCode.Object);
        }

        /// <summary>
        /// Treats null, DBNull, Missing, an empty string, and a COM object whose ToString is empty
        /// or throws as having no value. Any other value, including zero or false, has one.
        /// </summary>
        public bool HasValue(Object _value) {
            if (_value == null) {
                return false;
            }

            if (_value == DBNull.Value) {
                return false;
            }

            if (_value is System.Reflection.Missing) { // Optional value
                return false;
            }

            if (_value.GetType().FullName == "System.__ComObject")  // Late binding COM by FullName
            {
                try {
                    return !String.IsNullOrEmpty(_value.ToString());
                } catch  // In case of error
                {
                    return false;
                }
            }

            var str = _value as string;
            if (str != null) {
                return !String.IsNullOrEmpty(str);
            }
            return true;
        }
    }
}
