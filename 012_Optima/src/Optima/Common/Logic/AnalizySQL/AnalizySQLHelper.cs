/*
 * Maps lowercase, hyphenated declaration status keys to localized texts from the AnalizySQL
 * resources. The values are read once, when the static field is first initialized, using the
 * resource culture in effect at that moment. Later changes to AnalizySQL.Culture do not change
 * them.
 */
using System.Collections.Generic;

namespace Optima.Common.Logic.AnalizySQL
{
    public static class AnalizySQLHelper
    {
        public static readonly IReadOnlyDictionary<string, string> DeclarationStatus = new Dictionary<string, string>()
        {
            { "obliczona", AnalizySQL.Obliczona },
            { "zamknieta", AnalizySQL.Zamknieta },
            { "wyslana-nie-odebrano-upo", AnalizySQL.WyslanaNieOdebranoUPO },
            { "wyslana-odebrano-upo", AnalizySQL.WyslanaOdebranoUPO },
            { "blad-wysylania", AnalizySQL.BladWysylania },
            { "blad-wysylania-dokumentu", AnalizySQL.BladWysylaniaDokumentu },
            { "blad-wysylania-upo", AnalizySQL.BladWysylaniaZadaniaUPO },
            { "blad-przetwarzania", AnalizySQL.BladPrzetwarzania },
            { "nie-wyslana", AnalizySQL.NieWyslana },
            { "nieobliczona", AnalizySQL.Nieobliczona }
        };
    }
}
