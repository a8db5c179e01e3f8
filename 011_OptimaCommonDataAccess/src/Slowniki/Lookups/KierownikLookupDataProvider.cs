/*
 * Supplies lookup rows for workers keyed by PRA_PraId, with their code, first name, surname and
 * PRI_Typ. The mandatory filter keeps only workers with a row in CDN.CentraKierownicy. The base
 * AllItemDataProvider is given a masculine gender and PRA_Kod as the value field.
 */
using System.Resources;
using Optima.Common.DataAccess.Helper;
using static Optima.Common.DataAccess.Helper.AllItem;

using Optima.Common.DataAccess;
namespace Optima.Common.DataAccess.Slowniki.Lookups
{
    /// <summary>
    /// Słownik kierowników dla BizDokDodatkowe
    /// </summary>
    public class KierownikLookupDataProvider : AllItemDataProvider
    {
        public KierownikLookupDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            this.KeyField = "PRA_PraId";
            this.AddFields(new[] { "PRA_Kod", "PRI_Imie1", "PRI_Nazwisko", "PRI_Typ" });
        }

        protected override string From
        {
            // The left outer join keeps every Pracidx row. A row with no PracKod match has null
            // PRI_ columns.
            get { return "CDN.Pracidx LEFT OUTER JOIN CDN.PracKod ON PRA_PraId = PRI_PraId "; }
        }

        protected override AllItemGenders AllItemGender
        {
            get { return AllItemGenders.Masculine; }
        }

        protected override string AllItemValueField
        {
            get { return "PRA_Kod"; }
        }

        protected override string MandatoryFilter
        {
            // The filter is a correlated EXISTS on CNK_PraId = PRA_PraId. A worker with several
            // CentraKierownicy rows still appears only once.
            get { return "exists (select cnk_praid from cdn.CentraKierownicy where CNK_PraId = PRA_PraId)"; }
        }
    }
}
