using System;
using System.Collections.Generic;

namespace Optima.Common.DataAccess.Slowniki
{
    /// <summary>
    /// Provider dla okna listy atrybutów definiowanych.
    /// </summary>
    /// <seealso cref="Optima.Common.DataAccess.Slowniki.ListDataProviderBase" />
    public class AtrListaDataProvider : ListDataProviderBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AtrListaDataProvider"/> class.
        /// </summary>
        /// <param name="dataContext">The data context.</param>
        public AtrListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            // Every column added below must exist in CDN.DefAtrybuty, since the key and fields are
            // selected from that table alone.
            KeyField = "DeA_DeAId";
            AddFields("DeA_Kod", "DeA_Nazwa", "DeA_Nieaktywny");
            // ISNULL maps a NULL flag to 0, so a missing value shows as 'Nie' rather than an empty
            // cell; any non-zero value shows 'Tak'.
            AddExpression("CASE WHEN ISNULL(DeA_CzyKopiowacFA, 0) = 0 THEN 'Nie' ELSE 'Tak' END", "DeA_CzyKopiowacFATakNie");
            AddExpression("CASE WHEN ISNULL(DeA_CzyPrzenosic, 0) = 0 THEN 'Nie' ELSE 'Tak' END", "DeA_CzyPrzenosicTakNie");
            AddExpression("CASE WHEN ISNULL(DeA_CzyDrukowac, 0) = 0 THEN 'Nie' ELSE 'Tak' END", "DeA_CzyDrukowacTakNie");
            AddExpression("CASE WHEN ISNULL(DeA_CzyKopiowacDoVAT, 0) = 0 THEN 'Nie' ELSE 'Tak' END", "DeA_CzyKopiowacDoVATTakNie");
            AddExpression("CASE WHEN ISNULL(DeA_CzyPrzenosicNaDostawy, 0) = 0 THEN 'Nie' ELSE 'Tak' END", "DeA_CzyPrzenosicNaDostawyTakNie");
            AddExpression("CASE WHEN ISNULL(DeA_CzyObowiazkowyDostawy, 0) = 0 THEN 'Nie' ELSE 'Tak' END", "DeA_CzyObowiazkowyDostawyTakNie");
            AddExpression("CASE WHEN ISNULL(DeA_ESklep, 0) = 0 THEN 'Nie' ELSE 'Tak' END", "DeA_ESklepTakNie");
            AddExpression("CASE WHEN ISNULL(DeA_Zalezny, 0) = 0 THEN 'Nie' ELSE 'Tak' END", "DeA_ZaleznyTakNie");
            AddExpression("CASE WHEN ISNULL(DeA_JPKDostepnyFA, 0) = 0 THEN 'Nie' ELSE 'Tak' END", "DeA_JPKDostepnyFATakNie");
            AddExpression("CASE WHEN ISNULL(DeA_JPKDostepnyVAT, 0) = 0 THEN 'Nie' ELSE 'Tak' END", "DeA_JPKDostepnyVATTakNie");
            AddExpression("CASE WHEN ISNULL(DeA_JPKDostepnyFAVAT, 0) = 0 THEN 'Nie' ELSE 'Tak' END", "DeA_JPKDostepnyFAVATTakNie");
        }

        /// <summary>
        /// Metoda zwaraca klauzulę FROM dla zapytania pobierającego dane.
        /// </summary>
        /// <value>FROM </value>
        /// <remarks>Wymagana do przygotowania zapytania, które zwraca listę dostępnych rekordów.</remarks>
        protected override string From => "CDN.DefAtrybuty A";

        /// <summary>
        /// Metoda umożliwia dodanie do listy wymaganych do odczytu pól dla zdefiniowanych w metadanych zapytaniach obliczeniowych <see cref="AttributeList"/>
        /// </summary>
        /// <param name="fields">pola zdefiniowane na podstawie columndataindex odczytane z metadanych. Pola do modyfikacji.</param>
        /// <remarks>Umożliwia dodanie do listy wymaganych do odczytu pól dla zdefiniowanych w metadanych zapytaniach obliczeniowych.</remarks>
        /// <exception cref="System.ArgumentNullException">parameter <paramref name="fields"/> cannot be null.</exception>
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            // Code and inactive flag are always read, even when no visible column needs them; Add
            // does not check for duplicates here.
            base.UpdateRequiredFields(fields);
            fields.Add("DeA_Kod");
            fields.Add("DeA_Nieaktywny");
        }
    }
}
