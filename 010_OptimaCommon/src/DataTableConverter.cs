using System.Collections.Generic;
using System.Data;
using Optima.Common.Helpers;

namespace Optima.Common
{
	/// <summary>
	/// Values are cast directly from row objects, with no conversion; a DBNull or a type mismatch
	/// throws InvalidCastException.
	/// </summary>
	public static class DataTableConverter
	{
		/// <summary>
		/// Konwertuje tabelę danych do tablicy
		/// </summary>
		/// <typeparam name="T">Typ tablicy</typeparam>
		/// <param name="table">Tabela z danymi</param>
		/// <param name="fieldIndex">Indeks kolumny z danymi</param>
		/// <returns>
		/// Tablica danych
		/// </returns>
		public static T[] ToArray<T>(DataTable table, int fieldIndex)
		{
			// Array length equals the row count, including rows whose state is Deleted.
			var array = new T[table.Rows.Count];

			var i = 0;
			foreach (DataRow row in table.Rows)
			{
				array[i] = (T) row[fieldIndex];
				++i;
			}
			return array;
		}

		/// <summary>
		/// Konwertuje tabelę danych do tablicy
		/// </summary>
		/// <typeparam name="T">Typ tablicy</typeparam>
		/// <param name="table">Tabela z danymi</param>
		/// <param name="field">Nazwa kolumny z danymi</param>
		/// <returns>Tablica danych</returns>
		public static T[] ToArray<T>(DataTable table, string field)
		{
			// IndexOf returns -1 for an unknown column name, and indexing the row with it then
			// throws.
			return ToArray<T>(table, table.Columns.IndexOf(field));
		}

		/// <summary>
		/// Konwertuje tabelę danych do tablicy stringów
		/// </summary>
		/// <param name="table">Tabela z danymi</param>
		/// <param name="fieldIndex">Indeks kolumny z danymi</param>
		/// <returns>
		/// Tablica stringów
		/// </returns>
		public static string[] ToArray(DataTable table, int fieldIndex)
		{
			return ToArray<string>(table, fieldIndex);
		}

		/// <summary>
		/// Konwertuje tabelę danych do tablicy stringów
		/// </summary>
		/// <param name="table">Tabela z danymi</param>
		/// <param name="field">Nazwa kolumny z danymi</param>
		/// <returns>
		/// Tablica stringów
		/// </returns>
		public static string[] ToArray(DataTable table, string field)
		{
			return ToArray<string>(table, field);
		}

		/// <summary>
		/// Konwertuje tabelę danych do słownika
		/// </summary>
		/// <typeparam name="TKey">Typ klucza</typeparam>
		/// <typeparam name="TValue">Typ wartości</typeparam>
		/// <param name="table">Tabela z danymi</param>
		/// <param name="keyIndex">Indeks kolumny z danymi kluczy</param>
		/// <param name="valueIndex">Indeks kolumony z danymi wartości</param>
		/// <returns>Słownik, gdzie danymi KEY są dane z kolumnu z indeksem <c>keyIndex</c> a VALUE z <c>valueIndex</c></returns>
		public static IDictionary<TKey, TValue> ToDictionary<TKey, TValue>(DataTable table, int keyIndex, int valueIndex)
		{
			IDictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>();
			foreach (DataRow row in table.Rows)
			{
				// Indexer assignment: for duplicate keys the last row wins instead of throwing.
				dictionary[(TKey)row[keyIndex]] = (TValue)row[valueIndex];
			}
			return dictionary;
		}

		public static IDictionary<TKey, TValue> ToDictionaryWithoutNull<TKey, TValue>(DataTable table, string keyField, string valueField)
		{
			// Unknown column names give -1 and fail when the rows are read.
			return ToDictionaryWithoutNull<TKey,TValue>(table, table.Columns.IndexOf(keyField), table.Columns.IndexOf(valueField));
		}

		public static IDictionary<TKey, TValue> ToDictionaryWithoutNull<TKey, TValue>(DataTable table, int keyIndex, int valueIndex)
		{
			IDictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>();

			foreach (DataRow row in table.Rows)
			{
				var obj = row[valueIndex];
				// Rows whose value is null or DBNull are skipped; their key column is not read.
				if(!obj.IsNullOrDBNull()) 
				{
					// Duplicate keys: the last non-null row wins.
					dictionary[(TKey)row[keyIndex]] = (TValue)obj;
				}

			}

			return dictionary;
		}

		/// <summary>
		/// Konwertuje tabelę danych do słownika
		/// </summary>
		/// <typeparam name="TKey">Typ klucza</typeparam>
		/// <typeparam name="TValue">Typ wartości</typeparam>
		/// <param name="table">Tabela z danymi</param>
		/// <param name="keyField">Nazwa kolumny z danymi kluczy</param>
		/// <param name="valueField">Nazwa kolumony z danymi wartości</param>
		/// <returns>Słownik, gdzie danymi KEY są dane z kolumnu z nazwą <c>keyField</c> a VALUE z <c>valueField</c></returns>
		public static IDictionary<TKey, TValue> ToDictionary<TKey, TValue>(DataTable table, string keyField, string valueField)
		{
			return ToDictionary<TKey, TValue>(table, table.Columns.IndexOf(keyField), table.Columns.IndexOf(valueField));
		}

		/// <summary>
		/// Konwertuje tabelę danych do słownika z kluczami typu <c>int</c>
		/// </summary>
		/// <param name="table">Tabela z danymi</param>
		/// <param name="keyIndex">Indeks kolumny z danymi kluczy</param>
		/// <param name="valueIndex">Indeks kolumony z danymi wartości</param>
		/// <returns>Słownik, gdzie danymi KEY są dane z kolumnu z indeksem <c>keyIndex</c> a VALUE z <c>valueIndex</c></returns>
		public static IDictionary<int, string> ToDictionaryIntKey(DataTable table, int keyIndex, int valueIndex)
		{
			return ToDictionary<int, string>(table, keyIndex, valueIndex);
		}

		/// <summary>
		/// Konwertuje tabelę danych do słownika z kluczami typu <c>int</c>
		/// </summary>
		/// <param name="table">Tabela z danymi</param>
		/// <param name="keyField">Nazwa kolumny z danymi kluczy</param>
		/// <param name="valueField">Nazwa kolumony z danymi wartości</param>
		/// <returns>Słownik, gdzie danymi KEY są dane z kolumnu z nazwą <c>keyField</c> a VALUE z <c>valueField</c></returns>
		public static IDictionary<int, string> ToDictionaryIntKey(DataTable table, string keyField, string valueField)
		{
			return ToDictionary<int, string>(table, keyField, valueField);
		}

		/// <summary>
		/// Konwertuje tabelę danych do słownika z kluczami typu <c>string</c>
		/// </summary>
		/// <param name="table">Tabela z danymi</param>
		/// <param name="keyIndex">Indeks kolumny z danymi kluczy</param>
		/// <param name="valueIndex">Indeks kolumony z danymi wartości</param>
		/// <returns>Słownik, gdzie danymi KEY są dane z kolumnu z indeksem <c>keyIndex</c> a VALUE z <c>valueIndex</c></returns>
		public static IDictionary<string, string> ToDictionaryStringKey(DataTable table, int keyIndex, int valueIndex)
		{
			return ToDictionary<string, string>(table, keyIndex, valueIndex);
		}

		/// <summary>
		/// Konwertuje tabelę danych do słownika z kluczami typu <c>string</c>
		/// </summary>
		/// <param name="table">Tabela z danymi</param>
		/// <param name="keyField">Nazwa kolumny z danymi kluczy</param>
		/// <param name="valueField">Nazwa kolumony z danymi wartości</param>
		/// <returns>Słownik, gdzie danymi KEY są dane z kolumnu z nazwą <c>keyField</c> a VALUE z <c>valueField</c></returns>
		public static IDictionary<string, string> ToDictionaryStringKey(DataTable table, string keyField, string valueField)
		{
			return ToDictionary<string, string>(table, keyField, valueField);
		}
	}
}
