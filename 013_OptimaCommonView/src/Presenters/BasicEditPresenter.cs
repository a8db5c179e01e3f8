/*
 * Base presenter for edit views that manages the view's session, the save and cancel flow, and an
 * optional pluggable saving strategy. SessionCore creates a session on first use, and sub-views
 * registered through RegisterSubEditView share it without saving it themselves. Save and Cancel
 * raise view notifications only on the main presenter and hand the actual work to TrySave and the
 * strategy. The Shown handler is attached in the constructor and detached in OnDisposed.
 */
using System;
using System.ComponentModel;
using Optima.Common.Exceptions;
using Optima.Common.View.Presenters.Helpers;
using Optima.Common.View.Presenters.Strategies;

namespace Optima.Common.View.Presenters
{
  public class BasicEditPresenter<T> : ComplexPresenter<T>, IEditPresenter where T : IEditView
  {
    private IDataSavingStrategy m__savingStrategy;

    public BasicEditPresenter(T view)
      : this(view, true)
    { }

    /// <summary>
    /// This internal overload lets a presenter be created as non-main, which suppresses the save
    /// and cancel notifications on its view.
    /// </summary>
    internal BasicEditPresenter(T view, bool isMainPresenter)
      : base(view, isMainPresenter)
    {
      view.Shown += view_Shown;
    }

    protected override ActionMode GetCurrentActionMode()
    {
      return View.EditMode.ToActionMode();
    }

    private void view_Shown(object sender, EventArgs e)
    {
      OnShown();
    }

    protected virtual void OnShown()
    { }

    #region IEditPresenter Members

    IEditView IEditPresenter.EditView
    {
      get { return View; }
    }

    #endregion

    protected virtual CDNBase.IAdoSession Session
    {
      get
      {
        return SessionCore;
      }
    }

    protected internal override CDNBase.IAdoSession SessionCore
    {
      get
      {
        // The session is created lazily once per view, and dirty tracking is switched on only when
        // the presenter creates it.
        if (View.Session == null)
        {
          View.Session = Context.OptimaAccess.CreateSession();
          View.ManageSessionObjectState = ManageSessionObjectStateMode.TrackDirty;
        }

        return View.Session;
      }
    }

    public new void RegisterSubEditView(IChangeableSessionView sessionView)
    {
      if (sessionView != null)
      {
        View.Register(sessionView);

        // Sub-views share this session and never save it, so changes are saved once through the
        // owning view.
        sessionView.Session = Session;
        sessionView.SaveSession = SaveSessionMode.Never;
        sessionView.ManageSessionObjectState = ManageSessionObjectStateMode.TrackState;
      }
    }

    #region IEditPresenter Members

    public bool Save()
    {
      return Save(true);
    }

    public bool Save(bool requestClose)
    {
      try
      {
        var result = true;
        if (ShouldSave)
        {
          // The saving and saved notifications fire only from the main presenter (ComEditPresenter's
          // inner one leaves them to ComEditPresenter); a handler can cancel the save through Cancel.
          if (isMainPresenter)
          {
            var ea = new CancelEventArgs();
            View.OnSaving(ea);
            if (ea.Cancel)
              return false;
          }

          result = TrySave(requestClose);
        }

        // OnSaved also fires when ShouldSave is false, because result then stays true.
        if (isMainPresenter & result)
          View.OnSaved(requestClose);

        return result;
      }
      catch (OptimaMessageException e)
      {
        // Message exceptions are reported to the view and turned into a failed save; other
        // exceptions propagate.
        View.OnSavingError(e);
        return false;
      }
    }

    protected internal bool ShouldSave
    {
      get { return View.ShouldSave; }
    }

    /// <summary>
    /// Without a strategy nothing is written, but success is still reported; overrides supply the
    /// real saving.
    /// </summary>
    protected virtual bool TrySave(bool requestClose)
    {
      if (m__savingStrategy != null)
        m__savingStrategy.Save(requestClose);

      return true;
    }

    public virtual bool Cancel()
    {
      var result = true;
      if (View.IsDirty)
      {
        // A locked view discards its changes without asking the user.
        if (View.ViewMode != ViewMode.Locked)
          result = View.AskToDiscardChanges();
      }

      if (result)
      {
        if (m__savingStrategy != null)
          m__savingStrategy.Cancel();

        if (isMainPresenter)
          View.OnCancelled();
      }
      else if (isMainPresenter)
        View.OnNotCancelled();

      return result;
    }
    #endregion

    protected ViewMode ViewMode
    {
      get { return View.ViewMode; }
    }

    public IDataSavingStrategy SavingStrategy
    {
      get
      {
        return m__savingStrategy;
      }
      set
      {
        // Prepare runs only when a different strategy is assigned, so reassigning the same
        // instance does not prepare it again.
        if (m__savingStrategy != value)
        {
          m__savingStrategy = value;
          ConfigureSavingStrategy();
        }
      }
    }

    private void ConfigureSavingStrategy()
    {
      m__savingStrategy.Prepare();
    }

    protected override void OnDisposed()
    {
      base.OnDisposed();

      View.Shown -= view_Shown;
    }
  }
}
