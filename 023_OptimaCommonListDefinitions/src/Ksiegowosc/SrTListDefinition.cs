/*
 * Describes the Trwale list keyed by SrT_SrTID, with no mandatory filter. Its FROM text also joins
 * the responsible-person and usage-place rows that are valid today, so the text is rebuilt from
 * the current date each time it is read.
 */
using Optima.Common.Extensions;
using Optima.Common.ListDefinitions.Ksiegowosc;

namespace Optima.Common.ListDefinitions.Ksiegowosc
{
    public class SrTListDefinition : ListDefinitionBase
    {
        private const string KeyField = "SrT_SrTID";

		/// <summary>
		/// A computed static property rather than a constant: each read calls System.DateTime.Today
		/// again, so a long-running process gets the new date after midnight.
		/// </summary>
		public static string From
		{
			get
			{
				string today = DateTimeExtensions.ToSql(System.DateTime.Today);
				string minDate = DateTimeExtensions.ToSql(DateTimeExtensions.DefaultMinValue);
				string maxDate = DateTimeExtensions.ToSql(DateTimeExtensions.DefaultMaxValue);

				// IsNull replaces a missing start or end date with DefaultMinValue or
				// DefaultMaxValue, so an open-ended row counts as valid; BETWEEN includes both
				// ends. The date tests sit in ON, so assets with no current person or place still
				// appear.
				return "CDN.Trwale A " +
				       "LEFT OUTER JOIN CDN.Kategorie B ON B.Kat_KatID = A.SrT_KatID " +
				       "LEFT OUTER JOIN cdn.TrwaleOsobyOdpowiedzialne O ON O.SrOO_SrTID = A.SrT_SrTID " +
				       "AND " + today + " BETWEEN IsNull(O.SrOO_DataOd, " + minDate + ") AND IsNull(O.SrOO_DataDo, " + maxDate + ") " +
				       "LEFT OUTER JOIN cdn.TrwaleMiejscaUzytkowania M ON M.SrMU_SrTID = A.SrT_SrTID " +
				       "AND " + today + " BETWEEN IsNull(M.SrMU_DataOd, " + minDate + ") AND IsNull(M.SrMU_DataDo, " + maxDate + ") " +
				       "LEFT OUTER JOIN CDN.Zaklady Z ON Z.Zak_ZakID = A.SrT_ZakID";
			}
		}

        public override string GetKeyField()
        {
            return KeyField;
        }

        public override string GetFrom()
        {
            return From;
        }

        public override string GetMandatoryFilter()
        {
            return string.Empty;
        }

        protected override ProcedureId GetProcedureIdCore()
        {
            return ProcedureId.SrTLista;
        }
    }
}
