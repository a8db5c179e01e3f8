/*
 * Lists declarations of type codes 8, 17 and 40 over the shared declaration columns. It adds the
 * praID field, a displayed version, an e-declaration status that applies only to newer type-17
 * versions, and a TAK/NIE column derived from the type code.
 */
using L = Optima.Common.ViewResources.CommonResources;
namespace Optima.Common.DataAccess.Deklaracje
{
    /// <summary>
    /// Provider listy deklaracji CIT-2 i CIT-2z.
    /// </summary>
    public class CIT2ListaDataProvider : DeklaracjeCommonDataProvider
    {
        public CIT2ListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            AddFields(new[]{ "DKN_Praid" });

            // Version 12 is displayed as 13; every other version passes through unchanged.
            AddExpression(@"CASE DkN_Wersja WHEN 12 THEN 13 ELSE DkN_Wersja END", "WersjaDeklar");
            // The shared status CASE from AddStatusEDeklaracji is nested here only for type 17
            // with version 21 or higher. For example, type 17 version 20 and every type-8 or
            // type-40 row show the Nie_dotyczy text.
            AddExpression(
                @"CASE " +
                @"WHEN DkN_TypDeklar = 17 AND DkN_Wersja >= 21 THEN " + AddStatusEDeklaracji() + " " +
                "ELSE '" + L.CIT2ListaDataProvider_CIT2ListaDataProvider_Nie_dotyczy + "' " +
                "END", "StatusEDeklaracjiEx");
            // Type 40 shows the TAK text and type 8 the NIE text. Because the mandatory filter
            // admits only 8, 17 and 40, the Nie_dotyczy branch is reached only by type 17.
            AddExpression(
                @"CASE " +
                @"WHEN DkN_TypDeklar = 40 THEN '" + L.CIT2ListaDataProvider_CIT2ListaDataProvider_TAK + @"' ELSE " +
                @"CASE WHEN DkN_TypDeklar = 8 THEN '" + L.CIT2ListaDataProvider_CIT2ListaDataProvider_NIE + @"' ELSE '" + L.CIT2ListaDataProvider_CIT2ListaDataProvider_Nie_dotyczy + @"' END " +
                @"END", "Uproszczona");
        }

        protected override string MandatoryFilter
        {
            get { return string.Format("DkN_TypDeklar IN ({0},{1},{2})", 8, 17, 40); }
        }
    }
}
