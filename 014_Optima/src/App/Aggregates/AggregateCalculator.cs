/*
 * Computes Min, Max, Count, Sum and Average over one named column of a DataRow array.
 * ComputeAggregate dispatches on the Aggregate value, and Sum and Avg share one loop that picks a
 * double or decimal accumulator from the first non-null value through GetNumberType and
 * GetSummaryCalculationSummaryValueObject. ComputeAverage divides an already summed value by a row
 * count using the same two helpers. No state is kept between calls, and ignoreNulls decides
 * whether null and DBNull cells are skipped or counted.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using DevExpress.Data.Filtering;

namespace App.Aggregates
{
  internal class AggregateCalculator
  {
    /// <summary>
    /// Aggregate values other than the five handled here return null. Sum calls CalculateAverage
    /// with countAverage false, so it gets the same null handling and type choice as Avg.
    /// </summary>
    internal object ComputeAggregate(DataRow[] rows, Aggregate type, string fieldName, bool ignoreNulls)
    {
      if (type == Aggregate.Min)
      {
        return this.FindMinMax(rows, fieldName, false, ignoreNulls);
      }
      else if (type == Aggregate.Count)
      {
        return this.CountSummaryCalculation(rows, fieldName, ignoreNulls);
      }
      else if (type == Aggregate.Max)
      {
        return this.FindMinMax(rows, fieldName, true, ignoreNulls);
      }
      else if (type == Aggregate.Avg)
      {
        return this.CalculateAverage(rows, fieldName, true, ignoreNulls);
      }
      else if (type == Aggregate.Sum)
      {
        return this.CalculateAverage(rows, fieldName, false, ignoreNulls);
      }

      return null;
    }


    /// <summary>
    /// Returns null for null or DBNull input and 0 when listCount is 0. Integer inputs divide as
    /// decimal, so 10 over 4 gives 2.5m rather than 2.
    /// </summary>
    internal object ComputeAverage(object summaryValue, int listCount)
    {
      if (summaryValue == null || summaryValue == System.DBNull.Value)
      {
        return null;
      }
      else
      {
        NumericInfo numberType = GetNumberType(summaryValue);
        object summaryValueObject = GetSummaryCalculationSummaryValueObject(summaryValue, numberType);

        if (numberType.IsFloating)
        {
          return listCount == 0 ? (double)0 : (double)summaryValueObject / listCount;
        }
        else
        {
          return listCount == 0 ? (decimal)0 : (decimal)summaryValueObject / listCount;
        }
      }
    }

    /// <summary>
    /// For Max the CompareTo result is negated, so a candidate replaces winner when winner compares
    /// lower. Values 3, 7, 5 give 7 for Max and 3 for Min, and an equal value never replaces the
    /// first one seen.
    /// </summary>
    private object FindMinMax(DataRow[] rows, string fieldName, bool isMax, bool ignoreNulls)
    {
      IComparable winner = null;

      foreach (DataRow row in rows)
      {
        object value = row[fieldName];

        if (value == null || value == System.DBNull.Value)
        {
          if (ignoreNulls)
          {
            continue;
          }
        }

        IComparable comparable = value as IComparable;

        if (winner == null || comparable != null && winner.CompareTo(comparable) * (isMax ? -1 : 1) > 0)
        {
          winner = comparable;
        }
      }

      return winner;
    }


    /// <summary>
    /// With ignoreNulls false every row counts, so three rows with one DBNull cell give 3; with it
    /// true they give 2.
    /// </summary>
    private object CountSummaryCalculation(DataRow[] rows, string fieldName, bool ignoreNulls)
    {
      if (!ignoreNulls)
      {
        return rows.Length;
      }
      else
      {
        return rows.Count(row => row[fieldName] != null && row[fieldName] != System.DBNull.Value);
      }
    }


    /// <summary>
    /// Nulls kept with ignoreNulls false add to count but not to the sum. For values 2, 4 and null
    /// this gives 6 / 3 = 2 when nulls are kept and 6 / 2 = 3 when they are ignored.
    /// </summary>
    private object CalculateAverage(System.Collections.Generic.IEnumerable<DataRow> rows, string fieldName, bool countAverage, bool ignoreNulls)
    {
      NumericInfo numberType = default(NumericInfo);
      bool numberTypeSet = false;

      decimal decimalSummaryCalculation = 0;
      double doubleSummaryCalculation = 0;
      int count = 0;

      foreach (DataRow row in rows)
      {
        object value = row[fieldName];

        if ((value == null || value == System.DBNull.Value) && ignoreNulls)
        {
          continue;
        }

        count++;

        if (value != null && value != System.DBNull.Value)
        {
          if (!numberTypeSet)
          {
            numberType = GetNumberType(value);
            numberTypeSet = true;
          }

          value = GetSummaryCalculationSummaryValueObject(value, numberType);

          if (numberType.IsFloating)
          {
            doubleSummaryCalculation += (double)value;
          }
          else
          {
            decimalSummaryCalculation += (decimal)value;
          }
        }
      }

      // If no non-null value was seen, numberType stays default with IsFloating false, so an empty
      // or all-null column returns decimal 0. The double branch runs only after a non-null value,
      // so count is at least 1 there.
      if (numberType.IsFloating)
      {
        if (countAverage)
        {
          doubleSummaryCalculation /= count;
        }
        return doubleSummaryCalculation;
      }
      else
      {
        if (countAverage && count != 0)
        {
          decimalSummaryCalculation /= (decimal)count;
        }
        return decimalSummaryCalculation;
      }
    }


    /// <summary>
    /// Zwraca typ liczbowy.
    /// </summary>
    /// <param name="summaryCalculation">Obliczona wartość dla podsumowania.</param>
    /// <returns>Typ liczbowy.</returns>
    private NumericInfo GetNumberType(object summaryCalculation)
    {
      // Integer codes set only isNumber, Single sets both flags, and Double sets only isDouble.
      // Decimal and non-numeric values leave both flags false.
      bool isNumber = false;
      bool isDouble = false;
      IConvertible c = summaryCalculation as IConvertible;

      if (c != null)
      {
        switch (c.GetTypeCode())
        {
          default:
            break;
          case TypeCode.SByte:
          case TypeCode.Byte:
          case TypeCode.Int16:
          case TypeCode.UInt16:
          case TypeCode.Int32:
          case TypeCode.UInt32:
          case TypeCode.Int64:
          case TypeCode.UInt64:
            isNumber = true;
            break;
          case TypeCode.Single:
            isNumber = true;
            isDouble = true;
            break;
          case TypeCode.Double:
            isDouble = true;
            break;
        }
      }

      return new NumericInfo(isNumber, isDouble);
    }


    /// <summary>
    /// Zwraca liczbową wartość na potrzeby obliczeń w trybie custom summary.
    /// </summary>
    /// <param name="summaryValue">Wartość obliczona dla podsumowania.</param>
    /// <param name="numberType">Typ liczbowy.</param>
    /// <returns>Liczbowa wartość na potrzeby obliczeń w trybie custom summary.</returns>
    private object GetSummaryCalculationSummaryValueObject(object summaryValue, NumericInfo numberType)
    {
      // Converts to double when floating and to decimal otherwise, so an int 5 becomes 5m. A
      // Double or decimal is not marked numeric and is returned as is, which already matches the
      // cast the callers apply.
      if (numberType.IsNumeric && summaryValue is IConvertible)
      {
        if (numberType.IsFloating)
        {
          return Convert.ToDouble(summaryValue);
        }
        else
        {
          return Convert.ToDecimal(summaryValue);
        }
      }

      return summaryValue;
    }


    /// <summary>
    /// Typ numeryczny.
    /// </summary>
    private struct NumericInfo
    {
      /// <summary>
      /// Inicjalizacja.
      /// </summary>
      /// <param name="isNumber">Czy to jest liczba.</param>
      /// <param name="isDouble">Czy to jest double.</param>
      public NumericInfo(bool isNumber, bool isDouble)
      {
        this.IsNumeric = isNumber;
        this.IsFloating = isDouble;
      }


      /// <summary>
      /// Czy to jest liczba.
      /// </summary>
      public bool IsNumeric { get; }


      /// <summary>
      /// Czy to jest double.
      /// </summary>
      public bool IsFloating { get; }
    }
  }
}
