using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Xml.Serialization;
using System.Linq;
using DevExpress.Data.Extensions;

namespace ReflectionHelpers
{
    /// <summary>
    /// Metody pomocnicze do operacji na strukturach klas.
    /// </summary>
    [Localizable(false)]
    internal class PropertyPathResolver
    {
        private static string RemoveNamespaceFromPropertyName(string propertyName)
        {
            // Check if the input is null or empty
            if (string.IsNullOrEmpty(propertyName))
                return propertyName;

            // Find the last occurrence of '.'
            int lastDotIndex = propertyName.LastIndexOf('.');
            if (lastDotIndex < 0)
                return propertyName; // No '.' found, return the original string

            // Return the substring after the last '.'
            return propertyName.Substring(lastDotIndex + 1);
        }

        public static string GetLastSegment(string propertyName)
        {
            return RemoveNamespaceFromPropertyName(propertyName);
        }

        /// <summary>
        /// Pobiera wartość przekazanego property.
        /// </summary>
        /// <param name="item">Obiekt do przeszukania.</param>
        /// <param name="propertyName">Nazwa szukanego property lub ścieżka rozdzielona kropkami.</param>
        /// <returns>Pozyskana wartość.</returns>
        public static object FindPropertyValue(object item, string propertyName)
        {
            // Any name containing a dot is treated as a path and walked from the root. The
            // recursive search below is then skipped.
            if (IsPropertyPath(propertyName))
            {
                return GetPropertyPathValue(item, propertyName);
            }

            Type itemType = item.GetType();
            PropertyInfo[] dpsProperties = itemType.GetProperties();
            int knowPropertyIndex = -1;
            // Jezeli bezposrednio w obiekcie znajduje sie szukane pole to je zwaraca.
            knowPropertyIndex = dpsProperties.FindIndex(p => p.Name == propertyName);
            if (knowPropertyIndex >= 0)
            {
                return dpsProperties[knowPropertyIndex].GetValue(item, null);
            }

            // Szukanie rekursywne po wszystkich wlasciwosciach obiektu.
            foreach (PropertyInfo dpsProperty in dpsProperties)
            {
                // Only properties whose types come from the same module as the object are
                // descended into. Framework types such as string or arrays are therefore never
                // searched.
                if (dpsProperty.PropertyType.Module == itemType.Module) // szukamy tylko w obiektach zdefiniowanych w tym samym module i Class librries
                {
                    object valToReturn = dpsProperty.GetValue(item, null);
                    if (valToReturn != null)
                    {
                        // This is a depth-first search. The first non-null match in declaration
                        // order wins, so later branches are never checked.
                        object recursiveReturn = FindPropertyValue(valToReturn, propertyName);
                        if (recursiveReturn != null)
                        {
                            return recursiveReturn;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Sprawdza czy nazwa pola zawiera ścieżkę XML
        /// </summary>
        /// <param name="nazwaPola"></param>
        /// <returns></returns>
        public static bool IsPropertyPath(string nazwaPola)
        {
            // Throws on a null name.
            return nazwaPola.IndexOf('.') != -1;
        }

        /// <summary>
        /// Pobiera źródłową wartość na podstawie ścieżki XML
        /// </summary>
        public static object GetPropertyPathValue(object sourceObj, string xpath)
        {
            if (sourceObj == null || string.IsNullOrEmpty(xpath))
                return null;
            String[] splitedPath = xpath.Split(new [] { '.' }); // "Faktura.Pozycja.Ilosc"
            foreach (String part in splitedPath)
            {
                if (sourceObj == null)
                    return null;
                // An array stands for each of its elements. For example, the path
                // "Faktura.Pozycja.Ilosc" over 3 invoices with 2 positions each gives a flat array
                // of 6 quantities.
                if (sourceObj is Array)
                {
                    // jeżeli wartość wyjściowa jest typu Array to pomimo, że
                    // pozycja w ścieżce mogła zostać wskazana punktem to i tak
                    // chodzi o każdy pojedynczy element tablicy a nie o całą tablicę.
                    var arr = new List<object>();
                    foreach (var curArrItem in (Array)sourceObj)
                    {
                        // Each element is searched with FindPropertyValue, which can match nested
                        // properties, not only direct ones.
                        sourceObj = FindPropertyValue(curArrItem, part);
                        if (sourceObj is Array)
                        {
                            // Jeżeli zwrócony wynik jest tablicą to jej pozycje dodawane są do wynikowej tablicy oryginalnej.
                            foreach (object arrItem in ((Array)sourceObj))
                            {
                                arr.Add(arrItem);
                            }
                        }
                        else
                        {
                            // Null results are dropped, so the output can be shorter than the
                            // input array.
                            if (sourceObj != null)
                            {
                                arr.Add(sourceObj);
                            }
                        }
                    }
                    // The result is always object[], even when it is empty. Later segments
                    // therefore run over zero elements and return an empty array, not null.
                    sourceObj = arr.ToArray();
                }
                else
                {
                    // Outside arrays only a direct property is accepted, and a missing one ends
                    // the walk with null.
                    var prop = sourceObj.GetType().GetProperty(part);
                    if (prop == null)
                        return null;
                    sourceObj = prop.GetValue(sourceObj);
                }
            }

            return sourceObj;
        }

        /// <summary>
        /// Zwraca informacje o indeksie wskazanej pozycji w wybranym propertasie.
        /// Atrybut XmlElementAttribute odpowiada za grupowanie pozycji w klasach
        /// generowanych modułem XMLSerializer.
        /// Nazwa XML do klasy dla tego atrybutu jest w polu "ElementName".
        /// </summary>
        /// <param name="item">Obiekt klasy do szukania.</param>
        /// <param name="targetPropertyName">Nazwa szukanego propertasa.</param>
        /// <param name="propertyXmlName">Docelowa Nazwa szukanej wartości.</param>
        /// <returns></returns>
        public static int FindXmlElementIndex(object item, string targetPropertyName, string propertyXmlName)
        {
            List<XmlElementAttribute> xmlPropertyAttributes =
                item.GetType().GetProperty(targetPropertyName)?.
                GetCustomAttributes(typeof(XmlElementAttribute), false).
                Cast<XmlElementAttribute>().
                ToList();
            // Null only when the property does not exist. A property without XmlElement attributes
            // gives an empty list, and then -1.
            if (xmlPropertyAttributes == null)
            {
                return -1;
            }
            // The attribute's position is used as the index into the Items values. This assumes
            // the values follow the attribute declaration order.
            return xmlPropertyAttributes.FindIndex(attr => attr.ElementName == propertyXmlName);
        }

        /// <summary>
        /// Pobiera indeks wskazanego propertasa w tablicy tego propertasa. Przydaje się
        /// wtedy kiedy w przekazanym item-ie szukany jest konkretny element tablicy.
        /// </summary>
        /// <param name="item">Obiekt do przeszukania.</param>
        /// <param name="targetPropertyName">Docelowa nazwa szukanego item-u.</param>
        /// <param name="elementIndex">Index szukane propertasa.</param>
        /// <returns>Item przetrzymywany pod wskazanym indexem w tablicy.</returns>
        public static object GetItemAt(object item, string targetPropertyName, int elementIndex)
        {
            // Throws when the property is missing or not enumerable, because Cast is called on
            // null.
            List<object> itemList = (item.GetType().
                GetProperty(targetPropertyName)?.
                GetValue(item) as IEnumerable
                  ).Cast<object>().ToList();

            // Jezeli indeks jest poza asortymentem to dopowiadamy null-a.
            if (itemList.Count > elementIndex)
            {
                return itemList[elementIndex];
            }

            return null;
        }
        /// <summary>
        /// Szuka propertasa na obiekcie. Jeżeli go nie może odnaleźć to szuka w obiekcie
        /// z tablicy Items.
        /// </summary>
        /// <param name="item">Obiekt do przeszukania.</param>
        /// <param name="propertyName">Szukane pole.</param>
        /// <returns>Szukana w obiekcie zmienna.</returns>
        public static object GetPropertyOrItem(object item, string propertyName)
        {
            PropertyInfo item1 = item.GetType().GetProperty(propertyName);
            if (item1 != null)
            {
                return item1.GetValue(item);
            }
            
            // Jezeli nie znajdzie property to przeszukuje elementy obiektu .Items
            int itemValueFromItemsIndex = FindXmlElementIndex(item, "Items", propertyName);
            if (itemValueFromItemsIndex != -1)
            {
                return GetItemAt(item, "Items", itemValueFromItemsIndex);
            }
            
            return null;
        }
        public static object GetValuesByName(object item, string xPath)
        {
            if (item == null)
            {
                return null;
            }
            object valueToReturn = null;
            if (item is Array)
            {
                var returnArr = new List<object>();
                // Nulls are dropped, so the result may have fewer items than the input. An empty
                // array gives an empty object[].
                foreach (var arrayPartItem in (item as Array))
                {
                    if (arrayPartItem is Array)
                    {
                        valueToReturn = GetNestedValue(arrayPartItem, xPath);
                    }
                    else
                    {
                        valueToReturn = GetPropertyOrItem(arrayPartItem, xPath);
                    }
                    if (valueToReturn != null)
                    {
                        returnArr.Add(valueToReturn);
                    }
                }
                return returnArr.ToArray();
            }
            // Jeśeli nie jest to struktura to zwraca to co znajdzie.
            valueToReturn = GetPropertyOrItem(item, xPath);
            return valueToReturn;
        }
        public static object GetNestedValue(object item, string xPath)
        {
            // Unlike an empty string, a null path is not caught here. It throws at IndexOf.
            if (item == null || xPath == string.Empty)
                return null;
            // Jezeli w Xpath nie ma rozdzielonych nazw to szuka zwykłym propertasem.
            if (xPath.IndexOf('.') == -1)
            {
                return GetValuesByName(item, xPath);
            }
            // Jeżeli w xpath jest wystepuje zagłebienie to przesukuje po kolei każdy element tego łaniucha.
            foreach (string xPathPart in xPath.Split(new char[] { '.' }))
            {
                if (item == null)
                {
                    return null;
                }
                // Each single segment goes through GetValuesByName, so arrays at any level fan out
                // element by element.
                item = GetNestedValue(item, xPathPart);
            }
            return item;
        }

        /// <summary>
        /// Sumuje wartości podstawowe przechowywane w strukturach lub listach tego typu obiektów. Jeżeli
        /// przekazane wartości są listami to wywoływane jest do rekurencyjne.
        /// </summary>
        /// <param name="item">obiekt do sumowania.</param>
        /// <returns>Wynik sumowania.</returns>
        public static double SumAsDouble(object item)
        {
            if (item == null)
                return 0;
            // Strings also implement IEnumerable. A string is therefore excluded here and
            // converted as a whole number value below.
            if (item is IEnumerable && !(item is string))
            {
                double sumVal = 0;
                foreach (object item1 in (IEnumerable)item)
                {
                    sumVal += SumAsDouble(item1);
                }
                return sumVal;
            }
            if (!(item is IConvertible))
                throw new ArgumentException("Nieobsługiwany typ danych.");
            return Convert.ToDouble(item);
        }

        /// <summary>
        /// Zwraca sume wszystkich wartości na xPath-ie w którym już mogą być listy.
        /// </summary>
        /// <param name="item">Obiekt klasy struktury XML.</param>
        /// <param name="xPath">XPath do szukanej zmiennej.</param>
        /// <returns>Suma zmiennej na wskazanej ściezce.</returns>
        public static double GetDoubleValue(object item, string xPath)
        {

            // A path that matches nothing gives null or an empty array, which sums to 0.
            return SumAsDouble(GetNestedValue(item, xPath));
        }
    }
}
