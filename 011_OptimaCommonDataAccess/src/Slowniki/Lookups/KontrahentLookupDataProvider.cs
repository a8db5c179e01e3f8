/*
 * Supplies lookup rows from CDN.Kontrahenci keyed by Knt_KntId, with code, first name part and NIP
 * columns. It adds a computed full name. The base AllItemDataProvider is given a masculine gender
 * and Knt_Kod as the value field.
 */
using Optima.Common.DataAccess.Helper;
using static Optima.Common.DataAccess.Helper.AllItem;

using Optima.Common.DataAccess;
namespace Optima.Common.DataAccess.Slowniki.Lookups
{
    public class KontrahentLookupDataProvider : AllItemDataProvider
    {
        public KontrahentLookupDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            this.KeyField = "Knt_KntId";
            this.AddFields(new[] { "Knt_Kod", "Knt_Nazwa1", "Knt_Nip", "Knt_NipE" });
            // The three name parts are joined with spaces into Knt_NazwaPelna. When
            // CONCAT_NULL_YIELDS_NULL is on, a single NULL part makes the whole value NULL.
            this.AddExpression("Knt_Nazwa1 + ' ' + Knt_Nazwa2 + ' ' + Knt_Nazwa3", "Knt_NazwaPelna");

        }

        protected override string From
        {
            get
            {
                return "CDN.Kontrahenci";
            }
        }

        protected override AllItemGenders AllItemGender
        {
            get { return AllItemGenders.Masculine; }
        }

        protected override string AllItemValueField
        {
            get { return "Knt_Kod"; }
        }
    }
}
