// The program's own COM library OP_KALBLib written from its .NET callers.
using System;
using CDNBase;

namespace OP_KALBLib
{
    /// <summary>Kind of a calendar day.</summary>
    public enum TypyDniEnum
    {
        tdWolny = 1,
        tdDzienWolny = 2,
    }

    /// <summary>Whether a day was entered in this calendar or comes from its parent.</summary>
    public enum TypObiektuDzienEnum
    {
        tobDefiniowany = 1,
    }

    /// <summary>Where a day's settings come from.</summary>
    public enum TypZrodlaDniaEnum
    {
        tzdBezposrednio = 1,
    }

    public enum PrzyczNieobecnosciEnum
    {
        przUslugowa = 1,
    }

    /// <summary>Standard absence limits (LNB_Standardowy).</summary>
    public enum StdLimitNieobecnosciEnum
    {
        limLimitOkolicznosciowy = 1,
    }

    /// <summary>A period: from and to dates.</summary>
    public interface IOkres
    {
        DateTime Od { get; set; }
        DateTime Do { get; set; }
    }

    /// <summary>Work-time zone (CDN.Strefy).</summary>
    public interface IStrefa
    {
        string Nazwa { get; }
        int Nieaktywny { get; }
    }

    public interface Strefa : IStrefa
    {
    }

    /// <summary>Description of a day off (CDN.OpisyDzienWolny).</summary>
    public interface IOpisDzienWolny
    {
    }

    public interface OpisDzienWolny : IOpisDzienWolny
    {
    }

    /// <summary>One period of hours of a day.</summary>
    public interface IGodzina
    {
        int LP { get; set; }
        DateTime OdGodziny { get; set; }
        DateTime DoGodziny { get; set; }
        IStrefa Strefa { get; set; }
        string Uwagi { get; set; }
    }

    public interface Godzina : IGodzina
    {
    }

    /// <summary>Hours of a day of an employee's work time.</summary>
    public interface IGodzinaPracy : IGodzina
    {
        object Dzial { get; set; }
        object Projekt { get; set; }
        int OdbNadg { get; set; }
    }

    public interface GodzinaPracy : IGodzinaPracy
    {
    }

    /// <summary>Hours of a day of an employee's work plan.</summary>
    public interface IGodzinaPlanu : IGodzinaPracy
    {
        string UwagiPlanu { get; set; }
    }

    public interface GodzinaPlanu : IGodzinaPlanu
    {
    }

    /// <summary>A day of a calendar, work plan or work time.</summary>
    public interface IDzien
    {
        DateTime Data { get; }
        TypyDniEnum Typ { get; set; }
        TypObiektuDzienEnum TypObiektu { get; }
        TypZrodlaDniaEnum Zrodlo { get; set; }
        IOpisDzienWolny OpisDzienWolny { get; set; }
        ICollection Godziny { get; }
        INieobecnosc Nieobecnosc { get; set; }
        object ManualParent { get; set; }
        int TypManualnegoParenta { get; set; }
        int TypRozliczenia { get; set; }
    }

    /// <summary>Calendar (CDN.Kalendarze).</summary>
    public interface IKalendarz
    {
        IDzien get_Dzien(DateTime data);
        IDzien AddNew(DateTime data);
    }

    /// <summary>Calendar edited day by day.</summary>
    public interface IKalendarzObj : IKalendarz
    {
        string Akronim { get; }
        IDzien get_DzienInfoAll(DateTime data);
        void Delete(DateTime data);
        void UstawStempel();
    }

    /// <summary>An employee's work plan.</summary>
    public interface IPlanPracy
    {
        IDzien get_Dzien(DateTime data);
        IDzien AddNew(DateTime data);
        void Delete(DateTime data);
    }

    /// <summary>An employee's work time with absences.</summary>
    public interface ICzasPracy
    {
        object Pracownik { get; }
        ICollection Nieobecnosci { get; }
        IDzien get_Dzien(DateTime data);
        IDzien get_DzienInfoAll(DateTime data);
        IDzien AddNew(DateTime data);
        void Delete(DateTime data);
    }

    /// <summary>Absence type (CDNKalend.TypyNieobecnosci).</summary>
    public interface ITypNieobecnosci
    {
    }

    public interface TypNieobecnosci : ITypNieobecnosci
    {
    }

    /// <summary>An employee's absence.</summary>
    public interface INieobecnosc
    {
        ITypNieobecnosci Typ { get; set; }
        PrzyczNieobecnosciEnum Przyczyna { get; set; }
        IOkres Okres { get; }
    }

    /// <summary>Absence limit type (CDNKalend.LimityNieobecnosci).</summary>
    public interface ILimitNieobecnosci
    {
        StdLimitNieobecnosciEnum Standardowy { get; }
    }

    public interface LimitNieobecnosci : ILimitNieobecnosci
    {
    }

    /// <summary>Service that fills calendars (OPKAL.SerwisCzasuPracy).</summary>
    public interface ISerwisCzasuPracy
    {
        void AdviseProgress(object progress);
        void UnAdviseProgress();
    }

    /// <summary>A sick leave certificate from ZUS (e-ZLA) kept with the company (CDN.ZwolnieniaZUS).</summary>
    public interface IZwolnienieZUS
    {
        int PraId { get; set; }
        string Imie { get; set; }
        string Nazwisko { get; set; }
        string PESEL { get; set; }
        int Anulowane { get; set; }
        string Status { get; set; }
        string Seria { get; set; }
        string Numer { get; set; }
        DateTime DataWystawienia { get; set; }
        DateTime DataZwolnieniaOd { get; set; }
        DateTime DataZwolnieniaDo { get; set; }
        DateTime SzpitalOd { get; set; }
        DateTime SzpitalDo { get; set; }
        string KodChoroby { get; set; }
        string KodPokrewienstwa { get; set; }
        string Raport { get; set; }
    }
}
