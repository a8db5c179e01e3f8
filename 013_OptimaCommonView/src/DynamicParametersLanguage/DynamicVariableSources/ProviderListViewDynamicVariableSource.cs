/*
 * Turns each column that the data provider offers for its available fields into a dynamic
 * variable, read from the view's current row. The class supplies the provider and the cached-row
 * storage that the base class needs, so GetCurViewMemberValue drives every value read.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Optima.Common.DataAccess;
using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.View.DynamicParametersLanguage.DynamicVariableSources
{
	internal class ProviderListViewDynamicVariableSource : ProviderListViewBaseDynamicVariableSource
	{
		#region Fields

		private readonly IListDataProvider listDataProvider;
		private readonly IProviderListViewBase viewWithProvider;
		private DataRow currentItem;
		#endregion

		#region Constructors

		public ProviderListViewDynamicVariableSource(IListDataProvider listDataProvider, IProviderListViewBase viewWithProvider)
			: base(viewWithProvider)
		{
			this.listDataProvider = listDataProvider;
			this.viewWithProvider = viewWithProvider;
		}

		#endregion

		#region ProviderListViewBaseDynamicVariableSource members

		protected override DataRow CurrentItem
		{
			get
			{
				return currentItem;
			}
			set
			{
				currentItem = value;
			}
		}

		protected override IListDataProvider DataProvider
		{
			get
			{
				return listDataProvider;
			}
		}

		#endregion

		#region DynamicVariablesSource members

		protected internal override void GenerateDynamicVariables(List<DynamicVariable> dynamicVariablesList)
		{
			DataColumnCollection collection = listDataProvider.GetDataColumnCollection(listDataProvider.GetAvailableFields());
			// A null column collection yields no variables. Column types are mapped by
			// GetValueType, and a type outside its table is kept with type Unknown rather than
			// skipped.
			if (collection != null)
				dynamicVariablesList.AddRange(collection.Cast<DataColumn>().Select(dataColumn => new DynamicVariable(dataColumn.ColumnName,
												GetCurViewMemberValue,
												GetValueType(dataColumn.DataType),
												DynamicVariableValueRange.TaskContext | DynamicVariableValueRange.ParentContext | DynamicVariableValueRange.GlobalContext)));
		}
		
		#endregion
  }
}
