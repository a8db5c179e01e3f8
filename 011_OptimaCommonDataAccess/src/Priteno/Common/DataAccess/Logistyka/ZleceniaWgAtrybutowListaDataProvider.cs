/*
 * Lists service orders with one row per order attribute, by joining attribute rows and their
 * definitions to the orders. An order can therefore appear more than once, so the row key is a
 * TypAndId made in ProcessRow from the order id and the attribute row id. That key is stored in an
 * added WithAtrId column, and CreateKeyFilter turns it back into a two-field filter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Optima.Common.DataAccess.Helper;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Logistyka
{
	public class ZleceniaWgAtrybutowListaDataProvider : ZleceniaListaBaseDataProvider
	{
		public ZleceniaWgAtrybutowListaDataProvider(IDataContext dataContext)
			: base(dataContext)
		{
			// KeyFields pairs the KeyField set by the base constructor with DaT_DaTId. ProcessRow
			// and CreateKeyFilter read the two by index, in this order.
			KeyFields = ValidKeyFields;
			AddFields("DeA_Format");
			AddFields("DaT_DaTId", "DaT_Kod", "DaT_WartoscTxt");
			AddExpression(SqlExpressions.SqlAtrybutWartosc(), "AtrybutWartosc");
			AddExpression("Convert(VARCHAR(10), SrZ_DataPrzyjecia, 120)", "DataPrzyjecia");
		}

		[System.ComponentModel.Localizable(false)]
		protected string[] ValidKeyFields { get { return new[] { KeyField, "DaT_DaTId" }; } }

		protected override string From
		{
			get
			{
				var sb = new StringBuilder(" CDN.SrsZlecenia A");
				sb.Append(" LEFT OUTER JOIN CDN.SrsUrzadzenia B ON B.SrU_SrUId = A.SrZ_SrUId");
				sb.Append(" LEFT OUTER JOIN CDN.Kategorie C ON C.Kat_KatID = A.SrZ_KatID");
				sb.Append(" LEFT OUTER JOIN CDN.Magazyny D ON D.Mag_MagId = A.SrZ_MagId");
				sb.Append(" LEFT OUTER JOIN CDN.DefEtapy E ON E.DeT_DeTId = A.SrZ_EtapId");
				// The left joins keep orders that have no attributes; for those, the DaT_ and DeA_
				// columns are NULL.
				sb.Append(" LEFT OUTER JOIN CDN.DokAtrybuty F ON F.DaT_SrZId = A.SrZ_SrZId");
				sb.Append(" LEFT OUTER JOIN CDN.DefAtrybuty G ON G.DeA_DeAId = F.DAt_DeAId");
				return sb.ToString();
			}
		}

		protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
		{
			base.UpdateRequiredFields(fields);
			fields.AddIfNotContains("DeA_Format");
			fields.AddIfNotContains("DaT_DaTId");
		}

		#region clumn object identity
		//klucz po ktorym bedziemy laczyc widoki powiazane
		public override string KeyFieldColumnName { get { return "WithAtrId"; } }

		public override object GetRowKey(DataRow row)
		{
			return row[KeyFieldColumnName];
		}

		protected override void AddCustomColumns(System.Data.DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
		{
			base.AddCustomColumns(table, requiredFields, context);
			// The key column must exist before ProcessRow fills it.
			table.Columns.AddIfNotContains(KeyFieldColumnName, typeof(TypAndId));
		}

		protected override void ProcessRow(ProcessRowEventArgs args)
		{
			base.ProcessRow(args);
			// Takes the order id first and the attribute row id second. For example, order 10 with
			// attribute row 42 gives TypAndId(10, 42) in WithAtrId.
			int id = args.Row.GetIntOrDefault(KeyFields[0]);
			int atrybut = args.Row.GetIntOrDefault(KeyFields[1]);
			args.Row[KeyFieldColumnName] = new TypAndId(id, atrybut);
		}

		protected override IFilterBuilder CreateKeyFilter(object value)
		{
			// The value must be a TypAndId, or the cast throws. Its two parts are matched to the
			// two key fields in order; an attribute part of 0 (an order without attributes) matches
			// the NULL attribute row id.
			var val = (TypAndId)value;
			return DataContext.Where
				.Equals(KeyFields[0], val.Typ)
				.And.Equals(KeyFields[1], val.Id > 0 ? (object)val.Id : null);
		}

		#endregion
	}

}
