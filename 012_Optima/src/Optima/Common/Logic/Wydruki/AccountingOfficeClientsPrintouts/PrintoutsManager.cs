/*
 * Checks whether printouts linked to a declaration can run, and runs them. Both entry points first
 * require CanGeneratePrintouts, then ask PrintoutQuery for the printout rows allowed for the
 * declaration. Each row's report is executed to a temporary PDF file. When that file exists,
 * PrintoutDocumentWriter stores it along with the period dates captured while the parameters were
 * built. The declaration type, id and period live in instance fields, which carry one call's state
 * into the per-printout steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Iwd;
using Optima.Common.Logic.Wydruki;
using PrintoutRecords;
using PrintoutQueries;
using DocumentWriting;
using ParameterBuilding;

namespace Optima.Common.Logic.Wydruki.AccountingOfficeClientsPrintouts;

/// <summary>
/// Klasa obsługująca generowanie wydruków dla dokumentów z biura rachunkowego.
/// </summary>
public interface IPrintoutsManager
{
    /// <summary>
    /// Sprawdza czy istnieje wydruk do dokumentu wybranego typu (zainstalowanego w BR).
    /// Nie wykonuje żadnych zmian w bazie, jedynie sprawdza czy istnieje wydruk dla dokumentu.
    /// </summary>
    /// <returns>True jeśli export do dokumentu istnieje, false w p.p.</returns>
    bool AnyPrintoutsForDeclarationAvaliable(int dekType, int dekId);
    /// <summary>
    /// Returns true when at least one printout file was produced and attached.
    /// </summary>
    bool ExecutePrintoutsForDeclaration(int dekType, int dekId);

    /// <summary>
    /// Czyści flagi dla wydruków powiązanych z dokumentem.
    /// </summary>
    void RemovePrintoutFlagFromObdDocuments(int dekType, int dekId);
}
public class PrintoutsManager : PrintoutsBase, IPrintoutsManager
{
    /// <summary>
    /// Declaration type and id from the latest ExecutePrintoutsForDeclaration call. The attach step
    /// reads them from here rather than from parameters.
    /// </summary>
    private int _dekType;
    private int _dekId;
    /// <summary>
    /// Overwritten for every printout by SetupAndPrepareParameters. If a printout row has no DATAOD
    /// or DATADO date, the value is default(DateTime), because each row gets a new builder.
    /// </summary>
    private DateTime _dataOdUstawiona;
    private DateTime _dataDoUstawiona;

    public PrintoutsManager() : base()
    {

    }

    public PrintoutsManager(OptimaContext _optimaContext) : base(_optimaContext)
    {

    }

    /// <summary>
    /// Sprawdza czy istnieje wydruk do dokumentu wybranego typu (zainstalowanego w BR).
    /// Nie wykonuje żadnych zmian w bazie, jedynie sprawdza czy istnieje wydruk dla dokumentu.
    /// </summary>
    public bool AnyPrintoutsForDeclarationAvaliable(int dekType, int dekId)
    {
        // The environment checks run first, so PrintoutQuery, whose constructor reads permission
        // flags, is never created when they fail.
        if (!CanGeneratePrintouts())
        {
            return false;
        }

        var printoutsMetadataQueryService =
            new PrintoutQuery(_optimaContext);
        return printoutsMetadataQueryService.HasAvailablePrintouts(
                dekType,
                dekId);
    }

    public bool ExecutePrintoutsForDeclaration(int dekType, int dekId)
    {
        // Stored before the check, so the fields describe this call even when it returns false.
        _dekType = dekType;
        _dekId = dekId;

        if (!CanGeneratePrintouts())
        {
            return false;
        }

        var printoutsMetadataQueryService =
            new PrintoutQuery(_optimaContext);
        var printouts = printoutsMetadataQueryService.GetPrintoutRecords(dekType, dekId);
        return GenerateAndAttachPrintouts(printouts);
    }

    private bool CanGeneratePrintouts()
    {
        var accountOfficeHelper = new AccountOfficeHelper(_optimaContext);
        // All four conditions must hold. The && chain stops at the first false one and skips the
        // checks after it.
        return
            accountOfficeHelper.IsAccountingOffice
            && accountOfficeHelper.IsOnClientDB
            && IWDHelper.IwdOnServerActivated(_optimaContext)
            && IWDHelper.IsIwdForThisDbConfigured(_optimaContext);
    }

    /// <summary>
    /// Every printout is tried, even after one succeeds. The result is true if any file was
    /// attached, and false for an empty list.
    /// </summary>
    private bool GenerateAndAttachPrintouts(List<PrintoutRecord> printouts)
    {
        bool result = false;
        foreach (var printout in printouts)
        {
            if (CheckConditionsAndExecutePrintout(printout))
            {
                result = true;
            }
        }

        return result;
    }

    private bool CheckConditionsAndExecutePrintout(PrintoutRecord printout)
    {
        // Running the report is what writes the file. A printout that leaves no file at the
        // returned path is skipped and counts as not attached.
        var printoutPath = GetFullPathToRP(printout);
        if (File.Exists(printoutPath))
        {
            var dokAttachService = new PrintoutDocumentWriter(_optimaContext);
            dokAttachService.AddAttachmentToDok(printout, printoutPath, _dataOdUstawiona, _dataDoUstawiona, _dekType, _dekId);
            return true;
        }

        return false;
    }

    private string GetFullPathToRP(PrintoutRecord printout)
    {
        Wydruk wydruk = CreateWydruk(printout);
        Dictionary<string, DynamicVariable> dynamicVariables;
        UrzadzenieWydruku urzadzenie;
        SetupAndPrepareParameters(wydruk, printout, out dynamicVariables, out urzadzenie);
        SetupPreview(wydruk, dynamicVariables, urzadzenie);
        // The path is read from the Wydruk's device parameters after the run.
        return wydruk.Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.Plik;
    }

    private Wydruk CreateWydruk(PrintoutRecord printout)
    {
        return new Wydruk(true, printout.PrintoutId);
    }

    /// <summary>
    /// Besides building the variables, this overwrites the period fields from the builder. It must
    /// therefore run before the attach step for the same printout.
    /// </summary>
    private void SetupAndPrepareParameters(Wydruk wydruk, PrintoutRecord printoutRow, out Dictionary<string, DynamicVariable> dynamicVariables, out UrzadzenieWydruku urzadzenie)
    {
        wydruk.FiltrAplikacji = printoutRow.AppFilter;
        wydruk.ExportToAccountingOffice = true;
        var printotParametersPreparer = new PrintoutParameterBuilder();
        dynamicVariables = printotParametersPreparer.BuildParameters(_dekId, printoutRow);
        _dataOdUstawiona = printotParametersPreparer.PeriodFrom;
        _dataDoUstawiona = printotParametersPreparer.PeriodTo;

        urzadzenie = GetUrzadzenieWydruku(printoutRow.FileName);
    }

    /// <summary>
    /// Configures PDF export into the temporary directory, under the file name from the printout
    /// row.
    /// </summary>
    private UrzadzenieWydruku GetUrzadzenieWydruku(string nazwa)
    {
        return new UrzadzenieWydruku(
            UrzadzenieWydrukuTyp.PlikEksp,
            new UrzadzenieWydrukuParametry(
                new UrzadzenieWydrukuParametryPlikuEksp
                {
                    Format = UrzadzenieWydrukuFormatEksportu.PortableDocFormat,
                    TypKatalogu = UrzadzenieWydrukuTypKataloguEksp.Tymczasowy,
                    NazwaPliku = nazwa
                }));
    }

    /// <summary>
    /// Runs the printout with the prepared device and variables, which is the step that produces
    /// the export file.
    /// </summary>
    private void SetupPreview(Wydruk wydruk, Dictionary<string, DynamicVariable> dynamicVariables, UrzadzenieWydruku urzadzenie)
    {
        wydruk.Wykonaj(urzadzenie, dynamicVariables);
    }

    /// <summary>
    /// Czyści flagi dla wydruków powiązanych z dokumentem.
    /// </summary>
    public void RemovePrintoutFlagFromObdDocuments(int dekType, int dekId)
    {
        // Goes straight to ClearPrintoutFlags, without the environment checks the other two
        // operations apply.
        var dokAttachService = new PrintoutDocumentWriter(_optimaContext);
        dokAttachService.ClearPrintoutFlags(dekType, dekId);
    }
}
