/*
 * Holds several small view contracts, each in its own namespace block. They cover a magazyn filter
 * id, a printing-device menu flag, and a procedural view that signals procedure changes. They also
 * cover a report-generator list with print and dialog methods, export and import forms, a
 * read-only printouts-operations form, and a cancellable layout reset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Wydruki;
using Optima.Common.View.Wydruki;

namespace Optima.Common.View
{
    /// <summary>
    /// Exposes a read-only MagazynId that implementers provide for filtering.
    /// </summary>
    public interface IMagazynForFiltering
    {
        int MagazynId { get; }
    }
}

namespace Optima.Common.View
{
    /// <summary>
    /// Single read-only flag, named for showing an IBard24 option in the printing-device menu.
    /// </summary>
    public interface IIBard244PrintingView
    {
        bool ShowIBard24OptionInPrintingDeviceMenu { get; }
    }
}

namespace Optima.Common.View
{

    /// <summary>
    /// Reprezentuje „dynamiczny” widok, czyli taki, który może zmieniać procedurę, której odpowiada.
    /// </summary>
    public interface IDynamicProceduralView: IProceduralView
    {
         /// <summary>
         /// Raised so listeners can react when ProcedureId, inherited from IProceduralView,
         /// changes.
         /// </summary>
         event EventHandler ProcedureIdChanged;
    }
}

namespace Optima.Common.View
{
    /// <summary>
    /// Definiuje właściwości obsługi listy wydruków dla określonej funkcji lub procedury.
    /// </summary>
    public interface IGeneratorRaportowView: IView, IDisposable
    {
        WydrukTypOkna TypOkna { get; }
        /// <summary>
        /// Takes the printout, device, dynamic variables, current selection and context arguments
        /// together, so one call carries everything the print uses.
        /// </summary>
        void WykonajWydruk(Wydruk w, UrzadzenieWydruku u, IDictionary<string, DynamicVariable> ZmienneDynamiczne, IList<object> Zaznaczenia, PrintoutsContextEventArgs args);
        bool DialogPlikPDF(UrzadzenieWydruku u, Wydruk w);
        bool DialogDrukarki(UrzadzenieWydruku u, Wydruk w);
        bool DialogPlikEksportu(UrzadzenieWydruku u, Wydruk w);
        object DialogEdycjaWydruku(Wydruk wydrukEdytowany, IDictionary<string,object> parametryDodatkowe);
        void DialogZapiszJako(List<ZestawWydrukow> list, bool standardowy, IRepozytoriumWydrukow repozytorium, ZestawWydrukow zestawWzorcowy);
        bool DialogOstrzezenieUsun();
        DataTable ListaWydrukowGenRap { get; set; }
        DataRow WybranyWiersz { get; }
        void UsunEnabled(bool p);
    }
}

namespace Optima.Common.View
{
    /// <summary>
    /// Definiuje właściwości obsługi eksportu i importu wydruków.
    /// </summary>
    public interface IEksportImportWydrukView: IView, IDisposable
    {
        /// <summary>
        /// Init takes four flags with the same names as the four read-write properties below.
        /// </summary>
        void Init(bool Standardowe, bool Uzytkownika, bool Niepodlaczone,
            bool TylkoUstUzyWydrStd);

        bool Standardowe { get; set; }
        bool Uzytkownika { get; set; }
        bool Niepodlaczone { get; set; }
        bool TylkoUstUzyWydrStd { get; set; }

        void Niepodlaczone_Dostepne(bool val);

        bool Standardowe_Dostepne { get; set; }
        void Uzytkownika_Dostepne(bool val);

        void OtworzOknoImportu();
        void OtworzOknoEksportu();

        void TytulOkna(string str);
    }
}

namespace Optima.Common.View
{
    /// <summary>
    /// Disposable view whose Init takes two flags, with matching read-only Standardowe and
    /// Uzytkownika getters and a Plik string.
    /// </summary>
    public interface IEksportMapyWezlaView: IView, IDisposable
    {
        void Init(bool Standardowe, bool Uzytkownika);

        bool Standardowe { get; }
        bool Uzytkownika { get; }
        string Plik { get; }
    }
}

namespace Optima.Common.View
{
    /// <summary>
    /// Definiuje właściwości obsługi formularza określającego operacje na wydrukach.
    /// </summary>
    public interface IOperacjeNaWydrukachView: IView, IDisposable
    {
        /// <summary>
        /// All eleven members are getters, so this form exposes only read access to its options.
        /// </summary>
        bool Standardowe { get; }
        bool Uzytkownika { get; }
        bool KierunekEksport { get; }
        bool UwzgledniajCrystal { get; }
        bool UwzgledniajXml { get; }
        bool UwzgledniajGenRap { get; }
        string KatalogEksportu { get; }
        string KatalogImportu { get; }
        string PlikSterujacy { get; }
        bool Kompresuj { get; }
        bool Dekompresuj { get; }
    }
}

namespace Optima.Common.View
{
    public interface ILayoutResetableView
    {
        /// <summary>
        /// Uses CancelEventHandler, so a handler can set Cancel to stop the layout reset.
        /// </summary>
        event CancelEventHandler LayoutResetting;
    }
}
