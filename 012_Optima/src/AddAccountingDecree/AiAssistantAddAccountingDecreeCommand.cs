/*
 * Builds a buffered accounting decree with a single line from four assistant-command parameters,
 * then reports its number, accounts and value through AddAccountingDecreeData2. ExecuteCore first
 * runs the parameter check, which also stores the parsed values in private properties.
 * CreateDocument reads those properties afterwards, so the two must run in that order on the same
 * instance. CreateDocument looks up a journal id for the current period and operator, fills a
 * CDN.Dekrety object and saves the session. It marks the response enabled only after the save.
 */
using System;
using System.Collections.Generic;
using AddAccountingDecreeData;
using AiAssistantCommands;
using AiAssistantParameters;
using CDNBase;
using CommandAttributes;
using Optima.Common;
using Optima.Common.Helpers;
using Optima.Common.Licensing;
using Optima.Common.Logic.AiAssistant;
using SmartAssembly.Attributes;

namespace AddAccountingDecree
{
    [AiAssistantCommand(AiAssistantCommandType.AddAccountingDecree)]
    [DoNotPrune]
    [DoNotPruneType]
    internal class AddAccountingDecreeCommand : LicensedCommandBase<AddAccountingDecreeData2>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds() => new[] { ProcedureId.FinansePasekDekretacjiNowyDokumentMagazynowy };
        public override IReadOnlyCollection<License> Licenses() => new[] { License.FinanceBasic, License.FinanceAdv };

        /// <summary>
        /// True only when the key exists and its value is non-null; an empty string still counts as
        /// present.
        /// </summary>
        private static bool IsParam(IDictionary<string, object> parameters, string key)
        {
            return parameters.ContainsKey(key) && parameters[key] != null;
        }

        /// <summary>
        /// The parameter check sets the enabled flag first. CreateDocument may then overwrite it
        /// with false when no journal is found, or with true after saving.
        /// </summary>
        protected override void ExecuteCore(IDictionary<string, object> parameters, AddAccountingDecreeData2 response)
        {
            bool allParametersPresent = IsAllNeededParamtersPresent(parameters);
            response.IsEnabled(allParametersPresent);
            if (!allParametersPresent)
            {
                return;
            }

            CreateDocument(response);
        }

        /// <summary>
        /// These are set only by IsAllNeededParamtersPresent and read by CreateDocument. When a
        /// parameter is missing they are not reset, so they keep whatever an earlier call on this
        /// instance left.
        /// </summary>
        private string DocumentNumber { get; set; }

        private string KontoWn { get; set; }

        private string KontoMa { get; set; }

        private decimal Kwota { get; set; }

        /// <summary>
        /// Read from configuration on every access, so the two uses inside the query string each
        /// fetch it again.
        /// </summary>
        private int OkresObrachunkowyId => Context.ConfigAccess.GetIntValue("BiezOkresObr");
        private int OperatorID => Context.LoginData.OperatorId;

        private bool IsAllNeededParamtersPresent(IDictionary<string, object> parameters)
        {
            bool present =
                IsParam(parameters, "numer") &&
                IsParam(parameters, "numer_konta_wn") &&
                IsParam(parameters, "numer_konta_ma") &&
                IsParam(parameters, "kwota");
            if (!present)
            {
                return false;
            }

            DocumentNumber = parameters["numer"].ToString();
            KontoWn = parameters["numer_konta_wn"].ToString();
            KontoMa = parameters["numer_konta_ma"].ToString();
            // Commas become dots before conversion, so "125,40" and "125.40" give the same value;
            // ToDecimal decides what happens to text it cannot read.
            Kwota = parameters["kwota"].ToString().Replace(',', '.').ToDecimal();
            return true;
        }

        /// <summary>
        /// Yields the Dzi_dziId of one journal row in the current period that has no DziennikZakazy
        /// entry for the logged-in operator. The id is placed first in the select list. The else
        /// branch selects 0 when no such row exists.
        /// </summary>
        private int AssignedDekretTemplateDefinition()
        {
            return Context.Data.SqlUtils
                .GetSqlInt($@"if exists(select * from cdn.dzienniki where Dzi_OObId = {OkresObrachunkowyId} and dzi_dziid not in(select dzz_dziid from cdn.DziennikZakazy where DzZ_OpeId = {OperatorID}))
                    select Top 1 Dzi_dziId, * from cdn.dzienniki where Dzi_OObId = {OkresObrachunkowyId} and dzi_dziid not in(select dzz_dziid from cdn.DziennikZakazy where DzZ_OpeId = {OperatorID}) 
                    else select 0", false);
        }

        private void CreateDocument(AddAccountingDecreeData2 response)
        {
            using (var sessionClass = Context.OptimaAccess.CreateSession() as AdoSessionClass)
            {
                int assignedAccountingRecordDefinitionId = AssignedDekretTemplateDefinition();

                // A 0 means no usable journal, so the command reports disabled and leaves without
                // saving; the using block still disposes the session.
                if (assignedAccountingRecordDefinitionId == 0)
                {
                    response.IsEnabled(false);
                    return;
                }

                var accountingRecordDefinition = (sessionClass.CreateObject("CDN.Dekrety", null) as CDNBase.ICollection)
                    .AddNew(Type.Missing) as CDNKH.IDekret;

                accountingRecordDefinition.Bufor = 1;


                accountingRecordDefinition.Dokument = DocumentNumber;
                accountingRecordDefinition.TypDekretu = 2;
                accountingRecordDefinition.DziID = assignedAccountingRecordDefinitionId;
                // All three dates come from the machine clock at the moment of creation.
                accountingRecordDefinition.DataDok = DateTime.Now;
                accountingRecordDefinition.DataOpe = DateTime.Now;

                accountingRecordDefinition.DataWys = DateTime.Now;

                // Exactly one element is added, carrying both account symbols and the full value.
                var accountingDefinitionElement = accountingRecordDefinition.Elementy.AddNew(Type.Missing) as CDNKH.IDekretElement;
                accountingDefinitionElement.KontoWNSymbol = KontoWn;
                accountingDefinitionElement.KontoMASymbol = KontoMa;
                accountingDefinitionElement.Kwota = Kwota;
                accountingDefinitionElement.Platnosci = 1;

                sessionClass.Save();
                // Keeps the session object reachable until Save has returned.
                GC.KeepAlive(sessionClass);

                // Read back from the record after Save, so the response reports whatever Dokument
                // holds once saving is done.
                response.DocumentNumber = accountingRecordDefinition.Dokument;

                response.SetDebitAccount(KontoWn);
                response.SetCreditAccount(KontoMa);
                response.SetAmount(Kwota);

                response.IsEnabled(true);
            }
        }
    }
}

namespace AddAccountingDecreeData
{
    /// <summary>
    /// Carries the outcome of the decree command; its setters run only after a successful save, so
    /// on failure the fields stay null or zero.
    /// </summary>
    internal class AddAccountingDecreeData2 : FormattedCommandResult
    {
        private string kontoWn;
        private string kontoMa;
        private decimal kwota;

        public string DocumentNumber { set; get; }

        public string GetDebitAccount()
        {
            return kontoWn;
        }

        public void SetDebitAccount(string value)
        {
            kontoWn = value;
        }

        public string GetCreditAccount()
        {
            return kontoMa;
        }

        public void SetCreditAccount(string value)
        {
            kontoMa = value;
        }

        public decimal GetAmount()
        {
            return kwota;
        }

        public void SetAmount(decimal value)
        {
            kwota = value;
        }

        #region FormattedCommandResult override

        /// <summary>
        /// Returns the values in a fixed order: number, debit account, credit account, amount.
        /// FailureArguments is not overridden here.
        /// </summary>
        protected override object[] SuccessArguments() => new object[]
        {
            DocumentNumber,
            GetDebitAccount(),
            GetCreditAccount(),
            GetAmount()
        };

        #endregion
    }

}
