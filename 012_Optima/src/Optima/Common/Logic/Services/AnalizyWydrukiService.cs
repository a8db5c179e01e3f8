/*
 * Builds the named dynamic variables that printouts, analyses and filters read, evaluates filter
 * conditions against them, and provides static helpers for launching programs, waiting on, writing
 * or deleting files, and appending PDFs. LadujZmienneDynamiczneGlobalne fills a caller-owned
 * dictionary keyed by upper-cased names and calls LadujZmienneDynamicznePieczatkiFirmy for the
 * company stamp; a later write to a name replaces an earlier one. EwaluujWarunek parses a
 * condition, resolves its parameters from that dictionary, from stored settings or from other
 * parameters, and computes a boolean. Each constructor call sets a static flag that changes how
 * the static UruchomProgram starts processes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Pdf;
using log4net;
using Optima.Common;
using Optima.Common.Helpers;
using Optima.Common.Licensing;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Properties;
using Optima.Common.Logic.Wydruki;


namespace Optima.Common.Logic.Services
{
    /// <summary>
    /// Instance members read login, configuration, licence, version and global data through the
    /// context. Static members never touch the context and work on their arguments, the file
    /// system, processes and the shared static flag.
    /// </summary>
    public class AnalizyWydrukiService
    {
        /// <summary>
        /// Source of every login, configuration, licence and global value the instance methods
        /// read; it is set once in the constructor.
        /// </summary>
        private readonly OptimaContext context;
        /// <summary>
        /// Static, so all instances share it, and the static UruchomProgram reads it. Each
        /// constructor call overwrites it with that login's CIV value, and it stays false until the
        /// first instance is created.
        /// </summary>
        private static bool bAutomatyczniePrzypiszacProgramDoPlikuXml;
        /// <summary>
        /// Used by the static members to trace launches through a virtualization handler and to
        /// record failed deletions.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(AnalizyWydrukiService));

        /// <summary>
        /// Besides storing the context, copies the login's CIV flag into the static field. When
        /// that flag is true, UruchomProgram starts ordinary programs with UseShellExecute false.
        /// </summary>
        public AnalizyWydrukiService(OptimaContext _context)
        {
            this.context = _context;
            bAutomatyczniePrzypiszacProgramDoPlikuXml = context.LoginData.CIV;
        }

        // pobiera nazwę procedury dostępnej z podanego Id procedury
        public string PobierzNazweProcedury(int procID)
        {
            // Ids of zero or below count as no procedure and give an empty name without consulting
            // the procedure manager.
            if (procID <= 0)
                return string.Empty;
            return context.ProcedureInfoManager.GetProcedure((ProcedureId)procID).UiName;
        }

        // pobiera nazwę kontekstu dostępnego we wskazanej procedurze
        public string PobierzNazweKontekstu(int procedureID, int contextID)
        {
            // An unknown procedure (null result) or a context id of zero or below gives an empty
            // string. If several contexts share the id, the first one's UiName is used; no match
            // falls back to an empty string through the null-coalescing operator.
            ProcedureInfo proc = context.ProcedureInfoManager.GetProcedure((ProcedureId)procedureID);
            if (proc != null)
            {
                if (contextID > 0)
                {
                    return proc.Contexts.Where(c => c.ContextId == contextID).Select(c => c.UiName).FirstOrDefault() ?? string.Empty;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Fills the caller's dictionary with global variables grouped by
        /// DynamicVariableValueRange: application, operator and workstation, modules, server and
        /// database, company stamp, accounting and payroll settings, and printout-only values.
        /// Every write goes through DodajDaneZmiennejDynamicznej or its configuration variant, so
        /// keys are upper-case and a repeated name replaces the earlier entry. Some groups are
        /// added only when login information and a firm are present, and some only in the Printouts
        /// context. _zrodloDanychFirmy is passed on to choose between the firm stamp and the
        /// local-government unit stamp.
        /// </summary>
        public void LadujZmienneDynamiczneGlobalne(IDictionary<string, DynamicVariable> zmienneDynamiczne, DynamicVariableContext dynamicVariableContext,
            Wydruki.ZrodloDanychFirmyDlaWydrukow _zrodloDanychFirmy = Wydruki.ZrodloDanychFirmyDlaWydrukow.PieczatkaFirmy)
        {
            // CDN_WalutaSys and CIV are the only variables written with the plain Global range;
            // the others use narrower ranges.
            DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_WalutaSys", context.OptimaAccess.SystemCurrencySymbol,
                DynamicVariableValueType.Text, DynamicVariableValueRange.Global);

            // CDN_Aplikacja holds the product name and version, plus key or demo status when CIV
            // is zero, as composed by PobierzInformacjePoProgramie.
            DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_Aplikacja", PobierzInformacjePoProgramie(),
                DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalApp);

            // CDN_AplikacjaNazwa repeats only the product name. CDN_AplikacjaTyp gives the variant
            // code from PobierzWariantOptimy, which is empty when no ERP flag is set.
            DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_AplikacjaNazwa", PobierzNazweOptimy(),
                DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalApp);
            DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_AplikacjaTyp", PobierzWariantOptimy(),
                DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalApp);

            // One operator id is written under OperatorID, CDN_OperatorID and OperatorGidNumer and
            // is also reused for StanowiskoID and StanowiskoGidNumer, so all five carry the same
            // number.
            int operatorID = context.LoginData.OperatorId;
            DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "OperatorID", operatorID,
                DynamicVariableValueType.IntegerNumber, DynamicVariableValueRange.GlobalLogon);
            DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_OperatorID", operatorID,
                DynamicVariableValueType.IntegerNumber, DynamicVariableValueRange.GlobalLogon);
            // Without login info there is no OperatorKod entry at all, not an empty one.
            // CDN_Operator additionally requires the Printouts context.
            if (context.OptimaAccess.LoginInfo != null)
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "OperatorKod", context.OptimaAccess.LoginInfo.OperatorParam.Akronim,
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalLogon);
            if ((dynamicVariableContext == DynamicVariableContext.Printouts) && (context.OptimaAccess.LoginInfo != null))
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_Operator", context.OptimaAccess.LoginInfo.OperatorParam.Nazwisko,
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalLogon);
            DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "OperatorGidNumer", operatorID,
                DynamicVariableValueType.IntegerNumber, DynamicVariableValueRange.GlobalLogon);

            DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "StanowiskoID", operatorID,
                DynamicVariableValueType.IntegerNumber, DynamicVariableValueRange.GlobalLogon);
            DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "StanowiskoKod", "-N/A-",
                DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalLogon);
            DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "StanowiskoGidNumer", operatorID,
                DynamicVariableValueType.IntegerNumber, DynamicVariableValueRange.GlobalLogon);

            // Joins the short alias of each current module with commas; for example, Analizy and
            // Faktury give ANL,FA. A module unknown to ModulToNazwaAliasu maps to an empty alias.
            // In the middle of the list it leaves an empty slot (Analizy, unknown, Faktury gives
            // ANL,,FA). At the start it keeps the string empty, so the next alias gets no leading
            // comma.
            string modulyUzytkownika = string.Empty;
            foreach (Module m in context.LoginData.CurrentModules)
            {
                if (modulyUzytkownika.Length > 0)
                    modulyUzytkownika += "," + ModulToNazwaAliasu(m.ToString());
                else
                    modulyUzytkownika = ModulToNazwaAliasu(m.ToString());
            }
            DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "Moduly", modulyUzytkownika,
                DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalLogon);

            DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_Serwer", context.LoginData.ServerName,
                DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalDB);
            // CDN_Baza is set in both branches: the firm's database name when a firm is logged in,
            // otherwise an empty string.
            if ((context.OptimaAccess.LoginInfo != null) && (context.OptimaAccess.LoginInfo.Firm != null))
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_Baza", context.OptimaAccess.LoginInfo.Firm.Database,
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalDB);
            else
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_Baza", "", DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalDB);

            // Delegates the company stamp variables. That method applies its own Printouts and
            // firm checks, except for CDN_DaneJednSamoGlb, which it adds whenever configuration
            // access exists.
            LadujZmienneDynamicznePieczatkiFirmy(zmienneDynamiczne, dynamicVariableContext, _zrodloDanychFirmy);

            if ((dynamicVariableContext == DynamicVariableContext.Printouts) && (context.OptimaAccess.LoginInfo != null) && (context.OptimaAccess.LoginInfo.Firm != null))
            {
                // pieczatki - na wydrukach nie korzystamy z pieczątek poza ERP configowych w celu
                // 1) poprawnego ustalenia domyślnej pieczątki firmy na nowo wstawianych wydrukach
                // 2) zapewnienia spójności wyświetlania nazw i danych ze zmiennych CDN_Firma*** pomiędzy modułami/ERP configowymi 
                DodajDaneZmiennejDynamicznejZKonfiguracji(zmienneDynamiczne, "CDN_Firma1", "FirmaNazwaPelna",
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalFirmStempel);
                DodajDaneZmiennejDynamicznejZKonfiguracji(zmienneDynamiczne, "CDN_Firma2", "FirmaNazwaSkrocona",
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalFirmStempel);
                DodajDaneZmiennejDynamicznejZKonfiguracji(zmienneDynamiczne, "CDN_Firma3", "FirmaMiejsceDzial",
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalFirmStempel);

                DodajDaneZmiennejDynamicznejZKonfiguracji(zmienneDynamiczne, "CDN_FNUSP", "FirmaNUSP",
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalFirmStempel);

                // BiuroRachunkowe is read as a number. Any non-zero value is replaced by the
                // configured office name, while zero or a null or empty value yields an empty
                // string. For example, "1" gives the BiuroRachunkoweNazwa text and "0" gives
                // empty. A non-numeric value makes Convert.ToInt32 throw.
                string biuroRachunkowe = context.ConfigAccess.GetValue("BiuroRachunkowe");
                if (!string.IsNullOrEmpty(biuroRachunkowe))
                {
                    if (Convert.ToInt32(biuroRachunkowe) != 0)
                        biuroRachunkowe = context.ConfigAccess.GetValue("BiuroRachunkoweNazwa");
                    else
                        biuroRachunkowe = string.Empty;
                }
                else
                    biuroRachunkowe = string.Empty;
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_BiuroRach", biuroRachunkowe,
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalFirmStempel);
            }

            // pozostałe
            if ((context.OptimaAccess.LoginInfo != null) && (context.OptimaAccess.LoginInfo.Firm != null))
            {
                // Accounting and payroll values are skipped entirely when no firm is logged in.
                // RodzajKsiegowosci, OObId and TypStronKsiegowych keep the raw configuration text
                // even though they are typed as integers.
                DodajDaneZmiennejDynamicznejZKonfiguracji(zmienneDynamiczne, "RodzajKsiegowosci", "RodzajKsiegowosci",
                    DynamicVariableValueType.IntegerNumber, DynamicVariableValueRange.GlobalKsg);
                DodajDaneZmiennejDynamicznejZKonfiguracji(zmienneDynamiczne, "OObId", "BiezOkresObr",
                    DynamicVariableValueType.IntegerNumber, DynamicVariableValueRange.GlobalKsg);
                // The accounting type is read again as an integer to drive the two decisions
                // below; Convert.ToInt32 turns a null configuration value into 0.
                int ksieg = Convert.ToInt32(context.ConfigAccess.GetValue("RodzajKsiegowosci"));
                // Currency accounts are reported only when a licence manager exists, the
                // EnhancedCurrencyAccounts licence is held, the accounting type equals 3 and
                // ObslugaKontWal is set. The && chain stops at the first false, so the licence
                // check is not made when there is no manager.
                bool kontaWalutowe = ((context.LicenseManager != null) && context.LicenseManager.HasLicense(License.EnhancedCurrencyAccounts) && (ksieg == 3)
                    && context.ConfigAccess.GetBoolValue("ObslugaKontWal"));
                // KontaWalutowe is stored as a real boolean, unlike the configuration-backed
                // variables around it, which stay text.
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "KontaWalutowe", kontaWalutowe, DynamicVariableValueType.Boolean, DynamicVariableValueRange.GlobalKsg);
                DodajDaneZmiennejDynamicznejZKonfiguracji(zmienneDynamiczne, "TypStronKsiegowych", "TypStronKsiegowych",
                    DynamicVariableValueType.IntegerNumber, DynamicVariableValueRange.GlobalKsg);

                // The multi-plant setting is kept only when the accounting type is 2; any other
                // type forces it to 0. For example, type 3 with setting 1 still gives
                // FirmaWielozakladowa = 0.
                int fwPos = Convert.ToInt32(context.ConfigAccess.GetValue("FirmaWielozakladowa"));
                if (ksieg != 2)
                    fwPos = 0; // 0 - bilans jednostki centralnej | 1 - zbiorczy bilans
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "FirmaWielozakladowa", fwPos,
                    DynamicVariableValueType.IntegerNumber, DynamicVariableValueRange.GlobalKsg);

                // CDN_BlokadaPlac and BlokRozlPrac carry the same operator flag under two names,
                // as do BlokDanychPlac and CDN_BlokadaDanychPlacowych. CDN_BlokadaTylkoWynagrodzen
                // comes from its own flag.
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_BlokadaPlac",
                    Convert.ToBoolean(context.OptimaAccess.LoginInfo.OperatorParam.BlokadaPlac),
                    DynamicVariableValueType.Boolean, DynamicVariableValueRange.GlobalPla);
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "BlokRozlPrac",
                    Convert.ToBoolean(context.OptimaAccess.LoginInfo.OperatorParam.BlokadaPlac),
                    DynamicVariableValueType.Boolean, DynamicVariableValueRange.GlobalPla);
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "BlokDanychPlac",
                    Convert.ToBoolean(context.OptimaAccess.LoginInfo.OperatorParam.BlokadaDanychPlacowych),
                    DynamicVariableValueType.Boolean, DynamicVariableValueRange.GlobalPla);
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_BlokadaDanychPlacowych",
                    Convert.ToBoolean(context.OptimaAccess.LoginInfo.OperatorParam.BlokadaDanychPlacowych),
                    DynamicVariableValueType.Boolean, DynamicVariableValueRange.GlobalPla);
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_BlokadaTylkoWynagrodzen",
                    Convert.ToBoolean(context.OptimaAccess.LoginInfo.OperatorParam.BlokadaTylkoWynagrodzen),
                    DynamicVariableValueType.Boolean, DynamicVariableValueRange.GlobalPla);
            }

            // Printout-only values: the print date and current date from the global variables,
            // text-printer settings kept as raw configuration text, a fixed CDN_Urzadzenie of 1
            // with an empty CDN_Drukarka, the XML program spec and the invoice titles.
            if (dynamicVariableContext == DynamicVariableContext.Printouts)
            {
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_DataNaWydruku", context.OptimaAccess.GlobalVariables.DataNaWydrukach,
                    DynamicVariableValueType.Date, DynamicVariableValueRange.GlobalOther);
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_DataBiezaca", context.OptimaAccess.GlobalVariables.Today,
                    DynamicVariableValueType.Date, DynamicVariableValueRange.GlobalOther);
                DodajDaneZmiennejDynamicznejZKonfiguracji(zmienneDynamiczne, "CDN_PrintDevice", "WydrukTekstowyNazwaDrukarki",
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalOther);
                DodajDaneZmiennejDynamicznejZKonfiguracji(zmienneDynamiczne, "CDN_PrinterType", "WydrukTekstowyTypDrukarki",
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalOther);
                DodajDaneZmiennejDynamicznejZKonfiguracji(zmienneDynamiczne, "CDN_PrinterCodePage", "WydrukTekstowyPolskieLitery",
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalOther);
                DodajDaneZmiennejDynamicznejZKonfiguracji(zmienneDynamiczne, "CDN_PrinterBuffer", "WydrukTekstowyBufor",
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalOther);
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_Urzadzenie", 1,
                    DynamicVariableValueType.IntegerNumber, DynamicVariableValueRange.GlobalOther);
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_Drukarka", string.Empty,
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalOther);
                DodajDaneZmiennejDynamicznejZKonfiguracji(zmienneDynamiczne, "CDN_ProgramXML", "XMLExeSpec",
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalOther);
                DodajDaneZmiennejDynamicznejZKonfiguracji(zmienneDynamiczne, "CDN_TytulFakturyKrajowej", "TytulFakturyKrajowej",
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalOther);
                DodajDaneZmiennejDynamicznejZKonfiguracji(zmienneDynamiczne, "CDN_TytulFakturyPozaunijnej", "TytulFakturyPozaunijnej",
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalOther);
            }

            // CIV is added last and outside every condition, so it is present in all three
            // contexts, with or without a logged-in firm.
            DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CIV", context.LoginData.CIV, DynamicVariableValueType.Boolean, DynamicVariableValueRange.Global);
        }

        /// <summary>
        /// Adds the company stamp variables. CDN_DaneJednSamoGlb records whether a unit stamp is
        /// assigned at all. The remaining variables are added only for Printouts with a logged-in
        /// firm, after the stamp cache is refreshed, and they take the unit stamp's data only when
        /// such a stamp exists and the caller asked for it. The KRS values and the text behind
        /// CDN_FOpis come from the firm stamp in both modes.
        /// </summary>
        public void LadujZmienneDynamicznePieczatkiFirmy(IDictionary<string, DynamicVariable> zmienneDynamiczne,
            DynamicVariableContext dynamicVariableContext, Wydruki.ZrodloDanychFirmyDlaWydrukow _zrodloDanychFirmy = Wydruki.ZrodloDanychFirmyDlaWydrukow.PieczatkaFirmy)
        {
            // A non-zero PieczatkaJSID means a unit stamp is assigned. This global flag ignores
            // the requested source, unlike the narrowed flag computed further down.
            bool pieczatkaZJednostkaSamo = context.OptimaAccess.GlobalVariables.PieczatkaJSID != 0;
            if (context.ConfigAccess != null)
            {
                // Added whenever configuration access exists, regardless of context or login, so
                // analyses and filters also see whether a unit stamp is assigned.
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_DaneJednSamoGlb", pieczatkaZJednostkaSamo,
                    DynamicVariableValueType.Boolean, DynamicVariableValueRange.GlobalFirmStempel);
            }

            if ((dynamicVariableContext == DynamicVariableContext.Printouts) && (context.OptimaAccess.LoginInfo != null) && (context.OptimaAccess.LoginInfo.Firm != null))
            {
                // Refreshes the stamp values in GlobalVariables from its cache; every read below
                // uses whatever this call leaves there.
                context.OptimaAccess.GlobalVariables.LadujDanePieczatkiFirmyZCache();

                // Narrowed to true only when a unit stamp exists and the caller requested
                // PieczatkaFirmyJednostkaSamorzadowa. For example, a non-zero JSID with the
                // default PieczatkaFirmy source gives false, so the firm stamp is used.
                pieczatkaZJednostkaSamo = pieczatkaZJednostkaSamo && _zrodloDanychFirmy == ZrodloDanychFirmyDlaWydrukow.PieczatkaFirmyJednostkaSamorzadowa;
                // CDN_DaneJednSamo uses the Runtime range and holds the narrowed flag, so it tells
                // which stamp the CDN_F variables below were taken from.
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_DaneJednSamo", pieczatkaZJednostkaSamo,
                    DynamicVariableValueType.Boolean, DynamicVariableValueRange.Runtime);

                string pieczatkaNazwa1 = context.OptimaAccess.GlobalVariables.PieczatkaNazwa1;
                string pieczatkaNazwa2 = context.OptimaAccess.GlobalVariables.PieczatkaNazwa2;
                string pieczatkaNazwa3 = context.OptimaAccess.GlobalVariables.PieczatkaNazwa3;
                string pieczatkaNipKraj = context.OptimaAccess.GlobalVariables.PieczatkaNipKraj;
                string pieczatkaNipE = context.OptimaAccess.GlobalVariables.PieczatkaNipE;
                string pieczatkaRegon = context.OptimaAccess.GlobalVariables.PieczatkaRegon;
                string pieczatkaKraj = context.OptimaAccess.GlobalVariables.PieczatkaKraj;
                string pieczatkaKrajISO = context.OptimaAccess.GlobalVariables.PieczatkaKrajISO;
                string pieczatkaWojewodztwo = context.OptimaAccess.GlobalVariables.PieczatkaWojewodztwo;
                string pieczatkaPowiat = context.OptimaAccess.GlobalVariables.PieczatkaPowiat;
                string pieczatkaGmina = context.OptimaAccess.GlobalVariables.PieczatkaGmina;
                string pieczatkaKodGminy = context.OptimaAccess.GlobalVariables.PieczatkaKodGminy;
                string pieczatkaMiasto = context.OptimaAccess.GlobalVariables.PieczatkaMiasto;
                string pieczatkaUlica = context.OptimaAccess.GlobalVariables.PieczatkaUlica;
                string pieczatkaNrDomu = context.OptimaAccess.GlobalVariables.PieczatkaNrDomu;
                string pieczatkaNrLokalu = context.OptimaAccess.GlobalVariables.PieczatkaNrLokalu;
                string pieczatkaKodP = context.OptimaAccess.GlobalVariables.PieczatkaKodP;
                string pieczatkaPoczta = context.OptimaAccess.GlobalVariables.PieczatkaPoczta;
                string pieczatkaTelefon = context.OptimaAccess.GlobalVariables.PieczatkaTelefon;
                string pieczatkaEmail = context.OptimaAccess.GlobalVariables.PieczatkaEmail;
                string pieczatkaURL = context.OptimaAccess.GlobalVariables.PieczatkaURL;
                string pieczatkaOpis = context.OptimaAccess.GlobalVariables.PieczatkaOpis;
                string pieczatkaKRS_Sad = context.OptimaAccess.GlobalVariables.PieczatkaKRS_Sad;
                string pieczatkaKRS_Numer = context.OptimaAccess.GlobalVariables.PieczatkaKRS_Numer;
                string pieczatkaKRS_KapitalZak = context.OptimaAccess.GlobalVariables.PieczatkaKRS_KapitalZak;
                string pieczatkaKRS_KapitalWpl = context.OptimaAccess.GlobalVariables.PieczatkaKRS_KapitalWpl;
                string pieczatkaILNGLNWlasny = context.OptimaAccess.GlobalVariables.PieczatkaILNGLNWlasny;
                string pieczatkaILNGLNCentrali = context.OptimaAccess.GlobalVariables.PieczatkaILNGLNCentrali;
                string pieczatkaPUESC = context.OptimaAccess.GlobalVariables.PieczatkaPUESC;

                string pieczatkaJSNazwa1 = context.OptimaAccess.GlobalVariables.PieczatkaJSNazwa1;
                string pieczatkaJSNazwa2 = context.OptimaAccess.GlobalVariables.PieczatkaJSNazwa2;
                string pieczatkaJSNazwa3 = context.OptimaAccess.GlobalVariables.PieczatkaJSNazwa3;
                string pieczatkaJSNipKraj = context.OptimaAccess.GlobalVariables.PieczatkaJSNipKraj;
                string pieczatkaJSNipE = context.OptimaAccess.GlobalVariables.PieczatkaJSNipE;
                string pieczatkaJSRegon = context.OptimaAccess.GlobalVariables.PieczatkaJSRegon;
                string pieczatkaJSKraj = context.OptimaAccess.GlobalVariables.PieczatkaJSKraj;
                string pieczatkaJSKrajISO = context.OptimaAccess.GlobalVariables.PieczatkaJSKrajISO;
                string pieczatkaJSWojewodztwo = context.OptimaAccess.GlobalVariables.PieczatkaJSWojewodztwo;
                string pieczatkaJSPowiat = context.OptimaAccess.GlobalVariables.PieczatkaJSPowiat;
                string pieczatkaJSGmina = context.OptimaAccess.GlobalVariables.PieczatkaJSGmina;
                string pieczatkaJSKodGminy = context.OptimaAccess.GlobalVariables.PieczatkaJSKodGminy;
                string pieczatkaJSMiasto = context.OptimaAccess.GlobalVariables.PieczatkaJSMiasto;
                string pieczatkaJSUlica = context.OptimaAccess.GlobalVariables.PieczatkaJSUlica;
                string pieczatkaJSNrDomu = context.OptimaAccess.GlobalVariables.PieczatkaJSNrDomu;
                string pieczatkaJSNrLokalu = context.OptimaAccess.GlobalVariables.PieczatkaJSNrLokalu;
                string pieczatkaJSKodP = context.OptimaAccess.GlobalVariables.PieczatkaJSKodP;
                string pieczatkaJSPoczta = context.OptimaAccess.GlobalVariables.PieczatkaJSPoczta;
                string pieczatkaJSTelefon = context.OptimaAccess.GlobalVariables.PieczatkaJSTelefon;
                string pieczatkaJSEmail = context.OptimaAccess.GlobalVariables.PieczatkaJSEmail;
                string pieczatkaJSURL = context.OptimaAccess.GlobalVariables.PieczatkaJSURL;

                // Each address part is chosen once, from either the unit stamp or the firm stamp,
                // so CDN_FMiasto, CDN_FMiasto2, CDN_FUlica and CDN_FUlica2 all describe the same
                // source.
                string miasto = pieczatkaZJednostkaSamo ? pieczatkaJSMiasto : pieczatkaMiasto;
                string ulica = pieczatkaZJednostkaSamo ? pieczatkaJSUlica : pieczatkaUlica;
                string nrDomu = pieczatkaZJednostkaSamo ? pieczatkaJSNrDomu : pieczatkaNrDomu;
                string nrLokalu = pieczatkaZJednostkaSamo ? pieczatkaJSNrLokalu : pieczatkaNrLokalu;
                string kodP = pieczatkaZJednostkaSamo ? pieczatkaJSKodP : pieczatkaKodP;
                string poczta = pieczatkaZJednostkaSamo ? pieczatkaJSPoczta : pieczatkaPoczta;

                // In unit mode, PobierzTekstOpisuPieczatki builds CDN_FOpis from the firm stamp's
                // names and address under the organisational-unit heading, while CDN_Firma4..6 and
                // the address variables carry the unit's data. Otherwise the firm stamp's stored
                // description is used as it is.
                if (pieczatkaZJednostkaSamo)
                {
                    DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_FOpis",
                        this.PobierzTekstOpisuPieczatki(pieczatkaNazwa1, pieczatkaNazwa2, pieczatkaNazwa3, pieczatkaMiasto, pieczatkaUlica,
                            pieczatkaNrDomu, pieczatkaNrLokalu, pieczatkaKodP, pieczatkaPoczta),
                        DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalFirmStempel);
                }
                else
                {
                    DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_FOpis", pieczatkaOpis,
                        DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalFirmStempel);
                }
                // CDN_Firma4..6 are the chosen stamp's three name lines. They are separate from
                // the configuration-based CDN_Firma1..3 that the caller adds for printouts.
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_Firma4", pieczatkaZJednostkaSamo ? pieczatkaJSNazwa1 : pieczatkaNazwa1,
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalFirmStempel);
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_Firma5", pieczatkaZJednostkaSamo ? pieczatkaJSNazwa2 : pieczatkaNazwa2,
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalFirmStempel);
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_Firma6", pieczatkaZJednostkaSamo ? pieczatkaJSNazwa3 : pieczatkaNazwa3,
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalFirmStempel);
                // The postal code prefixes the town unless it is empty or exactly 00-000. For
                // example, code 12-345 with town Town gives "12-345 Town", while code 00-000 gives
                // just "Town".
                string miastoPod = string.Empty;
                if (!string.IsNullOrEmpty(kodP) && kodP != "00-000")
                {
                    miastoPod = kodP + " " + miasto;
                }
                else
                {
                    miastoPod = miasto;
                }
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_FMiasto", miastoPod,
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalFirmStempel);
                // CDN_FMiasto2 always joins the code and the post office (or the town when there
                // is no post office) with a space and has no 00-000 check, so an empty code gives
                // a leading space, as in " Town".
                if (!string.IsNullOrEmpty(poczta))
                {
                    miastoPod = kodP + " " + poczta;
                }
                else
                {
                    miastoPod = kodP + " " + miasto;
                }
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_FMiasto2", miastoPod,
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalFirmStempel);
                // CDN_FUlica is the bare street name. CDN_FUlica2, built by PobierzAdresUlicy,
                // adds the town where needed and the house and flat numbers.
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_FUlica", ulica,
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalFirmStempel);
                string stemplaUlica2 = PobierzAdresUlicy(miasto, ulica, nrDomu, nrLokalu, kodP, poczta);
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_FUlica2", stemplaUlica2,
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalFirmStempel);
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_FTelefon", pieczatkaZJednostkaSamo ? pieczatkaJSTelefon : pieczatkaTelefon,
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalFirmStempel);
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_FNipKraj", pieczatkaZJednostkaSamo ? pieczatkaJSNipKraj : pieczatkaNipKraj,
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalFirmStempel);
                // miastoPod is reused here for the NIP. CDN_FNipNr gets the bare number, and
                // CDN_FNip prefixes the country code only when a number exists. CDN_FNipBezKresek
                // then drops hyphens; for example, PL with 123-456-78-90 gives PL123-456-78-90 and
                // PL1234567890.
                miastoPod = (pieczatkaZJednostkaSamo ? pieczatkaJSNipE : pieczatkaNipE);
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_FNipNr", miastoPod,
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalFirmStempel);
                if (!string.IsNullOrEmpty(miastoPod))
                {
                    miastoPod = (pieczatkaZJednostkaSamo ? pieczatkaJSNipKraj : pieczatkaNipKraj) + miastoPod;
                }
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_FNip", miastoPod,
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalFirmStempel);
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_FNipBezKresek", miastoPod.Replace("-", ""),
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalFirmStempel);
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_FRegon", pieczatkaZJednostkaSamo ? pieczatkaJSRegon : pieczatkaRegon,
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalFirmStempel);
                // The KRS court, number and capital values have no unit counterparts and come from
                // the firm stamp in both modes.
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_FOrganRejestrowy", pieczatkaKRS_Sad,
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalFirmStempel);
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_FNumerKRS", pieczatkaKRS_Numer,
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalFirmStempel);
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_FKapitalZakladowy", pieczatkaKRS_KapitalZak,
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalFirmStempel);
                DodajDaneZmiennejDynamicznej(zmienneDynamiczne, "CDN_FKapitalWplacony", pieczatkaKRS_KapitalWpl,
                    DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalFirmStempel);
            }
        }

        /// <summary>
        /// Builds the street line. When the post office is set and differs from the town, the town
        /// is put before the street, because the postal line shows the post office instead.
        /// Otherwise it uses the street alone, or the town when there is no street. House and flat
        /// numbers follow. For example, town Village, street Main, 5 and 2 with post office Town
        /// give "Village, Main 5/2"; with post office Village or empty they give "Main 5/2".
        /// </summary>
        private string PobierzAdresUlicy(string _miasto, string _ulica, string _nrDomu, string _nrLokal, string _kodPocztowy, string _poczta)
        {
            string wynik = string.Empty;
            // Town and post office are compared with exact, case-sensitive string equality, so
            // "Town" and "town" count as different.
            if ((_miasto != _poczta) && (!string.IsNullOrEmpty(_poczta)))
            {
                if (!string.IsNullOrEmpty(_ulica))
                {
                    if (!string.IsNullOrEmpty(_miasto))
                        wynik = _miasto + ", " + _ulica;
                    else
                        wynik = _ulica;
                }
                else
                    wynik = _miasto;
            }
            else
            {
                if (!string.IsNullOrEmpty(_ulica))
                    wynik = _ulica;
                else
                    wynik = _miasto;
            }

            if (!string.IsNullOrEmpty(_nrDomu))
                wynik = wynik + " " + _nrDomu;
            if (!string.IsNullOrEmpty(_nrLokal))
                wynik = wynik + "/" + _nrLokal;
            return wynik;
        }

        /// <summary>
        /// Composes the multi-line CDN_FOpis text with Environment.NewLine between the parts: a
        /// localized heading, the three name lines, the street line (same rules as
        /// PobierzAdresUlicy), and a postal line of the code plus the post office, or plus the town
        /// when there is no post office.
        /// </summary>
        private string PobierzTekstOpisuPieczatki(string nazwa1, string nazwa2, string nazwa3, string miasto, string ulica,
            string nrDomu, string nrLokalu, string kodP, string poczta)
        {
            string result = AnalizyWydruki_Resources.Jednostka_organizacyjna + ":" + Environment.NewLine;
            result += nazwa1 + Environment.NewLine;
            result += nazwa2 + Environment.NewLine;
            result += nazwa3 + Environment.NewLine;

            string miastoPod = string.Empty;
            if ((miasto != poczta) && (!string.IsNullOrEmpty(poczta)))
            {
                if (!string.IsNullOrEmpty(ulica))
                {
                    if (!string.IsNullOrEmpty(miasto))
                        miastoPod = miasto + ", " + ulica;
                    else
                        miastoPod = ulica;
                }
                else
                    miastoPod = miasto;
            }
            else
            {
                if (!string.IsNullOrEmpty(ulica))
                    miastoPod = ulica;
                else
                    miastoPod = miasto;
            }

            if (!string.IsNullOrEmpty(nrDomu))
                miastoPod = miastoPod + " " + nrDomu;
            if (!string.IsNullOrEmpty(nrLokalu))
                miastoPod = miastoPod + "/" + nrLokalu;

            result += miastoPod + Environment.NewLine;
            // Unlike CDN_FMiasto, this postal line never drops a 00-000 code.
            if (!string.IsNullOrEmpty(poczta))
                miastoPod = kodP + " " + poczta;
            else
                miastoPod = kodP + " " + miasto;
            result += miastoPod;

            // usunięcie dzęzych wierszy,gdy wszystkie pola są puste
            while (result.Contains(Environment.NewLine + Environment.NewLine))
                result = result.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
            // string.Replace handles non-overlapping matches in one pass, so three newlines in a
            // row only shrink to two, which is why the collapse repeats. For example, empty nazwa2
            // and nazwa3 leave the first name followed by three newlines, which end up as one, so
            // the street line follows directly.
            return result;
        }

        /// <summary>
        /// Overload that also takes a procedure and context id. It delegates to the three-argument
        /// overload with the same dictionary, context and stamp source.
        /// </summary>
        public void LadujZmienneDynamiczneGlobalne(IDictionary<string, DynamicVariable> zmienneDynamiczne, DynamicVariableContext dynamicVariableContext, 
            ProcedureId procedureID, int contextID,
            Wydruki.ZrodloDanychFirmyDlaWydrukow _zrodloDanychFirmy = Wydruki.ZrodloDanychFirmyDlaWydrukow.PieczatkaFirmy)
        {
            LadujZmienneDynamiczneGlobalne(zmienneDynamiczne, dynamicVariableContext, _zrodloDanychFirmy);
        }

        /// <summary>
        /// Central writer for computed values. It does nothing for a null dictionary. It stores the
        /// variable under the upper-cased name while the DynamicVariable keeps the name as given.
        /// Any existing entry is removed first, so a repeated name replaces the old value instead
        /// of making Dictionary.Add throw; for example, writing cdn_x after CDN_X leaves only the
        /// new value under CDN_X.
        /// </summary>
        private void DodajDaneZmiennejDynamicznej(IDictionary<string, DynamicVariable> _zmienneDynamiczene, [System.ComponentModel.Localizable(false)] string dynVarName, object dynVarValue,
            DynamicVariableValueType dynVarValueType, DynamicVariableValueRange dynVarRange)
        {
            if (_zmienneDynamiczene == null)
                return;

            DynamicVariable dvn = new DynamicVariable(dynVarName, dynVarValue, dynVarValueType, dynVarRange);
            string key = dynVarName.ToUpper();
            if (_zmienneDynamiczene.ContainsKey(key))
                _zmienneDynamiczene.Remove(key);
            _zmienneDynamiczene.Add(key, dvn);
        }

        /// <summary>
        /// Stores the configuration value read by key cnfName as text, whatever dynVarValueType
        /// says. The whole call is skipped when ConfigAccess is null, so the variable is then
        /// absent rather than empty. Unlike DodajDaneZmiennejDynamicznej, this creates the
        /// DynamicVariable itself with the upper-cased name.
        /// </summary>
        private void DodajDaneZmiennejDynamicznejZKonfiguracji(IDictionary<string, DynamicVariable> _zmienneDynamiczene,
            [System.ComponentModel.Localizable(false)] string dynVarName, [System.ComponentModel.Localizable(false)] string cnfName, DynamicVariableValueType dynVarValueType, DynamicVariableValueRange dynVarRange)
        {
            if (context.ConfigAccess != null)
            {
                string n = dynVarName.ToUpper();
                string v = context.ConfigAccess.GetValue(cnfName);
                DynamicVariable dvn = new DynamicVariable(n, v, dynVarValueType, dynVarRange);
                if (_zmienneDynamiczene.ContainsKey(n))
                    _zmienneDynamiczene.Remove(n);
                _zmienneDynamiczene.Add(n, dvn);
            }
        }

        /// <summary>
        /// For every Complex variable, adds a companion integer variable named OrgName plus "_ID"
        /// that holds ComplexValueID in the same range; a Complex variable X gives X_ID. If a
        /// variable with that Name already exists, only its Value is updated, and its type and
        /// range are kept.
        /// </summary>
        public static void DodajZmienneDynamiczneCompexValueID(ref IDictionary<string, DynamicVariable> _zmienneDynamiczne)
        {
            List<DynamicVariable> VarList = new List<DynamicVariable>();
            if (_zmienneDynamiczne == null)
                return;

            // New variables are collected in a list first, because adding to a dictionary while
            // enumerating it throws InvalidOperationException.
            foreach (KeyValuePair<string, DynamicVariable> DynaVar in _zmienneDynamiczne)
            {
                DynamicVariable dv = DynaVar.Value;
                if (dv.ValueType == DynamicVariableValueType.Complex)
                {
                    DynamicVariable dvn = new DynamicVariable(dv.OrgName + "_ID", dv.ComplexValueID, DynamicVariableValueType.IntegerNumber, dv.Range);
                    VarList.Add(dvn);
                }
            }

            foreach (DynamicVariable dvn in VarList)
            {
                if (!_zmienneDynamiczne.ContainsKey(dvn.Name))
                    _zmienneDynamiczne.Add(new KeyValuePair<string, DynamicVariable>(dvn.Name, dvn));
                else
                    _zmienneDynamiczne[dvn.Name].Value = dvn.Value;
            }
        }

        /// <summary>
        /// Returns "name, v. version". When the application's CIV is zero, it appends the key
        /// number if HASPKeyState is 0 and the number is non-zero, the promotional text if the
        /// number is 0, or the demo text for any other key state. Convert.ToInt64 treats a null
        /// number as 0 and throws for non-numeric text.
        /// </summary>
        private string PobierzInformacjePoProgramie()
        {
            string result = PobierzNazweOptimy();
            result += ", v. " + context.Version.ToString();
            // A non-zero CIV skips all key information, leaving just the name and version.
            if (context.OptimaAccess.Application.CIV == 0)
            {
                if (context.OptimaAccess.Application.HASPKeyState == 0)
                {
                    string knr = context.OptimaAccess.Application.HASPKeyNumberEx;
                    if (Convert.ToInt64(knr) != 0)
                        result += ", " + AnalizyWydruki_Resources.nr_klucza + " " + knr;
                    else
                        result += ", " + AnalizyWydruki_Resources.wersja_promocyjna;
                }
                else
                    result += ", " + AnalizyWydruki_Resources.wersja_DEMO;
            }
            return result;
        }

        private string PobierzNazweOptimy()
        {
            return Optima.ERP.ErpResources.ErpName;
        }

        /// <summary>
        /// Checks the ERP flags in a fixed order and returns the first match, or an empty string
        /// when none is set; Enterprise is reported as CEE.
        /// </summary>
        private string PobierzWariantOptimy()
        {
            if (Optima.ERP.ErpInfo.IsOptima)
                return "Optima";
            if (Optima.ERP.ErpInfo.IsAltum)
                return "Altum";
            if (Optima.ERP.ErpInfo.IsXL)
                return "XL";
            if (Optima.ERP.ErpInfo.IsEnterprise)
                return "CEE";
            return "";
        }

        [System.ComponentModel.Localizable(false)]
        private string ModulToNazwaAliasu(string mod)
        {
            switch (mod)
            {
                case "Analizy":
                    return "ANL";
                case "BiuroRachunkowe":
                    return "BR";
                case "CRM":
                    return "CRM";
                case "CRMPlus":
                    return "CRMP";
                case "Detal":
                    return "DET";
                case "Faktury":
                    return "FA";
                case "HandelPlus":
                    return "HAP";
                case "KasaBank":
                    return "KB";
                case "KasaBankPlus":
                    return "KBP";
                case "KsiegaHandlowa":
                    return "KH";
                case "KsiegaHandlowaPlus":
                    return "KHP";
                case "KsiegaPodatkowa":
                    return "KP";
                case "Handel":
                    return "HA";
                case "ObiegDokumentow":
                    return "OBD";
                case "FenvoVex":
                    return "PL";
                case "FenvoVexPlus":
                    return "DP";
                case "Serwis":
                    return "SRW";
                case "SrodkiTrwale":
                    return "ST";
                default:
                    return "";
            }
        }
        #region sklejanie warunków
        public string SklejWarunki(string w1, string w2)
        {
            //w ramci obszaru wykonywane jest sklejanie pomiedzy standardem, zestawem i nadpisaniem na poziomie kolumny
            //sklejanie tutaj polega na tym, że jesli jeden warunek ma wszystko, to zwraca tylko ten warunek
            //jesli jeden nic, to zwraca się drugi
            //jesli oba coś, to jesli tak samo to jeden, a w przeciwnym przypadku warunki sa "sklejane" anogą AND
            string result = string.Empty;
            // For example, "A=1" and "B=2" give "(A=1) AND (B=2)". An empty w1 returns w2
            // unchanged, and an empty w2 leaves w1 unchanged.
            result = w1;
            if (result == string.Empty)
                result = w2;
            else if (w2 != string.Empty)
                result = "(" + result + ") AND (" + w2 + ")";
            return result;
        }
        #endregion

        #region ewaluacja warunków i filtrów
        [System.ComponentModel.Localizable(false)]
        public bool EwaluujWarunek(string w, IDictionary<string, DynamicVariable> zmienneDynamiczne, string _obszar, bool _std, bool _zestaw, int _id)
        {
            DynamicExpressionManager de = new DynamicExpressionManager();

            // A plain IndexOf skips the loop when the text never mentions FILTRSQL; inside the
            // loop, FindOutsideText decides which occurrences count.
            int fsPos = w.ToUpper().IndexOf("FILTRSQL");
            if (fsPos >= 0)
            {
                int searchPos = 0;
                do
                {
                    fsPos = de.FindOutsideText("FILTRSQL", w.ToUpper(), searchPos);
                    if (fsPos >= 0)
                    {
                        // The position checks keep Substring in range at the start of the text,
                        // where fsPos 0 or 1 leaves no room for a two-character prefix. After an
                        // insert the match shifts two places right, and searchPos = fsPos + 8 then
                        // points inside that same match, so the next search cannot find it again.
                        if ((fsPos < 2 || w.Substring(fsPos - 2, 2) != "??") && (fsPos < 1 || w.Substring(fsPos - 1, 1) != "_"))
                            w = w.Substring(0, fsPos) + "??" + w.Substring(fsPos);
                        searchPos = fsPos + "FILTRSQL".Length;
                    }
                }
                while (fsPos >= 0);
            }

            de = new DynamicExpressionManager(w, zmienneDynamiczne);
            // The fallback parameter comes from a fixed definition and makes FILTRSQL resolvable
            // even when the condition declares none. WylistujParametry may then replace its value
            // with a non-empty FILTRSQL variable.
            if (!de.DynamicParameters.ContainsKey("FILTRSQL"))
            {
                DynamicParameter p = new DynamicParameter("@PAR ?@HS255|FiltrSql|FiltrSql:'1=1'@? PAR@ ");
                de.DynamicParameters.Add(p.Name, p);
            }
            WylistujParametry(de.DynamicParameters, zmienneDynamiczne, _obszar, _std, _zestaw, _id);
            return de.ComputeBool();
        }

        /// <summary>
        /// Resolves each parameter's value; the first source that applies wins. The first source is
        /// a dynamic variable with the parameter's name, which is copied and marks the value as
        /// inherited. Next is the registry-backed value for the given area, standard and set flags,
        /// and id. Last, when no registry value was set and the value expression calls other
        /// parameters, the expression is computed.
        /// </summary>
        private void WylistujParametry(IDictionary<string, DynamicParameter> _parameters, IDictionary<string, DynamicVariable> _dynamicVariables,
            string _obszar, bool _std, bool _zestaw, int _id)
        {
            foreach (KeyValuePair<string, DynamicParameter> item in _parameters)
            {
                DynamicParameter p = item.Value;

                bool pv = false;
                if (!pv)
                    if (_dynamicVariables != null)
                        if (_dynamicVariables.ContainsKey(p.Name))
                        {
                            DynamicVariable dvar = null;
                            if (_dynamicVariables.TryGetValue(p.Name, out dvar))
                            {
                                // FILTRSQL jest nadpisywany tylko niepustą wartością zmiennej dynamicznej
                                if (p.Name != "FILTRSQL" || !string.IsNullOrEmpty(Convert.ToString(dvar.Value)))
                                    p.Value = dvar.Value;

                                // These fields are copied even when an empty FILTRSQL variable
                                // left Value unchanged; the parameter is then marked as inherited
                                // as well.
                                p.BooleanValue = dvar.BooleanValue;
                                p.DateTimeValue = dvar.DateTimeValue;
                                p.ComplexValueID = dvar.ComplexValueID;
                                p.ComplexValueCode = dvar.ComplexValueCode;
                                p.ValueSetByInheritance = true;
                                pv = true;
                            }
                        }

                if (!pv)
                    if (p.ValueReadFromRegistry)
                    {
                        // Reached only when no variable matched; reads the stored value for this
                        // area, standard and set flags, and id.
                        p.ReadValueFromRegistry(_obszar, _std, _zestaw, _id);
                    }

                if (!pv)
                    if ((!p.ValueReadFromRegistrySet) && (p.ValueExpressionContainsParametersCalls))
                    {
                        // Computed by LiczWyrazenie over the full parameter set. For a Date
                        // parameter, the resulting text is then placed inside Cla2DateTime(...),
                        // evaluated by a separate DynamicExpression with the same variables, and
                        // converted with Convert.ToDateTime.
                        p.Value = LiczWyrazenie(p.ValueExpression, _parameters);
                        if (p.ValueType == DynamicParameterValueType.Date)
                        {
                            DynamicExpression dex = new DynamicExpression(null);
                            dex.DynamicVariables = _dynamicVariables;
                            p.DateTimeValue = System.Convert.ToDateTime(dex.Evaluate("Cla2DateTime(" + Convert.ToString(p.Value) + ")", _dynamicVariables, false));
                        }
                    }
            }
        }

        /// <summary>
        /// Returns an empty string for a null expression. Otherwise it evaluates the expression
        /// with a fresh DynamicExpressionManager against the parameters, passing null as the third
        /// argument.
        /// </summary>
        private object LiczWyrazenie(string _expression, IDictionary<string, DynamicParameter> _parameters)
        {
            string wartosc = string.Empty;
            if (_expression == null)
                return wartosc;

            DynamicExpressionManager dfe = new DynamicExpressionManager();
            wartosc = dfe.Compute(_expression, _parameters, null);
            return wartosc;
        }
        #endregion

        [System.ComponentModel.Localizable(false)]
        public static string OtoczCudzyslowami(string _fSpec)
        {
            string result = _fSpec.Trim();
            if (!string.IsNullOrEmpty(result))
                if ((result.IndexOf(" ") >= 0) && (result.Substring(0, 1) != "\""))
                {
                    if (result.Substring(0, 1) != "\"")
                        result = "\"" + result;
                    if (result.Substring(result.Length - 1, 1) != "\"")
                        result = result + "\"";
                }
            return result;
        }

        [System.ComponentModel.Localizable(false)]
        public static Process UruchomProgram(string plikProgramu, string plikDokumentu, bool otoczCudzyslowami)
        {
            Process result = null;

            plikProgramu = plikProgramu.Trim();
            if (otoczCudzyslowami)
                plikDokumentu = OtoczCudzyslowami(plikDokumentu);

            try
            {
                // An empty program text goes to the final Process.Start(plikDokumentu), which
                // opens the document with the program the shell associates with its type. Failures
                // there produce the install-a-program message.
                if (!string.IsNullOrEmpty(plikProgramu))
                {
                    if (plikProgramu.Contains("Virtualization Handler"))
                    {
                        string plikProgramu2 = plikProgramu;
                        string plikDokumentu2 = plikDokumentu;
                        if (log.IsInfoEnabled)
                            log.Info(string.Format("Virtualization Handler - 1: plikProgramu2 = {0}, plikDokumentu2 = {1}", plikProgramu2, plikDokumentu2));
                        // Everything from the quote before Microsoft onward becomes leading
                        // arguments. Taking pos - 1 characters as the program part also drops the
                        // character just before that quote, normally the separating space.
                        int pos = plikProgramu.IndexOf("\"Microsoft ");
                        if (pos >= 0)
                        {
                            plikProgramu2 = plikProgramu.Substring(0, pos - 1).Trim();
                            plikDokumentu2 = plikProgramu.Substring(pos) + " " + plikDokumentu;
                            if (log.IsInfoEnabled)
                                log.Info(string.Format("Virtualization Handler - 2: plikProgramu2 = {0}, plikDokumentu2 = {1}", plikProgramu2, plikDokumentu2));
                        }
                        if (log.IsInfoEnabled)
                            log.Info(string.Format("Virtualization Handler - 3: plikProgramu2 = {0}, plikDokumentu2 = {1}", plikProgramu2, plikDokumentu2));
                        result = Process.Start(plikProgramu2, plikDokumentu2);
                        if (log.IsInfoEnabled)
                            log.Info(string.Format("Virtualization Handler - 4: plikProgramu2 = {0}, plikDokumentu2 = {1}", plikProgramu2, plikDokumentu2));
                    }
                    else
                    {
                        string prms = string.Empty;
                        plikProgramu = plikProgramu.Trim();
                        // A leading quote means the executable ends at the next quote; for
                        // example, "C:\P F\app.exe" /x gives program "C:\P F\app.exe" and prms /x.
                        // A closing quote at the very end leaves prms empty, and with no closing
                        // quote the whole text stays as the program.
                        if (plikProgramu.Substring(0, 1) == "\"")
                        {
                            int pos2 = plikProgramu.IndexOf("\"", 1);
                            if ((pos2 >= 0) && (pos2 < plikProgramu.Length - 1))
                            {
                                prms = plikProgramu.Substring(pos2 + 1).Trim();
                                plikProgramu = plikProgramu.Substring(0, pos2 + 1).Trim();
                            }
                        }
                        else
                        {
                            // Without a leading quote, the executable ends at the first space, so
                            // app.exe /x gives app.exe and /x, and an unquoted path with spaces is
                            // split at its first space.
                            if (plikProgramu.Contains(" "))
                            {
                                int pos2 = plikProgramu.IndexOf(" ");
                                if ((pos2 >= 0) && (pos2 < plikProgramu.Length - 1))
                                {
                                    prms = plikProgramu.Substring(pos2 + 1).Trim();
                                    plikProgramu = plikProgramu.Substring(0, pos2).Trim();
                                }
                            }
                        }

                        // prms come before the document, so app.exe with /x and doc.xml runs with
                        // the arguments /x doc.xml.
                        if (!bAutomatyczniePrzypiszacProgramDoPlikuXml)
                        {
                            if (!string.IsNullOrEmpty(prms))
                                result = Process.Start(plikProgramu, prms + " " + plikDokumentu);
                            else
                                result = Process.Start(plikProgramu, plikDokumentu);
                        }
                        else
                        {
                            // With the flag set, the process is configured explicitly and started
                            // with UseShellExecute false, so FileName has to name an executable
                            // rather than a file opened by association.
                            result = new Process();
                            result.StartInfo.FileName = plikProgramu;
                            if (!string.IsNullOrEmpty(prms))
                                result.StartInfo.Arguments = prms + " " + plikDokumentu;
                            else
                                result.StartInfo.Arguments = plikDokumentu;
                            result.StartInfo.UseShellExecute = false;
                            result.Start();
                        }
                    }
                }
                else
                    result = Process.Start(plikDokumentu);
            }
            catch (Exception ex)
            {
                // The message depends on whether a program was given. With a program, it names the
                // program as split above and includes the original error. Without one, it names
                // the document's upper-cased extension, such as .XML.
                if (!string.IsNullOrEmpty(plikProgramu))
                {
                    throw new SystemException(string.Format(Wydruki_Resources.Błąd_uruchamiania_programu, plikProgramu, Environment.NewLine, ex.Message));
                }
                else
                {
                    string ext = Path.GetExtension(plikDokumentu).ToUpper();
                    throw new SystemException(string.Format(Wydruki_Resources.Zainstaluj_program_do_obsługi_plików_i_wybierz_go_jako_domyślny, ext));
                }
            }
            return result;
        }

        /// <summary>
        /// Resolves a program name in place. It first tries the name as given (with .com, .exe or
        /// .bat appended if needed), then each directory of the current process's Path variable in
        /// listed order, and writes the first existing file back to prg. It returns false and
        /// leaves prg unchanged when nothing is found.
        /// </summary>
        public static bool ZnajdzProgram(ref string prg)
        {
            if (ZnajdzProgramComExeBat(ref prg))
                return true;
            ProcessStartInfo psi = new ProcessStartInfo();
            // The EnvironmentVariables of a new ProcessStartInfo start as a copy of the current
            // process environment; Path is split on semicolons.
            string[] paths = psi.EnvironmentVariables["Path"].Split(new char[] { ';' });
            string pr;
            foreach (string item in paths)
            {
                // Each entry is joined to the name with a backslash and goes through the same
                // extension probing; for example, entry C:\Tools and name tool may resolve to
                // C:\Tools\tool.exe.
                pr = item.ToString() + @"\" + prg;
                if (AnalizyWydrukiService.ZnajdzProgramComExeBat(ref pr))
                {
                    prg = pr;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true without change when the file exists. A name that already has an extension
        /// is not probed further. Otherwise .com, .exe and .bat are tried in that order and the
        /// first existing one is written back; tool with both tool.exe and tool.bat present becomes
        /// tool.exe.
        /// </summary>
        public static bool ZnajdzProgramComExeBat(ref string prg)
        {
            if (File.Exists(prg))
                return true;
            if (Path.HasExtension(prg))
                return false;

            string prg2 = prg;
            prg2 = prg + ".com";
            if (File.Exists(prg2))
            {
                prg = prg2;
                return true;
            }
            prg2 = prg + ".exe";
            if (File.Exists(prg2))
            {
                prg = prg2;
                return true;
            }
            prg2 = prg + ".bat";
            if (File.Exists(prg2))
            {
                prg = prg2;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the bytes from StrUtils.str2buf, taking exactly as many bytes as the string has
        /// characters, so the output has one byte per character. File.Create replaces any existing
        /// file and uses the content length as its buffer size.
        /// </summary>
        public static void ZapiszPlik(string _content, string _fSpec)
        {
            StrUtils su = new StrUtils();
            FileStream fs = File.Create(_fSpec, _content.Length);
            fs.Write(su.str2buf(_content, false), 0, _content.Length);
            fs.Close();
        }

        /// <summary>
        /// Encoding.UTF8 makes File.WriteAllText write a byte order mark before the text, and any
        /// existing file is overwritten.
        /// </summary>
        public static void ZapiszPlikUTF8(string _content, string _fSpec)
        {
            File.WriteAllText(_fSpec, _content, Encoding.UTF8);
        }

        /// <summary>
        /// Encoding.Unicode is UTF-16 little-endian; File.WriteAllText writes its byte order mark
        /// first and overwrites any existing file.
        /// </summary>
        public static void ZapiszPlikUnicode(string _content, string _fSpec)
        {
            File.WriteAllText(_fSpec, _content, Encoding.Unicode);
        }

        /// <summary>
        /// Returns a usable path. A bare file name with no directory part is placed in the temp
        /// folder when _setTempDirIfNoDirSpecified is true. The result is trimmed, and an empty
        /// name becomes a generated temp file name with _defaultExt, or with null passed when
        /// _defaultExt is empty.
        /// </summary>
        public static string SciezkaPliku(string _fSpec, string _defaultExt, bool _setTempDirIfNoDirSpecified)
        {
            if ((!string.IsNullOrEmpty(_fSpec)) && (string.IsNullOrEmpty(Path.GetDirectoryName(_fSpec))) && (_setTempDirIfNoDirSpecified))
                _fSpec = PathHelper.GetTempPathWithCreateIfDoesNotExist() + _fSpec;

            // Trimming happens after the temp folder is prefixed, so it applies to the combined
            // path.
            string pathName = _fSpec.Trim();

            // wygeneruj losową nazwę jeśli plik nie jest zdefiniowany
            if (string.IsNullOrEmpty(pathName))
            {
                pathName = FileHelper.GetSafeTempFileName(!string.IsNullOrEmpty(_defaultExt) ? _defaultExt : null);
            }
            return pathName;
        }

        /// <summary>
        /// Polls every 500 ms until the file exists, checking locally with File.Exists or, for a
        /// client-side file, with RDPFileLib.RDPFile.FileExist. maxTimes is twice czasOczekiwania,
        /// and false is returned once the counter exceeds it. For example, 5 seconds gives maxTimes
        /// 10 and a timeout after the 11th sleep, about 5.5 s. A file already present returns true
        /// at once, and 0 seconds allows one sleep before failing.
        /// </summary>
        public static bool CzekajNaPlik(string plik, int czasOczekiwania, bool plikNaKliencie)
        {
            int licznik = 0;
            int waitInterval = 500;
            int maxTimes = (1000 * czasOczekiwania) / waitInterval;

            if (plikNaKliencie == true)
            {
                RDPFileLib.RDPFile rdpPlik = new RDPFileLib.RDPFile();
                while (!rdpPlik.FileExist(plik))
                {
                    System.Threading.Thread.Sleep(waitInterval);
                    licznik = licznik + 1;
                    if (licznik > maxTimes)
                        return false;
                }
            }
            else
            {
                while (!File.Exists(plik))
                {
                    System.Threading.Thread.Sleep(waitInterval);
                    licznik = licznik + 1;
                    if (licznik > maxTimes)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Waits in the same 500 ms steps until the file exists and is no longer held. For a client
        /// file that means FileIsReadOnly returns false, and any exception from that check counts
        /// as still held. Locally it means FileHelper.IsFileLocked is false. The timing and the
        /// false result on timeout match CzekajNaPlik.
        /// </summary>
        public static bool CzekajNaZamknietyPlik(string plik, int czasOczekiwania, bool plikNaKliencie)
        {
            int licznik = 0;
            int waitInterval = 500;
            int maxTimes = (1000 * czasOczekiwania) / waitInterval;

            if (plikNaKliencie == true)
            {
                RDPFileLib.RDPFile rdpPlik = new RDPFileLib.RDPFile();

                while (true)
                {
                    if (rdpPlik.FileExist(plik))
                    {
                        bool zamkniety = false;
                        try
                        {
                            if (!rdpPlik.FileIsReadOnly(plik))
                                zamkniety = true;
                        }
                        catch
                        {
                        }
                        if (zamkniety)
                            break;
                    }
                    System.Threading.Thread.Sleep(waitInterval);
                    licznik = licznik + 1;
                    if (licznik > maxTimes)
                        return false;
                }
            }
            else
            {
                while (!File.Exists(plik) || FileHelper.IsFileLocked(plik))
                {
                    System.Threading.Thread.Sleep(waitInterval);
                    licznik = licznik + 1;
                    if (licznik > maxTimes)
                        return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Returns true at once when the file does not exist. Otherwise it waits through
        /// CzekajNaZamknietyPlik, with the same timeout and location, until the file is released.
        /// </summary>
        public static bool CzekajNaMozliwoscZapisuDoPliku(string plik, int czasOczekiwania, bool plikNaKliencie)
        {
            if (plikNaKliencie == true)
            {
                RDPFileLib.RDPFile rdpPlik = new RDPFileLib.RDPFile();
                return !rdpPlik.FileExist(plik) || CzekajNaZamknietyPlik(plik, czasOczekiwania, plikNaKliencie);
            }
            else
                return (!File.Exists(plik)) || CzekajNaZamknietyPlik(plik, czasOczekiwania, plikNaKliencie);
        }

        /// <summary>
        /// Deletes the file repeatedly until it is gone. Each round sleeps 500 ms first, so even an
        /// unlocked file is removed only after one pause. Failed deletes are logged and retried.
        /// After more than twice czasOczekiwania rounds it returns false, and a file that is absent
        /// returns true immediately.
        /// </summary>
        public static bool ProbujSkasowacPlik(string plik, int czasOczekiwania)
        {
            int licznik = 0;
            int waitInterval = 500;
            int maxTimes = (1000 * czasOczekiwania) / waitInterval;
            while (File.Exists(plik))
            {
                System.Threading.Thread.Sleep(waitInterval);
                licznik = licznik + 1;
                if (licznik > maxTimes)
                    return false;
                try
                {
                    File.Delete(plik);
                }
                catch (Exception exw)
                {
                    log.Error("Błąd usuwania pliku " + plik, exw);
                    continue;
                }
            }
            return true;
        }

        /// <summary>
        /// Reports whether the file cannot be opened. File.Open with FileMode.Open asks for
        /// read/write access with no sharing, so any exception gives true and is returned in _ex.
        /// That includes another process holding the file, but also lacking write permission or a
        /// read-only attribute. A file that does not exist gives false with _ex null.
        /// </summary>
        public static bool CzyPlikOtwarty(string _plik, out Exception _ex)
        {
            _ex = null;
            if (!File.Exists(_plik))
                return false;
            bool result = false;
            try
            {
                File.Open(_plik, System.IO.FileMode.Open).Close();
                result = false;
            }
            catch (Exception ex)
            {
                result = true;
                _ex = ex;
            }
            return result;
        }

        /// <summary>
        /// Returns the given view, or creates PrintViewCOMImplementation from its
        /// assembly-qualified name through Type.GetType and Activator.CreateInstance.
        /// </summary>
        public static IPrintView CreatePrintViewIfNeeded(IPrintView _printView)
        {
            if (_printView != null)
                return _printView;
            IPrintView result = null;
            string typ = "Optima.Common.View.WinForms.Wydruki.PrintViewCOMImplementation, Optima.Common.View.WinForms"; // the assembly name 014 builds under
            Type props = Type.GetType(typ);
            // When the type cannot be resolved, an assembly is loaded from a fixed file path and
            // the lookup is retried. If it still fails, the method returns null, so callers
            // receive no view.
            if (props == null)
            {
                System.Reflection.Assembly.LoadFrom(@"D:\O!interfejs\Optima\Interface\Bin\Debug\Common.View.WinForms.dll");
                props = Type.GetType(typ);
            }
            if (props != null)
                result = (IPrintView)Activator.CreateInstance(props);
            return result;
        }

        /// <summary>
        /// Selects which variables the loaders add. Printouts enables the operator name, stamp,
        /// firm, date and printer groups. Analyses and Filters are never tested by name, so both
        /// get the same smaller set.
        /// </summary>
        public enum DynamicVariableContext
        {
            Analyses,
            Printouts,
            Filters
        };

        /// <summary>
        /// Appends the PDF _addFSpec to _baseFSpec in place with the DevExpress
        /// PdfDocumentProcessor. It first waits up to 5 s for the base file to be writable and up
        /// to 5 s for the added file to exist and be released. The wait results are not checked, so
        /// the merge proceeds even after a timeout.
        /// </summary>
        public static void DolaczPlikPDF(string _baseFSpec, string _addFSpec)
        {
            CzekajNaMozliwoscZapisuDoPliku(_baseFSpec, 5, false);
            CzekajNaZamknietyPlik(_addFSpec, 5, false);

            // An existing base file is loaded; otherwise an empty document is created at that
            // path. AppendDocument adds the second file's pages after the existing ones,
            // SaveDocument writes over the base path, and CloseDocument releases it.
            PdfDocumentProcessor processor = new PdfDocumentProcessor();
            if (File.Exists(_baseFSpec))
                processor.LoadDocument(_baseFSpec);
            else
                processor.CreateEmptyDocument(_baseFSpec);
            processor.AppendDocument(_addFSpec);
            processor.SaveDocument(_baseFSpec);
            processor.CloseDocument();
        }
    }
}
