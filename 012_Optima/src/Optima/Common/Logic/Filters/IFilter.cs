using System;
using CDNBase;

namespace Optima.Common.Logic.Filters
{
    /// <summary>
    /// Rodzaj filtra.
    /// </summary>
    public enum FilterKind
    {
        /// <summary>
        /// Prosty filtr.
        /// </summary>
        Simple = 0,

        /// <summary>
        /// Filtr z konstruktora.
        /// </summary>
        FilterFromConstructor = 1,

        // Names 013/014 use: the text typed in the filter field is the simple filter; a saved filter is one built in
        // the filter constructor, which the list labels as the complex (not simple) filter.
        SimpleFilter = Simple,
        SavedFilter = FilterFromConstructor,
        Complex = FilterFromConstructor,

        /// <summary>
        /// Brak filtra (014 OpFilter before any filter is chosen).
        /// </summary>
        None = 2
    }

    /// <summary>
    /// Typ filtra.
    /// </summary>
    [Serializable]
    public enum FilterType
    {
        /// <summary>
        /// Brak.
        /// </summary>
        None = 0,

        /// <summary>
        /// Użytkownika.
        /// </summary>
        User = 1,

        /// <summary>
        /// Globalny.
        /// </summary>
        Global = 2,

        /// <summary>
        /// Operatora.
        /// </summary>
        Operator = 3,

        /// <summary>
        /// Obowiązkowy.
        /// </summary>
        Obligatory = 4,

        /// <summary>
        /// Obowiązkowy (nazwa, której używa KonstruktorFiltraPresenter).
        /// </summary>
        ObligatoryFilter = Obligatory
    }

    /// <summary>
    /// Interfejs, reprezentujący filtr rekordów.
    /// </summary>
    public interface IFilter : ICloneable<IFilter>
    {
        /// <summary>
        /// Wygenerowane (losowe) Id.
        /// </summary>
        Int32 GeneratedId { get; set; }

        /// <summary>
        /// Nazwa filtra.
        /// </summary>
        String Name { get; set; }

        /// <summary>
        /// Nazwa filtra uwzględniająca operatora.
        /// </summary>
        String LongName { get; }

        /// <summary>
        /// Typ filtra.
        /// </summary>
        FilterType Type { get; set; }

        /// <summary>
        /// Nazwa typu filtra
        /// </summary>
        String TypeName { get; }

        /// <summary>
        /// ID właściciela filtra. Dla użytkowników jest to ID użytkownika z CDN_Users, 
        /// dla globalnego: 0
        /// </summary>
        Int32 OwnerId { get; set; }

        /// <summary>
        /// Nazwa właściciela filtra. Dla użytkowników jest to nazwa użytkownika (Imie, nazwisko) z CDN_Users, 
        /// dla globalnego: string.Empty
        /// </summary>
        String OwnerName { get; set; }

        /// <summary>
        /// Informuje, czy filtr jest filtrem standardowym dla danego okna.
        /// </summary>
        Boolean IsStandard { get; set; }

        /// <summary>
        /// Wyrażenie SQL filtra.
        /// </summary>
        String SQLExpression { get; set; }

        /// <summary>
        /// Zaawansowane Wyrażenie SQL filtra.
        /// </summary>
        string SQLExpressionAdvanced { get; set; }

        /// <summary>
        /// Wyrażenie symboliczne filtra.
        /// </summary>
        String SymbolicExpression { get; }

        /// <summary>
        /// Wyrażenie symboliczne filtra.
        /// </summary>
        String Expression { get; set; }

        /// <summary>
        /// Informuje, czy filtr jest chroniony przed usunięciem.
        /// </summary>
        Boolean IsProtected { get; set; }

        /// <summary>
        /// True gdy SQLExpressionAdvanced nie ma NULL-a
        /// </summary>
        Boolean IsAdvanced { get; set; }

        /// <summary>
        /// Numer porządkowy filtra na liście.
        /// </summary>
        Int32 Lp { get; set; }

        /// <summary>
        /// Oryginalny typ filtra
        /// </summary>
        FilterType OriginalType { get; }

        /// <summary>
        /// Oryginalny właściel filtra.
        /// </summary>
        Int32 OriginalOwnerId { get; }

        /// <summary>
        /// Oryginalny numer porządkowy filtra
        /// </summary>
        Int32 OriginalLp { get; }

        /// <summary>
        /// Informuje, czy filtr został zmodyfikowany.
        /// </summary>
        Boolean IsModified { get; }

        /// <summary>
        /// Odświeża filtr - wymusza odczyt informacji z bazy danych.
        /// </summary>
        void Refresh();

        /// <summary>
        /// Tworzy kopię obiektu.
        /// </summary>
        /// <returns>Skopowany obiekt</returns>
        IFilter Copy();

        /// <summary>
        /// Sprawdza, czy nazwa filtra oraz typ są takie same.
        /// </summary>
        /// <param name="filter">Filtr dodawany.</param>
        /// <returns>True jeżeli nazwa i typ są takie same, False w przeciwnym przypadku.</returns>
        Boolean NameAndTypeEquals(IFilter filter);
    }
}
