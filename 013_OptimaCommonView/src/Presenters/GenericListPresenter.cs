/*
 * Turns the view's collection into a flat DataTable for a pick list, then maps the chosen row back
 * to its source object. OnLoad builds the table and fills itemsKeys with the collection items in
 * table order. Each row's Index column stores its item's position in that array, and AcceptItem
 * uses it to set View.SelectedItemKey. Values come from CDNLib.IMatrixRow members when the first
 * item implements that interface, otherwise by reflection through ReflectionHelper.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Collections.Generic;
using CDNBase;
using Optima.Common.Helpers;

namespace Optima.Common.View.Presenters
{
	/// <remarks><preliminary/></remarks>
	public class GenericListPresenter : Presenter<IGenericListView>, ILookupListPresenter
	{
		/// <summary>
		/// Holds the collection items themselves, not their keys. It is empty until the first load
		/// and replaced on every load.
		/// </summary>
		private Object[] itemsKeys;

		/// <remarks><preliminary/></remarks>
		public GenericListPresenter(IGenericListView view)
			: base(view)
		{
			itemsKeys = new Object[] { };
		}

		/// <remarks><preliminary/></remarks>
		public void AcceptItem()
		{
			if (CanAcceptCurrentRow())
			{
				int index = (int)View.CurrentRow["Index"];
				View.SelectedItemKey = itemsKeys[index];
				View.OnItemAccepted();
			}
		}

		/// <remarks><preliminary/></remarks>
		public void Cancel()
		{
			View.OnChoiceCanceled();
		}

		/// <remarks><preliminary/></remarks>
		public bool CanAcceptCurrentRow()
		{
			// A row can be accepted only when its Wybieralny value converts to 1. With no current
			// row, nothing can be accepted.
			return View.CurrentRow != null && Convert.ToInt32(View.CurrentRow["Wybieralny"]) == 1;
		}

		/// <remarks><preliminary/></remarks>
		protected override void OnLoad()
		{
			View.LoadDataSource(DataTableFromDictionary(View.Collection));
		}
 
		[Localizable(false)]
		private DataTable DataTableFromDictionary(ICollection collection)
		{
			List<string> tablefields = new List<string> { "Wybieralny", "Poziom", "Opis", "Kod" };


			// The default key is written to the view before the null check, so it stays set even
			// when null is returned.
			if (string.IsNullOrEmpty(View.KeyProperty))
			{
				View.KeyProperty = "ID";
			}

			// If KeyProperty is already one of the four fixed fields, it is not added a second
			// time.
			tablefields.AddIfNotContains(View.KeyProperty);

			if(collection == null)
			    return null;
			var table = new DataTable();
			bool isMatrixImplementation = false;
			object parentId = 0;

			this.itemsKeys = !string.IsNullOrEmpty(View.StaticFilterExpression) ? CollectionHelper.CreateArrayObj<object>(collection, View.StaticFilterExpression) : CollectionHelper.CreateArray<object>(collection);

			for(int i = 0; i < itemsKeys.Length; i++)
			{
				DataRow row = table.NewRow();
				object item = itemsKeys[i];
				// Column types and the matrix mode come from the first item alone. An empty
				// collection yields a table with no columns and no rows.
				if (i == 0)
				{
					if (item is CDNLib.IMatrixRow)
						isMatrixImplementation = true;

					foreach (string field in tablefields)
					{
						var type = GetPropType(item, field, isMatrixImplementation);
						table.Columns.Add(field, type);
					}

					table.Columns.Add("ParentID", GetPropType(item, View.KeyProperty, isMatrixImplementation));
					table.Columns.Add("Index", typeof(int));
				}

				foreach (string field in tablefields)
				{
					row[field] = GetPropValue(item, field, isMatrixImplementation);
				}

				// A row whose Poziom is 1 starts a group, and the rows after it take its key as
				// ParentID. For example, Poziom 1,2,2,1 with keys 5,7,8,9 gives ParentID 0,5,5,0.
				// Rows before the first level-1 row get 0.
				if (row["Poziom"].ToString() == "1")
				{
					row["ParentID"] = 0;
					parentId = row[View.KeyProperty];
				}
				else
				{
					row["ParentID"] = parentId;
				}

				row["Index"] = i;
				table.Rows.Add(row);
			}

			return table;
		}

		#region funkcje pomocnicze
		[Localizable(false)]
		private Object GetPropValue(Object o, string fieldName, bool isMatrixImpl)
		{
			if (isMatrixImpl)
			{
				// Only the literal field name "ID" uses the ID member. A KeyProperty with any
				// other name is read through get_Value.
				if (fieldName == "ID")
				{
					return ((CDNLib.IMatrixRow)(o)).ID;
				}
				else
				{
					return ((CDNLib.IMatrixRow)(o)).get_Value(fieldName);
                }
			}
			return ReflectionHelper.GetProperty(o, fieldName);
		}

        private Type GetPropType(object item, string field, bool isMartixImp)
        {
            if (isMartixImp)
            {
                if (field == "ID")
                {
                    return ((CDNLib.IMatrixRow)(item)).ID.GetType();
                }
                return ((CDNLib.IMatrixRow)(item)).get_Value(field).GetType();
            }
            return ReflectionHelper.GetPropertyType(item, field);
        }
		#endregion
	}
}
