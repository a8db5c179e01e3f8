/*
 * Opens a list form in lookup mode as a modal dialog and reports either the keys the user picked
 * or that they cancelled. The view to open is fixed at construction, or a delegate supplies it on
 * each PerformLookup call. PerformLookup sets up the form from the public properties, hooks its
 * accept and cancel events, raises BeforePerformLookup and then shows the form. The event handlers
 * set the shared _isCanceled flag and raise ItemSelected.
 */
using System;
using System.Windows.Forms;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.View.KasaBank;

using LookupEventArgs = Priteno.Common.View.WinForms.Lookups.LookupEventArgs;
namespace Optima.Common.View.WinForms.Lookups;

public class OpSimpleLookup
{
    private readonly ViewId _viewId;

    /// <summary>
    /// When set, this delegate takes precedence over _viewId.
    /// </summary>
    private readonly GetLookupViewId _viewIdDelegate;

    /// <summary>
    /// Provides the ViewManager and owns the modal dialog; a null parent makes PerformLookup throw
    /// when it reads ViewManager.
    /// </summary>
    private readonly OpForm _parent;

    /// <summary>
    /// Written by the accept and cancel handlers right before OnItemSelected copies it into the
    /// event args.
    /// </summary>
    private bool _isCanceled;

    public event EventHandler<SimpleLookupEventArgs> ItemSelected;

    public event EventHandler<LookupEventArgs> BeforePerformLookup;

    public OpSimpleLookup(OpForm parent, ViewId viewId)
    {
        _viewId = ViewId.Undefined;
        _viewIdDelegate = null;
        _parent = null;
        _viewId = viewId;
        _parent = parent;
        _isCanceled = false;
    }

    public OpSimpleLookup(OpForm parent, GetLookupViewId viewIdDelegate)
    {
        _viewId = ViewId.Undefined;
        _viewIdDelegate = null;
        _parent = null;
        _parent = parent;
        _viewIdDelegate = viewIdDelegate;
        _isCanceled = false;
    }

    public void PerformLookup()
    {
        ViewId viewId = _viewId;
        // The delegate is called again on every lookup, so the view it returns can depend on state
        // at the time of the call.
        if (_viewIdDelegate != null)
        {
            viewId = _viewIdDelegate();
        }
        // An undefined id, like a null view at the next check, ends the lookup silently without
        // raising any event.
        if (viewId == ViewId.Undefined)
        {
            return;
        }

        ViewManager viewManager = _parent.ViewManager;
        OpForm opForm = (OpForm)viewManager.CreateView(viewId);
        if (opForm == null)
        {
            return;
        }
        // Only a non-null parameter replaces whatever the form already holds.
        if (OpFormParameter != null) opForm.Parameter = OpFormParameter;
        
        if (opForm is IOpListFormWithPodmiotFiltering list)
        {
            ((IPodmiotForFiltering)list).PodmiotTypAndIdForFiltering = PodmiotTypAndIdForFiltering;
            // A null filter is turned into an empty string, so the list never receives null.
            list.AdditionalFilter = string.IsNullOrEmpty(AdditionalFilter) ? string.Empty : AdditionalFilter;
        }

        // This check comes after the filtering setup, so an unsupported form is configured and
        // then rejected with NotSupportedException; it is never shown.
        if (!(opForm is ILookupListView lookupListView))
        {
            throw new NotSupportedException("Listy odpalane w trybie lookup muszą implementować ILookupListView");
        }

        if (lookupListView is IBRpListaView bRpLista)
        {
            bRpLista.NieBlokujRejestru = true;
        }
        lookupListView.LookupMode = true;
        lookupListView.LookupMode = true;
        // The handlers are attached before ShowModal so that a choice made inside the dialog
        // reaches this object.
        lookupListView.ItemAccepted += OnItemAccepted;
        lookupListView.ChoiceCanceled += OnChoiceCanceled;
        // Raised after all setup and just before display, so subscribers can still adjust the
        // list.
        OnBeforePerformLookup(lookupListView);
        viewManager.ShowModal(_parent, opForm);
    }

    private void OnBeforePerformLookup(ILookupListView list)
    {
        LookupEventArgs args = new LookupEventArgs(list, FilterExpression);
        if (this.BeforePerformLookup != null)
        {
            this.BeforePerformLookup(this, args);
        }
    }

    /// <summary>
    /// Always empty, so every LookupEventArgs receives an empty filter.
    /// </summary>
    protected string FilterExpression => string.Empty;

    private void OnChoiceCanceled(object sender, EventArgs e)
    {
        _isCanceled = true;
        OnItemSelected(null);
    }

    private void OnItemAccepted(object sender, EventArgs e)
    {
        _isCanceled = false;
        if (sender is ILookupListView lookupListView)
        {
            object[] selectedKeys = (object[])lookupListView.SelectedItemsKeys;
            // Without a multi-selection the single key is wrapped: for example, empty
            // SelectedItemsKeys and SelectedItemKey 42 give keys {42}. A sender of another type
            // raises nothing.
            if (selectedKeys == null || selectedKeys.Length == 0)
            {
                OnItemSelected(new object[1] { lookupListView.SelectedItemKey });
            }
            else
            {
                OnItemSelected(selectedKeys);
            }
        }
    }

    private void OnItemSelected(object[] keys)
    {
        // Canceled reflects the most recent accept or cancel, and keys are null on cancel.
        SimpleLookupEventArgs e = new SimpleLookupEventArgs(keys)
        {
            Canceled = _isCanceled
        };
        if (this.ItemSelected != null)
        {
            this.ItemSelected(this, e);
        }
    }

    public TypAndId PodmiotTypAndIdForFiltering { get; set; }

    public string AdditionalFilter { get; set; }

    public object OpFormParameter { get; set; }
}
