/*
 * Builds the list query that reads company databases from CDN.Bazy, keyed on Baz_BazId, with name,
 * description, status and availability columns plus two size expressions. If operatorId is above
 * zero, both sizes become -1 for databases listed for that operator in CDN.BazZakazy. Otherwise
 * the raw size columns are returned. Baz_Nazwa and Baz_Nieaktywna are always added to the required
 * fields.
 */
using System.Collections.Generic;
using Optima.Common.DataAccess.Helper;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Main
{
    /// <summary>
    /// Klasa służy do odczytywania listy baz firmowych dostępnych dla danego operatora.
    /// </summary>
    public class BazListaDataProvider : ListDataProviderBase
    {
        /// <summary>
        /// Tworzy obiekt klasy BazListaDataProvider.
        /// </summary>
        /// <param name="dataContext">Dostawca danych.</param>
        /// <param name="operatorId">Identyfikator operatora.</param>
        public BazListaDataProvider(IDataContext dataContext, int operatorId = 0): base(dataContext, true)
        {
            this.KeyField = "Baz_BazId";

            AddFields("Baz_Nazwa", "Baz_Opis", "Baz_Nieaktywna", "Baz_Dostep", "Baz_DostepnaWPM", 
                        "Baz_DostepnaWBIP", "Baz_DostepnaWPPK");

            // Example: operatorId 5 gives a CASE that returns -1 for every Baz_BazId found in
            // CDN.BazZakazy with BZa_OpeID = 5. The id is an int, so its digits are written
            // straight into the SQL text.
            string rozmiarExpr = (operatorId > 0) 
                ? $"CASE WHEN Baz_BazId IN (SELECT BZa_BazID FROM CDN.BazZakazy WHERE BZa_OpeID = {operatorId}) THEN -1 ELSE Baz_RozmiarBazy END"
                : "Baz_RozmiarBazy";
            AddExpression(rozmiarExpr, "Rozmiar");

            string rozmiarBinExpr = (operatorId > 0)
                ? $"CASE WHEN Baz_BazId IN (SELECT BZa_BazID FROM CDN.BazZakazy WHERE BZa_OpeID = {operatorId}) THEN -1 ELSE Baz_RozmiarDanychBin END"
                : "Baz_RozmiarDanychBin";
            AddExpression(rozmiarBinExpr, "RozmiarDanychBin");
        }

        protected override string From
        {
            get { return "CDN.Bazy A"; }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);

            // AddIfNotContains keeps the caller's list free of duplicates when it already asks for
            // these columns.
            fields.AddIfNotContains("Baz_Nazwa");
            fields.AddIfNotContains("Baz_Nieaktywna");
        }
    }
}
