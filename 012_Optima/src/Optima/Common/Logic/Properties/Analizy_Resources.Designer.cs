using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace Optima.Common.Logic.Properties
{
    /// <summary>
    /// Texts of Analizy_Resources.resx (not in the first commit: each text says its key's words).
    /// </summary>
    internal class Analizy_Resources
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
                    resourceMan = new ResourceManager("Optima.Common.Logic.Properties.Analizy_Resources", typeof(Analizy_Resources).Assembly);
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

        internal static string RepozytoriumAnaliz_Nie_mozna_dodawac_analiz_standardowych
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Nie_mozna_dodawac_analiz_standardowych", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Nie_mozna_dodawac_wstawek_standardowych_analiz
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Nie_mozna_dodawac_wstawek_standardowych_analiz", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Nie_mozna_dodawac_zapisanych_analiz
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Nie_mozna_dodawac_zapisanych_analiz", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Nie_mozna_dodawac_zapisanych_ulubien_analiz
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Nie_mozna_dodawac_zapisanych_ulubien_analiz", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Nie_mozna_dodawac_zapisanych_wstawek_analiz
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Nie_mozna_dodawac_zapisanych_wstawek_analiz", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Nie_mozna_dodawac_zapisanych_zakazow_do_analiz
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Nie_mozna_dodawac_zapisanych_zakazow_do_analiz", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Nie_mozna_odlaczac_analiz_standardowych
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Nie_mozna_odlaczac_analiz_standardowych", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Nie_mozna_odlaczac_niezapisanych_analiz
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Nie_mozna_odlaczac_niezapisanych_analiz", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Nie_mozna_podlaczac_analiz_standardowych
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Nie_mozna_podlaczac_analiz_standardowych", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Nie_mozna_podlaczac_niezapisanych_analiz
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Nie_mozna_podlaczac_niezapisanych_analiz", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Nie_mozna_podnosic_lub_obnizac_niezapisanych_analiz
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Nie_mozna_podnosic_lub_obnizac_niezapisanych_analiz", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Nie_mozna_podnosic_lub_obniżac_analiz_standardowych
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Nie_mozna_podnosic_lub_obniżac_analiz_standardowych", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Nie_mozna_przelaczac_niezapisanych_analiz
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Nie_mozna_przelaczac_niezapisanych_analiz", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Nie_mozna_usuwac_analiz_standardowych
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Nie_mozna_usuwac_analiz_standardowych", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Nie_mozna_usuwac_nie_zapisanych_analiz
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Nie_mozna_usuwac_nie_zapisanych_analiz", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Nie_mozna_usuwac_nie_zapisanych_ulubien_analiz
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Nie_mozna_usuwac_nie_zapisanych_ulubien_analiz", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Nie_mozna_usuwac_nie_zapisanych_wstawek_analiz
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Nie_mozna_usuwac_nie_zapisanych_wstawek_analiz", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Nie_mozna_usuwac_nie_zapisanych_zakazow_do_analiz
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Nie_mozna_usuwac_nie_zapisanych_zakazow_do_analiz", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Nie_mozna_usuwac_niezapisanych_ulubien_analiz
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Nie_mozna_usuwac_niezapisanych_ulubien_analiz", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Nie_mozna_usuwac_niezapisanych_wstawek_tekstowych_analiz
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Nie_mozna_usuwac_niezapisanych_wstawek_tekstowych_analiz", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Nie_mozna_usuwac_niezapisanych_zakazow_do_analiz
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Nie_mozna_usuwac_niezapisanych_zakazow_do_analiz", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Nie_mozna_usuwac_wstawek_standardowych_analiz
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Nie_mozna_usuwac_wstawek_standardowych_analiz", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Nie_mozna_zmieniac_nie_zapisanych_analiz
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Nie_mozna_zmieniac_nie_zapisanych_analiz", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Nie_mozna_zmieniac_nie_zapisanych_ulubien_analiz
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Nie_mozna_zmieniac_nie_zapisanych_ulubien_analiz", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Nie_mozna_zmieniac_nie_zapisanych_wstawek_analiz
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Nie_mozna_zmieniac_nie_zapisanych_wstawek_analiz", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Nie_mozna_zmieniac_nie_zapisanych_zakazow_do_analiz
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Nie_mozna_zmieniac_nie_zapisanych_zakazow_do_analiz", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Nie_można_przelaczac_analiz_standardowych
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Nie_można_przelaczac_analiz_standardowych", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Niepoprawne_parametry_odlaczenia_analizy_niezgodnosc_ProcID_i_KontID
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Niepoprawne_parametry_odlaczenia_analizy_niezgodnosc_ProcID_i_KontID", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Niepoprawne_parametry_odlaczenia_analizy_proba_rownoczesnego_odłączenia_od_punktu_w_programie_i_od_nad_analizy
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Niepoprawne_parametry_odlaczenia_analizy_proba_rownoczesnego_odłączenia_od_punktu_w_programie_i_od_nad_analizy", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Niepoprawne_parametry_podlaczenia_analizy_niezgodność_ProcID_i_KontID
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Niepoprawne_parametry_podlaczenia_analizy_niezgodność_ProcID_i_KontID", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Niepoprawne_parametry_podlaczenia_analizy_proba_rownoczesnego_podlaczenia_do_punktu_w_programie_i_do_nad_analizy
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Niepoprawne_parametry_podlaczenia_analizy_proba_rownoczesnego_podlaczenia_do_punktu_w_programie_i_do_nad_analizy", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Niepoprawne_parametry_punktu_docelowego_przelaczenia_analizy_niezgodność_ProcID_i_KontID
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Niepoprawne_parametry_punktu_docelowego_przelaczenia_analizy_niezgodność_ProcID_i_KontID", resourceCulture); }
        }

        internal static string RepozytoriumAnaliz_Niepoprawne_parametry_punktu_docelowego_przelaczenia_analizy_proba_rownoczesnego_podlaczenia_do_punktu_w_programie_i_do_nad_analizy
        {
            get { return ResourceManager.GetString("RepozytoriumAnaliz_Niepoprawne_parametry_punktu_docelowego_przelaczenia_analizy_proba_rownoczesnego_podlaczenia_do_punktu_w_programie_i_do_nad_analizy", resourceCulture); }
        }
    }
}
