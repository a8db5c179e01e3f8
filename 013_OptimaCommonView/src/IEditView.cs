using System.ComponentModel;
using Optima.Common.Exceptions;

namespace Optima.Common.View
{
    /// <summary>
    /// Base contract for edit windows, combining session, save, validation, procedure and logging
    /// roles.
    /// </summary>
    public interface IEditView : IInitialableView, ISessionView, ISavableView, IChangeableSessionView, IView, IContextualView, ICanTrackSession, IValidatingView, IProceduralView, IExtendedInitialableView, IComplexView, IAfterLoadView, IIdentifiedView, ISupportLogView
    {
        /// <summary>
        /// Raised once the window is displayed; work that needs a visible window belongs here.
        /// </summary>
        event System.EventHandler Shown;

        /// <summary>
        /// Zwraca lub ustala tryb okna. Poprzez tryb okna rozumiany jest rodzaj operacji, dla której okno takie jest otwarte. Na przykład czy jego zawartość służy do przeglądania elementu,
        /// czy jego dodania lub edycji.
        /// </summary>
        EditMode EditMode { get; set; }

        /// <summary>
        /// Zwraca prawdę, gdy okno powinno zostać zamknięte z zapisaniem zmian
        /// </summary>
        bool ShouldSave { get; }

        /// <summary>
        /// Zawartość okna powinna być traktowana jako kopia
        /// </summary>
        bool Clone { get; set; }

        /// <summary>
        /// Marks the serial adding mode; EditSerialResult is read after the window closes.
        /// </summary>
        bool AddingSerial { get; set; }

        /// <summary>
        /// Read-only result of the serial editing that was done.
        /// </summary>
        EditSerial EditSerialResult { get; }

        /// <summary>
        /// Pyta operatora (lub nie) czy zmiany mają zostać utracone
        /// </summary>
        /// <returns>true gdy właściwe jest zamknąć okno</returns>
        bool AskToDiscardChanges();

        /// <summary>
        /// Przekazuje do prezentera informację o tym, że zapis został zatwierdzony i przyjęty, ale jeszcze nie został wykonany.
        /// </summary>
        /// <param name="e">Obiekt zdarzenia Cancel. Ustawienie Cancel na true anuluje zapis</param>
        void OnSaving(CancelEventArgs e);
        
        /// <summary>
        /// Przekazuje do prezentera informację o tym, że widok został zapisany.
        /// </summary>
        void OnSaved(bool requestClose);

        /// <summary>
        /// Przekazuje do prezentera informację o tym, że proces zapisu został anulowany
        /// </summary>
        void OnCancelled();

        /// <summary>
        /// Przekazuje do prezentera informację o tym, że proces zapisu nie został anulowany
        /// </summary>
        void OnNotCancelled();

        /// <summary>
        /// Przekazuje do prezentera informację o błędzie zapisu
        /// </summary>
        void OnSavingError(OptimaMessageException optimaMessageException);

        /// <summary>
        /// Zwraca czy bieżąca zawartość okna różni się od oryginalnej
        /// </summary>
        bool IsCurrentDirty { get; }

        /// <summary>
        /// Udostępnia menażer danych, odpowiedzialny za manipulowania granicami transakcji.
        /// </summary>
        IBindingManager BindingManager { get; }

        /// <summary>
        /// Dokonuje walidacji danych.
        /// </summary>
        bool ValidateInput(ValidationOptions validationOptions);
    }
}
