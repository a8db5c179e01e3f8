/*
 * Lists trade documents of type 309 from CDN.TraNag. They are left-joined to categories,
 * warehouses and three CDN.PodmiotyView aliases: Pod, Odb and Oddzial. The constructor flag
 * czyOddzialowa decides once whether the receiver code, name and address columns come from the
 * Oddzial join or from Odb and the document's own columns. Summaries count only non-cancelled
 * documents through a fixed summary filter. The currency column is not added by the constructor: a
 * caller sets SystemCurrencySymbol and then calls UpdateExpression, which registers it inside a
 * schema update.
 */
using Optima.Common.Helpers;
using System.Collections.Generic;

namespace Optima.Common.DataAccess.Handel
{
    #region Class ZDListaDataProvider

    /// <summary>
    /// Provider listy dokumentów ZD
    /// </summary>
    public class ZDListaDataProvider : HaMagListaDataProvider
    {
        /// <summary>
        /// Public field, set to an empty string in the constructor. Its value is read only when
        /// UpdateExpression runs and is embedded into the SQL text, so later changes need another
        /// UpdateExpression call.
        /// </summary>
        public string SystemCurrencySymbol;
        /// <summary>
        /// Returned by the DefaultSorting override: number string, then number, then cancelled
        /// flag.
        /// </summary>
        private readonly string[] _defaultSorting = {
                                                        "TrN_NumerString",
                                                        "TrN_NumerNr",
                                                        "TrN_Anulowany"
                                                    };

        /// <summary>
        /// Summaries include only rows with Trn_Anulowany = 0. The array names Trn_Anulowany, the
        /// column that condition reads.
        /// </summary>
        private readonly SummaryFilter _summaryFilter =
            new SummaryFilter("Trn_Anulowany = 0", new[] { "Trn_Anulowany" });

        #region Constructors
        
        public ZDListaDataProvider(IDataContext dataContext, bool czyOddzialowa)
            : base(dataContext)
        {
            SystemCurrencySymbol = string.Empty;
            KeyField = "TrN_TrNId";

            AddFields(new[]
                          {
                              "TRN_Numerpelny",
                              "TRN_Dataope",
                              "TRN_DataWys",
                              "TRN_Podnazwa1",
                              "TRN_Podnazwa2",
                              "TRN_Podnazwa3",
                              "TRN_Odbnazwa1",
                              "TRN_Odbnazwa2",
                              "TRN_Odbnazwa3",
                              "TRN_Opis",
                              "TRN_Bufor",
                              "TRN_Vanid",
                              "TRN_Fiskalna",
                              "TrN_ZwrID",
                              "TrN_ZwroconoCalaIlosc",
                              "TRN_Rodzaj",
                              "TRN_Dekid",
                              "TRN_TS_Export",
                              "TRN_Razemnetto",
                              "TRN_Razembrutto",
                              "TRN_Waluta",
                              "TRN_Razemvat",
                              "TRN_Razemnettowal",
                              "TRN_Razemvatwal",
                              "TRN_Razembruttowal",
                              "TRN_Typdokumentu",
                              "TRN_Datadok",
                              "TRN_Numerstring",
                              "TRN_Numernr",
                              "TRN_Anulowany",
                              "TrN_StatusInt",
                              "TRN_Podid",
                              "TRN_Podmiottyp",
                              "TRN_Katid",
                              "TRN_Magzrdid",
                              "KAT_Kodszczegol",
                              "MAG_Symbol",
                              "TrN_TS_Wydr",
                              "TrN_TS_EMail",
                              "TrN_TS_Zatw",
                              "TrN_PodNipE",
                              "TrN_PodNipKraj"
                          });

            // Pod is the join on TrN_PodId and Trn_PodmiotTyp defined in From; a missing match
            // gives NULL.
            AddExpression("Pod.Pod_Kod", "Knt_PodKod");
            //Jeśli w fakturze zostały użyte nazwy z kartoteki pozostają dane okopiowane
            AddExpression("case when TrN_OpeWydrNazwisko = '' then TrN_OpeWydrKod else TrN_OpeWydrNazwisko end", "TrN_OpeWydrNazwisko");
            // Same fallback as the line above, for the approving operator and, on the next line,
            // the e-mail operator: an empty stored surname shows the operator code instead.
            AddExpression("case when TrN_OpeZatwNazwisko = '' then TrN_OpeZatwKod else TrN_OpeZatwNazwisko end", "TrN_OpeZatwNazwisko");
            AddExpression("case when TrN_OpeEMailNazwisko = '' then TrN_OpeEMailKod else TrN_OpeEMailNazwisko end", "TrN_OpeEMailNazwisko");
           
            // SPACE(SIGN(LEN(x))) adds one space only before a non-empty part. Parts 'A', '' and
            // 'C' give 'A' + '' + '' + ' ' + 'C' = 'A C', with no double space.
            AddExpression(@"Trn_PodNazwa1 + SPACE(SIGN(LEN(Trn_PodNazwa2))) + Trn_PodNazwa2 + SPACE(SIGN(LEN(Trn_PodNazwa3))) + Trn_PodNazwa3", "TRN_PodNazwa");
            // In branch mode, a NULL or 0 TrN_OdbDocId gives an empty code; otherwise the Oddzial
            // code is used. Without the flag, Odb.Pod_Kod is used, which is NULL when the join
            // finds no row.
            AddExpression(czyOddzialowa
                ? "case when ISNULL(TrN_OdbDocId,0) = 0 then '' else Oddzial.Pod_Kod end"
                : "Odb.Pod_Kod", "Knt_OdbKod");
            // The branch variant joins the three Oddzial name parts with the same single-space
            // rule. It yields an empty string when no branch id is stored. The other variant uses
            // the document's own Trn_OdbNazwa columns.
            AddExpression(czyOddzialowa
                ? @"case when ISNULL(TrN_OdbDocId,0) = 0 then '' else 
                                            Oddzial.Pod_Nazwa1 + SPACE(SIGN(LEN(Oddzial.Pod_Nazwa2))) + Oddzial.Pod_Nazwa2 + SPACE(SIGN(LEN(Oddzial.Pod_Nazwa3))) + Oddzial.Pod_Nazwa3 end"
                : @"Trn_OdbNazwa1 + SPACE(SIGN(LEN(Trn_OdbNazwa2))) + Trn_OdbNazwa2 + SPACE(SIGN(LEN(Trn_OdbNazwa3))) + Trn_OdbNazwa3", "TRN_OdbNazwa");
            // These three columns keep the same aliases in both modes. In branch mode they come
            // from Oddzial and are empty without a branch id; otherwise they repeat the document's
            // own TRN_Pod columns.
            AddExpression(czyOddzialowa ? "case when ISNULL(TrN_OdbDocId,0) = 0 then '' else Oddzial.Pod_Miasto end" : "TRN_Podmiasto", "TRN_Podmiasto");
            AddExpression(czyOddzialowa ? "case when ISNULL(TrN_OdbDocId,0) = 0 then '' else Oddzial.Pod_Ulica end" : "TRN_PodUlica", "TRN_PodUlica");
            AddExpression(czyOddzialowa ? "case when ISNULL(TrN_OdbDocId,0) = 0 then '' else Oddzial.Pod_Adres2 end" : "TRN_PodAdres2","TRN_PodAdres2");
            // Dashes are stripped from the stored number: '123-456-78' gives '12345678'.
            AddExpression("REPLACE(TrN_PodNipE, '-', '')", "TrN_PodNip");
        }

		#endregion

        #region Protected methods

        protected override string From
        {
            get
            {
                // Each PodmiotyView join matches both the id and the type column, so an id alone
                // cannot pick a row. Every join is a left join, so documents with missing
                // references still appear with NULL columns.
                return @"CDN.TraNag A
                    LEFT OUTER JOIN CDN.Kategorie B ON B.KAT_Katid = A.TRN_Katid 
                    LEFT OUTER JOIN CDN.Magazyny C ON C.MAG_Magid = A.TRN_Magzrdid
                    LEFT OUTER JOIN CDN.PodmiotyView Pod ON Pod.Pod_PodId = A.TrN_PodId AND A.Trn_PodmiotTyp = Pod.Pod_PodmiotTyp
                    LEFT OUTER JOIN CDN.PodmiotyView Odb ON Odb.Pod_PodId = A.TrN_OdbId AND A.Trn_OdbiorcaTyp = Odb.Pod_PodmiotTyp
                    LEFT OUTER JOIN CDN.PodmiotyView Oddzial ON Oddzial.Pod_PodId = A.TrN_OdbDocId AND A.Trn_OdbiorcaDocTyp = Oddzial.Pod_PodmiotTyp";
            }
        }

		protected override string MandatoryFilter
        {
            get {return "TrN_TypDokumentu = 309"; }
        }

        protected override string[] DefaultSorting
        {
            get { return _defaultSorting; }
        }

        protected override SummaryFilter SummaryFilter
        {
            get
            {
                return _summaryFilter;
            }
        }

        /// <summary>
        /// Adds the status, numbering, export and total fields the list needs even when their
        /// columns are hidden. AddIfNotContains keeps the list free of duplicates.
        /// </summary>
        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("TrN_ZwrID");
            fields.AddIfNotContains("TrN_Rodzaj");
            fields.AddIfNotContains("TrN_Bufor");
            fields.AddIfNotContains("TrN_VaNId");
            fields.AddIfNotContains("TrN_DekId");
            fields.AddIfNotContains("TrN_TS_Export");
            fields.AddIfNotContains("TrN_RazemNetto");
            fields.AddIfNotContains("TrN_Anulowany");
            fields.AddIfNotContains("TrN_NumerNr");
            fields.AddIfNotContains("TrN_NumerString");
            fields.AddIfNotContains("TrN_StatusInt");
            fields.AddIfNotContains("TrN_ZwroconoCalaIlosc");
            fields.AddIfNotContains("TrN_DataWys");
        }

        #endregion

        private void AddExpressionWaluta()
        {
            // A NULL or empty TrN_Waluta is replaced by SystemCurrencySymbol. That symbol is
            // turned into an SQL literal by FieldValueConverter at the moment this method runs.
            AddExpression(string.Format("CASE WHEN ISNULL(TrN_Waluta, '') = '' THEN {0} ELSE TrN_Waluta END",
                DataContext.FieldValueConverter.ConvertValue(SystemCurrencySymbol, false)), "TrN_Waluta");
        }

        /// <summary>
        /// Call after setting SystemCurrencySymbol. Each call registers the TrN_Waluta expression
        /// again with the current symbol, inside a BeginSchemaUpdate/EndSchemaUpdate pair.
        /// </summary>
        public void UpdateExpression()
        {
            BeginSchemaUpdate();
            AddExpressionWaluta();
            EndSchemaUpdate(false);
        }
         
    }
	   #endregion
}
