using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace Optima.Common.Logic.ViewResources
{
    /// <summary>
    /// Texts of SOAResources.resx (the SOA service's state and menu texts SoaHelper shows; not in the first commit).
    /// </summary>
    internal class SOAResources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager("Optima.Common.Logic.ViewResources.SOAResources", typeof(SOAResources).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string StanUslugiOpis_Na_tym_komputerze_nie_zainstalowano_usługi_
        {
            get { return ResourceManager.GetString("StanUslugiOpis_Na_tym_komputerze_nie_zainstalowano_usługi_", resourceCulture); }
        }

        internal static string StanUslugiOpis_Usługa_jest_uruchomiona_
        {
            get { return ResourceManager.GetString("StanUslugiOpis_Usługa_jest_uruchomiona_", resourceCulture); }
        }

        internal static string StanUslugiOpis_Usługa_jest_zatrzymana
        {
            get { return ResourceManager.GetString("StanUslugiOpis_Usługa_jest_zatrzymana", resourceCulture); }
        }

        internal static string Uruchamianie_usługi
        {
            get { return ResourceManager.GetString("Uruchamianie_usługi", resourceCulture); }
        }

        internal static string Uruchom_usługę_MenuCaption
        {
            get { return ResourceManager.GetString("Uruchom_usługę_MenuCaption", resourceCulture); }
        }

        internal static string Usługa_0_jest_uruchomiona_na_tym_komputerze
        {
            get { return ResourceManager.GetString("Usługa_0_jest_uruchomiona_na_tym_komputerze", resourceCulture); }
        }

        internal static string Usługa_0_jest_zatrzymana_na_tym_komputerze
        {
            get { return ResourceManager.GetString("Usługa_0_jest_zatrzymana_na_tym_komputerze", resourceCulture); }
        }

        internal static string Zatrzymaj_usługę_MenuCaption
        {
            get { return ResourceManager.GetString("Zatrzymaj_usługę_MenuCaption", resourceCulture); }
        }

        internal static string Zatrzymywanie_usługi_serwisu
        {
            get { return ResourceManager.GetString("Zatrzymywanie_usługi_serwisu", resourceCulture); }
        }
    }
}
