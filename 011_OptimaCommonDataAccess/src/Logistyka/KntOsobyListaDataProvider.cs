/*
 * Lists contact persons of contractors, keyed by KnO_KnOId. The left outer join keeps persons
 * whose contractor row is missing, with the Knt_ columns left null. The inactive flag is always
 * loaded, even when no visible column needs it.
 */
using System.Collections.Generic;
using Optima.Common.DataAccess.Common;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Logistyka
{
    public class KntOsobyListaDataProvider : ListDataProviderBase
    {
        public KntOsobyListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            KeyField = "KnO_KnOId";
            AddFields("KnO_Nazwisko", "KnO_Tytul", "KnO_Ulica", "KnO_Telefon", "KnO_GSM", "KnO_Email", "KnO_KntId", "KnO_Nieaktywny");
            AddFields("Knt_Kod", "Knt_Miasto");
            // SPACE(SIGN(LEN(x))) adds one space before a name part only when that part is
            // non-empty. For example, Nazwa1 'ABC' with Nazwa2 'X' and an empty Nazwa3 gives 'ABC
            // X', with no trailing space.
            AddExpression("Knt_Nazwa1 + SPACE(SIGN(LEN(Knt_Nazwa2))) + Knt_Nazwa2 + SPACE(SIGN(LEN(Knt_Nazwa3))) + Knt_Nazwa3", "Knt_Nazwa");
        }

        protected override string From
        {
            get
            {
                return "CDN.KntOsoby A LEFT OUTER JOIN CDN.Kontrahenci B ON B.Knt_KntID = A.KnO_KntID ";
            }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);

            // Added after the base has built its list, so KnO_Nieaktywny is present whatever the
            // base included.
            fields.AddIfNotContains("KnO_Nieaktywny");
        }
    }
}
