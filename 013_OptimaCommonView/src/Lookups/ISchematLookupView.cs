using System.Collections.Generic;
using Optima.Common.View.Presenters.Lookups;

namespace Optima.Common.View.Lookups
{
    /// <summary>
    /// SchematyDictionary, Nazwa, Uwagi and TypDokumentu are set-only; the view receives them but
    /// offers no way to read them back.
    /// </summary>
    public interface ISchematLookupView : IView
    {
        // Lista schematów do wyboru przez użytkownika
        IDictionary<SchematItem, string> SchematyDictionary { set; }
        // Nazwa schematu do wyboru przez uzytkownika
        string Nazwa { set; }
        // Uwagi do schematu do wyboru przez uzytkownika
        string Uwagi { set; }
        // Typ dokumentu do wyboru przez uzytkownika
        string TypDokumentu { set; }
        void Ksieguj(IView parentView);
        /// <summary>
        /// Each of the two flags has an int counterpart, read separately below.
        /// </summary>
        bool Zadekretowane { get; }
        bool Niezadekretowane { get; }
        int ZadekretowaneTyp { get; }
        int NiezadekretowaneTyp { get; }
        // Disable wszystkich ctrls dla zadekretowanych
        void DisableZadekretowaneWgSchematyCtrls();
        //  Disable wszystkich ctrls dla niezadekretowanych
        void DisableNieZadekretowaneCtrls();
    }
}
