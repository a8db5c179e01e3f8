using System;
using System.Collections.Generic;
using System.Linq;

namespace Optima.Common.Helpers
{
   /// <summary>
   /// Dodatkowe metody do <see cref="Enum"/>ów
   /// </summary>
   public static class EnumHelper
   {
      /// <summary>
      /// Do listy trzeba rzutowac na List&lt;TEnumK&gt; a nie na List&lt;int&gt;
      /// </summary>
      public static TEnumK[] GetValues<TEnumK>()
      {
         // OfType keeps the enum type, so the array is TEnumK and not the underlying int.
         return Enum.GetValues(typeof(TEnumK)).OfType<TEnumK>().ToArray();
      }

      /// <summary>
      /// Zwraca nazwe wartosci enuma
      /// </summary>
      public static string GetName<TEnumK>(object pos)
      {
         return Enum.GetName(typeof(TEnumK), pos);
      }

      /// <summary>
      /// Daje slownik z enuma
      /// </summary>
      public static IDictionary<string, int> ConvertEnumToDictionary<TEnumK>()
      {
         if (!typeof(TEnumK).IsEnum)
            throw new InvalidCastException();

         // Cast<int> needs an int-based enum; other underlying types fail when enumerated. Enums
         // with two names for one value get one name per value from GetName.
         return Enum.GetValues(typeof(TEnumK)).Cast<int>().ToDictionary(currentItem => Enum.GetName(typeof(TEnumK), currentItem));
      }

      /// <summary>
      /// Zwraca tablice nazw z enuma
      /// </summary>
      public static string[] EnumToArray<TEnumK>()
      {
         // Only direct subclasses of Enum pass, which covers every enum type.
         if (typeof (TEnumK).BaseType != typeof (Enum)) // po typie analizujemy czy Enum
            throw new InvalidCastException();

         return Enum.GetNames(typeof(TEnumK));
      }

      /// <summary>
      /// Works for enums whose values fit in int. Returns true only when every bit of flag is set,
      /// so a zero flag always gives true.
      /// </summary>
      public static Boolean ContainsFlag<T>(this T enumValue, T flag) where T : struct, IComparable, IFormattable, IConvertible
      {
         if (!typeof(T).IsEnum) // po typie analizujemy czy Enum
            throw new InvalidCastException();
         return (Convert.ToInt32(enumValue) & Convert.ToInt32(flag)) == Convert.ToInt32(flag);
      }
   }
}
