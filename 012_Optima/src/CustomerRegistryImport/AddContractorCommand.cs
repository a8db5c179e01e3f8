/*
 * Creates a new contractor for a tax number passed as the "nip" parameter, but only when no
 * customer with that number already exists. ExecuteCore opens a session, adds a blank contractor
 * and asks the GUS import handler for data. The handler's ImportFinished event stores that data in
 * the gusInfo field, and SetContractorData copies it into the record before the session is saved.
 * The result is enabled only after a successful save; each early exit disables it.
 */
using System;
using System.Collections.Generic;
using CDNBase;
using CDNHeal;
using SmartAssembly.Attributes;
using Optima.Common;
using Optima.Common.Helpers;
using Optima.Common.Logic.AiAssistant;
using Optima.Common.Logic.Helpers.Customer;
using Optima.Common.Logic.Helpers;
using CommandAttributes;
using AiAssistantCommands;
using TaxIdModels;
using Sales.Integration;

namespace CustomerRegistryImport
{
[AiAssistantCommand(AiAssistantCommandType.AddContractor)]
[DoNotPrune]
[DoNotPruneType]
internal class AddContractorCommand : LicensedCommandBase<TaxIdInput>
{
private dynamic gusInfo;
private CustomerGusImportHandler customerGusImportHandler;
private CustomerVatStatusChecker customerVatStatusChecker;

public override IReadOnlyCollection<ProcedureId> ProcedureIds()
{
    return new[] { ProcedureId.ContractorsList };
}

/// <summary>
/// True only when the key is present and its value is non-null, so an empty string still passes.
/// </summary>
private static bool CheckHasValue(IDictionary<string, object> parameters, string key)
{
return parameters.ContainsKey(key) && parameters[key] != null;
}

protected override void ExecuteCore(IDictionary<string, object> parameters, TaxIdInput result)
{
    if (!CheckHasValue(parameters, "nip"))
    {
        result.IsEnabled(false);
        return;
    }

    result.NIP = parameters["nip"].ToString();

    var contractorManagementLogic = new SalesDataAccess(Context);
    // A nonzero id is treated as an existing customer, so no duplicate is added and the result is
    // disabled.
    var success = contractorManagementLogic.GetCustomerIdByNip(result.NIP);
    if (success != 0)
    {
        result.IsEnabled(false);
        return;
    }

    using (var session = Context.OptimaAccess.CreateSession() as AdoSessionClass)
    {
        // The added contractor is persisted only by session.Save below, and every early return
        // skips that call.
        var collection = (IKontrahent)((ICollection)session.CreateObject("CDN.Kontrahenci")).AddNew();

        // The handler is created on first use and reused by later runs of this instance.
        if (customerGusImportHandler == null)
        {
            customerGusImportHandler = new CustomerGusImportHandler(Context.Data, Context.LoginData.Login);
        }
        if (customerGusImportHandler != null)
        {
            // Cleared so that data from an earlier run is never applied; ImportFinished fills it
            // again.
            gusInfo = null;
            customerGusImportHandler.ImportFinished += ImportFinished;
            try
            {
                var errorMsg = string.Empty;
                // A false return undoes the subscription and disables the result, leaving the new
                // contractor unsaved.
                if (!customerGusImportHandler.ImportData(result.NIP, out errorMsg))
                {
                    customerGusImportHandler.ImportFinished -= ImportFinished;
                    result.IsEnabled(false);
                    return;
                }
            }
            catch
            {
                result.IsEnabled(false);
                return;
            }
        }

        SetContractorData(collection);

        // An empty acronym falls back to the tax number, which comes from GUS data when import
        // data arrived.
        if (collection.Akronim == "")
        {
            collection.Akronim = collection.Nip;
        }

        session.Save();

        result.NIP = collection.Nip;

        result.IsEnabled(true);
    }
}

/// <summary>
/// Unsubscribes first so one import delivers its data only once, then keeps the payload for
/// SetContractorData.
/// </summary>
private void ImportFinished(object sender, CustomerGusImportFinishedEventArgs e)
{
    customerGusImportHandler.ImportFinished -= ImportFinished;
    gusInfo = e.KontrahentData;
}

private void SetContractorData(IKontrahent kontrahent)
{
    // Without import data no field is set here, and the record keeps whatever values it was
    // created with.
    if (gusInfo != null)
    {
        var customerInfo = string.Empty;
        string nazwa1, nazwa2, nazwa3;

        NameSplitter.Split(gusInfo.Nazwa, 50, 50, out nazwa1, out nazwa2, out nazwa3);

        // Spaces are removed and the result is matched case-insensitively against the configured
        // list; no match gives an empty string.
        customerInfo = gusInfo.Wojewodztwo.Replace(" ", string.Empty);
        var Wojewodztwo = Context.ConfigService.Wojewodztwa.Find<string>(w => w.Equals(customerInfo, StringComparison.CurrentCultureIgnoreCase)) ?? string.Empty;

        customerInfo = gusInfo.NrNieruchomosci;
        string nrDomu = gusInfo.NrLokalu;
        // Both values are passed by ref and may be rewritten; they are used only in the else
        // branch below as NrDomu and NrLokalu.
        PostAddressHelper.ConvertHouseNumber(ref customerInfo, ref nrDomu);

        kontrahent.Nip = gusInfo.Nip;
        kontrahent.Regon = gusInfo.Regon;
        kontrahent.Nazwa1 = nazwa1;
        kontrahent.Nazwa2 = nazwa2;
        kontrahent.Nazwa3 = nazwa3;

        kontrahent.Adres.Kraj = "Polska";
        kontrahent.KrajISO = "PL";

        kontrahent.Adres.Wojewodztwo = Wojewodztwo;
        kontrahent.Adres.Powiat = gusInfo.Powiat;
        kontrahent.Adres.Miasto = gusInfo.Miejscowosc;
        // When OOddzialowa is set, the full Ulica value is written and the house and unit numbers
        // are not set separately.
        if (Context.ConfigAccess.OOddzialowa)
            kontrahent.Adres.Ulica = gusInfo.Ulica;
        else
        {
            kontrahent.Adres.Ulica = gusInfo.UlicaBezNr;

            kontrahent.Adres.NrDomu = customerInfo;
            kontrahent.Adres.NrLokalu = nrDomu;
        }
        kontrahent.Adres.KodPocztowyZKreska = gusInfo.KodPocztowy;
        kontrahent.Adres.Poczta = gusInfo.Poczta;

        // Contact fields are filled only when the record's value is empty and GUS supplies a
        // non-empty one.
        if (string.IsNullOrEmpty(kontrahent.Telefon) && !string.IsNullOrEmpty(gusInfo.Telefon))
            kontrahent.Telefon = gusInfo.Telefon;

        if (string.IsNullOrEmpty(kontrahent.Fax) && !string.IsNullOrEmpty(gusInfo.Fax))
            kontrahent.Fax = gusInfo.Fax;

        if (string.IsNullOrEmpty(kontrahent.Email) && !string.IsNullOrEmpty(gusInfo.EMail))
            kontrahent.Email = gusInfo.EMail;

        if (string.IsNullOrEmpty(kontrahent.URL) && !string.IsNullOrEmpty(gusInfo.Url))
            kontrahent.URL = gusInfo.Url;

        if (customerVatStatusChecker == null)
        {
            customerVatStatusChecker = new CustomerVatStatusChecker(Context.Data, Context.LoginData.Login);
        }

        var maybeVATPayerInfo = string.Empty;
        // Yes maps to 1, No and Free map to 0, and any other status also defaults to 1.
        var status = customerVatStatusChecker.GetStatusFromService(kontrahent, out maybeVATPayerInfo, false);

        switch (status)
        {
            case ActiveVATPayerCheckResult.Yes:
                kontrahent.PodatekVAT = 1;
                break;
            case ActiveVATPayerCheckResult.No:
            case ActiveVATPayerCheckResult.Free:
                kontrahent.PodatekVAT = 0;
                break;
            default:
                kontrahent.PodatekVAT = 1;
                break;
        }
    }
}
}
}
