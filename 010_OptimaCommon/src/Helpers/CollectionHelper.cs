using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

using ADODB;

using CDNBase;
using CDNLib;

using Optima.Common.Helpers;
using LINQ = System.Linq;

namespace Optima.Common.Helpers
{
	/// <summary>
	/// Pomocnicza klasa do pracy z kolekcjami systemu CDN.
	/// </summary>
	[Localizable(false)]
	public static class CollectionHelper
	{
		/// <summary>
		/// Default value per column type used when a recordset field is null; it must cover every
		/// type that ToType can return.
		/// </summary>
		private static readonly IDictionary<Type, object> DBDefaultValues;

		static CollectionHelper()
		{
			DBDefaultValues = new Dictionary<Type, object>
			{
				{ typeof(sbyte), (sbyte)0 },
				{ typeof(short), (short)0 },
				{ typeof(int), 0 },
				{ typeof(long), 0L },
				{ typeof(byte), (byte)0 },
				{ typeof(ushort), (ushort)0 },
				{ typeof(uint), 0u },
				{ typeof(ulong), 0ul },
				{ typeof(float), 0f },
				{ typeof(double), 0d },
				{ typeof(decimal), decimal.Zero },
				{ typeof(bool), false },
				{ typeof(Exception), null },
				{ typeof(object), null },
				{ typeof(Guid), Guid.Empty },
				{ typeof(DateTime), DateTimeExtensions.NullDateTime },
				{ typeof(byte[]), null },
				{ typeof(string), string.Empty },
				{ typeof(IDataReader), null },
				{ typeof(System.Array), null },
			};
		}

		/// <summary>
		/// Przekazuje element kolekcji do innej kolekcji.
		/// Tworzy tymczasową listę, uzupełnia ją obiektami z CDNCollection, tworzy tablicę i zwraca go.
		/// Tworzy tymczasową listę, ponieważ używanie IList<T>.Add powoduje zawieszenie programu.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="collection">CDNCollection</param>
		/// <returns>Tablica elementów z kolekcji: T[]</returns>
		public static T[] CreateArray<T>(this ICollection collection)
		{
			// A null collection gives null, not an empty array.
			if (collection == null)
			{
				return null;
			}

			var array = new List<T>();
			foreach (T item in collection)
			{
				array.Add(item);
			}

			return array.ToArray();
		}

		/// <summary>
		/// Przekazuje element kolesji do innej kolekcji, z konwersją atrybutów.
		/// Tworzy tymczasową listę, uzupełnia ją obiektami z CDNCollection, tworzy tablicę i zwraca go.
		/// Tworzy tymczasową listę, ponieważ używanie IList<T>.Add powoduje zawieszenie programu.
		/// </summary>
		/// <typeparam name="TIn"></typeparam>
		/// <typeparam name="TOut"></typeparam>
		/// <param name="collection">CDNCollection</param>
		/// <param name="converter">Converter</param>
		/// <returns>Tablica elementów z kolekcji: Array</returns>
		public static TOut[] CreateArray<TIn, TOut>(ICollection collection, Converter<TIn, TOut> converter)
		{
			if (collection == null)
			{
				return null;
			}

			var array = new List<TOut>();
			foreach (TIn item in collection)
			{
				array.Add(converter(item));
			}

			return array.ToArray();
		}

		/// <summary>
		/// Przekazuje element kolesji ADO do innej kolekcji z kolumny o danej nazwie.
		/// Tworzy tymczasową listę, uzupełnia ją obiektami z CDNCollection, tworzy tablicę i zwraca go.
		/// Tworzy tymczasową listę, ponieważ używanie IList<T>.Add powoduje zawieszenie programu.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="collection">CDNCollection</param>
		/// <param name="columnName">Nazwa kolumny</param>
		/// <returns>Tablica elementów z kolekcji: T[]</returns>
		public static T[] CreateArray<T>(IAdoCollection collection, [Localizable(false)] string columnName)
		{
			return CreateArray<T>(collection.Recordset, columnName);
		}

		/// <summary>
		/// Przekazuje element kolesji ADO do innej kolekcji z kolumny o danej nazwie.
		/// Tworzy tymczasową listę, uzupełnia ją obiektami z CDNCollection, tworzy tablicę i zwraca go.
		/// Tworzy tymczasową listę, ponieważ używanie IList<T>.Add powoduje zawieszenie programu.
		/// </summary>
		/// <typeparam name="T">Typ pola.</typeparam>
		/// <param name="recordSet">Recordset</param>
		/// <param name="columnName">Nazwa kolumny</param>
		/// <returns>Tablica elementów z kolekcji: T[]</returns>
		public static T[] CreateArray<T>(Recordset recordSet, string columnName)
		{
			var list = new List<T>();
			bool isClosedBeforeOperation = OpenRecordsetIfClosed(recordSet);
			// MoveFirst on an empty recordset would fail, so it is only called when there are
			// records; with none, EOF is already true and the loop is skipped.
			if (recordSet.RecordCount > 0)
			{
				recordSet.MoveFirst();
			}

			while (!recordSet.EOF)
			{
				// A direct cast, so T must match the boxed field type exactly, for example int for
				// a 4-byte integer; a null field fails for value types.
				list.Add((T)recordSet.Fields[columnName].Value);
				recordSet.MoveNext();
			}

			if (isClosedBeforeOperation)
			{
				recordSet.Close();
			}

			return list.ToArray();
		}

		/// <summary>
		/// Przekazuje element kolesji ADO do innej kolekcji z filtrem.
		/// Tworzy tymczasową listę, uzupełnia ją obiektami z CDNCollection, ustawia filtr, tworzy tablicę i zwraca go.
		/// Tworzy tymczasową listę, ponieważ używanie IList<T>.Add powoduje zawieszenie programu.
		/// </summary>
		/// <typeparam name="T">Typ pola.</typeparam>
		/// <param name="collection">CDNCollection</param>
		/// <param name="columnName">Nazwa kolumny</param>
		/// <param name="filter">Filtr</param>
		/// <returns>Tablica elementów z kolekcji: T[]</returns>
		public static T[] CreateArray<T>(IAdoCollection collection, string columnName, string filter)
		{
			var recordSet = collection.Recordset;
			var oldFilter = recordSet.Filter;

			recordSet.Filter = filter;

			var array = CreateArray<T>(recordSet, columnName);

			// The filter is restored only on success; if reading throws, the recordset keeps the
			// temporary filter.
			recordSet.Filter = oldFilter;

			return array;
		}

		/// <summary>
		/// Przekazuje element kolesji ADO do innej kolekcji z filtrem i sortowaniem.
		/// Tworzy tymczasową listę, uzupełnia ją obiektami z CDNCollection, ustawia filtr, tworzy tablicę i zwraca go.
		/// Tworzy tymczasową listę, ponieważ używanie IList<T>.Add powoduje zawieszenie programu.
		/// </summary>
		/// <typeparam name="T">Typ pola.</typeparam>
		/// <param name="collection">CDNCollection</param>
		/// <param name="columnName">Nazwa kolumny</param>
		/// <param name="filter">Filtr</param>
		/// <param name="sort">Sortowanie</param>
		/// <returns>Tablica elementów z kolekcji: T[]</returns>
		public static T[] CreateArray<T>(IAdoCollection collection, string columnName, string filter, string sort)
		{
			var recordSet = collection.Recordset;
			var oldFilter = recordSet.Filter;
			var oldSort = recordSet.Sort;

			// Sort is set before filter and restored in reverse order, so the caller's original
			// settings come back last.
			recordSet.Sort = sort;
			recordSet.Filter = filter;

			var array = CreateArray<T>(recordSet, columnName);

			recordSet.Filter = oldFilter;
			recordSet.Sort = oldSort;

			return array;
		}

		/// <summary>
		/// Przekazuje element kolesji do innej kolekcji z filtrem.
		/// </summary>
		/// <typeparam name="T">Typ pola.</typeparam>
		/// <param name="collection">CDNCollection</param>
		/// <param name="filter">Filtr</param>
		/// <returns>Tablica elementów z kolekcji: Array</returns>
		public static T[] CreateArrayObj<T>(this ICollection collection, string filter)
		{
			var bookmarks	= new List<object>();
			var objects		= new List<T>();

			var adoCollection	= (IAdoCollection)collection;
			var recordSet		= adoCollection.Recordset;
			var isClosedBeforeOperation = OpenRecordsetIfClosed(recordSet);
			var oldFilter = recordSet.Filter;

			recordSet.Filter = filter;

			if (recordSet.RecordCount > 0)
			{
				recordSet.MoveFirst();
			}

			while (!recordSet.EOF)
			{
				// The first pass stores the bookmarks of the filtered records only; the second
				// pass, without the filter, maps them to collection positions.
				bookmarks.Add(recordSet.Bookmark);
				recordSet.MoveNext();
			}

			// The filter is removed so the counter i advances over every record and matches the
			// collection index used on the following lines.
			recordSet.Filter = oldFilter;

			if (recordSet.RecordCount > 0)
			{
				recordSet.MoveFirst();
			}

			var i = 0;
			while (!recordSet.EOF)
			{
				// List.Contains is a linear search, so this pass costs the number of records times
				// the number of matched bookmarks.
				if (bookmarks.Contains(recordSet.Bookmark))
				{
					// Relies on the collection and the unfiltered recordset being in the same
					// order, as the comment in the filtered CreateTable explains.
					objects.Add((T)collection[i]);
				}

				i++;
				recordSet.MoveNext();
			}

			if (isClosedBeforeOperation)
			{
				recordSet.Close();
			}

			return objects.ToArray();
		}

		/// <summary>
		/// Tworzy generyczną listę z kolekcji.
		/// </summary>
		/// <typeparam name="T">Typ elementu listy</typeparam>
		/// <param name="collection">Kolekcja na podstawie której wypełnimy listę.</param>
		/// <param name="comparison">Opcjonalna funkcja porównująca.</param>
		/// <returns>Lista obiektów wypełniona jako kopia przekazanej kolekcji.</returns>
		public static IList<T> CreateList<T>(ICollection collection, Comparison<T> comparison)
		{
			if (collection == null)
			{
				return null;
			}

			// Cast throws InvalidCastException on the first item that is not a T.
			var list = LINQ.Enumerable.ToList(LINQ.Enumerable.Cast<T>(collection));

			if (comparison != null)
			{
				list.Sort(comparison);
			}

			return list;
		}

		/// <summary>
		/// Tworzy generyczną listę z kolekcji.
		/// </summary>
		/// <typeparam name="T">Typ elementu listy</typeparam>
		/// <param name="collection">Kolekcja na podstawie której wypełnimy listę.</param>
		/// <returns>Lista obiektów wypełniona jako kopia przekazanej kolekcji.</returns>
		public static IList<T> CreateList<T>(this ICollection collection)
		{
			return CreateList<T>(collection, null);
		}

		/// <summary>
		/// Przekazuje element kolesji do tabeli danych.
		/// </summary>
		/// <param name="collection">IAdoCollection</param>
		/// <returns>Tabela danych z kolekcji: DataTable</returns>
		public static DataTable CreateTable(IAdoCollection collection)
		{
			return CreateTable(collection.Recordset);
		}

		/// <summary>
		/// Przekazuje element kolesji do tabeli danych.
		/// </summary>
		/// <param name="collection">IAdoCollection</param>
		/// <param name="fields">Wybrane kolumny</param>
		/// <returns>Tabela danych z kolekcji: DataTable</returns>
		public static DataTable CreateTable(IAdoCollection collection, params string[] fields)
		{
			return CreateTable(collection.Recordset, fields);
		}

		/// <summary>
		/// Przekazuje element kolesji ADO do tabeli danych.
		/// </summary>
		/// <param name="recordSet">Recordset</param>
		/// <returns>Tabela danych z kolekcji: DataTable</returns>
		public static DataTable CreateTable(Recordset recordSet)
		{
			return CreateTable(recordSet, GetFields(recordSet));
		}

		/// <summary>
		/// Przekazuje element kolesji ADO do tabeli danych.
		/// </summary>
		/// <param name="recordSet">Recordset</param>
		/// <param name="fields">Wybrane kolumny</param>
		/// <returns>Tabela danych z kolekcji: DataTable</returns>
		public static DataTable CreateTable(Recordset recordSet, params string[] fields)
		{
			var table = new DataTable();
			bool isClosedBeforeOperation = OpenRecordsetIfClosed(recordSet);

			CreateColumns(table, recordSet, fields);

			table.BeginLoadData();

			var rows = table.Rows;

			table.Rows.Clear();

			if (recordSet.RecordCount > 0)
			{
				recordSet.MoveFirst();
			}

			DataRow row;
			var editModes = CreateRowEditModesDictionary();
			var index = 0;
			var fs = recordSet.Fields;
			while (!recordSet.EOF)
			{
				row = table.NewRow();
				row.BeginEdit();

				foreach (string field in fields)
				{
					var fieldValue = fs[field].Value;
					// A null field value leaves the column default set by SetDefaultValueToColumn,
					// such as zero, false or an empty string.
					if (fieldValue != null)
					{
						row[field] = fieldValue;
					}
				}

				row.SetCollectionIndex(index);
				index++;

				row.SetBookmark(recordSet.Bookmark);

				row.EndEdit();

				rows.Add(row);

				// The edit mode is read while the cursor is still on the record the row was built
				// from.
				AddRowEditMode(editModes, row, recordSet.EditMode);

				recordSet.MoveNext();
			}

			if (isClosedBeforeOperation)
			{
				recordSet.Close();
			}

			SetRowsState(table, editModes);

			table.EndLoadData();

			return table;
		}

		/// <summary>
		/// Tworzy obiekt typu System.Data.DataTable aktualizując dany obiekt.
		/// </summary>
		/// <param name="table">Obiekt do aktualizacji.</param>
		/// <param name="recordSet">Źródło informacji.</param>
		/// <param name="createOnlyStructers">Określa czy używać tylko schematu pól, czy wypełnić tabelę danymi.</param>
		public static void CreateTable(ref DataTable table, Recordset recordSet, bool createOnlyStructers)
		{
			CreateTable(ref table, recordSet, createOnlyStructers, GetFields(recordSet));
		}

		/// <summary>
		/// Tworzy obiekt typu System.Data.DataTable aktualizując dany obiekt.
		/// </summary>
		/// <param name="table">Obiekt do aktualizacji.</param>
		/// <param name="recordSet">Źródło informacji.</param>
		/// <param name="createOnlyStructers">Określa czy używać tylko schematu pól, czy wypełnić tabelę danymi.</param>
		/// <param name="fields">Pola, których informacje mają się znaleźć w tabeli danych.</param>
		public static void CreateTable(ref DataTable table, Recordset recordSet, bool createOnlyStructers, params string[] fields)
		{
			if (table == null)
			{
				table = new DataTable();
			}

			bool isClosedBeforeOperation = OpenRecordsetIfClosed(recordSet);

			// Columns are created only for an empty table; a table that already has columns keeps
			// its schema, and the given fields must exist in it.
			if (table.Columns.Count == 0)
			{
				CreateColumns(table, recordSet, fields);
			}

			// Returns before any rows are loaded; if the recordset was opened here it stays open.
			if (createOnlyStructers)
			{
				return;
			}

			var rows = table.Rows;

			table.BeginLoadData();

			table.Rows.Clear();

			if (recordSet.RecordCount > 0)
			{
				recordSet.MoveFirst();
			}

			var editModes = CreateRowEditModesDictionary();
			var index = 0;
			while (!recordSet.EOF)
			{
				DataRow row = table.NewRow();

				row.BeginEdit();
				{
					object fieldValue;
					var fs = recordSet.Fields;
					foreach (string fieldName in fields)
					{
						fieldValue = fs[fieldName].Value;
						if (fieldValue != null)
						{
							row[fieldName] = fieldValue;
						}
					}

					row.SetCollectionIndex(index);
					index++;
					row.SetBookmark(recordSet.Bookmark);
				}
				row.EndEdit();

				rows.Add(row);

				AddRowEditMode(editModes, row, recordSet.EditMode);

				recordSet.MoveNext();
			}

			if (isClosedBeforeOperation)
			{
				recordSet.Close();
			}

			SetRowsState(table, editModes);

			table.EndLoadData();
		}

		/// <summary>
		/// Przekazuje element kolesji ADO do tabeli danych.
		/// </summary>
		/// <param name="filter">Filtr ADO</param>
		/// <param name="sort">Sortowanie</param>
		/// <param name="recordSet">Recordset</param>
		/// <param name="fields">Kolumny</param>
		/// <returns>Tabela danych z kolekcji: DataTable</returns>
		public static DataTable CreateTable(string filter, string sort, Recordset recordSet, params string[] fields)
		{
			string oldSort = recordSet.Sort;

			recordSet.Sort = sort;

			DataTable result = CreateTable(filter, recordSet, fields);

			recordSet.Sort = oldSort;

			return result;
		}

		/// <summary>
		/// Przekazuje element kolesji ADO do tabeli danych.
		/// </summary>
		/// <param name="filter">Filtr ADO</param>
		/// <param name="recordSet">Recordset</param>
		/// <param name="fields">Kolumny</param>
		/// <returns>Tabela danych z kolekcji: DataTable</returns>
		public static DataTable CreateTable(string filter, Recordset recordSet, params string[] fields)
		{
			var table = new DataTable();
			bool isClosedBeforeOperation = OpenRecordsetIfClosed(recordSet);

			CreateColumns(table, recordSet, fields);

			var rows = table.Rows;

			table.BeginLoadData();

			table.Rows.Clear();

			if (recordSet.RecordCount > 0)
			{
				recordSet.MoveFirst();
			}

			// Poniważ po profilowaniu okazuje się, że wyliczenie porządku kolekcji na basie bookmarku dla
			// odfiltrowanego recordsetu zajmuje zdecydowanie najwięcej czasu, a jednocześnie wyliczenie
			// indexu bez stosowania filtra jest zdecydowanie szybsze, postanowiono wykorzystać fakt, że
			// w przypadku na przykład ADOCollection elementy RS i kolekcji pozostają w tym samym porządku
			// i dodatkowo zostają ponumerowane od zera. W związku z tym powinno wystarczyć wykonać
			// kopiowanie danych z RS do Table dwukrotnie:
			// 1-szy raz dla wszystkich elementów - aby wyliczyć index;
			// 2-gi raz dla elementów odfiltrowanych.
			var indexies = new Dictionary<object, int>();
			{
				var index = 0;
				while (!recordSet.EOF)
				{
					// Dictionary.Add throws if a bookmark repeats, so every bookmark must be
					// unique within the recordset.
					indexies.Add(recordSet.Bookmark, index);

					index++;
					recordSet.MoveNext();
				}
			}

			var oldFilter = recordSet.Filter;

			recordSet.Filter = filter;

			if (recordSet.RecordCount > 0)
			{
				recordSet.MoveFirst();
			}

			var editModes = CreateRowEditModesDictionary();
			var fs = recordSet.Fields;
			while (!recordSet.EOF)
			{
				DataRow row = table.NewRow();

				row.BeginEdit();
				{
					object fieldValue;
					foreach (string fieldName in fields)
					{
						fieldValue = fs[fieldName].Value;
						if (fieldValue != null)
						{
							row[fieldName] = fieldValue;
						}
					}

					// Looked up by bookmark, so the index points to the item's place in the full
					// collection rather than its place in the filtered view.
					row.SetCollectionIndex(indexies[recordSet.Bookmark]);
					row.SetBookmark(recordSet.Bookmark);
				}
				row.EndEdit();

				rows.Add(row);

				AddRowEditMode(editModes, row, recordSet.EditMode);

				recordSet.MoveNext();
			}

			// The caller's filter is restored before closing so a reopened recordset keeps its
			// earlier settings.
			recordSet.Filter = oldFilter;

			if (isClosedBeforeOperation)
			{
				recordSet.Close();
			}

			SetRowsState(table, editModes);

			table.EndLoadData();

			return table;
		}

		/// <summary>
		/// Przekazuje element kolesji do tabeli danych.
		/// </summary>
		/// <param name="collection">Kolekcja.</param>
		/// <returns>Obiekt typu DataTable.</returns>
		public static DataTable CreateTable(ICollection collection)
		{
			var adoCollection	= (IAdoCollection)collection;
			var recordSet		= adoCollection.Recordset;

			return CreateTable(recordSet);
		}

		/// <summary>
		/// Przekazuje element kolesji do tabeli danych.
		/// </summary>
		/// <param name="collection">Kolekcja.</param>
		/// <param name="filter">Filtr do kolekcji danych.</param>
		/// <returns>Obiekt typu DataTable.</returns>
		public static DataTable CreateFilteredTable(ICollection collection, string filter)
		{
			var adoCollection	= (IAdoCollection)collection;
			var recordSet		= adoCollection.Recordset;

			return CreateTable(filter, recordSet, GetFields(recordSet));
		}

		/// <summary>
		/// Przekazuje element kolesji do tabeli danych.
		/// </summary>
		/// <param name="collection">Kolekcja.</param>
		/// <param name="filter">Filtr do kolekcji danych.</param>
		/// <param name="fields">Kolumn z danych, które mają znaleźć się w tabeli.</param>
		/// <returns>Obiekt typu DataTable.</returns>
		public static DataTable CreateFilteredTable(ICollection collection, string filter, params string[] fields)
		{
			var adoCollection	= (IAdoCollection)collection;
			var recordSet		= adoCollection.Recordset;

			return CreateTable(filter, recordSet, fields);
		}

		/// <summary>
		/// Przekazuje element kolesji do tabeli danych tylko wybrane pola.
		/// </summary>
		/// <param name="collection">Kolekcja.</param>
		/// <param name="fields">Pola, które mają się znaleźć w tabeli danych.</param>
		/// <returns>Obiekt typu DataTable.</returns>
		public static DataTable CreateTable(ICollection collection, params string[] fields)
		{
			return CreateTable((IAdoCollection)collection, fields);
		}

		/// <summary>
		/// Przekazuje element kolesji do tabeli danych tylko wybrane pola.
		/// Obiekty kolekcji, których przetwarzanie zakończyło się błędem, są pomijane.
		/// </summary>
		/// <param name="collection">Kolekcja.</param>
		/// <param name="fields">Pola, które mają się znaleźć w tabeli danych.</param>
		/// <returns>Obiekt typu DataTable.</returns>
		public static DataTable CreateTableHideExceptions(ICollection collection, params string[] fields)
		{
			if (collection == null)
			{
				return null;
			}

			var table	= new DataTable();
			var fst		= false;

			//Dodajemy kolumny na podstawie nazw przesłanych w tablicy
			foreach (string field in fields)
			{
				table.Columns.Add(field);
			}
			table.AddCollectionIndexColumn();
			table.AddBookmarkColumn();

			var editModes = CreateRowEditModesDictionary();

			var i = 0;
			object cdnObject = null;
			// Counts the collection, so a failing item leaves no row; each loaded row keeps the
			// position j of its item in the collection.
			for (var j = 0; j < collection.Count; j++)
			{
				try
				{
					cdnObject = collection[j];
					DataRow row;

					// Column types come from the first item that loads without error; properties
					// with no reported type become string.
					if (!fst)
					{
						fst = true;
						foreach (string field in fields)
						{
							var type = cdnObject.GetPropertyType(field);
							table.Columns[field].DataType = type ?? typeof(string);
						}
					}

					row = table.NewRow();

					foreach (string field in fields)
					{
						row[field] = cdnObject.GetProperty(field);
					}

					row.SetCollectionIndex(j);
					i++;
					// The hash code stands in for a bookmark because the items are objects without
					// a recordset cursor.
					row.SetBookmark(cdnObject.GetHashCode());

					table.Rows.Add(row);

					// Only items that implement IInitializeRS have their edit mode restored; the
					// others stay Unchanged after AcceptChanges.
					AddNormalRowEditMode(editModes, row, cdnObject as IInitializeRS);
				}
#pragma warning disable CC0004 // Catch block cannot be empty
				catch (Exception)
				{
#pragma warning restore CC0004 // Catch block cannot be empty
				}
			}

			SetRowsState(table, editModes);

			return table;
		}

		/// <summary>
		/// Przekazuje element kolesji do tabeli danych tylko wybrane pola.
		/// </summary>
		/// <param name="collection">Kolekcja.</param>
		/// <param name="fields">Pola, które mają się znaleźć w tabeli danych.</param>
		/// <returns>Obiekt typu DataTable.</returns>
		public static DataTable CreateTableFromMatrixRows(ICollection collection, params string[] fields)
		{
			if (collection == null)
			{
				return null;
			}

			var table	= new DataTable();
			var fst		= false;

			//Dodajemy kolumny na podstawie nazw przesłanych w tablicy
			foreach (string field in fields)
			{
				table.Columns.Add(field);
			}
			table.AddCollectionIndexColumn();
			table.AddBookmarkColumn();

			var editModes = CreateRowEditModesDictionary();
			DataRow row;

			var varr = 0;
			foreach (IMatrixRow matrixRow in collection)
			{
				if (!fst)
				{
					fst = true;
					// Values are matched to fields by position, so fields must be in the same
					// order as the matrix row values.
					for (int col = 0; col != fields.Length; col++)
					{
						// GetType on a null first value throws, so the first row must have
						// non-null values; the fallback to string is never reached.
						var type = matrixRow.Value[col].GetType();
						table.Columns[fields[col]].DataType = type ?? typeof(string);
					}
				}

				row = table.NewRow();

				for (int col = 0; col != fields.Length; col++)
				{
					row[fields[col]] = matrixRow.Value[col];
				}

				row.SetCollectionIndex(varr);
				varr++;
				row.SetBookmark(matrixRow.GetHashCode());

				table.Rows.Add(row);

				AddNormalRowEditMode(editModes, row, matrixRow as IInitializeRS);
			}

			SetRowsState(table, editModes);

			return table;
		}

		/// <summary>
		/// Przekazuje element kolekcji ADO do słownika.
		/// </summary>
		/// <typeparam name="TKey">Typ klucza.</typeparam>
		/// <typeparam name="TValue">Typ danych.</typeparam>
		/// <param name="collection">CDNCollection</param>
		/// <param name="id">Nazwa pola klucza</param>
		/// <param name="name">Nazwa pola danych</param>
		/// <returns>Słownik z kolekcji: IDictionary<int, string></returns>
		public static IDictionary<TKey, TValue> CreateDictionary<TKey, TValue>(IAdoCollection collection, string id, string name)
		{
			return CreateDictionary<TKey, TValue>(collection.Recordset, id, name);
		}

		/// <summary>
		/// Przekazuje element kolekcji ADO do słownika.
		/// </summary>
		/// <typeparam name="TKey">Typ klucza.</typeparam>
		/// <typeparam name="TValue">Typ danych.</typeparam>
		/// <param name="recordSet">Recordset</param>
		/// <param name="id">Nazwa pola klucza</param>
		/// <param name="name">Nazwa pola danych</param>
		/// <returns>Słownik z kolekcji: IDictionary<int, string></returns>
		public static IDictionary<TKey, TValue> CreateDictionary<TKey, TValue>(Recordset recordSet, string id, string name)
		{
			var dictionary = new Dictionary<TKey, TValue>();
			var isClosedBeforeOperation = OpenRecordsetIfClosed(recordSet);

			if (recordSet.RecordCount > 0)
			{
				recordSet.MoveFirst();
			}

			while (!recordSet.EOF)
			{
				// Values go through Convert.ChangeType, so a null or DBNull field throws for value
				// types; a repeated key overwrites the earlier value.
				dictionary[(TKey)Convert.ChangeType(recordSet.Fields[id].Value, typeof(TKey))]
					= (TValue)Convert.ChangeType(recordSet.Fields[name].Value, typeof(TValue));

				recordSet.MoveNext();
			}

			if (isClosedBeforeOperation)
			{
				recordSet.Close();
			}

			return dictionary;
		}

		/// <summary>
		/// Przekazuje element kolekcji ADO do słownika.
		/// </summary>
		/// <typeparam name="TKey">Typ klucza.</typeparam>
		/// <typeparam name="TValue">Typ danych.</typeparam>
		/// <param name="collection">CDNCollection</param>
		/// <param name="id">Nazwa pola klucza</param>
		/// <param name="name">Nazwa pola danych</param>
		/// <param name="filter">Filtr danych.</param>
		/// <returns>Słownik z kolekcji: IDictionary<int, string></returns>
		public static IDictionary<TKey, TValue> CreateDictionary<TKey, TValue>(IAdoCollection collection, string id, string name, string filter)
		{
			return CreateDictionary<TKey, TValue>(collection.Recordset, id, name, filter);
		}

		/// <summary>
		/// Przekazuje element kolekcji ADO do słownika.
		/// </summary>
		/// <typeparam name="TKey">Typ klucza.</typeparam>
		/// <typeparam name="TValue">Typ danych.</typeparam>
		/// <param name="recordSet">Recordset</param>
		/// <param name="id">Nazwa pola klucza</param>
		/// <param name="name">Nazwa pola danych</param>
		/// <param name="filter">Filtr danych.</param>
		/// <returns>Słownik z kolekcji: IDictionary<int, string></returns>
		public static IDictionary<TKey, TValue> CreateDictionary<TKey, TValue>(Recordset recordSet, string id, string name, string filter)
		{
			var oldFilter = recordSet.Filter;

			recordSet.Filter = filter;
			var result = CreateDictionary<TKey, TValue>(recordSet, id, name);
			recordSet.Filter = oldFilter;
			
			return result;
		}

		/// <summary>
		/// Przekazuje element kolekcji ADO do słownika.
		/// </summary>
		/// <param name="recordSet">Recordset</param>
		/// <param name="id">Nazwa pola klucza</param>
		/// <param name="name">Nazwa pola danych</param>
		/// <returns>Słownik z kolekcji: IDictionary<int, string></returns>
		public static IDictionary<int, string> CreateDictionary(Recordset recordSet, string id, string name)
		{
			var dictionary = new Dictionary<int, string>();
			var isClosedBeforeOperation = OpenRecordsetIfClosed(recordSet);

			if (recordSet.RecordCount > 0)
			{
				recordSet.MoveFirst();
			}

			while (!recordSet.EOF)
			{
				var fields = recordSet.Fields;
				// A repeated id keeps the last value; a null name field throws here.
				dictionary[Convert.ToInt32(fields[id].Value)] = fields[name].Value.ToString();

				recordSet.MoveNext();
			}

			if (isClosedBeforeOperation)
			{
				recordSet.Close();
			}

			return dictionary;
		}

		/// <summary>
		/// Przekazuje element kolesji ADO do słownika złożonego.
		/// </summary>
		/// <param name="recordSet">Recordset</param>
		/// <param name="id">Nazwa pola klucza</param>
		/// <param name="name">Nazwa pola danych</param>
		/// <param name="filter">Filtr danych.</param>
		/// <param name="activeField">Nazwa pola akywnej wartości</param>
		/// <param name="activeValue">Aktywna wartość</param>
		/// <returns>Słownik z kolekcji: IDictionary<int, IComplexValue></returns>
		public static IDictionary<int, IComplexValue> CreateDictionary(Recordset recordSet, string id, string name, string filter, string activeField, object activeValue)
		{
			var oldFilter = recordSet.Filter;

			recordSet.Filter = filter;
			var result = CreateDictionary(recordSet, id, name, activeField, activeValue);
			recordSet.Filter = oldFilter;
			
			return result;
		}

		/// <summary>
		/// Przekazuje element kolekcji ADO do słownika złożonego.
		/// </summary>
		/// <param name="recordSet">Recordset</param>
		/// <param name="id">Nazwa pola klucza</param>
		/// <param name="name">Nazwa pola danych</param>
		/// <param name="activeField">Nazwa pola akywnej wartości</param>
		/// <param name="activeValue">Aktywna wartość</param>
		/// <returns>Słownik z kolekcji: IDictionary<int, IComplexValue></returns>
		public static IDictionary<int, IComplexValue> CreateDictionary(Recordset recordSet, string id, string name, string activeField, object activeValue)
		{
			var dictionary = new Dictionary<int, IComplexValue>();
			var isClosedBeforeOperation = OpenRecordsetIfClosed(recordSet);

			if (recordSet.RecordCount > 0)
			{
				recordSet.MoveFirst();
			}

			while (!recordSet.EOF)
			{
				var fields = recordSet.Fields;
				// The active flag uses object Equals, so activeValue must have the same boxed type
				// as the field, for example int and not long.
				dictionary[Convert.ToInt32(fields[id].Value)] = new ComplexValue(fields[name].Value, Equals(fields[activeField].Value, activeValue));
				
				recordSet.MoveNext();
			}

			if (isClosedBeforeOperation)
			{
				recordSet.Close();
			}

			return dictionary;
		}

		/// <summary>
		/// Przekazuje element kolekcji ADO do słownika.
		/// </summary>
		/// <param name="collection">CDNCollection</param>
		/// <param name="id">Nazwa pola klucza</param>
		/// <param name="name">Nazwa pola danych</param>
		/// <returns>Słownik z kolekcji: IDictionary<int, string></returns>
		public static IDictionary<int, string> CreateDictionary(IAdoCollection collection, string id, string name)
		{
			return CreateDictionary(collection.Recordset, id, name);
		}

		/// <summary>
		/// Przekazuje element kolekcji ADO do słownika.
		/// </summary>
		/// <param name="collection">CDNCollection</param>
		/// <param name="id">Nazwa pola klucza</param>
		/// <param name="name">Nazwa pola danych</param>
		/// <param name="filter">Filtr danych.</param>
		/// <returns>Słownik z kolekcji: IDictionary<int, string></returns>
		public static IDictionary<int, string> CreateDictionary(IAdoCollection collection, string id, string name, string filter)
		{
			return CreateDictionary<int, string>(collection, id, name, filter);
		}

		/// <summary>
		/// Przekazuje element kolekcji ADO do słownika.
		/// </summary>
		/// <param name="recordSet">Recordset</param>
		/// <param name="id">Nazwa pola klucza</param>
		/// <param name="name">Nazwa pola danych</param>
		/// <param name="filter">Filtr danych.</param>
		/// <returns>Słownik z kolekcji: IDictionary<int, string></returns>
		public static IDictionary<int, string> CreateDictionary(Recordset recordSet, string id, string name, string filter)
		{
			return CreateDictionary<int, string>(recordSet, id, name, filter);
		}

		/// <summary>
		/// Przekazuje element kolekcji ADO do słownika.
		/// </summary>
		/// <param name="collection">CDNCollection</param>
		/// <param name="id">Nazwa pola klucza</param>
		/// <param name="name">Nazwa pola danych</param>
		/// <returns>Słownik z kolekcji: IDictionary<int, string></returns>
		public static IDictionary<int, string> CreateDictionary(ICollection collection, string id, string name)
		{
			if (collection == null)
			{
				return null;
			}

			var dictionary = new Dictionary<int, string>();
			foreach (object item in collection)
			{
				// Direct casts, so the properties must be exactly int and string.
				var key		= (int)item.GetProperty(id);
				var value	= (string)item.GetProperty(name);

				// Dictionary.Add throws on a repeated id, unlike the recordset versions, which
				// overwrite.
				dictionary.Add(key, value);
			}

			return dictionary;
		}

		/// <summary>
		/// Przekazuje element kolekcji ADO do BindingList.
		/// </summary>
		/// <typeparam name="T">Typ elementów kolekcji.</typeparam>
		/// <param name="array">Tablica.</param>
		/// <returns>IBindingList.</returns>
		public static IBindingList ToBindingList<T>(T[] array)
		{
			return new COMBindingList<T>(new List<T>(array));
		}

		/// <summary>
		/// Tworzy BindingList z kolekcji ADO.
		/// </summary>
		/// <typeparam name="T">Typ danych.</typeparam>
		/// <param name="collection">Kolekcja.</param>
		/// <returns>BindingList IBindingList.</returns>
		public static IBindingList CreateComBindingList<T>(ICollection collection)
		{
			// CreateArray returns null for a null collection, and ToList then throws.
			return new COMBindingList<T>(LINQ.Enumerable.ToList(CreateArray<T>(collection)));
		}

		/// <summary>
		/// Tworzy BindingList z kolekcji ADO.
		/// </summary>
		/// <typeparam name="T">Typ danych.</typeparam>
		/// <param name="collection">Kolekcja.</param>
		/// <param name="filter">Filtr do danych w kolekcji.</param>
		/// <returns>BindingList IBindingList.</returns>
		public static IBindingList CreateComBindingList<T>(ICollection collection, string filter)
		{
			return new COMBindingList<T>(LINQ.Enumerable.ToList(CreateArrayObj<T>(collection, filter)));
		}

		/// <summary>
		/// Uaktualnienia nadania numerów porządkowych prezentowanych danych na liście, z wyłączeniem obiektów spoza wyświetlanego widoku danych.
		/// </summary>
		/// <param name="collection">Kolekcja.</param>
		/// <param name="filterExpression">Filtr zbioru danych.</param>
		/// <param name="sortFieldName">Nazwa pola do którego wpisywany jest list porządkowy.</param>
		/// <param name="sortingExp">Nazwa pola względem, którego następuje porządkowanie.</param>
		/// <param name="onAfterLpChanged">Służy do określenia, co ma się wykonać w przypadku zmiany LP.</param>
		public static void RefreshNumeration(ICollection collection, string filterExpression, string sortFieldName, string sortingExp = "", Action<int, int> onAfterLpChanged = null)
		{
			// An empty collection returns before the recordset is touched.
			if (collection.Count == 0)
			{
				return;
			}

			var recordSet = ((IAdoCollection)collection).Recordset;

			// Without the target field there is nothing to number, so the recordset is left
			// untouched.
			if (!recordSet.Fields.Contains(sortFieldName))
			{
				return;
			}

			// With no sort expression the view is ordered by the numbered field itself, which
			// closes gaps while keeping the relative order.
			if (sortingExp.IsNullOrEmpty())
			{
				sortingExp = sortFieldName;
			}
			else
			{
				// Each comma-separated part must match a field name exactly; a part with a space
				// or a direction suffix fails the check and the method returns without
				// renumbering.
				var fieldsName = sortingExp.Split(',');
				foreach (var fields in fieldsName)
				{
					if (!recordSet.Fields.Contains(fields))
					{
						return;
					}
				}
			}

			// True when this call opened the recordset; it is closed again at the end so the
			// caller sees the state it passed in.
			var steType						= OpenRecordsetIfClosed(recordSet);
			var filterOrygValue				= recordSet.Filter;
			var sortOrygValue				= recordSet.Sort;
			recordSet.Filter				= filterExpression;
			recordSet.Sort					= sortingExp;

			if (recordSet.RecordCount > 0)
			{
				// Maps each bookmark of the filtered, sorted view to its 1-based position there,
				// e.g. three visible rows sorted by the expression get 1, 2 and 3 whatever their
				// stored values were.
				var bookmarkDictionary = new Dictionary<object, int>();
				var itemCount = 1;
				recordSet.MoveFirst();
				
				while (!recordSet.EOF)
				{
					bookmarkDictionary.Add(recordSet.Bookmark, itemCount);

					itemCount++;
					recordSet.MoveNext();
				}

				// Filter and sort are cleared before writing so the walk covers every record in
				// storage order; rows outside the view are skipped through the dictionary and keep
				// their numbers.
				recordSet.Filter = string.Empty;
				recordSet.Sort = string.Empty;
				var field = recordSet.Fields[sortFieldName];

				recordSet.MoveFirst();

				while (!recordSet.EOF)
				{
					var bookmark = recordSet.Bookmark;
					if (bookmarkDictionary.ContainsKey(bookmark))
					{
						var lpValue = field.Value.ToInteger();
						var index = bookmarkDictionary[bookmark];

						// Only differing values are written, so unchanged rows are not put into
						// edit mode and the callback fires only for real changes, with the old
						// number first and the new one second.
						if (lpValue != index)
						{
							field.Value = index;
							onAfterLpChanged?.Invoke(lpValue, index);
						}
					}

					recordSet.MoveNext();
				}
			}

			// The caller's filter and sort are restored whether or not any record was renumbered.
			recordSet.Filter				= filterOrygValue;
			recordSet.Sort					= sortOrygValue;

			//zamykamy recordset, jeżeli przed zmnianami był zamknięty
			if (steType)
			{
				recordSet.Close();
			}
		}

		/// <summary>
		/// Otwiera recordset, jeżeli jest zamknięty. Po operacjach powinien zostać zamknięty
		/// </summary>
		/// <param name="recordSet"></param>
		/// <see cref="RecordsetExtensions.CloseIfOpened(Recordset)"/>
		public static bool OpenRecordsetIfClosed(Recordset recordSet)
		{
			// State 0 means the recordset is closed.
			var closed = recordSet.State == 0;

			if (closed)
			{
				// Reopens with the recordset's own source, connection, cursor and lock settings;
				// -1 leaves the command options unspecified.
				recordSet.Open(recordSet.Source, recordSet.ActiveConnection, recordSet.CursorType, recordSet.LockType
#pragma warning disable CC0022 // Should dispose object
					, -1);
#pragma warning restore CC0022 // Should dispose object
			}

			// Callers close the recordset only when this returns true, keeping an open recordset
			// open.
			return closed;
		}

		#region internals

		private static string[] GetFields(Recordset recordSet)
		{
			var result = new List<string>();
			foreach (Field field in recordSet.Fields)
			{
				result.Add(field.Name);
			}
			return result.ToArray();
		}

		private static void CreateColumns(DataTable table, Recordset recordSet)
		{
			foreach (Field field in recordSet.Fields)
			{
				CreateColumn(table, field);
			}

			table.AddCollectionIndexColumn();
			table.AddBookmarkColumn();
		}

		private static void CreateColumn(DataTable table, Field field)
		{
			var column = table.Columns.Add(field.Name, field.Type.ToType());

			SetDefaultValueToColumn(column);
		}

		private static void SetDefaultValueToColumn(DataColumn column)
		{
			// Throws KeyNotFoundException for any column type not listed in DBDefaultValues; every
			// type ToType can return must have an entry there.
			column.DefaultValue = DBDefaultValues[column.DataType];
		}

		private static void CreateColumns(DataTable table, Recordset recordSet, params string[] fields)
		{
			foreach (string field in fields)
			{
				CreateColumn(table, recordSet.Fields[field]);
			}

			table.AddCollectionIndexColumn();
			table.AddBookmarkColumn();
		}

		/// <summary>
		/// Maps an ADO field type to the column type; unlisted types, including adArray combined
		/// with another type, fall back to object.
		/// </summary>
		private static Type ToType(this DataTypeEnum type)
		{
			switch (type)
			{
				case DataTypeEnum.adBigInt:	//	20 8-byte signed integer
					return typeof(Int64);

				case DataTypeEnum.adBinary:	//	128 Binary
					return typeof(byte[]);

				case DataTypeEnum.adBoolean:	//	11 Boolean value
					return typeof(Boolean);

				case DataTypeEnum.adBSTR:	//	8 Unicode string terminated by a double-null character.
					return typeof(string);

				case DataTypeEnum.adChapter:	//	136 4-byte chapter value that identifies rows in a child rowset
					return typeof(IDataReader);

				case DataTypeEnum.adChar:	//	129 String value
					return typeof(string);

				case DataTypeEnum.adCurrency:	//	6 Currency value (8-byte signed integer scaled by 10,000).
					return typeof(decimal);

				case DataTypeEnum.adDate:	//	7 Date value stored as double, the whole part of which is the number of days since Dec 30 1899
					return typeof(DateTime);

				case DataTypeEnum.adDBDate:	//	133 A date value (yyyymmdd)
					return typeof(DateTime);

				case DataTypeEnum.adDBTime:	//	134 A time value (hhmmss)
					return typeof(DateTime);

				case DataTypeEnum.adDBTimeStamp:	//	135 A date-time stamp (yyyymmddhhmmss plus a fraction in billionths)
					return typeof(DateTime);

				case DataTypeEnum.adDecimal:	//	14 Exact numeric value with fixed precision and scale.
					return typeof(decimal);

				case DataTypeEnum.adDouble:	//	5 Double-precision floating-point value.
					return typeof(double);

				case DataTypeEnum.adEmpty:	//	0 No value
					return typeof(object);

				case DataTypeEnum.adError:	//	10 32-bit error code
					return typeof(Exception);

				case DataTypeEnum.adFileTime:	//	64 Stored as double integer, the whole part of which is the number of 100-nanosecond intervals since Jan 1 1601
					return typeof(DateTime);

				case DataTypeEnum.adGUID:	//	72 Globally unique identifier (GUID)
					return typeof(Guid);

				case DataTypeEnum.adIDispatch:	//	9 Pointer to an IDispatch interface on an OLE object.
					return typeof(object);

				case DataTypeEnum.adInteger:	//	3 4-byte signed integer.
					return typeof(int);

				case DataTypeEnum.adIUnknown:	//	13 Pointer to an IUnknown interface on an OLE object.
					return typeof(object);

				case DataTypeEnum.adLongVarBinary:	//	205 Long binary value (Parameter object only).
					return typeof(byte[]);

				case DataTypeEnum.adLongVarChar:	//	201 Long string value (Parameter object only).
					return typeof(string);

				case DataTypeEnum.adLongVarWChar:	//	203 Long null-terminated string value(Parameter object only) .
					return typeof(string);

				case DataTypeEnum.adNumeric:	//	131 Exact numeric value with fixed precision and scale.
					return typeof(decimal);

				case DataTypeEnum.adPropVariant:	//	138 Automation PROPVARIANT.
					return typeof(object);

				case DataTypeEnum.adSingle:	//	4 Single-precision floating-point value.
					return typeof(float);

				case DataTypeEnum.adSmallInt:	//	2 2-byte signed integer.
					return typeof(short);

				case DataTypeEnum.adTinyInt:	//	16 A 1-byte signed integer.
					return typeof(sbyte);

				case DataTypeEnum.adUnsignedBigInt:	//	21 An 8-byte unsigned integer.
					return typeof(ulong);

				case DataTypeEnum.adUnsignedInt:	//	19 A 4-byte unsigned integer.
					return typeof(uint);

				case DataTypeEnum.adUnsignedSmallInt:	//	18 A 2-byte unsigned integer.
					return typeof(ushort);

				case DataTypeEnum.adUnsignedTinyInt:	//	17 A 1-byte unsigned integer.
					return typeof(byte);

				case DataTypeEnum.adUserDefined:	//	132 A user-defined variable.
					return typeof(object);

				case DataTypeEnum.adVarBinary:	//	204 Binary value (Parameter object only).
					return typeof(byte[]);

				case DataTypeEnum.adVarChar:	//	200 String value (Parameter object only).
					return typeof(string);

				case DataTypeEnum.adVariant:	//	12 Automation Variant
					return typeof(object);

				case DataTypeEnum.adVarNumeric:	//	139 A numeric value.
					return typeof(decimal);

				case DataTypeEnum.adVarWChar:	//	202 Null-terminated Unicode character string (Parameter object only).
					return typeof(string);

				case DataTypeEnum.adWChar:	//	130 A null-terminated Unicode character string.
					return typeof(string);

				// Only the bare flag value matches this case.
				case DataTypeEnum.adArray: //8192 = 0x2000. A flag value always combined with another data type constant to indicate that the data type is an array
					return typeof(System.Array);

				default:
					return typeof(object);
			}
		}

		/// <summary>
		/// Must run after all rows are added, since AcceptChanges applies to every row in the
		/// table.
		/// </summary>
		private static void SetRowsState(DataTable table, IDictionary<DataRow, EditModeEnum> editModes)
		{
			// AcceptChanges first marks every row Unchanged; the saved edit modes are then put
			// back, so rows pending add or edit in the recordset keep that state in the table.
			table.AcceptChanges();

			editModes.ForEach(pair => pair.Key.SetRowState(pair.Value));
		}

		private static void AddRowEditMode(IDictionary<DataRow, EditModeEnum> dictionary, DataRow row, EditModeEnum editMode)
		{
			dictionary.Add(row, editMode);
		}

		private static void AddNormalRowEditMode(IDictionary<DataRow, EditModeEnum> dictionary, DataRow row, IInitializeRS initializeRS)
		{
			// Items that do not implement IInitializeRS are left out, so SetRowsState keeps their
			// rows Unchanged.
			if (initializeRS != null)
			{
				dictionary.Add(row, initializeRS.Recordset.EditMode);
			}
		}

		private static IDictionary<DataRow, EditModeEnum> CreateRowEditModesDictionary()
		{
			return new Dictionary<DataRow, EditModeEnum>();
		}

		#endregion
	}
}
