/*
 * Serves a list whose data is supplied in memory instead of a table. The From clause is rebuilt
 * from the current values as an inline SQL VALUES table, aliased _DATASOURCE_, with a synthetic
 * _ROW_ID_ key column ahead of the declared fields. LoadData installs the records only for the
 * length of one LoadAllData call. Afterwards the source falls back to the single first-row record,
 * or to one all-NULL row. Field names are qualified with _DATASOURCE_ so they match the
 * expressions the base class keeps.
 */
using System.Data;
using System.Linq;
using System.Text;
using System.ComponentModel;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess
{
	public class CustomizableUnboundListDataProvider: ListDataProviderBase, ICustomizableUnboundListDataProvider, ICustomizableListDataProvider
	{
		private const string KeyFieldName = "_ROW_ID_";

		public CustomizableUnboundListDataProvider(IDataContext dataContext)
			: base(dataContext)
		{
			nonCustomizedFieldNames = new string[0];
			// The key becomes "_DATASOURCE_._ROW_ID_".
			KeyField = GetFullFieldName(KeyFieldName);
		}

		public CustomizableUnboundListDataProvider(IDataContext dataContext, bool useConfigDatabase)
			: base(dataContext, useConfigDatabase)
		{
			nonCustomizedFieldNames = new string[0];
			KeyField = GetFullFieldName(KeyFieldName);
		}

		public void SetNonCustomizedFields(string[] fieldNames)
		{
			// The previous set of fields is removed by qualified name before the new set is added,
			// so expressions do not build up across calls.
			foreach (string fieldName in nonCustomizedFieldNames)
				fieldExpressions.Remove(GetFullFieldName(fieldName));

			nonCustomizedFieldNames = fieldNames ?? new string[0];
			string[] expressions = ConvertNonCustomizedFieldNamesForSelectExpression(nonCustomizedFieldNames);
			AddFields(expressions);
		}

		public void SetFirstRowValues(object[] values)
		{
			this.firstRowValues = values;
			InitializeValues();
		}

		public void LoadData(DataTable results, string[] fieldNames, object[][] values)
		{
			this.values = values;
			LoadAllData(results, fieldNames, string.Empty, new string[0]);
			// Resets values after the load, so the supplied records do not reach later queries.
			InitializeValues();
		}

		protected override string From
		{
			get
			{
				// Example: fields A,B with no values gives "(SELECT * FROM (VALUES(NULL, NULL,
				// NULL)) AS TMP(_ROW_ID_, A, B)) AS _DATASOURCE_".
				return "(SELECT * FROM (VALUES" + GetAllFieldsValue() + ") AS TMP(" + GetFieldsFromSelect() +
					")) AS _DATASOURCE_";
			}
		}

		protected override string[] ConvertNonCustomizedFieldNamesForSelectExpression(string[] fieldNames)
		{
			if (fieldNames == null)
				return null;
			return fieldNames.Select(GetFullFieldName).ToArray();
		}

		private void InitializeValues()
		{
			// A null firstRowValues clears the values, and GetAllFieldsValue then emits a single
			// all-NULL row.
			this.values = (firstRowValues == null) ? null : new object[1][] {firstRowValues};
		}

		[Localizable(false)]
		private string GetAllFieldsValue()
		{
			StringBuilder stringBuilder = new StringBuilder();

			if (values == null)
			{
				// One NULL for _ROW_ID_ and one for each declared field keeps the row width equal
				// to the column list.
				stringBuilder.Append("(NULL");
				for (int i = 0; i < nonCustomizedFieldNames.Length; i++)
					stringBuilder.Append(", NULL");
				stringBuilder.Append(")");
			}
			else
			{
				foreach (object[] record in values)
				{
					if (stringBuilder.Length > 0)
						stringBuilder.Append(", ");

					stringBuilder.Append("(");
					bool first = true;

					// Records are written as given, so each one must hold the row id followed by
					// one value per declared field, in column order.
					foreach (object value in record)
					{
						if (!first)
							stringBuilder.Append(", ");
						else
							first = false;

						// Values that pass the IsNullOrDBNull check become the literal NULL. Other
						// values go through the context's FieldValueConverter.
						object converted = (value.IsNullOrDBNull()) ? "NULL" : DataContext.FieldValueConverter.ConvertValue(value, false);
						stringBuilder.Append(converted);
					}

					stringBuilder.Append(")");
				}
			}

			return stringBuilder.ToString();
		}

		[Localizable(false)]
		private string GetFieldsFromSelect()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(KeyFieldName);
			foreach (string fieldName in nonCustomizedFieldNames)
			{
				stringBuilder.Append(", ");
				stringBuilder.Append(fieldName);
			}
			return stringBuilder.ToString();
		}

		[Localizable(false)]
		private static string GetFullFieldName(string fieldName)
		{
			// Names that already contain a dot are left unchanged. "Name" becomes
			// "_DATASOURCE_.Name".
			if (!fieldName.Contains("."))
				return "_DATASOURCE_" + "." + fieldName;
			return fieldName;
		}

		private object[][] values;
		private object[] firstRowValues;
		private string[] nonCustomizedFieldNames;
	}
}
