using System;
using System.Collections.Generic;

namespace App.Collections
{
  /// <summary>
  /// Reprezentuje mapę widocznych wierszy.
  /// </summary>
  internal class IndexedLookup<TRow> : Dictionary<int, TRow>, IEquatable<IndexedLookup<TRow>>
  {
    /// <summary>
    /// The reverse map is rebuilt lazily and only when its count differs from the forward map.
    /// </summary>
    private string filterExpression;
    private string[] parentFilterExpressions;
    Dictionary<TRow, int> reversedDictionary;
    /// <summary>
    /// Standardowy konstruktor.
    /// </summary>
    internal IndexedLookup()
    {
      this.filterExpression = string.Empty;
      this.parentFilterExpressions = new string[0];
      this.reversedDictionary = new Dictionary<TRow, int>();
    }

    internal string FilterExpression { get => filterExpression; set => filterExpression = value; }

    /// <summary>
    /// Zwraca lub ustawia nazwy kolumn.
    /// </summary>
    internal string[] ColumnNames { get => parentFilterExpressions; set => parentFilterExpressions = value; }

    /// <summary>
    /// Usuwa zawartość mapy.
    /// </summary>
    internal new void Clear()
    {
      // Both maps must be emptied together, or a count check could match while the reverse map
      // holds stale rows.
      base.Clear();
      this.reversedDictionary.Clear();
    }

    internal bool TryGetVisibleIndex(TRow row, out int visibleIndex)
    {
      bool result = false;

      // int.MinValue marks a missing index, since 0 is a valid visible position.
      visibleIndex = int.MinValue;

      if (!(row is null))
      {
        // Equal counts are taken as in sync, so replacing a value at an existing key is not
        // noticed.
        if (this.reversedDictionary.Count != this.Count)
        {
          this.ConstructReversedDictionary();
        }

        result = this.reversedDictionary.TryGetValue(row, out visibleIndex);

        if (!result)
        {
          visibleIndex = int.MinValue;
        }
      }

      return result;
    }

    /// <summary>
    /// Określa, czy bieżąca mapa ma te same filtry i nazwy kolumn co podana.
    /// </summary>
    /// <param name="r1">Obiekt do porównania z bieżącym.</param>
    /// <returns>Informacja o równości map.</returns>
    public bool Equals(IndexedLookup<TRow> r1)
    {
      bool result = true;

      // Only filters and column names are compared, never the row entries; a null argument throws
      // here.
      if (this.filterExpression != r1.FilterExpression || this.parentFilterExpressions.Length != r1.ColumnNames.Length)
      {
        return false;
      }
      else
      {
        for (int i = 0; i < parentFilterExpressions.Length; i++)
        {
          if (this.parentFilterExpressions[i] != r1.ColumnNames[i])
          {
            return false;
          }
        }
      }

      return result;
    }

    private void ConstructReversedDictionary()
    {
      this.reversedDictionary.Clear();

      foreach (KeyValuePair<int, TRow> kvp in this)
      {
        // If a row appears under several keys the last enumerated key wins.
        this.reversedDictionary[kvp.Value] = kvp.Key;
      }
    }
  }
}
