/*
 * Wires the common module's WinForms screens, lookup call members and background jobs into
 * registries handed in by the caller. RegisterViews maps each ViewId to a delegate that returns a
 * concrete form type, so a registry can resolve an id to a type without this class ever creating a
 * form. RegisterCallMembers binds upper-case string keys to factories for lookup call objects, and
 * RegisterBackgroundJobs binds BackgroundJobType values to job classes. RegisterConfigurationNodes
 * contributes nothing. The class keeps no state, so the methods need no particular call order
 * among themselves.
 */
using Optima.Common.Logic;
using Optima.Common.Logic.BackgroundJobs;
using Optima.Common.Logic.BackgroundJobs.Jobs;
using Optima.Common.View.BackgroundJobs.Jobs;
using Optima.Common.View.DynamicParametersLanguage.CallLookups;
using Optima.Common.View.Lookups;
using Optima.Common.View;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.IWD;

namespace Optima.Common.View.WinForms
{
    /// <summary>
    /// Holds no fields: each method at most writes into the registry or builder it receives, so one
    /// instance can be asked to register repeatedly.
    /// </summary>
    public class CommonViewInit : IModuleViewInit
    {
        /// <summary>
        /// Every entry stores a parameterless lambda returning a Type, not an instance; typeof is
        /// fixed at compile time, so invoking a delegate never builds a form, and whoever reads the
        /// registry decides when to instantiate. What happens when one ViewId is assigned twice is
        /// left to the registry's indexer.
        /// </summary>
        public void RegisterViews(ViewTypeRegistry registry)
        {
            // Each of the two login forms under the id its own [View] attribute names.
            registry[ViewId.LoginView] =
                () => typeof(Login.LoginView);

            // OpeList and LookupOpeZdarzenia below both resolve to OpeListaLoginView, so one form
            // class serves as a plain list and as the operator lookup; retargeting one of the two
            // entries leaves the other id on the old type.
            registry[ViewId.OpeList] =
                () => typeof(Optima.Common.View.WinForms.OpeListaLoginView);

            // Unqualified, so DDfEdycjaView resolves through the enclosing namespace or the using
            // directives, while the list counterpart just below is reached through the Definicje
            // namespace instead.
            registry[ViewId.DDfEdycjaView] =
                () => typeof(DDfEdycjaView);

            // Shares its target with LookupDDfDlaSpec, which maps to the same
            // Definicje.DDfListaView type.
            registry[ViewId.DDfListaView] =
                () => typeof(Definicje.DDfListaView);

            // The lists the operator and document-definition lookups (CallLookupOpeLista, CallLookupDDfLista) open.
            registry[ViewId.LookupOpeZdarzenia] =
                () => typeof(Optima.Common.View.WinForms.OpeListaLoginView);

            // Same type as the DDfListaView entry above; giving the lookup a dedicated form needs
            // only this line changed.
            registry[ViewId.LookupDDfDlaSpec] =
                () => typeof(Definicje.DDfListaView);

            registry[ViewId.DDfSeriaEdycjaView] =
                () => typeof(Optima.Common.View.WinForms.Definicje.DDfSeriaEdycjaView);


            // The three Log entries send progress, overview and waiting ids to separate forms in
            // the Log namespace; WaitForOperacja is the one whose id differs from its type name,
            // WaitView.
            registry[ViewId.LogProgressView] =
                () => typeof(Optima.Common.View.WinForms.Log.LogProgressView);

            registry[ViewId.LogOverviewView] =
                () => typeof(Optima.Common.View.WinForms.Log.LogOverviewView);

            registry[ViewId.WaitForOperacja] =
                () => typeof(Optima.Common.View.WinForms.Log.WaitView);


			// Database list and edit forms, with SchematLookupView registered between them; all
			// three are unqualified and resolve within Optima.Common.View.WinForms or its usings.
			registry[ViewId.BazListaView] =
				() => typeof(BazListaView);

            registry[ViewId.SchematLookupView] =
                () => typeof(SchematLookupView);

			registry[ViewId.BazEdycjaView] =
				() => typeof(BazEdycjaView);

            registry[ViewId.FilterConditionMessageView] =
                () => typeof(FilterConditionMessageView);

			registry[ViewId.WyborCertyfikatuView] =
				() => typeof(WyborCertyfikatuView);


			// The Analizy block runs down to ZnajdzTekstEdycjaAnalizyView; each id maps to the
			// type of the same name in Optima.Common.View.WinForms.Analizy, except
			// PrezentacjaWynikowAnalizView.
			registry[ViewId.AnalizaWyszukajTekst] =
				() => typeof(Optima.Common.View.WinForms.Analizy.AnalizaWyszukajTekst);

			registry[ViewId.CallLookupGenericView] =
				() => typeof(Optima.Common.View.WinForms.Analizy.CallLookupGenericView);

			registry[ViewId.DodanieOdwolaniaDoFunkcjiLubProceduryView] =
				() => typeof(Optima.Common.View.WinForms.Analizy.DodanieOdwolaniaDoFunkcjiLubProceduryView);

			registry[ViewId.DodanieOdwolaniaDoZmiennejDynamicznejView] =
				() => typeof(Optima.Common.View.WinForms.Analizy.DodanieOdwolaniaDoZmiennejDynamicznejView);

			registry[ViewId.DodanieOdwolaniaDoZmiennejTekstowejView] =
				() => typeof(Optima.Common.View.WinForms.Analizy.DodanieOdwolaniaDoZmiennejTekstowejView);

			registry[ViewId.DodanieParametruGraficznegoView] =
				() => typeof(Optima.Common.View.WinForms.Analizy.DodanieParametruGraficznegoView);

			registry[ViewId.DodanieWstawkiAnalizyView] =
				() => typeof(Optima.Common.View.WinForms.Analizy.DodanieWstawkiAnalizyView);

			registry[ViewId.EdycjaAnalizyView] =
				() => typeof(Optima.Common.View.WinForms.Analizy.EdycjaAnalizyView);

			registry[ViewId.EdycjaWstawkiAnalizyView] =
				() => typeof(Optima.Common.View.WinForms.Analizy.EdycjaWstawkiAnalizyView);

			registry[ViewId.EdycjaZapytaniaAnalizyTestView] =
				() => typeof(Optima.Common.View.WinForms.Analizy.EdycjaZapytaniaAnalizyTestView);

			registry[ViewId.KonfiguracjaAnalizView] =
				() => typeof(Optima.Common.View.WinForms.Analizy.KonfiguracjaAnalizView);

			registry[ViewId.KreatorWyrazenView] =
				() => typeof(Optima.Common.View.WinForms.Analizy.KreatorWyrazenView);

			registry[ViewId.KreatorZmiennychTekstowychView] =
				() => typeof(Optima.Common.View.WinForms.Analizy.KreatorZmiennychTekstowychView);

			registry[ViewId.ListaAnalizView] =
				() => typeof(Optima.Common.View.WinForms.Analizy.ListaAnalizView);

			registry[ViewId.ListaWstawekAnalizView] =
				() => typeof(Optima.Common.View.WinForms.Analizy.ListaWstawekAnalizView);

			registry[ViewId.PanelAnalizView] =
				() => typeof(Optima.Common.View.WinForms.Analizy.PanelAnalizView);

			registry[ViewId.ParametrySzukaniaAnalizView] =
				() => typeof(Optima.Common.View.WinForms.Analizy.ParametrySzukaniaAnalizView);

			// Unlike its neighbours, this type is taken from Priteno.Common.View.WinForms.Analizy,
			// so moving or renaming the Analizy namespace under the Optima root does not reach
			// this entry.
			registry[ViewId.PrezentacjaWynikowAnalizView] =
				() => typeof(Priteno.Common.View.WinForms.Analizy.PrezentacjaWynikowAnalizView);

			registry[ViewId.WarunekPodlaczeniaAnalizyView] =
				() => typeof(Optima.Common.View.WinForms.Analizy.WarunekPodlaczeniaAnalizyView);

			registry[ViewId.WizardParametrDynamicznyView] =
				() => typeof(Optima.Common.View.WinForms.Analizy.WizardParametrDynamicznyView);

			registry[ViewId.WyszukajAnalizeView] =
				() => typeof(Optima.Common.View.WinForms.Analizy.WyszukajAnalizeView);

			registry[ViewId.ZabezpieczenieEdycjiAnalizyView] =
				() => typeof(Optima.Common.View.WinForms.Analizy.ZabezpieczenieEdycjiAnalizyView);

			registry[ViewId.ZnajdzTekstEdycjaAnalizyView] =
				() => typeof(Optima.Common.View.WinForms.Analizy.ZnajdzTekstEdycjaAnalizyView);


			// The Wydruki block keeps the id-equals-type-name pattern, with the exceptions at
			// KonfiguracjaWydrukowGenericView and ParametrySzukaniaElementowView.
			registry[ViewId.EdycjaFunkcjiView] =
				() => typeof(Optima.Common.View.WinForms.Wydruki.EdycjaFunkcjiView);

			registry[ViewId.EdycjaWydrukuView] =
				() => typeof(Optima.Common.View.WinForms.Wydruki.EdycjaWydrukuView);

			registry[ViewId.EdycjaZestawuWydrukowView] =
				() => typeof(Optima.Common.View.WinForms.Wydruki.EdycjaZestawuWydrukowView);

			registry[ViewId.EksportImportView] =
				() => typeof(Optima.Common.View.WinForms.Wydruki.EksportImportView);

            registry[ViewId.EksportMapyWezlaView] =
                () => typeof(Optima.Common.View.WinForms.Wydruki.EksportMapyWezlaView);

			registry[ViewId.GeneratorRaportowView] =
				() => typeof(Optima.Common.View.WinForms.Wydruki.GeneratorRaportowView);

			registry[ViewId.KonfiguracjaWydrukowView] =
				() => typeof(Optima.Common.View.WinForms.Wydruki.KonfiguracjaWydrukowView);

			// Reuses KonfiguracjaWydrukowView, the same type as the line above, so both ids
			// resolve to one form class.
			registry[ViewId.KonfiguracjaWydrukowGenericView] =
				() => typeof(Optima.Common.View.WinForms.Wydruki.KonfiguracjaWydrukowView);

			registry[ViewId.ListaWydrukowView] =
				() => typeof(Optima.Common.View.WinForms.Wydruki.ListaWydrukowView);

			registry[ViewId.ListaZestawowView] =
				() => typeof(Optima.Common.View.WinForms.Wydruki.ListaZestawowView);

			registry[ViewId.OperacjeNaWydrukachView] =
				() => typeof(Optima.Common.View.WinForms.Wydruki.OperacjeNaWydrukachView);

			registry[ViewId.ParametryDynamiczneWydrukow] =
				() => typeof(Optima.Common.View.WinForms.Wydruki.ParametryDynamiczneWydrukow);

			registry[ViewId.ParametrySzukaniaWydrukowView] =
				() => typeof(Optima.Common.View.WinForms.Wydruki.ParametrySzukaniaWydrukowView);

			registry[ViewId.WarunekAutoView] =
				() => typeof(Optima.Common.View.WinForms.Wydruki.WarunekAutoView);

			registry[ViewId.WarunekPodlaczeniaWydrukuView] =
				() => typeof(Optima.Common.View.WinForms.Wydruki.WarunekPodlaczeniaWydrukuView);

			registry[ViewId.WydrukWyszukajTekst] =
				() => typeof(Optima.Common.View.WinForms.Wydruki.WydrukWyszukajTekst);

			registry[ViewId.WyszukajWydrukView] =
				() => typeof(Optima.Common.View.WinForms.Wydruki.WyszukajWydrukView);

            // Resolved from Priteno.Common.View.WinForms.Wydruki, not the Optima root used by
            // every other Wydruki entry here.
            registry[ViewId.ParametrySzukaniaElementowView] =
                () => typeof(Priteno.Common.View.WinForms.Wydruki.ParametrySzukaniaElementowView);

            registry[ViewId.ZapisNagranegoAutoTestuWydrukuView] =
                () => typeof(Optima.Common.View.WinForms.Wydruki.ZapisNagranegoAutoTestuWydrukuView);
            registry[ViewId.WyborHaslaPdfView] =
                () => typeof(Optima.Common.View.WinForms.Wydruki.WyborHaslaPdfView);
            registry[ViewId.ZaszyfrowaneWydrukiListaView] =
                () => typeof(Optima.Common.View.WinForms.Wydruki.ZaszyfrowaneWydrukiListaView);  

			// Id and target differ in name, so a search for a WykonajPlusWizard type finds
			// nothing; the form lives in the ZapytaniaSQL namespace.
			registry[ViewId.WykonajPlusWizardView] = // ZapytaniaSQL.WykonanieZapytaniaSQLView
				() => typeof(Optima.Common.View.WinForms.ZapytaniaSQL.WykonanieZapytaniaSQLView);

            // Unqualified, unlike the other login-related forms registered further down from the
            // Login namespace, such as ZmienHasloView and KeyManagerLoginView.
            registry[ViewId.SSOLoginView] = // Logowanie SSO
                ()=>typeof(SSOLoginView); 

            registry[ViewId.OpisProblemuView] =
                () => typeof(Optima.Common.View.WinForms.Messages.OpisProblemuView);

            // The mail template configuration, list and search forms all come from the Wydruki
            // namespace rather than a namespace of their own; the search id keeps its lower-case
            // wyszukaj suffix, matching the type name exactly.
            registry[ViewId.KonfiguracjaSzablonuMailView] =
                () => typeof(Optima.Common.View.WinForms.Wydruki.KonfiguracjaSzablonuMailView);

			registry[ViewId.ListaSzablonowMailView] =
                () => typeof(Optima.Common.View.WinForms.Wydruki.ListaSzablonowMailView);

			registry[ViewId.KonfiguracjaSzablonuMailwyszukaj] =
                () => typeof(Optima.Common.View.WinForms.Wydruki.KonfiguracjaSzablonuMailwyszukaj);

            // The SMS template editor is the only entry taken from the SMS namespace.
            registry[ViewId.SzablonSmsEdycjaView] =
                () => typeof(Optima.Common.View.WinForms.SMS.SzablonSmsEdycjaView);

            registry[ViewId.OknoOnlineView] =
                () => typeof(Optima.Common.View.WinForms.OknoOnlineView);

            registry[ViewId.ZmienHasloView] =
                () => typeof(Optima.Common.View.WinForms.Login.ZmienHasloView);

            registry[ViewId.KeyManagerLoginView] =
                () => typeof(Optima.Common.View.WinForms.Login.KeyManagerLoginView);

            // Three forms from the SQLWizards namespace, each registered under the id of the same
            // name.
            registry[ViewId.ZmianaHaslaSQLView] =
				() => typeof(Optima.Common.View.WinForms.SQLWizards.ZmianaHaslaSQLView);

            registry[ViewId.ZapiszHasloSQLView] =
                () => typeof(Optima.Common.View.WinForms.SQLWizards.ZapiszHasloSQLView);
            
            registry[ViewId.ModyfikacjaLoginuCdnGoscView] =
                () => typeof(Optima.Common.View.WinForms.SQLWizards.ModyfikacjaLoginuCdnGoscView);

            // Both updater entries come from the Dialogs namespace and keep their type names as
            // ids.
            registry[ViewId.OptimaUpdaterContinueDialog] =
                () => typeof(Optima.Common.View.WinForms.Dialogs.OptimaUpdaterContinueDialog);

            registry[ViewId.OptimaUpdaterLoginSQL] =
                () => typeof(Optima.Common.View.WinForms.Dialogs.OptimaUpdaterLoginSQL);

            registry[ViewId.RejestrOperacjiListaView] =
                ()=>typeof(Optima.Common.View.WinForms.RejestrOperacji.RejestrOperacjiListaView);

			registry[ViewId.TextValueEditView] =
				()=>typeof(TextValueEditView);

            // The four IBard24.Backup forms, each under an id repeating its type name.
            registry[ViewId.OpIBardBackupWizardView] =
                () => typeof(Optima.Common.View.WinForms.IBard24.Backup.OpIBardBackupWizardView);

            registry[ViewId.OpIBardBackupStatusListView] =
                () => typeof(Optima.Common.View.WinForms.IBard24.Backup.OpIBardBackupStatusListView);

            registry[ViewId.OpIBardBackupSqlConfigView] =
                () => typeof(Optima.Common.View.WinForms.IBard24.Backup.OpIBardBackupSqlConfigView);

            registry[ViewId.OpIBardBackupLoginView] =
                () => typeof(Optima.Common.View.WinForms.IBard24.Backup.OpIBardBackupLoginView);

            // ConfigSheet through UstawHasloWymianyIWDView are unqualified and resolve through the
            // enclosing namespace or usings such as Optima.Common.View.WinForms.IWD; a type of the
            // same name in two of those namespaces would make these references ambiguous and stop
            // compilation.
            registry[ViewId.ConfigSheet] =
                () => typeof(ConfigSheet);

            registry[ViewId.ConnectSheet] =
                () => typeof(ConnectSheet);

            registry[ViewId.BackupSheet] =
                () => typeof(BackupSheet);

            registry[ViewId.SqlFileServerDialog] =
                () => typeof(SqlFileServerDialog);

            registry[ViewId.RestoreFirmSheet] =
                () => typeof(RestoreFirmSheet);

            registry[ViewId.UstawHasloWymianyIWDView] =
                () => typeof(UstawHasloWymianyIWDView);

            // The four iKsg24 entries are fully qualified into the iKsg24 namespace, which is not
            // among the using directives.
            registry[ViewId.iKsg24KlienciListaView] =
                () => typeof(Optima.Common.View.WinForms.iKsg24.iKsg24KlienciListaView);


            registry[ViewId.iKsg24KlienciEdycjaView] =
                () => typeof(Optima.Common.View.WinForms.iKsg24.iKsg24KlienciEdycjaView);

            registry[ViewId.iKsg24ChatView] =
                () => typeof(Optima.Common.View.WinForms.iKsg24.iKsg24ChatView);

            registry[ViewId.iKsg24ChatNowyWatekView] =
                () => typeof(Optima.Common.View.WinForms.iKsg24.iKsg24ChatNowyWatekView);

            // Unqualified like the IWD-related sheets above, so they too depend on the using
            // directives to resolve.
            registry[ViewId.WymianaDanychIWDStatusMiesiaca] =
                () => typeof(WymianaDanychIWDStatusMiesiaca);

            registry[ViewId.WymianaDanychIWDWydrukiDlaKlientowView] =
                () => typeof(WymianaDanychIWDWydrukiDlaKlientowView);

        }

        /// <summary>
        /// Keys are upper-case strings and this method applies no case conversion itself, so
        /// callers must use them exactly. Each factory passes name, owner and property unchanged to
        /// a constructor, so every factory call yields a new object.
        /// </summary>
        public void RegisterCallMembers(CallRegistry registry)
        {
            registry.RegisterCallLookup("GENERICLOOKUP", (name, owner, property) => new CallLookupGeneric(name, owner, property));
            // The DDf and Ope lookups correspond to the LookupDDfDlaSpec and LookupOpeZdarzenia
            // view ids registered in RegisterViews.
            registry.RegisterCallLookup("CALLLOOKUPDDFLISTA", (name, owner, property) => new CallLookupDDfLista(name, owner, property));
            registry.RegisterCallLookup("CALLLOOKUPOPELISTA", (name, owner, property) => new CallLookupOpeLista(name, owner, property));
        }
        /// <summary>
        /// Neither the builder nor the context is touched, so this module adds no nodes to the
        /// configuration tree.
        /// </summary>
        public void RegisterConfigurationNodes(IConfigTreeBuilder configTreeBuilder, OptimaContext context)
		{
        }

        /// <summary>
        /// Fifteen BackgroundJobType values, each bound to one job class by Type; no instance is
        /// created here, so construction and scheduling are left to the registry. No enum value is
        /// registered twice in this method.
        /// </summary>
        public void RegisterBackgroundJobs(BackgroundJobRegistry registry)
        {
            registry.Register(BackgroundJobType.JPKV7UPOPickup, typeof(JPKV7UPOPickupJob));
            // Here and on the next line the class name does not follow the enum value:
            // JobsTimestampUpdater maps to CurrentJobsTimestampUpdateJob and PrintoutGeneratorJob
            // to DeclarationPrintoutJob.
            registry.Register(BackgroundJobType.JobsTimestampUpdater, typeof(CurrentJobsTimestampUpdateJob));
            registry.Register(BackgroundJobType.PrintoutGeneratorJob, typeof(DeclarationPrintoutJob));
            // KSeF registrations are spread out: UPO pickup here, three import-package variants
            // below, and the work-mode check as the last entry.
            registry.Register(BackgroundJobType.KSeFUPOPickup, typeof(KSeFUPOPickupJob));
            registry.Register(BackgroundJobType.ZusDraUPOPickup, typeof(ZusDraUPOPickupJob));
            registry.Register(BackgroundJobType.KSeFImportPurchaseInvoicesPackage, typeof(KSeFImportPurchaseInvoicesPackageJob));
            registry.Register(BackgroundJobType.KSeFImportSalesInvoicesPackage, typeof(KSeFImportSalesInvoicesPackageJob));
            registry.Register(BackgroundJobType.KSeFImportInvoicesPackage, typeof(KSeFImportInvoicesPackageJob));
            // The three AiAgent jobs are fully qualified because their namespaces are not among
            // the using directives at the top.
            registry.Register(BackgroundJobType.VerifyContractor, typeof(Optima.Common.Logic.AiAgent.Operations.VerifyContractor.VerifyContractorJob));
            registry.Register(BackgroundJobType.CategorizeKsefDocument, typeof(Optima.Common.Logic.AiAgent.Operations.CategorizeKsefDocument.CategorizeKsefDocumentJob));
            registry.Register(BackgroundJobType.QualifyKsefInvoice, typeof(Optima.Common.Logic.AiAgent.Operations.QualifyKsefInvoice.QualifyKsefInvoiceJob));
            // The discovery and telemetry jobs resolve through the
            // Optima.Common.Logic.BackgroundJobs.Jobs using, like the other unqualified job types.
            registry.Register(BackgroundJobType.StoredJobsDiscovery, typeof(StoredJobsDiscoveryJob));
            registry.Register(BackgroundJobType.TelemetryExport, typeof(TelemetryExportJob));
            registry.Register(BackgroundJobType.TelemetryFlush, typeof(TelemetryFlushJob));
            registry.Register(BackgroundJobType.KSeFWorkModeCheck, typeof(KSeFWorkModeCheckJob));
        }
    }
}
