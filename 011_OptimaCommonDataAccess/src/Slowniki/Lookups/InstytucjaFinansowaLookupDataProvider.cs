/*
 * Supplies lookup rows from CDN.Urzedy, aliased U and keyed by Urz_UrzId, with the Urz_Kod and
 * Urz_Nazwa1 columns. Its overrides give the AllItemDataProvider base a non-masculine gender and
 * Urz_Kod as the value field.
 */
using System.Resources;
using Optima.Common.DataAccess.Helper;
using static Optima.Common.DataAccess.Helper.AllItem;

using Optima.Common.DataAccess;
namespace Optima.Common.DataAccess.Slowniki.Lookups
{
    public class InstytucjaFinansowaLookupDataProvider : AllItemDataProvider
    {
        public InstytucjaFinansowaLookupDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            this.KeyField = "Urz_UrzId";
            this.AddFields(new[] { "Urz_Kod", "Urz_Nazwa1" });
        }

        protected override AllItemGenders AllItemGender
        {
            get { return AllItemGenders.NonMasculine; }
        }

        protected override string AllItemValueField
        {
            get { return "Urz_Kod"; }
        }

        protected override string From
        {
            get { return "CDN.Urzedy U"; }
        }
    }
}
