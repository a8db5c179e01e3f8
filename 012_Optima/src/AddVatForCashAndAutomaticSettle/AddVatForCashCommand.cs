/*
 * Creates a cash-paid VAT register document for a customer found by name, with one line holding
 * the rate and net value taken from the assistant command's parameters. Each missing or unreadable
 * parameter returns early. The customer must match exactly one active row, and the response is
 * enabled only after Save. The document's payment form is loaded from CDN.FormyPlatnosci by name
 * before the line is added.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using AiAssistantCommands;
using CDNBase;
using CommandAttributes;
using ContractorDocument;
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.Logic.AiAssistant;
using SmartAssembly.Attributes;

namespace AddVatForCashAndAutomaticSettle
{
    [AiAssistantCommand(AiAssistantCommandType.AddDocumentVATForCustomerWithPositionForCashAndAutomaticSettle)]
    [DoNotPrune]
    [DoNotPruneType]
    internal class AddVatForCashCommand : LicensedCommandBase<ContractorDocumentArgs>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds() => new[] { ProcedureId.RejestrySprzedazyNowaGotowka };

        private static bool IsParam(IDictionary<string, object> parameters, string key)
        {
            return parameters.ContainsKey(key) && parameters[key] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> parameters, ContractorDocumentArgs response)
        {
            // Starting disabled means every return before Save reports failure.
            response.IsEnabled(false);
            if (!IsParam(parameters, "kontrahent_nazwa"))
                return;
            string kontrhentNazwa = parameters["kontrahent_nazwa"].ToString();
            if (string.IsNullOrEmpty(kontrhentNazwa))
                return;
            if (!IsParam(parameters, "numer_dokumentu"))
                return;
            string numerDokumentu = parameters["numer_dokumentu"].ToString();
            if (string.IsNullOrEmpty(numerDokumentu))
                return;
            if (!IsParam(parameters, "stawka"))
                return;
            // -1 from ConvertStawkaVat means rejected; a rate of 0 is accepted.
            double stawka = ConvertStawkaVat(parameters["stawka"].ToString());
            if (stawka < 0)
                return;
            if (!IsParam(parameters, "kwota"))
                return;
            string netto = parameters["kwota"].ToString();
            if (string.IsNullOrEmpty(netto))
                return;
            decimal nettoDecimal;
            // A comma decimal separator works because it becomes a dot under the invariant
            // culture: "99,90" parses as 99.90.
            if (!decimal.TryParse(netto.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out nettoDecimal))
                return;
            if (!IsParam(parameters, "rejestr"))
                return;
            string rejestr = parameters["rejestr"].ToString();
            if (string.IsNullOrEmpty(rejestr))
                return;

            using (var sessionClass = Context.OptimaAccess.CreateSession() as AdoSessionClass)
            {

                var document = (sessionClass.CreateObject("CDN.RejestryVAT", null) as IAdoCollection)
                    .AddNew(null) as CDNRVAT.IVAT;
                // The lookup runs after the document was added to the collection; returning on
                // null skips Save, so nothing is stored.
                CDNHeal.IKontrahent kontrahent = GetCustomer(kontrhentNazwa, sessionClass);
                if (kontrahent == null)
                    return;
                document.Dokument = numerDokumentu;
                document.Rejestr = rejestr;
                document.Typ = 1;
                document.DataZap = OptimaContext.Instance.OptimaAccess.GlobalVariables.LogicToday;
                document.DataOpe = OptimaContext.Instance.OptimaAccess.GlobalVariables.LogicToday;
                document.DataWys = OptimaContext.Instance.OptimaAccess.GlobalVariables.LogicToday;
                document.Podmiot = (CDNHeal.IPodmiot)kontrahent;
                // The payment form is selected by its exact name in FPl_Nazwa and cast to
                // FormaPlatnosci.
                document.FormaPlatnosci = (OP_KASBOLib.FormaPlatnosci)sessionClass.CreateObject("CDN.FormyPlatnosci", "FPl_Nazwa='gotówka'");
                var positiion = document.Elementy.AddNew(null) as CDNRVAT.IVATElement;
                positiion.Stawka = stawka;
                positiion.Flaga = 2;
                positiion.Netto = nettoDecimal;
                sessionClass.Save();
                response.IsEnabled(true);
                response.kontrahent_nazwa = kontrhentNazwa;
                response.numer_dokumentu = numerDokumentu;
                // The raw parameter text is reported, not nettoDecimal.
                response.kwota = netto;
            }
        }

        /// <summary>
        /// Removes "%" and swaps commas for dots, so "5%" yields 5 and "0,5" yields 0.5. Empty,
        /// unparsable or negative text yields -1.
        /// </summary>
        private double ConvertStawkaVat(string stawkaVat)
        {
            if (string.IsNullOrEmpty(stawkaVat))
                return -1;
            stawkaVat = stawkaVat.Replace("%", "").Replace(',', '.');
            if (double.TryParse(stawkaVat, NumberStyles.Float, CultureInfo.InvariantCulture, out double stawkaDouble))
            {
                if (stawkaDouble < 0) return -1;
            }
            else
                return -1;
            return stawkaDouble;
        }

        /// <summary>
        /// Counts rows with Knt_Nieaktywny = 0 whose Knt_Nazwa1 contains the text, and loads one
        /// only when the count is exactly 1. Apostrophes are doubled so the text stays inside the
        /// SQL literal.
        /// </summary>
        private CDNHeal.Kontrahent GetCustomer(string kontrahentNazwa, CDNBase.AdoSessionClass session)
        {
            string escapedNazwa = kontrahentNazwa.Replace("'", "''");
            string filtr = $"Knt_Nazwa1 LIKE '%{escapedNazwa}%'";
            var licznikKontrahentow = Context.Data.SqlUtils.GetSqlInt("SELECT COUNT(*) FROM cdn.Kontrahenci WHERE Knt_Nieaktywny = 0 AND " + filtr, false);
            if (licznikKontrahentow == 1)
                return (CDNHeal.Kontrahent)session.CreateObject("CDN.Kontrahenci", "Knt_Nieaktywny = 0 AND " + filtr);
            else
                return null;
        }
    }
}
