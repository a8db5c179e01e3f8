/*
 * Exposes cdn.SoaLogs as a parent/child tree through TreeDataProviderBase. SoaLogsNames derives
 * every column name from one prefix. The provider takes its key, parent key and field list from
 * that class, forces the hierarchy and service columns into each load, and orders entries by date
 * with the key breaking ties.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Logistyka
{
	public class SoaLogsDataProvider : TreeDataProviderBase
	{
		private readonly SoaLogsNames names = new SoaLogsNames();

		public SoaLogsDataProvider(IDataContext dataContext) : base(dataContext, true)
		{
			KeyField = names.KeyId;
			// Each row points to its parent through this column, which the tree base class reads
			// to nest rows.
			ParentKeyField = names.ParentId;
			AddFields(names.SelectListFields);
		}

		protected override string From
		{
			get { return names.TableName; }
		}

		protected override void UpdateRequiredFields(IList<string> fields)
		{
			base.UpdateRequiredFields(fields);
			// The parent id is loaded even when it was not requested, because the tree needs it to
			// place each row.
			fields.AddIfNotContains(names.ParentId);
			fields.AddIfNotContains(names.ServiceId);
			fields.AddIfNotContains(names.ServiceName);
			fields.AddIfNotContains(names.Level);
			fields.AddIfNotContains(names.DatabaseName);
		}

		protected override string[] DefaultSorting
		{
			// The key follows the date so that entries sharing a timestamp keep a fixed order.
			get { return new[] { names.Date, names.KeyId }; }
		}
	}

	[System.ComponentModel.Localizable(false)]
	public class SoaLogsNames
	{
		public string TableName;
		public string Prefix;

		public SoaLogsNames()
		{
			TableName = "cdn.SoaLogs";
			Prefix = "SloG";
		}

		#region Nazwy aliasow dla kolumn z tabeli

		/// <summary>
		/// Klucz tabeli. Alias np.: RN1_RN1Id.
		/// </summary>
		public string KeyId { get { return Prefix + "_SlogId"; } }

		/// <summary>
		/// Parent w tabeli hierarchicznej.
		/// </summary>
		public string ParentId { get { return Prefix + "_ParentId"; } }
		public string Date { get { return Prefix + "_Date"; } }
		public string Message { get { return Prefix + "_Message"; } }
		public string Session { get { return Prefix + "_Session"; } }
		public string ServiceId { get { return Prefix + "_ServiceId"; } }
        public string ServiceName { get { return Prefix + "_ServiceName"; } }
		public string DatabaseName { get { return Prefix + "_DatabaseName"; } }
		public string DatabaseGuid { get { return Prefix + "_DatabaseGuid"; } }
		public string Level { get { return Prefix + "_Level"; } }
		#endregion

		#region property for build filter

		/// <summary>
		/// Returns a new array on each call. The key is not in it, because the provider sets it as
		/// KeyField.
		/// </summary>
		public string[] SelectListFields
		{
			get
			{
				return new[] {
					Date,
					Message,
					Session,
					ServiceId,
					ServiceName,
					ParentId,
					Level,
					DatabaseName
				};
			}
		}
		#endregion property for build filter

		/// <summary>
		/// For example, Message and 3 give: select SloG_Message from cdn.SoaLogs where
		/// SloG_SlogId=3.
		/// </summary>
		public string QueryForGetColumnValue(string columnName, int id)
		{
			return string.Format("select {0} from {1} where {2}={3}", columnName, TableName, KeyId, id);
		}
	}
}
