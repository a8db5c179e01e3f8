/*
 * Supplies lookup rows from CDN.Towary keyed by Twr_TwrId, with code, name and EAN columns. Its
 * overrides give the AllItemDataProvider base a non-masculine gender and Twr_Kod as the value
 * field.
 */
using System.Resources;
using Optima.Common.DataAccess.Helper;
using static Optima.Common.DataAccess.Helper.AllItem;

using Optima.Common.DataAccess;
namespace Optima.Common.DataAccess.Slowniki.Lookups
{
    /// <summary>
    /// Słownik towarów dla słowników atrybutów w module Towary w Optimie
    /// </summary>
    public class TowarLookupDataProvider : AllItemDataProvider
    {
        public TowarLookupDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            this.KeyField = "Twr_TwrId";
            this.AddFields(new[] { "Twr_Kod", "Twr_Nazwa", "Twr_EAN" });
        }

        protected override string From
        {
            get { return "CDN.Towary"; }
        }

        protected override AllItemGenders AllItemGender
        {
            get { return AllItemGenders.NonMasculine; }
        }

        protected override string AllItemValueField
        {
            get { return "Twr_Kod"; }
        }
    }
}
