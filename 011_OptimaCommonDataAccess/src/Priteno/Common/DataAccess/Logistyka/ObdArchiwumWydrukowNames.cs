/*
 * Builds every column name of CDN.WdrKopieElektroniczne from Prefix, so a column name lives in one
 * place, and offers ready SQL fragments built on those names. The getters format anew on each
 * call, so changing the public Prefix or TableName fields changes every later name.
 * SelectListFields is the column set the data provider loads, and the query helpers combine
 * TableName with KeyId or ProcId.
 */
namespace Optima.Common.DataAccess.Logistyka
{
	/// <summary>
	/// Klasa przechowujÄ cala wiedze o tablicy i jej aliasach. 
	/// Pozwala na unikniecie laczenia stringow recznie i literowek, a takze umozliwia ewentualna aktualizacje nazw kolumn w bazie.
	/// </summary>
	[System.ComponentModel.Localizable(false)]
	public class ObdArchiwumWydrukowNames
	{
		/// <summary>
		/// Public and writable; QueryForGetColumnValue and QueryForProcIdAndNames read it at call
		/// time.
		/// </summary>
		public string TableName;
		public string Prefix;

		public ObdArchiwumWydrukowNames()
		{
			TableName = "CDN.WdrKopieElektroniczne";
			Prefix = "WdKE";
		}

		#region Nazwy aliasow dla kolumn z tabeli

		/// <summary>
		/// Klucz tabeli. Alias np.: RN1_RN1Id.
		/// </summary>
		public string KeyId { get { return string.Format("{0}_{0}Id", Prefix); } }
		public string ProcId { get { return string.Format("{0}_ProcId", Prefix); } }
		public string ProcName { get { return string.Format("{0}_ProcName", Prefix); } }
		public string PrnFileName { get { return string.Format("{0}_PrnFileName", Prefix); } }
		public string PrnDate { get { return string.Format("{0}_PrnDate", Prefix); } }
		public string DocNumber { get { return string.Format("{0}_ObjName", Prefix); } }
		public string DocDescription { get { return string.Format("{0}_ObjDescription", Prefix); } }
		public string DocDate { get { return string.Format("{0}_ObjDate", Prefix); } }
		public string DocType { get { return string.Format("{0}_ObjType", Prefix); } }
		public string DocId { get {	return string.Format("{0}_ObjId", Prefix); } }
		public string PodType { get { return string.Format("{0}_ObjSubjectType", Prefix);} }
		public string PodId{get { return string.Format("{0}_ObjSubjectId", Prefix); } }
		public string PrnOpeId { get { return string.Format("{0}_PrnOpeId", Prefix); } }
		public string PrnId { get { return string.Format("{0}_PrnId", Prefix); } }
		public string PrnName { get { return string.Format("{0}_PrnName", Prefix); } }
		public string PrnContent { get { return string.Format("{0}_PrnContent", Prefix); } }
		public string Flaga { get { return string.Format("{0}_Flaga", Prefix); } }
		public string EPracownik { get { return string.Format("{0}_ePracownik", Prefix); } }
		public string EPracownikDate { get { return string.Format("{0}_ePracownikDate", Prefix); } }
		public string BIPoint { get { return string.Format("{0}_BIPoint", Prefix); } }
		public string IBardId { get { return string.Format("{0}_iBardId", Prefix); } }
		public string IBardLink { get { return string.Format("{0}_iBardLink", Prefix); } }
		public string IBardSciezka { get { return string.Format("{0}_iBardSciezka", Prefix); } }
		public string Udostepnil_LoginSSO { get { return string.Format("{0}_Udostepnil_LoginSSO", Prefix); } }
		public string DostepnyDla_LoginSSO { get { return string.Format("{0}_DostepnyDla_LoginSSO", Prefix); } }
		#endregion

		#region property for build filter

		/// <summary>
		/// Returns a new array on each call. KeyId is not in it, because the provider sets it
		/// separately as KeyField.
		/// </summary>
		public string[] SelectListFields {
			get {
				return new[] {
					ProcId,
					PrnFileName,
					PrnDate,
					DocNumber,
					DocDate,
					DocType,
					DocId,
					ProcName,
					DocDescription,
					PodType,
					PodId,
					PrnName,
					EPracownik,
					EPracownikDate,
					BIPoint,
					IBardId,
					IBardLink,
					IBardSciezka,
					Udostepnil_LoginSSO,
					DostepnyDla_LoginSSO
				};
			}
		}

		#endregion property for build filter
		
		/// <summary>
		/// Reads one column of one row by key. For example, WdKE_PrnName and 12 give: select
		/// WdKE_PrnName from CDN.WdrKopieElektroniczne where WdKE_WdKEId=12.
		/// </summary>
		public string QueryForGetColumnValue(string columnName, int id)
		{
			return string.Format("select {0} from {1} where {2}={3}", columnName, TableName, KeyId, id);
		}

		/// <summary>
		/// Returns distinct procedure id and name pairs sorted by name. A null or empty filter
		/// drops the WHERE clause; any other filter is appended after WHERE as given.
		/// </summary>
		public string QueryForProcIdAndNames(string filter)
		{
			return string.Format("SELECT DISTINCT [{0}] As Id, [{1}] As Name FROM {2} {3} ORDER BY [{1}]"
				, ProcId
				, ProcName
				, TableName
				, string.IsNullOrEmpty(filter) ? string.Empty : " WHERE " + filter
				);
		}

		/// <summary>
		/// The doubled braces survive this Format as a literal {0}, giving [WdKE_ProcId] IN ({0})
		/// for a later string.Format to fill. For example, 1,2 gives [WdKE_ProcId] IN (1,2).
		/// </summary>
		public string QueryProcIdIn { get { return string.Format("[{0}] IN ({{0}})", ProcId); } }

		/// <summary>
		/// Uses the same placeholder pattern as QueryProcIdIn, with NOT IN.
		/// </summary>
		public string QueryProcIdNotIn { get { return string.Format("[{0}] NOT IN ({{0}})", ProcId); } }
	}

}
