using System;
using System.Collections.Generic;
using System.Linq;

namespace Optima.Common.Helpers
{
   /// <summary>
   /// Klasa sluzy do wykluczenia z listy validacji obiektu definicji pola które będą ustawione z palca tj. nie będzie im nadawana wartosć domyślna.
   /// </summary>
   public class Except
   {
      /// <summary>
      /// Items are compared with Equals, so a column name must match exactly, case included.
      /// </summary>
      List<Object> exceptList;

      public Except()
      {
         exceptList = new List<object>();
      }

      /// <summary>
      /// Builds a one-item list, so a field can be excluded in one expression.
      /// </summary>
      public static Except Value(object value)
      {
         var item = new Except();
         item.Add(value);
         return item;
      }

      public static Except Item(object item)
      {
         return Except.Value(item);
      }
      /// <summary>
      /// To tak dla zmyły, równie dobrze można użyć metody Item. Jest to jakby readmes, tzn. co chcemy dodać do listy wyjątków. Wyjątek może być też stringiem i wtedy mamy Except.Column()
      /// </summary>
      /// <param name="name"></param>
      /// <returns></returns>
      public static Except Column(string name)
      {
         return Except.Value(name);
      }


      public void Add(object value)
      {
         exceptList.Add(value);
      }
      public bool Contains(object value)
      {
         return exceptList.Contains(value);
      }
   }
}
