using System.Collections.Generic;
using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.Logic
{
    /// <summary>
    /// Okno menadżera.
    /// </summary>
    public interface IManager
    {
        /// <summary>
        /// Id procedury, modułu lub panelu, na którym został utworzony menadżer 
        /// Lub id procedury Panelu Analiz, dla dynamicznych analiz.
        /// </summary>
        ProcedureId ProcID { get; set; }

        /// <summary>
        /// Context menadżera - w przypadku procedury i modułu będzie to Operator.KontID, 
        /// a w przypadku panelu będzie to id kontekstu, 
        /// lub id kontekstu Panelu Analiz, dla dynamicznych analiz.
        /// </summary>
        int KontID { get; set; }

        /// <summary>
        /// Słownik zmiennych dynamicznych wykorzystywanych w analizie.
        /// </summary>
        /// <remarks>Nazwy zmiennych dynamicznych tu wskazywane zostaną ustawione w edytorze analizy jako dostępne / do edycji przez uytkownika.</remarks>
        IDictionary<string, DynamicVariable> ZmienneDynamiczne { get; set; }

        /// <summary>
        /// Czy w bazie konfiguracyjnej istnieją klucze (dotyczy menadżerów procedur i modułów).
        /// </summary>
        bool KluczeWBazieKonfig { get; set; }

        /// <summary> 
        /// Tablica nazw ID kluczy procedury lub modułu.
        /// </summary>
        string[] KeyColumns { get; set; }

        /// <summary>
        /// Zapytanie zwracające klucze procedury.
        /// Tablica zaznaczeń operatora (zmienna dynamiczna - "_Argument").
        /// Przykładem może być zapytanie SQL szczegółów protokołu
        ///       SELECT v.RlzID    FROM rlz_View v WHERE ProtoNumer = {1}.KluczWiersza
        /// zawierające identyfikator protokołu w przypadku zestawienia, które korzysta z tego zapytania.
        /// </summary>
        string ZapytanieOKlucze { get; set; }

        /// <summary>
        /// Tablica zaznaczonych rekordów.
        /// </summary> 
        IList<object> Selections { get; set; }

        /// <summary>
        /// Ustawia wartość określonej dynamicznej zmiennej.
        /// </summary>
        /// <param name="nazwa">Nazwa zmiennej.</param>
        /// <param name="wartosc">wartość Zmiennej. Ustawia się na <see cref="Wartosc.Source"/>.</param>
        /// <param name="typ">Typ wartości.</param>
        /// <param name="zakres">Zakres wartości.</param>
        void UstawZmiennaDynamiczna(string nazwa, object wartosc, DynamicVariableValueType typ, DynamicVariableValueRange zakres);

        /// <summary>
        /// Ustawia wartość określonej dynamicznej zmiennej na bazie <see cref="DynamicVariable"/>.
        /// </summary>
        /// <param name="zmiennaDynamiczna">Zmienna, której wartość musi zostać ustawiona.</param>
        void UstawZmiennaDynamiczna(DynamicVariable zmiennaDynamiczna);

        /// <summary>
        /// Odświeża dane we wszystkich rejestrach.
        /// </summary>
        void Refresh();
    }
}
