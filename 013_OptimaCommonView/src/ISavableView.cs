using System;

namespace Optima.Common.View
{
  public interface ISavableView
  {
    /// <summary>
    /// Zdarzenie to musi być wywołane w momencie gdy użytkownik dokona akceptacji danych i wszystkie dane zostały zatwierdzone (zwalidowane),
    /// natomiast dane nie zostały jeszcze zapisane, nie powinno dojść do zapisania danych,
    /// ten proces należy pozostawić zewnętrznemu dla tego widoku mechaniźmowi np. w kontrolerze,
    /// ten widok nie ma wiedzy o tym co się stanie z zapisaniem danych.
    /// </summary>
    event SavedEventHandler Saved;

    /// <summary>
    /// To zdarzenie musi być wywołane w momencie rezygnacji z modyfikowania danych.
    /// </summary>
    event EventHandler Cancelled;

    /// <summary>
    /// True once Saved has fired; stays false after cancelling.
    /// </summary>
    bool WasSaved { get; }
    
    /// <summary>
    /// Tells the caller to remove an item created for this edit when the user cancels, so no empty
    /// record is left behind.
    /// </summary>
    bool ShouldDeleteItemOnCancelled { get;}
  }

  public interface ISavableViewExt : ISavableView
  {
    /// <summary>
    /// Raised while an in-place edit on a list is being validated, before Saved.
    /// </summary>
    event EventHandler<Presenters.ListEventArgs.ValidatingEditInPlaceListEventArgs> Validating;
  }
}
