/*
 * Supplies lookup rows from CDN.DefAtrybuty, aliased A and keyed by DeA_DeAId, with the DeA_Kod
 * and DeA_Nazwa columns. Its overrides give the AllItemDataProvider base a non-masculine gender
 * and DeA_Kod as the value field.
 */
using System.Resources;
using Optima.Common.DataAccess.Helper;
using static Optima.Common.DataAccess.Helper.AllItem;

using Optima.Common.DataAccess;
namespace Optima.Common.DataAccess.Slowniki.Lookups
{
    /// <summary>
    /// Słownik atrybutów for BizDokDodatkowe
    /// </summary>
    public class AtrybutLookupDataProvider : AllItemDataProvider
    {
        public AtrybutLookupDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            this.KeyField = "DeA_DeAId";
            this.AddFields(new[] { "DeA_Kod", "DeA_Nazwa" });
        }

        protected override AllItemGenders AllItemGender
        {
            get { return AllItemGenders.NonMasculine; }
        }

        protected override string AllItemValueField
        {
            get { return "DeA_Kod"; }
        }

        protected override string From
        {
            get { return "CDN.DefAtrybuty A"; }
        }
    }
}
