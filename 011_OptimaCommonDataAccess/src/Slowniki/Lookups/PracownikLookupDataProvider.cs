/*
 * Supplies lookup rows for workers keyed by PRA_PraId, with their code, first name, surname and
 * PRI_Typ. Unlike the manager lookup, it applies no mandatory filter. The base AllItemDataProvider
 * is given a masculine gender and PRA_Kod as the value field.
 */
using System.Resources;
using Optima.Common.DataAccess.Helper;
using static Optima.Common.DataAccess.Helper.AllItem;

using Optima.Common.DataAccess;
namespace Optima.Common.DataAccess.Slowniki.Lookups
{
    /// <summary>
    /// Słownik pracowników dla BizDokDodatkowe
    /// </summary>
    public class PracownikLookupDataProvider : AllItemDataProvider
    {
        public PracownikLookupDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            this.KeyField = "PRA_PraId";
            this.AddFields(new[] { "PRA_Kod", "PRI_Imie1", "PRI_Nazwisko", "PRI_Typ" });
        }

        protected override string From
        {
            // The left outer join keeps workers that have no PracKod row. Their PRI_ name columns
            // then come back null.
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
    }
}
