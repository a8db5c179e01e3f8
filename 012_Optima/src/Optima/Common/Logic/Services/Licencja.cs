using System;
using System.Linq;
using Optima.Common.Licensing;
    namespace Optima.Common.Logic.Services
    {
    /// <summary>
        /// Wspierane licencje w programie Optima.
        /// Proste w użyciu - w xaml najpierw deklarujemy using:
        /// xmlns:CommonLS="clr-namespace:Optima.Common.Logic.Services;assembly=Common.Logic"
        /// Następnie używamy wartości w konstrukcja bindingu:
        /// <DataGrid.Visibility>
        ///     <Binding Path="Licencja.Handel" Source="{x:Static CommonLS:OptimaContext.Instance}">
        ///         <Binding.Converter>
        ///             <BooleanToVisibilityConverter>
        ///         </Binding.Converter>
        ///     </Binding>
        /// </DataGrid.Visibility> 
        /// W kodzie programu używamy statycznej właściwości Optima.Common.Logic.Services.OptimaContext.Instance.Licencja
        /// np w metodzie możemy sobie coś takiego zarejestrować if (OptimaContext.Instance.Licencja.Handel) { rejestrS.Add(....); }
    /// </summary>
    public class Licencja
        {
        /// <summary>
        /// Null when the parameterless constructor runs before OptimaContext.Instance is set; every
        /// licence getter then answers false instead of throwing.
        /// </summary>
        private readonly IOptimaContext optimaContext;

        public Licencja(IOptimaContext optimaContext)
            {
                this.optimaContext = optimaContext;
            }
        public Licencja()
            {
                this.optimaContext = OptimaContext.Instance;
            }
        /// <summary>
            /// Pozwlaja wykonac polecenie zwiazane z licencja analiz finansowych (ANL)
        /// </summary>
        public Boolean HasAnalysisLicense
        {
            get
            {
                // Only optimaContext is null-checked here; a context whose LicenseManager is null
                // still throws from this getter, unlike RealOrDeclaredInReadOnlyMode.
                return (optimaContext != null && optimaContext.LicenseManager.HasLicense(License.Anl));
            }
        }
        /// <summary>
            /// Pozwlaja wykonac polecenie zwiazane z licencja Modul magazynowy
        /// </summary>
        public Boolean HasTradeLicense
        {
            get
            {
                return (optimaContext != null && optimaContext.LicenseManager.HasLicense(License.Mag));
            }
        }
        /// <summary>
            /// Pozwlaja wykonac polecenie zwiazane z licencja Moduł finansowo-księgowy
        /// </summary>
        public Boolean HasInvoicingLicense
        {
            get
            {
                return (optimaContext != null && optimaContext.LicenseManager.HasLicense(License.FA));
            }
        }
        /// <summary>
            /// Pozwlaja wykonac polecenie zwiazane z licencja Handel+ (Pakiet obejmuje transakcje handlu krajowego, międzynarodowego oraz handlu produktami elektronicznymi.)
        /// </summary>
        public Boolean HandelPlus
        {
            get
            {
                return (optimaContext != null && optimaContext.LicenseManager.HasLicense(License.HandelPlus));
            }
        }

        /// <summary>
            /// Pozwlaja wykonac polecenie zwiazane z licencja OBD (Obrót Długoterminowy)
        /// </summary>
        public Boolean HasObdLicense
        {
            get
            {
                return (optimaContext != null && optimaContext.LicenseManager.HasLicense(License.Obd));
            }
        }
        /// <summary>
            /// Pozwlaja wykonac polecenie zwiazane z licencja CRM 
        /// </summary>
        public Boolean CRM
        {
            get
            {
                return (optimaContext != null && optimaContext.LicenseManager.HasLicense(License.CRM));
            }
        }


        /// <summary>
            /// Pozwlaja wykonac polecenie zwiazane z licencja Moduł CRM+
        /// </summary>
        public Boolean CrmPlus
        {
            get
            {
                return (optimaContext != null && optimaContext.LicenseManager.HasLicense(License.CRMPlus));
            }
        }
        /// <summary>
            /// Pozwlaja wykonac polecenie zwiazane z licencja Moduł Kasa/Bank Plus.
        /// </summary>
        public Boolean KasaBankPlus
        {
            get
            {
                return (optimaContext != null && optimaContext.LicenseManager.HasLicense(License.KasaBankPlus));
            }
        }
        /// <summary>
            /// Pozwlaja wykonac polecenie zwiazane z licencja Moduł FenvoVex.
        /// </summary>
        public Boolean FenvoVex
        {
            get
            {
                return (optimaContext != null && optimaContext.LicenseManager.HasLicense(License.FenvoVex));
            }
        }
        /// <summary>
            /// Pozwlaja wykonac polecenie zwiazane z licencja Moduł FenvoVex+.
        /// </summary>
        public Boolean FenvoVexPlus
        {
            get
            {
                return (optimaContext != null && optimaContext.LicenseManager.HasLicense(License.FenvoVexPlus));
            }
        }
        /// <summary>
            /// Pozwlaja wykonac polecenie zwiazane z licencja Moduł Księga Handlowa.
        /// </summary>
        public Boolean KsiegaHandlowa
        {
            get
            {
                return (optimaContext != null && optimaContext.LicenseManager.HasLicense(License.KsiegaHandlowa));
            }
        }
        /// <summary>
            /// Pozwlaja wykonac polecenie zwiazane z licencja Moduł Księga Handlowa Plus.
        /// </summary>
        public Boolean KsiegaHandlowaPlus
        {
            get
            {
                return (optimaContext != null && optimaContext.LicenseManager.HasLicense(License.KsiegaHandlowaPlus));
            }
        }
        /// <summary>
            /// Pozwlaja wykonac polecenie zwiazane z licencja Moduł Ksiega Podatkowa
        /// </summary>
        public Boolean KsiegaPodatkowa
        {
            get
            {
                return (optimaContext != null && optimaContext.LicenseManager.HasLicense(License.KsiegaPodatkowa));
            }
        }
        /// <summary>
            /// Pozwlaja wykonac polecenie zwiazane z licencja CRM
        /// </summary>
        public Boolean ExtendedCrmLubExtendedCrmPlus
        {
            get
            {
                // Unlike CrmLubCrmPlus, this also opens CRM features without any CRM licence when
                // the full analysis menu is chosen or the login is read-only.
                return (CRM || CrmPlus || PelneMenuAnaliz || ReadonlyMode);
            }
        }
        /// <summary>
            /// Pozwlaja wykonac polecenie zwiazane z licencja CRM
        /// </summary>
        public Boolean ExtendedCRM
        {
            get
            {
                return (this.CRM || PelneMenuAnaliz || ReadonlyMode);
            }
        }
        /// <summary>
            /// Pozwlaja wykonac polecenie zwiazane z licencja CRM+
        /// </summary>
        public Boolean ExtendedCrmPlus
        {
            get
            {
                return (this.CrmPlus || PelneMenuAnaliz || ReadonlyMode);
            }
        }
        /// <summary>
        /// True with the invoicing (FA) licence, or, without it, when the full analysis menu is
        /// selected or the session is read-only.
        /// </summary>
        public Boolean ExtendedFa
        {
            get
            {
                return (this.HasInvoicingLicense || PelneMenuAnaliz || ReadonlyMode);
            }
        }
        /// <summary>
            /// Pozwlaja wykonac polecenie zwiazane z licencja CRM
        /// </summary>
        public Boolean CRMRealOrDeclaredInReadOnlyMode
        {
            get
            {
                return RealOrDeclaredInReadOnlyMode(License.CRM);
            }
        }
        /// <summary>
            /// Pozwlaja wykonac polecenie zwiazane z licencja CRM+
        /// </summary>
        public Boolean CrmPlusRealOrDeclaredInReadOnlyMode
        {
            get
            {
                return RealOrDeclaredInReadOnlyMode(License.CRMPlus);
            }
        }

        /// <summary>
            /// Pozwlaja wykonac polecenie zwiazane z licencja OBD
        /// </summary>
        public Boolean OBDRealOrDeclaredInReadOnlyMode
        {
            get
            {
                return RealOrDeclaredInReadOnlyMode(License.Obd);
            }
        }
        /// <summary>
            /// Pozwlaja wykonac polecenie zwiazane z licencja KP | KH | KHP
        /// </summary>
        public Boolean KPOrKHOrKHPOrDeclaredInReadOnlyMode
        {
            get
            {
                // Each book licence is checked on its own, so one read-only declaration of any of
                // the three is enough to return true.
                return RealOrDeclaredInReadOnlyMode(License.KsiegaPodatkowa) || RealOrDeclaredInReadOnlyMode(License.KsiegaHandlowa) || RealOrDeclaredInReadOnlyMode(License.KsiegaHandlowaPlus);
            }
        }
        private Boolean RealOrDeclaredInReadOnlyMode(License licence)
            {
                // Returns false rather than throwing when either the context or its licence
                // manager is missing.
                if (optimaContext?.LicenseManager == null)
                    return false;
                Boolean result = optimaContext.LicenseManager.HasLicense(licence);
                // A real licence always wins; the fallbacks below run only when the licence is not
                // held.
                if (!result)
                {
                    // In read-only mode only licences the user declared for this login count,
                    // which requires loading them from the database.
                    if (ReadonlyMode)
                    {
                        result = HasDeclaredLicense(licence);
                    }
                    else
                    {
                        // Outside read-only mode the licence is granted only when ANL is the sole
                        // licence and the full analysis menu is selected, so analysis users can
                        // browse every module.
                        result = (TylkoLicencjaAnaliz && (this.PelneMenuAnaliz));
                    }
                }
                return result;
            }
        /// <summary>
            /// Pozwlaja wykonac polecenie zwiazane z licencja Serwis
        /// </summary>
        public Boolean Serwis
        {
            get
            {
                return (optimaContext != null && optimaContext.LicenseManager.HasLicense(License.Serwis));
            }
        }
        /// <summary>
            /// Pozwlaja wykonac polecenie zwiazane z licencja Modulu Handel
        /// </summary>
        public Boolean Handel
        {
            get
            {
                return HasTradeLicense;
            }
        }
        /// <summary>
            /// Metoda sprawdajaca, czy uzytkownik zadeklarowal uzywanie danej licencji
        /// </summary>
        public Boolean HasDeclaredLicense(License licence)
            {
                // The callback passed here always returns false. optimaContext is not
                // null-checked, so calling this with no context throws.
                LicenseLoader licenseLoader = new LicenseLoader(optimaContext.OptimaAccess, () => { return false; });
                // The declared licences come from the modules chosen at login, not from the
                // licence manager, so the result can differ from HasLicense.
                return licenseLoader.GetUserLicenses(optimaContext.LoginData.CurrentModules).Contains(licence);
            }
        /// <summary>
            /// Jeżeli <c>true</c> to aktualna konfiguracja pozwala tylko na analizy.
        /// </summary>
        public Boolean TylkoLicencjaAnaliz
        {
            get
            {
                // Means ANL is the only licence held, not merely that ANL is held; with ANL plus
                // any other licence this is false.
                return (optimaContext != null && optimaContext.LicenseManager.HasOnlyOneLicense(License.Anl));
            }
        }
        /// <summary>
            /// Jeżeli <c>true</c> to aktualna konfiguracja pozwala na logowanie w trybie READONLY
        /// </summary>
        public Boolean ReadonlyMode
        {
            get
            {
                // A missing context or missing login data is treated as a normal, writable
                // session.
                return (optimaContext?.LoginData != null && optimaContext.LoginData.ReadOnlyMode);
            }
        }
        /// <summary>
            /// Jeżeli <c>true</c> to aktualna konfiguracja pozwala włączyć pełne menu analiz
            /// należy sprawdzić też licencję ANL!
            /// </summary>
        public Boolean PelneMenuAnaliz
        {
            get
            {
                // LoginData is not null-checked here, unlike ReadonlyMode, so a context without
                // login data throws. The menu choice alone grants nothing; callers pair it with
                // TylkoLicencjaAnaliz or ANL.
                return (optimaContext != null && optimaContext.LoginData.SelectedFullAnalisisMenu);
            }
        }

        public Boolean TylkoAnalizyOrReadonlyMode
        {
            get
            {
                // The full analysis menu counts only together with the ANL-only licence; read-only
                // mode is enough on its own.
                return (TylkoLicencjaAnaliz && PelneMenuAnaliz) || ReadonlyMode;
            }
        }

        /// <summary>
            /// Jeżeli CrmPlus lub CRM
        /// </summary>
        public Boolean CrmLubCrmPlus
            {
                get
                {
                    return (this.CrmPlus || this.CRM);
                }
            }
        /// <summary>
            /// Jeżeli HandelPlus lub Handel
        /// </summary>
        public Boolean HandelLubHandelPlus
            {
                get
                {
                    return (this.HandelPlus || this.Handel);
                }
            }

        /// <summary>
            /// Jeżeli dostępna licencja FA lub MAG / MAG+
        /// </summary>
        public Boolean FaLubHandel
        {
            get
            {
                return (this.HasInvoicingLicense || this.HandelLubHandelPlus);
            }
        }
        /// <summary>
            /// Jeżeli FenvoVex lub FenvoVexPlus
        /// </summary>
        public Boolean FenvoVexOrFenvoVexPlus
            {
                get
                {
                    return (this.FenvoVex || this.FenvoVexPlus);
                }
            }
        /// <summary>
            /// Jeżeli KsiegaHandlowa lub KsiegaHandlowaPlus
        /// </summary>
        public Boolean KsiegaHandlowaOrKsiegaHandlowaPlus
            {
                get
                {
                    return (this.KsiegaHandlowa || this.KsiegaHandlowaPlus);
                }
            }
        }
    }
