/*
 * Adds an optional "all items" row to a list provider and fills in its values. When AddAllItem is
 * set, the one key from AllItemKey (default -1) is handed to the base custom-row mechanism, and
 * the base class then calls FillCustomRowValues on the new row. The display text comes from the
 * AllItem helper, chosen by the subclass's gender and the bracket flag.
 */
using System;
using System.Data;
using System.ComponentModel;
using Optima.Common.DataAccess.Helper;

namespace Optima.Common.DataAccess
{
	public abstract class AllItemDataProvider : CustomRowsDataProvider, IAllItemDataProvider
	{
		private bool addAllItem;

		private bool useTriangleBracketsForAllItem;

		public static int DefaultAllItemKey
		{
			get { return -1; }
		}

		protected abstract AllItem.AllItemGenders AllItemGender { get; }

		[Localizable(false)]
		protected abstract string AllItemValueField { get; }

		public AllItemDataProvider(IDataContext dataContext)
			: base(dataContext)
		{
		}

		public AllItemDataProvider(IDataContext dataContext, bool useConfigDatabase)
			: base(dataContext, useConfigDatabase)
		{
		}

		public bool AddAllItem
		{
			set { addAllItem = value; }

			get { return addAllItem; }
		}

		public bool UseTriangleBracketsForAllItem
		{
			set { useTriangleBracketsForAllItem = value; }

			get { return useTriangleBracketsForAllItem; }
		}

		protected virtual int AllItemKey
		{
			get { return DefaultAllItemKey; }
		}

		protected override int[] CustomRowsKeys
		{
			get
			{
				// Without AddAllItem the array is empty, so no custom row is created.
				return AddAllItem ? new[] { AllItemKey } : new int[0];
			}
		}

		protected override void FillCustomRowValues(DataRow row)
		{
			// The key column is skipped because the base class has already set it.
			if ((int) row[KeyField] == DefaultAllItemKey)
			{
				foreach (DataColumn column in row.Table.Columns)
				{
					if (column.ColumnName != KeyField)
					{
						// Other string columns become empty strings. Non-nullable value-type
						// columns get their default, such as 0 or false. Nullable columns of other
						// types keep DBNull.
						if (column.ColumnName == AllItemValueField)
							row[column] = GetAllItemValue();
						else if (column.DataType == typeof (string))
							row[column] = string.Empty;
						else if (!column.AllowDBNull && column.DataType.IsValueType)
							row[column] = Activator.CreateInstance(column.DataType);
					}
				}
			}
		}

		private string GetAllItemValue()
		{
			return DataAccess.Helper.AllItem.GetAllItemValue(AllItemGender, UseTriangleBracketsForAllItem);
		}
	}
}
