using DevExpress.Data;
using DevExpress.Data.Filtering;
using System.Collections.Generic;

namespace Optima.Common.View.WinForms.GridSupport
{
    /// <summary>
    /// Класс для сравнения агрегатных функций
    /// </summary>
    public class ServerModeSummaryDescriptorEqualityComparer:IEqualityComparer<ServerModeSummaryDescriptor>
    {
        /// <summary>
        /// Сравнивает выражения (операторы) агрегатных функций и типы расчетов выражений
        /// </summary>
        /// <param name="x">Агрегатная функция</param>
        /// <param name="y">Агрегатная функция</param>
        /// <returns>True - если одинаковые, false - если разные</returns>
        public bool Equals(ServerModeSummaryDescriptor x, ServerModeSummaryDescriptor y)
        {
          // Both descriptors must be non-null. Comparing the expressions with object.Equals also
          // treats two null expressions as equal.
          return object.Equals(x.SummaryExpression, y.SummaryExpression) && (x.SummaryType == y.SummaryType);
        }

        /// <summary>
        /// По умолчанию GetHashCode
        /// </summary>
        /// <param name="obj">Агрегатная функция</param>
        /// <returns>Хеш-код объекта</returns>
      public int GetHashCode(ServerModeSummaryDescriptor obj)
      {
        // Uses the descriptor's own hash code, which hashed collections need to agree with Equals.
        return obj.GetHashCode();
      }
    }
}
