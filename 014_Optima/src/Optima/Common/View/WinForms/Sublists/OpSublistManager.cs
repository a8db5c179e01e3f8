using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using CDNBase;
using DevExpress.XtraEditors;
using Optima.Common.Exceptions;
using Optima.Common.View.Presenters;
using Optima.Common.View.Presenters.ListEventArgs;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Design.Designers;
using Optima.Common.View.WinForms.GridSupport;
using Optima.Common.View.WinForms.Strategies;
using Optima.Common.View.WinForms.ViewResources;

using Optima.Common.Logic.Log;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Components;
using ComListViewStrategies;
using Grid.Models;

using ListControlAddNewItemArgs = Priteno.Common.View.WinForms.Controls.ListControlAddNewItemArgs;
using ListControlEditItemArgs = Priteno.Common.View.WinForms.Controls.ListControlEditItemArgs;
using ListControlItemAcceptedEventArgs = Priteno.Common.View.WinForms.Controls.ListControlItemAcceptedEventArgs;
using OpDropDownButton = Priteno.Common.View.WinForms.Controls.OpDropDownButton;
using static Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;
namespace Optima.Common.View.WinForms.Sublists {
/// <summary>
/// Komponent do automatycznej obsługi subList
/// </summary>
[Designer(typeof(OpSublistManagerDesigner))]
public class OpSublistManager : Component, IComSublistViewExt, IComSublistView, IComListView, IListView, IProceduralView, IView, IInitialableView, ISupportLogView, ICreationalView, IChangeableSessionView, ISessionView, ICanTrackSession, IModificationDisable, IAutoNumerationView, IChangeTracker, IExtendedInitialableView, IMultiEditListView, ISuspendableView {

#region Fields

/// <summary>
/// Events are kept in the component's EventHandlerList by key reference, so each key must be a
/// distinct object.
/// </summary>
private static readonly object BeforeItemAddingEventKey = new object();
private static readonly object CustomEditViewIdEventKey = new object();
private static readonly object ItemAddingEventKey = new object();
private static readonly object ItemAddingCancelledEventKey = new object();
private static readonly object ItemEditingEventKey = new object();
private static readonly object ItemsDeletingEventKey = new object();
private static readonly object ItemAddedEventKey = new object();
private static readonly object ItemEditedEventKey = new object();
private static readonly object ItemEditingCancelledEventKey = new object();
private static readonly object ItemsDeletedEventKey = new object();
private static readonly object LoadDataEventKey = new object();
private static readonly object DataChangedEventKey = new object();
private static readonly object DataSourceChangedEventKey = new object();
private static readonly object CollectionChangedEventKey = new object();
private static readonly object InitializedEventKey = new object();
private static readonly object ViewClosingEventKey = new object();
private static readonly object ViewClosedEventKey = new object();
private static readonly object LoadEventKey = new object();
private static readonly object CustomDeleteDescriptionEventKey = new object();
private static readonly object AfterSublistCloneItemEventKey = new object();
private static readonly object GetEditModeEventKey = new object();
private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(OpSublistManager));

private readonly InPlaceRecordsetHelper inPlaceHelper = new InPlaceRecordsetHelper();
private ViewContext viewContext;
private OpForm parentForm;
private OpBaseUserControl parentUserControl;
private IView view;
private IComListPresenter presenter;
private bool isDirty;
private SaveSessionMode saveSession = SaveSessionMode.Normal;
private bool isListControlReadOnly;
private string cachedToolTip = string.Empty;
private bool customEditViewId;
private readonly VisibilityManager realVisibilityManager = new VisibilityManager();
private readonly EnabledManager realEnabledManager = new EnabledManager();
private DrawingSuspender drawingSuspender = new DrawingSuspender();

#endregion

#region Events

/// <summary>
/// Przed dodaniem elementu listy
/// </summary>
[
Description("Przed dodaniem elementu listy"),
Category("Sublist")
]
public event EventHandler<ComSublistBeforeItemAddingEventArgs> BeforeItemAdding {
  add { Events.AddHandler(BeforeItemAddingEventKey, value); }
  remove { Events.RemoveHandler(BeforeItemAddingEventKey, value); }
}

/// <summary>
/// Dodanie elementu do listy
/// </summary>
[Category("Sublist")]
[Description("Dodanie elementu do listy")]
public event EventHandler<ComSublistItemAddingEventArgs> ItemAdding {
  add { Events.AddHandler(ItemAddingEventKey, value); }
  remove { Events.RemoveHandler(ItemAddingEventKey, value); }
}

/// <summary>
/// Edycja elementu listy
/// </summary>
[
Description("Edycja elementu listy"),
Category("Sublist")
]
public event EventHandler<ComSublistItemEditingEventArgs> ItemEditing {
  add { Events.AddHandler(ItemEditingEventKey, value); }
  remove { Events.RemoveHandler(ItemEditingEventKey, value); }
}

/// <summary>
/// Usuwanie elementu listy.
/// </summary>
[
Category("Sublist"),
Description("Usuwanie elementu listy")
]
public event EventHandler<ComSublistItemsDeletingEventArgs> ItemsDeleting {
  add { Events.AddHandler(ItemsDeletingEventKey, value); }
  remove { Events.RemoveHandler(ItemsDeletingEventKey, value); }
}

/// <summary>
/// Dodano element do listy
/// </summary>
[
Description("Dodano element do listy"),
Category("Sublist")
]
public event EventHandler<ComSublistItemAddedEventArgs> ItemAdded {
  add { Events.AddHandler(ItemAddedEventKey, value); }
  remove { Events.RemoveHandler(ItemAddedEventKey, value); }
}

/// <summary>
/// Wycofano się z dodawania elementu listy
/// </summary>
[
Category("Sublist"),
Description("Wycofano się z dodawania elementu listy")
]
public event EventHandler<ComSublistItemAddingEventArgs> ItemAddingCancelled {
  add { Events.AddHandler(ItemAddingCancelledEventKey, value); }
  remove { Events.RemoveHandler(ItemAddingCancelledEventKey, value); }
}

/// <summary>
/// Zedytowano element listy
/// </summary>
[
Category("Sublist"),
Description("Zedytowano element listy")
]
public event EventHandler<ComSublistItemEditedEventArgs> ItemEdited {
  add { Events.AddHandler(ItemEditedEventKey, value); }
  remove { Events.RemoveHandler(ItemEditedEventKey, value); }
}

/// <summary>
/// Wycofano się z edycji elementu listy
/// </summary>
[
Category("Sublist"),
Description("Wycofano się z edycji elementu listy")
]
public event EventHandler<ComSublistItemEditingEventArgs> ItemEditingCancelled {
  add { Events.AddHandler(ItemEditingCancelledEventKey, value); }
  remove { Events.RemoveHandler(ItemEditingCancelledEventKey, value); }
}

/// <summary>
/// Usunieto element listy
/// </summary>
[
Category("Sublist"),
Description("Usunieto element listy")
]
public event EventHandler<ComSublistItemsDeletedEventArgs> ItemsDeleted {
  add { Events.AddHandler(ItemsDeletedEventKey, value); }
  remove { Events.RemoveHandler(ItemsDeletedEventKey, value); }
}

/// <summary>
/// Zdarzenie w którym ustala się ViewId edycji przy edycji przez formularz
/// </summary>
[Description("Zdarzenie w którym ustala się ViewId edycji przy edycji przez formularz"),
Category("Sublist")]
public event EventHandler<GetEditViewIdEventArgs> CustomEditViewId {
  add { Events.AddHandler(CustomEditViewIdEventKey, value); }
  remove { Events.RemoveHandler(CustomEditViewIdEventKey, value); }
}
//metoda wywołująca zdarzenie
public void OnGetEditViewId(GetEditViewIdEventArgs e) {
	EventHandler<GetEditViewIdEventArgs> handler = Events[CustomEditViewIdEventKey] as EventHandler<GetEditViewIdEventArgs>;
	if(handler != null) handler(this, e);
}

private OpEditForm CreateEditForm(GetEditViewIdEventArgs a) {
	// CustomEditViewId handlers may override the seeded EditViewId. The result is null when the
	// created view is not an OpEditForm.
	a.ViewId = EditViewId;
	OnGetEditViewId(a);
	return ViewContext.ViewManager.CreateView(a.ViewId) as OpEditForm;
}

/// <summary>
/// Pobranie specjalnego opisu usuwania
/// </summary>
[
Category("Sublist"),
Description("Pobranie specjalnego opisu usuwania")
]
public event EventHandler<ComListItemDeleteDescriptionEventArgs> CustomDeleteDescription {
  add { Events.AddHandler(CustomDeleteDescriptionEventKey, value); }
  remove { Events.RemoveHandler(CustomDeleteDescriptionEventKey, value); }
}
/// <summary>
/// Zdarzenie wywołuje kontroler listy, aby pobrać opis do potwierdzenia na usuniecie danego elementu listy w widoku
/// </summary>
/// <param name="a">Argumenty zdarzenia</param>
/// <param name="b">Parametry zdarzenia</param>
private void OnCustomDeleteDescription(object a, ComListItemDeleteDescriptionEventArgs b) {
	EventHandler<ComListItemDeleteDescriptionEventArgs> handler = Events[CustomDeleteDescriptionEventKey] as EventHandler<ComListItemDeleteDescriptionEventArgs>;
	if(handler != null) handler(this, b);
}

/// <summary>
/// Zdarzenie po sklonowaniu elementu listy
/// </summary>
[
	Category("Sublist"),
	Description("Zdarzenie po sklonowaniu elementu listy")
]
public event EventHandler<SublistCloneItemEventArgs> AfterCloneItem {
  add { Events.AddHandler(AfterSublistCloneItemEventKey, value); }
  remove { Events.RemoveHandler(AfterSublistCloneItemEventKey, value); }
}
/// <summary>
/// Zdarzenie wywoływane po sklonowaniu elementu listy, dodanym przez listę
/// </summary>
/// <param name="item">Element, który został dodany</param>
private void OnAfterCloneItem(object item) {
	EventHandler<SublistCloneItemEventArgs> handler = Events[AfterSublistCloneItemEventKey] as EventHandler<SublistCloneItemEventArgs>;
	if(handler != null) handler(this, new SublistCloneItemEventArgs(item));
}

void IComSublistView.OnItemAdded(ComSublistItemAddedEventArgs e) {
	RaiseItemAdded(e);
}

void IComSublistView.OnItemAddingCancelled(ComSublistItemAddingEventArgs e) {
	RaiseItemAddingCancelled(e);
}

void IComSublistView.OnItemEdited(ComSublistItemEditedEventArgs e) {
	RaiseItemEdited(e);
}

void IComSublistView.OnItemEditingCancelled(ComSublistItemEditingEventArgs e) {
	RaiseItemEditingCancelled(e);
}

void IComSublistView.OnItemsDeleted(ComSublistItemsDeletedEventArgs e) {
	RaiseItemsDeleted(e);
}

#endregion

#region METODY + Reset


/// <summary>
/// Odznacza wszystkie elementy
/// </summary>
public void UnselectAll() {
  if (Sublist != null) Sublist.UnselectAll();
}

/// <summary>
/// Zaznacza wszystkie elementy
/// </summary>
public void SelectAll() {
  if (Sublist != null) Sublist.SelectAll();
}

/// <summary>
/// Rodzic List view (może to być RecordsetBasedView lub będzie null).
/// Gdy ParentView trzeba dodać do ListParameters DataFilter i StructureFilter
/// z uwzględnieniem prwdopodobnie obecności pól Identitu w Recordsetcie
/// </summary>
IView IComSublistView.ParentView {
  get {
    return view;
  }
}

private bool manageCollectionState;
/// <summary>
/// Czy zarządzać stanem kolekcji
/// </summary>
[
DefaultValue(false),
Category("Sublist"),
Description("Czy zarządzać stanem kolekcji"),
]
public bool ManageCollectionState {
  // Once a presenter exists it holds the value, and the backing field is used only before that. A
  // set stores the value in both places.
  get {
    return Presenter != null ? Presenter.ManageCollectionState : manageCollectionState;
  }
  set {
    manageCollectionState = value;
    if (Presenter != null) Presenter.ManageCollectionState = value;
  }
}

private string deleteDecriptionFieldName = string.Empty;
/// <summary>
/// Nazwa pola w obiekcie COM, odpowiadająca opisowi usuwania
/// </summary>
[
Description("Nazwa pola w obiekcie COM, odpowiadająca opisowi usuwania"),
Category("Sublist"),
DefaultValue("")
]
public string DeleteDecriptionFieldName {
  get {
    return deleteDecriptionFieldName;
  }
  set {
    deleteDecriptionFieldName = value;
  }
}

/// <summary>
/// Zdarzenie cykliczne przy łądowania danych
/// </summary>
[
Description("Zdarzenie w którym lista prosi o załadowanie danych"),
Category("Sublist")
]
public event EventHandler<DataSourceEventArgs> LoadData {
  add { Events.AddHandler(LoadDataEventKey, value); }
  remove { Events.RemoveHandler(LoadDataEventKey, value); }
}

///<summary>
///Zmieniono dane na liscie (dodano, zedytowano, przefiltrowano
///</summary>
[
Category("Sublist"),
Description("Zmieniono dane na liscie (dodano, zedytowano, przefiltrowano")
]
public event EventHandler DataChanged {
  add { Events.AddHandler(DataChangedEventKey, value); }
  remove { Events.RemoveHandler(DataChangedEventKey, value); }
}

/// <summary>
/// Zdarzenie DataSourceChanged - wywoływane po ustawieniu nowego źródła danych DataSource w liście.
/// </summary>
[
Description("Zmieniono żródło danych"),
Category("Sublist")
]
public event EventHandler<DataSourceEventArgs> DataSourceChanged {
  add { Events.AddHandler(DataSourceChangedEventKey, value); }
  remove { Events.RemoveHandler(DataSourceChangedEventKey, value); }
}

///<summary>
///Zmiana kolekcji
///</summary>
[
Category("Sublist"),
Description("Zmiana kolekcji")
]
public event EventHandler CollectionChanged {
  add { Events.AddHandler(CollectionChangedEventKey, value); }
  remove { Events.RemoveHandler(CollectionChangedEventKey, value); }
}

private ListEditMode defaultEditMode = ListEditMode.Form;
///<summary>
///Domyślnty sposób edycji elenentu listy
///</summary>
[
Description("Domyślnty sposób edycji elenentu listy"),
DefaultValue(ListEditMode.Form),
Category("Sublist")
]
public ListEditMode DefaultEditMode {
  get { return defaultEditMode; }
  // Preview availability depends on the edit mode, so the edit button is refreshed.
  set { defaultEditMode = value; UpdateEditButton(); }
}

private ListAddMode defaultAddMode = ListAddMode.Form;

///<summary>
///Domyślny sposób dodawania nowego elementu
///</summary>
[
Description("Domyślny sposób dodawania nowego elementu"),
Category("Sublist"),
DefaultValue(ListAddMode.Form)
]
public ListAddMode DefaultAddMode {
  get { return defaultAddMode; }
  set {
    defaultAddMode = value;
  }
}

private ICollection collection;
/// <summary>
/// Kolekcja jako żródło danych dla listy
/// </summary>
[Browsable(false)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
public ICollection Collection {
  get {
    return collection;
  }
  set {
    // The comparison is by reference, so assigning the same instance raises nothing.
    if (collection != value) {
      collection = value;
      SetOriginalCollection(collection);
      RaiseCollectionChanged();
    }
  }
}

private IAdoSession adoSession;
/// <summary>
/// Sesja ADO.NET, przekazywana do Recordset a później do Support do rozpoznawania czy w tranzakcji
/// </summary>
[Browsable(false)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
public IAdoSession Session {
  get {
    return adoSession;
  }
  set { adoSession = value; }
}

/// <summary>
/// DataSource dla ListControl
/// </summary>
[Browsable(false)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
public virtual object DataSource {
  // Without an attached grid the value is dropped and DataSourceChanged is not raised.
  set {
    if (sublist != null) {
      sublist.DataSource = value;
      RaiseDataSourceChanged(value);
    }
  }
}

/// <summary>
/// Wymuszenie ponownego załadowania danych do listy
/// </summary>
public void ReloadDataSource() {
  if (sublist != null) { sublist.ReloadDataSource(); }
}

/// <summary>
/// Wymuszenie ponownego załadowania danych do listy
/// </summary>
/// <param name="keepPosition">Czy utrzymać pozycję w recordsecie po załadowaniu danych</param>
/// <param name="keepSelection">Czy utrzymać zaznaczenie w recordsecie po załadowaniu danych</param>
public void ReloadDataSource(bool keepPosition, bool keepSelection) {
  if (sublist != null) { sublist.ReloadDataSource(keepPosition, keepSelection); }
}

/// <summary>
/// Obsługa bieżącego elementu DataSource
/// </summary>
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[Browsable(false)]
public object CurrentItem {
  get {
    // Sublist must be set before this is read; there is no null check here.
    return sublist.CurrentItem;//umożliwia pobranie bieżącego rekordu z DataSource
  }
}

private readonly ListParameters listParameters = new ListParameters();
/// <summary>
/// Parametry listy
/// </summary>
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[Browsable(false)]
public ListParameters ListParameters {
  get {
    return listParameters;
  }
}

/// <summary>
/// Odśwież dane na liście.
/// </summary>
public void RefreshData() {
  if (sublist != null) { sublist.RefreshData(); }
}

/// <summary>
/// Odśwież dane na liście
/// </summary>
/// <param name="keepSelection">Czy utrzymać zaznaczenie rekordów w recordsecie</param>
public void RefreshData(bool keepSelection) {
  if (sublist != null) { sublist.RefreshData(keepSelection); }
}

/// <summary>
/// Ustawia dodany element o podanym indeksie jako aktualny.
/// </summary>
/// <param name="index">Indeks dodanego elementu do ustawienia</param>
void IComListView.SetAddedItemByIndex(int index) { 
  if (Sublist != null) { Sublist.SetAddedItemByIndex(index); }
}

/// <summary>
/// Ustawia element o podanym indeksie jako aktualny.
/// </summary>
/// <param name="index">Indeks elementu do ustawienia</param>
void IComListView.SetCurrentItemByIndex(int index) {
  if (Sublist != null) { Sublist.SetCurrentItemByIndex(index); }
}

/// <summary>
/// Ustawia podany obiekt na DataSource jako aktualny.
/// </summary>
/// <param name="item">Obiekt w DataSource do ustawienia jako aktualny</param>
void IComSublistView.SetCurrentDataSourceItem(object item) {
  if (Sublist != null && Presenter != null) {
    int index = Presenter.GetDataSourceItemIndex(item);
    // An item that is not found (-1) leaves the current row unchanged.
    if (index != -1) { Sublist.SetCurrentItemByIndex(index); }
  }
}

/// <summary>
/// Przenieść ostatni element do widoku
/// </summary>
void IComSublistView.MoveLastItem() {
  if (Sublist != null) {
    Sublist.MoveLastItem();
  }
}

/// <summary>
/// Zwraca item w kolekcji dla zadanego obiektu
/// </summary>
public object GetCollectionItem(object item) {
  if (Presenter != null) { return Presenter.GetCollectionItem(item); } else { return null; }
}

/// <summary>
/// Metoda wymuszająca zaznaczenie obiektu jako zmodyfikowanego w kolekcji
/// </summary>
public void OnDataChanged() {
  // The dirty flag is set before the DataChanged handlers run, so they see IsDirty as true.
  // Buttons are refreshed afterwards.
  MakeDirty();
  EventHandler handler = Events[DataChangedEventKey] as EventHandler;
  if(handler != null) handler(this, EventArgs.Empty);
  OnDataRefreshed();
}

/// <summary>
/// Zdarzenie wywoływane, gdy należy edytować element listy.
/// </summary>
/// <param name="cause">Zdarzenie wywołujące zakaładnie okna edycji lub dodania elementu</param>
/// <param name="item">Element, który będzie edytowany</param>
void IListView.OnEditItem(EditCause cause, object item) {
	EditItem(cause, item);
}

/// <summary>
/// Zdarzenie wywoływane, gdy wystąpi błąd w procedurze przy ładowaniu listy.
/// </summary>
/// <param name="exception">Wystąpiona wyjątek</param>
public void OnComError(COMException exception) { ViewContext.ViewManager.ShowMessage(exception); }

private bool updateControlOriginalCollection = true;
/// <summary>
/// Określa czy Collection ma aktualizować OriginalDataSourceCollection w ListControl
/// </summary>
[DefaultValue(true)]
public bool UpdateControlOriginalCollection {
  get {
    return updateControlOriginalCollection;
  }
  set {
    updateControlOriginalCollection = value;
  }
}

/// <summary>
/// Aktualne sortowanie w liście
/// </summary>
public string[] CurrentSorting {
  // In design mode an empty array is returned, so the grid is not touched.
  get { return DesignModeCheck.DesignMode ? new string[0] : Sublist.SortingExpressions; }
}

/// <summary>
/// Usunięcie obiektu jest niemożliwe - wystąpił błąd
/// </summary>
/// <param name="errorMessage">Opis błędu</param>
/// <param name="errorCode">Kod błędu w bazie danych</param>
/// <param name="e">Wyjatek który spowodował opis błędu</param>
public void OnDeleteFailed(string errorMessage, int errorCode, Exception e) {
  ViewContext.ViewManager.ShowMessage(errorCode, errorMessage, e.ToStringOrEmpty());
}

/// <summary>
/// Usunięcie obiektu jest niemożliwe - wystąpił błąd
/// </summary>
/// <param name="e">Wyjątek w programie</param>
public void OnDeleteFailed(OptimaMessageException e) {
  ViewContext.ViewManager.ShowMessage(e);
}
#endregion

#region Select, Add, Edit, Delete

/// <summary>
/// Wywołuje domyślną akcję dodawania nowego rekordu
/// </summary>
public void AddNewItem() { AddNewItem(null); }

/// <summary>
/// Wywołuje domyślną akcję dodawania nowego rekordu
/// </summary>
/// <param name="parameter">Parameter wywołania akcji dodawania rekordu<</param>
public void AddNewItem(object parameter) {
  AddItem(AddCause.Other, parameter);
}

/// <summary>
/// Wywołuje domyślną akcję edycji aktualnego rekordu.
/// </summary>
public void EditCurrentItem() { EditItem(EditCause.Other); }

/// <summary>
/// Wywołuje akcję klonowania aktualnego rekordu.
/// </summary>
public void CloneCurrentItem() { CloneItem(AddCause.Other); }

#endregion

#region IChangeableSessionView, ICanTrackSession

/// <summary>
/// Czy lista ma jakies zmiany do zapisania w pamięci?
/// </summary>
[Browsable(false)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
public bool IsDirty { get { return isDirty; } }

SaveSessionMode IChangeableSessionView.SaveSession {
  get { return saveSession; }
  set { saveSession = value; }
}

ManageSessionObjectStateMode IChangeableSessionView.ManageSessionObjectState {
  // This always returns Disable, and assigned values are discarded.
  get { return ManageSessionObjectStateMode.None; }
  set {
  }
}

void ICanTrackSession.Register(IChangeableSessionView sessionView) {
}

/// <summary>
/// Info dla sesji, ze zatwierdzono zmiany
/// </summary>
public void Reset() {
  // Only Reset clears IsDirty; EndEdit and CancelEdit leave it as it is.
  SetModifiedCore(false);
}

/// <summary>
/// Info dla sesji, ze zatwierdzono zmiany
/// </summary>
public void EndEdit() {
}

/// <summary>
/// Info dla sesji, ze anulowano zmiany
/// </summary>
public void CancelEdit() {
}

bool IChangeTracker.TrackChangesOnList {
  get { return true; }
}

#endregion

#region ISupportInitializeView Members

/// <summary>
/// Metoda Init interfejsu IInitialableView
/// </summary>
/// 
public void Init(IInitializer initializer) {
  // The cast selects the ISessionView overload of Init.
  initializer.Init((ISessionView)this);
}

System.Collections.Generic.IList<IInitialableView> IExtendedInitialableView.InitializationList {
  // A new empty list is returned on each call.
  get { return new System.Collections.Generic.List<IInitialableView>(); }
}

#endregion

#region ISuspendableView Members

/// <summary>
/// Wstrzymanie odrysowywania listy
/// </summary>
void ISuspendableView.SuspendLayout() {
  Control control = Sublist as Control;
  // Only a grid that is a Control is suspended; any other grid is left as it is.
  if (control != null) drawingSuspender.Suspend(control);
}

/// <summary>
/// Wznowienie odrysowywania listy
/// </summary>
void ISuspendableView.ResumeLayout() {
  Control control = Sublist as Control;
  if (control != null) drawingSuspender.Resume(control);
}

#endregion

#region IView Members

/// <summary>
/// Zdarzenie wywoływane po wywołaniu metody inicjalizującej Init
/// </summary>
public event EventHandler Initialized {
  add { Events.AddHandler(InitializedEventKey, value); }
  remove { Events.RemoveHandler(InitializedEventKey, value); }
}

public event EventHandler Load {
  add { Events.AddHandler(LoadEventKey, value); }
  remove { Events.RemoveHandler(LoadEventKey, value); }
}

/// <summary>
/// Zdarzenie wywoływane przed zamknięciem
/// </summary>
public event CancelEventHandler ViewClosing {
  add { Events.AddHandler(ViewClosingEventKey, value); }
  remove { Events.RemoveHandler(ViewClosingEventKey, value); }
}

/// <summary>
/// Zdarzenie wywoływane, gdy widok jest zamykany
/// </summary>
public event EventHandler ViewClosed {
  add { Events.AddHandler(ViewClosedEventKey, value); }
  remove { Events.RemoveHandler(ViewClosedEventKey, value); }
}

/// <summary>
/// Identyfikator procedury pod którym wyświetlany jest formularz
/// </summary>
[
Browsable(false),
DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
]
public Optima.Common.ProcedureId ProcedureId {
	get {
		return ProcedureId.Empty;
	}
}

/// <summary>
/// Sprawdza czy View jest visible
/// </summary>
bool IView.Visible { get { return Parent != null && Parent.Visible; } }

/// <summary>
/// Zamyka View
/// </summary>
public void Close() {
  bool allowClose = true;
  CancelEventArgs e = new CancelEventArgs(false);
  // ViewClosing handlers can cancel, and ViewClosed is raised only when none did. Close also runs
  // from the host's ViewClosed, so cancelling here does not keep the host open.
  OnViewClosing(e);
  allowClose = !e.Cancel;
  if (allowClose) { RaiseViewClosed(); }
}

private void RaiseViewClosed() {
  EventHandler handler = Events[ViewClosedEventKey] as EventHandler;
  if(handler != null) handler(this, EventArgs.Empty);
}

/// <summary>
/// Wywyołuje zdarzenie ViewClosing, informujące widok, że zostanie zamknięty
/// </summary>
/// <param name="e">Argumenty zdarzenia</param>
private void OnViewClosing(CancelEventArgs e) {
  CancelEventHandler handler = Events[ViewClosingEventKey] as CancelEventHandler;
  if(handler != null) handler(this, e);
}

#endregion

#region DataChangedEventArgs Events and InPlace

/// <summary>
/// Zdarzenie wywołuje kontroler widoku formularzowego z danymi charakterystycznymi dla poszczególnych widoków
/// </summary>
public event EventHandler<ListEditModeEventArgs> GetEditMode {
  add { Events.AddHandler(GetEditModeEventKey, value); }
  remove { Events.RemoveHandler(GetEditModeEventKey, value); }
}

#endregion

#region ContainerControl, ViewContext, Parent, EditViewId, InPlaceEditType

/// <summary>
/// Formularz do którego podpięta jest lista
/// </summary>
[Browsable(false)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
public OpForm Parent {
  get {
		// An explicitly set form wins, otherwise the form hosting the user control is used. The
		// result is null when neither exists or when the form is not an OpForm.
		return (parentForm ?? parentUserControl?.FindForm()) as OpForm;
  }
  set { parentForm = value; }
}

/// <summary>
/// ViewContext
/// </summary>
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[Browsable(false)]
public ViewContext ViewContext {
  get { return viewContext; }
  set { viewContext = value; }
}

private ViewId editViewId;
/// <summary>
/// Id widoku edycji elementu
/// </summary>
[Category("Sublist")]
[Description("Id widoku edycji elementu")]
[DefaultValue(typeof(ViewId), "0")]
public ViewId EditViewId {
  get {
    return editViewId;
  }
  set {
    editViewId = value;
  }
}

/// <summary>
/// Tryb edycji in-place
/// </summary>
[
Category("Sublist"),
Description("Tryb edycji in-place"),
DefaultValue(InPlaceEditType.Default)
]
public InPlaceEditType InPlaceEditType {
  get { return inPlaceHelper.InPlaceEditType; }
  set { inPlaceHelper.InPlaceEditType = value; }
}

private bool enableAutoNumeration = false;
/// <summary>
/// Czy aktywna jest renumeracja elementów
/// </summary>
[Category("Sublist")]
[Description("Czy aktywna jest renumeracja elementów")]
[DefaultValue(false)]
public bool EnableAutoNumeration {
  get {
    return enableAutoNumeration;
  }
  set {
    enableAutoNumeration = value;
  }
}

private string orderingFieldName = null;
/// <summary>
/// Nazwa pola wegług którego ustalana jest kolejność elementów - tylko w przypadku edycji na recordsecie
/// </summary>
[
Category("Sublist"),
Description("Nazwa pola wegług którego ustalana jest kolejność elementów - tylko w przypadku edycji na recordsecie"),
DefaultValue(null),
Localizable(false)
]
public string OrderingFieldName {
  get {
    return orderingFieldName;
  }
  set {
    orderingFieldName = value;
  }
}

private string orderingProperty = null;
/// <summary>
/// Nazwa właściwości wegług której ustalana jest kolejność elementów
/// </summary>
[
Category("Sublist"),
Description("Nazwa właściwości wegług której ustalana jest kolejność elementów"),
DefaultValue(null),
Localizable(false)
]
public string OrderingProperty {
  get {
    return orderingProperty;
  }
  set {
    orderingProperty = value;
  }
}

private ISublistControl sublist;
/// <summary>
/// Kontrolka subListy
/// </summary>
[
Category("Sublist"),
Description("Kontrolka subListy"),
DefaultValue(null)
]
public virtual ISublistControl Sublist {
  get {
    return sublist;
  }
  set {
    // The previous grid is unhooked before it is replaced, so it no longer drives this manager,
    // and its original collection is cleared.
    if (sublist != null) {
      sublist.ItemAccepted -= ListSublist_ItemAccepted;
      sublist.AddNewItem -= SublistListControl_AddNewItem;
      sublist.AddSerial -= SublistControl_AddSerial;
      sublist.EditItem -= ListSublist_EditItem;
      sublist.CloneItem -= SublistControl_CloneItem;
      sublist.DeleteSelectedItems -= DeleteButton_Click;
      sublist.DataChanged -= ListSublist_DataChanged;
      sublist.DataRefreshed -= ListSublist_DataRefreshed;
      // ItemSelected shares the DataRefreshed handler, so a selection change refreshes the button
      // state.
      sublist.ItemSelected -= ListSublist_DataRefreshed;
      sublist.ReadOnlyChanged -= ListSublist_ReadOnlyChanged;
      sublist.LoadData -= ListSublist_LoadData;
      inPlaceHelper.Detach(sublist);
      if (sublist is MailSerialSending.IMailSerialSendingView) { ((MailSerialSending.IMailSerialSendingView)sublist).BeforeSetMenuItemAvailability -= Sublist_BeforeSetMenuItemAvailability; }
      SetOriginalCollection(null);
    }
    sublist = value;
    if (sublist != null) {
      sublist.ItemAccepted += ListSublist_ItemAccepted;
      sublist.AddNewItem += SublistListControl_AddNewItem;
      sublist.AddSerial += SublistControl_AddSerial;
      sublist.EditItem += ListSublist_EditItem;
      sublist.CloneItem += SublistControl_CloneItem;
      sublist.DeleteSelectedItems += DeleteButton_Click;
      sublist.DataChanged += ListSublist_DataChanged;
      sublist.DataRefreshed += ListSublist_DataRefreshed;
      sublist.ItemSelected += ListSublist_DataRefreshed;
      sublist.ReadOnlyChanged += ListSublist_ReadOnlyChanged;
      sublist.LoadData += ListSublist_LoadData;
      inPlaceHelper.Attach(sublist);
      // The current flags are pushed into the newly attached grid. isListControlReadOnly is the
      // cached state, not the new grid's ReadOnly, until that grid raises ReadOnlyChanged.
      sublist.AddingEnabled = !IsAddingDisabledCore();
      sublist.EditingEnabled = !IsEditingDisabledCore();
      sublist.CloningEnabled = !cloningDisabled && !IsAddingDisabledCore();
      sublist.DeletingEnabled = !IsDeletingDisabledCore();
      sublist.AddingSerialEnabled = !addingSerialDisabled && !IsAddingDisabledCore();
      sublist.PreviewEnabled = !PreviewDisabled;
      if (sublist is MailSerialSending.IMailSerialSendingView) {
        ((MailSerialSending.IMailSerialSendingView)sublist).BeforeSetMenuItemAvailability += Sublist_BeforeSetMenuItemAvailability;
      }
      // The new grid gets the current Collection, subject to UpdateControlOriginalCollection.
      SetOriginalCollection(Collection);
    }
    // The command builder exists only after ContainerControl is set. CreateCommandBuilder also
    // passes Sublist, so whichever of the two properties is assigned last, the builder ends up
    // with the current grid.
    Optima.Common.Helpers.ReferenceExtensions.NotNull(GetCommandBuilder(), m => m.ListControl = sublist);
  }
}

private BaseButton addButton;
/// <summary>
/// Przycisk dodania rekordu
/// </summary>
[
Category("Sublist"),
Description("Przycisk dodania rekordu"),
DefaultValue(null)
]
public BaseButton AddButton {
  get { return addButton; }
  set {
    if (addButton != null) {
      addButton.Click -= button_Click;
      OpDropDownButton od = addButton as OpDropDownButton;
      if (od != null && od.DropDownControl != null) {
        OpPopupMenu opm = od.DropDownControl as OpPopupMenu;
        if (opm != null) {
          opm.DefaultItemClick -= OpPopupMenu_DefaultItemClick;
        }
      }
    }
    addButton = value;
    if (addButton != null) {
      addButton.Click += button_Click;
      UpdateAddButton();
      OpDropDownButton od = addButton as OpDropDownButton;
      // The popup menu is wired only if DropDownControl is already assigned when the button is
      // set, so a menu attached later is not hooked.
      if (od != null && od.DropDownControl != null) {
        OpPopupMenu opm = od.DropDownControl as OpPopupMenu;
        if (opm != null) {
          opm.DefaultItemClick += OpPopupMenu_DefaultItemClick;
        }
      }
    }
  }
}

private BaseButton editButton;
/// <summary>
/// Przycisk zmiany rekordu
/// </summary>
[
Category("Sublist"),
Description("Przycisk zmiany rekordu"),
DefaultValue(null)
]
public virtual BaseButton EditButton {
  get { return editButton; }
  set {
    if (editButton != null) {
      editButton.Click -= EditButton_Click;
    } 
    editButton = value;
    if (editButton != null) {
      editButton.Click += EditButton_Click;
      UpdateEditButton();
    } 
  }
}

private BaseButton deleteButton;
/// <summary>
/// Przycisk usunięcia rekordu
/// </summary>
[
Category("Sublist"),
Description("Przycisk usunięcia rekordu"),
DefaultValue(null)
]
public BaseButton DeleteButton {
  get {
    return deleteButton;
  }
  set {
    if (deleteButton != null) deleteButton.Click -= DeleteButton_Click;
    deleteButton = value;
    if (deleteButton != null) { deleteButton.Click += DeleteButton_Click; UpdateDeleteButton(); }
  }
}

private bool allowTrackChanges = true;
/// <summary>
/// Określa, czy zezwalać na podpinanie się ChangeTrackera do SublistManagera
/// </summary>
[
DefaultValue(true),
Category("Data"),
Description("Określa, czy zezwalać na podpinanie się ChangeTrackera do SublistManagera")
]
public bool AllowTrackChanges {
    get {
        return allowTrackChanges;
    }
    set {
        allowTrackChanges = value;
    }
}

private ContainerControl containerControl;
/// <summary>
/// Obsługa pojemnika, który jest widokiem (skorzystanie ze zdarzeń widoku)
/// </summary>
[Browsable(false)]
public ContainerControl ContainerControl {
  get { return containerControl; }
  set {
    containerControl = value;
    // A host that is an IView drives this component: its Initialized runs Initialize and its
    // ViewClosed runs Close. These handlers are anonymous and are not removed, so setting the
    // property again adds another pair.
    if (value is IView) {
      view = value as IView;
      view.Initialized += delegate { Initialize(); };
      view.ViewClosed += delegate { Close(); };
    }
    if (value is OpForm) { parentForm = (OpForm)value; }
    if (value is OpBaseUserControl) { parentUserControl = (OpBaseUserControl)value; }
    //Widoki mające dostęp do kontekstów
    if (value is IContextable) { 
      // ViewContext must be set before the deleting strategy and the command builder are created,
      // because both take it at construction.
      ViewContext = ((IContextable)value).Context;
      CreateDefaultItemDeletingAssuranceStrategy();
    }
    // AllowTrackChanges is read only here, so changing it after ContainerControl is set does not
    // affect registration.
    if (AllowTrackChanges) {
      ICanTrackChanges tracker = value as ICanTrackChanges;
      if (tracker != null) tracker.Register(this);
    }
    if (value is ICanSupportInitializeView) { ((ICanSupportInitializeView)value).Register((IInitialableView)this); }
    // The builder takes ViewContext, Presenter and DeletingAssuranceStrategy as values at this
    // point. Parent, DefaultAddMode and the edit mode are read through delegates on each use.
    CreateCommandBuilder();//Inicjacja commandBuildera
  }
}

private bool enablePreviewWhenReadOnly = true;
/// <summary>
/// True: gdy format tylko do odczyt pozwalaj na podgląd danych (domyślnie),
/// False: gdy formular tylko do odczytu nie pozwalaj na podgla
/// </summary>
[DefaultValue(true)]
public bool EnablePreviewWhenReadOnly {
    get {
        // Preview on a read-only form needs form edit mode. In design mode the edit-mode check is
        // skipped.
        return enablePreviewWhenReadOnly && (DefaultEditMode == ListEditMode.Form || DesignModeCheck.DesignMode);
    }
    set {
        enablePreviewWhenReadOnly = value;
        // The getter above only matters while the grid is read-only, so the refresh is skipped
        // otherwise.
        if (IsListControlReadOnlyCore) {
            UpdateReadOnlyState();
        }
    }
}

private bool askForDelete = true;
/// <summary>
/// Określa czy pytać przed usunięciem elementu
/// </summary>
[
DefaultValue(true),
Category("Sublist"),
Description("Czy pytać przed usunięciem elementu")
]

public bool AskForDelete {
    get {
        return askForDelete;
    }
    set {
        askForDelete = value;
    }
}

private bool addingDisabled = false;
/// <summary>
/// Czy można dodawać elementy
/// </summary>
[Browsable(false)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
public bool AddingDisabled {
  // A hidden, disabled or read-only AddButton also makes adding count as disabled, and this blocks
  // adds started from the grid as well. A missing button does not.
  get { return IsAddingDisabledCore() || IsButtonUnavailable(AddButton); }
  set {
    addingDisabled = value;
    if (Sublist != null) {
      // Only the stored flag is pushed to the grid. Read-only state reaches the grid when it is
      // attached or through UpdateReadOnlyState.
      Sublist.AddingEnabled = !addingDisabled;
    }
    UpdateAddButton();
  }
}

private bool addingSerialDisabled = false;
/// <summary>
/// Czy można dodawać serię elementów (dodaj seryjnie)
/// </summary>
[Browsable(false)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
public bool AddingSerialDisabled {
  // Serial add creates items, so it is also refused whenever AddingDisabled is true.
  get { return addingSerialDisabled || AddingDisabled; }
  set {
    addingSerialDisabled = value;
    if (Sublist != null) {
      Sublist.AddingSerialEnabled = !addingSerialDisabled;
    }
  }
}

private bool cloningDisabled = false;
/// <summary>
/// Czy można dodawać elementy poprzez 'klonowanie'
/// </summary>
[Browsable(false)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
public bool CloningDisabled {
  // Cloning creates items, so it is also refused whenever AddingDisabled is true.
  get { return cloningDisabled || AddingDisabled; }
  set {
    cloningDisabled = value;
    if (Sublist != null) {
      Sublist.CloningEnabled = !cloningDisabled;
    }
  }
}

private bool editingDisabled = false;
/// <summary>
/// Czy można zmieniać elementy
/// </summary>
[Browsable(false)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
public bool EditingDisabled {
  get { return IsEditingDisabledCore() || IsButtonUnavailable(EditButton); }
  set {
    editingDisabled = value;
    // EditingDisabled and PreviewDisabled are kept mutually exclusive, so enabling editing turns
    // preview off. The call back into PreviewDisabled sets previewDisabled to true first, so its
    // own "EditingDisabled = true" branch does not fire and the two setters do not loop. Outside
    // ListEditMode.Form the PreviewDisabled setter does nothing, so here preview can stay on
    // alongside editing.
    if (!editingDisabled && !previewDisabled) PreviewDisabled = true;
    if (Sublist != null) {
      Sublist.EditingEnabled = !editingDisabled;
    }
    UpdateEditButton();
  }
}

private bool previewDisabled = true;
/// <summary>
/// Czy można oglądać elementy
/// </summary>
[Browsable(false)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
public bool PreviewDisabled {
  // While the grid is read-only the stored flag is ignored and preview follows
  // EnablePreviewWhenReadOnly. For example, with previewDisabled true, a read-only grid in form
  // mode still reports preview as available by default.
  get { return isListControlReadOnly ? !EnablePreviewWhenReadOnly : previewDisabled; }
  set {
    // Preview can only be switched in form edit mode. In any other DefaultEditMode the assignment
    // is ignored, and so are the grid and button updates below it.
    if (DefaultEditMode == ListEditMode.Form) {
      previewDisabled = value;
      // This is the counterpart of the rule in EditingDisabled: enabling preview disables editing.
      // EditingDisabled = true skips its own preview branch, so there is no recursion.
      if (!previewDisabled) EditingDisabled = true;        
      if (Sublist != null) {
        Sublist.PreviewEnabled = !previewDisabled;
      }
      UpdateEditButton();
    }
  }
}

private bool deletingDisabled = false;
/// <summary>
/// Czy można usuwać obiekty
/// </summary>
[Browsable(false)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
public bool DeletingDisabled {
  get { return IsDeletingDisabledCore() || IsButtonUnavailable(DeleteButton); }
  set {
    deletingDisabled = value;
    if (Sublist != null) {
      Sublist.DeletingEnabled = !deletingDisabled;
    }
    UpdateDeleteButton();
  }
}

private bool handleDefaultItemOnDropDownButton = false;
/// <summary>
/// Czy obsługiwać domyślny element z dropDownButtona
/// </summary>
[
DefaultValue(false),
Category("Sublist"),
Description("Czy obsługiwać domyślny element z dropDownButtona")
]
public bool HandleDefaultItemOnDropDownButton {
  get {
    return handleDefaultItemOnDropDownButton;
  }
  set {
    handleDefaultItemOnDropDownButton = value;
  }
}

SearchStatePropertyMode searchStatePropertyInAllInterfaces = SearchStatePropertyMode.Default;
/// <summary>
/// Sposób wyszukiwania metody statycznej property State
/// </summary>
[
DefaultValue(SearchStatePropertyMode.Default),
Category("Sublist"),
Description("Sposób wyszukiwania właściwości State w obiekcie")
]
public SearchStatePropertyMode SearchStatePropertyInAllInterfaces {
	get {
		return searchStatePropertyInAllInterfaces;
	}
	set {
		searchStatePropertyInAllInterfaces = value;
	}
}

private ItemDeletingAssuranceStrategy deletingAssuranceStrategy;
/// <summary>
/// Strategia zaszpuniecia przed usunięciami ważnych elementów listy
/// </summary>
[
Browsable(false),
DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
]
public ItemDeletingAssuranceStrategy DeletingAssuranceStrategy {
  get { return deletingAssuranceStrategy; }
  // This keeps the command builder's strategy in step with the property once the builder exists.
  set { deletingAssuranceStrategy = value; Optima.Common.Helpers.ReferenceExtensions.NotNull(GetCommandBuilder(), m => m.DeletingAssurenceStrategy = deletingAssuranceStrategy); }
}

/// <summary>
/// Metoda wyłącza wszystkie przyciski apart od edycji
/// </summary>
public void DisableAllApartFromEditing() {
  // Cloning is set separately although AddingDisabled already implies it. The grid's
  // CloningEnabled is pushed only by the CloningDisabled setter.
  DeletingDisabled = true;
  CloningDisabled = true;
  AddingDisabled = true;
}

/// <summary>
/// Odświeżenie renumeracji
/// </summary>

public void RefreshNumeration() {
  // This does nothing unless the presenter supports auto numbering.
  if (Presenter != null && Presenter is IAutoNumerationPresenter) {
    IAutoNumerationPresenter ap = (IAutoNumerationPresenter) Presenter;
    ap.RefreshNumeration();
  }
}

/// <summary>
/// Metoda do ustawiania flagi informującej, że byłi zmiany na powiązanej kolekcji obiektów
/// </summary>
public void MakeDirty() {
  SetModifiedCore(true);
}

private ComSublistItemManipulationStrategy commandBuilder;

/// <summary>
/// Określenie site dla kontrolki
/// </summary>

public override ISite Site {
  get { return base.Site; }
  set {
    base.Site = value;
    // Siting the component, for example by the designer, finds its container and runs the
    // ContainerControl wiring.
    ContainerControl = ContainerControlFinder.GetContainerControl(value);
  }
}

/// <summary>
/// Zwolnienie zasobów
/// </summary>
protected override void Dispose(bool disposing) {
  // The suspender is disposed whether or not disposing is true.
  drawingSuspender?.Dispose();
  base.Dispose(disposing);
}

#endregion

#region ComSublistPresenterView Members

/// <summary>
/// Prezenter listy
/// </summary>
protected IComListPresenter Presenter { get { return presenter; } }

/// <summary>
/// ComplexPresenter.InitSublist attaches the sublist's presenter. ManageCollectionState set before
/// that (in the designer) is handed on to it, as a later set would be.
/// </summary>
public void AttachPresenter(IComListPresenter presenter) {
  this.presenter = presenter;
  if (presenter != null) presenter.ManageCollectionState = manageCollectionState;
}

/// <summary>
/// Zezwól manipulować item (dodawać, usuwać, edytować, klonować)
/// </summary>
protected virtual bool AllowItemManipulation { get { return true; } }

bool IComSublistViewExt.IsListControlReadOnly { get { return IsListControlReadOnlyCore; } }

/// <summary>
/// Czy list control jest tylko do odczytu
/// </summary>
protected bool IsListControlReadOnlyCore { get { return isListControlReadOnly; } }

/// <summary>
/// Czy na liście jest jakiś item zaznaczony.
/// </summary>
protected bool HasSelectedItem {
  get { return Sublist != null && Sublist.HasCurrentItem; }
}
#endregion

#region Other methods

/// <summary>
/// Metoda inicjalizacyjna interfejsu IViewInitialization - Wywyoływana przez mechanizm realizujący operację inicjalizacji.
/// </summary>
protected virtual void Initialize() {
	// Load is hooked only when Initialize runs, so this component's Load fires only if the host
	// raised Initialized before its own Load. Each Initialize call adds another handler.
	view.Load += delegate {
		OnLoad();
	};

  RaiseInitialized();
}

/// <summary>
/// Protected setter for IsDirty id needed for subclasses
/// </summary>
/// <param name="modified"></param>
protected void SetModifiedCore(bool modified) {
  isDirty = modified;
}

/// <summary>
/// Metoda wywołująca zdarzenie Initialized
/// </summary>
private void RaiseInitialized() {
  EventHandler handler = Events[InitializedEventKey] as EventHandler;
  if(handler != null) handler(this, EventArgs.Empty);
}

/// <summary>
/// Metoda wywołująca zdarzenie Load
/// </summary>
protected virtual void OnLoad() {
  EventHandler handler = Events[LoadEventKey] as EventHandler;
  if(handler != null) handler(this, EventArgs.Empty);
}

/// <summary>
/// Wywoływane po odświeżeniu danych w liście. 
/// Ustawia widoczność i dostępność buttonów (OnDataRefreshed)
/// </summary>
protected internal virtual void OnDataRefreshed() {
  UpdateAddButton();
  UpdateEditButton();
  UpdateDeleteButton();
}

/// <summary>
/// Zwraca aktualny tryb edycji elementu
/// </summary>
/// <returns>Aktualny tryb edycji elementu</returns>
protected ListEditMode GetCurrentEditMode(EditCause cause) {
  // All handlers share one args object seeded with DefaultEditMode, so the last handler to set
  // EditMode decides.
  EventHandler<ListEditModeEventArgs> handler = Events[GetEditModeEventKey] as EventHandler<ListEditModeEventArgs>;
  if(handler != null) {
    var e = new ListEditModeEventArgs(cause, DefaultEditMode);
    handler(this, e);
    return e.EditMode;
  } else return DefaultEditMode;
}

/// <summary>
/// Metoda tworząca domyślny obiekt zapewniający zaszpunienie na usunięcie u ważnych elementów w listach (gdy hasło nie ustawione)
/// </summary>
public void CreateDefaultItemDeletingAssuranceStrategy() {
  // An existing strategy is kept. A default one is built only when none is set, using the current
  // ViewContext.
  if (deletingAssuranceStrategy == null) {
    DeletingAssuranceStrategy = new ItemDeletingAssuranceStrategy(ViewContext);
  }
}

/// <summary>
/// Ustawia wszystkie przyciski przy zmianie stanu IsListControlReadOnly
/// </summary>
/// <param name="sender">Object wysylajacy zdarzenie</param>
/// <param name="e">Parametry zdarzenia</param>
void ListSublist_ReadOnlyChanged(object sender, EventArgs e) { UpdateReadOnlyState(); }

/// <summary>
/// Ustawia dostępność przycisków
/// </summary>
private void UpdateAddButton() {
  // Adding does not depend on selection, only on the flag and the read-only state.
  if (AddButton != null) AddButton.Lock(IsAddingDisabledCore() || IsListControlReadOnlyCore);
}

/// <summary>
/// Ustawia dostępność przycisków
/// </summary>
private void UpdateEditButton() {
  if (EditButton != null) {
    // customEditViewId here records whether the preview tooltip is currently shown, and the
    // button's own tooltip waits in cachedToolTip until preview goes off. The flag stops a second
    // call from caching the preview text over the original.
    if (!PreviewDisabled && !customEditViewId) {
      cachedToolTip = EditButton.ToolTip;
      customEditViewId = true;
      EditButton.ToolTip = OpListFormResources.PreviewToolTip;
    } else if (customEditViewId) {
      customEditViewId = false;
      EditButton.ToolTip = cachedToolTip;
      cachedToolTip = string.Empty;
    }
    // The button is locked when there is no current item, or when preview is off and editing is
    // blocked by its flag or by read-only state. With preview on, the button stays usable on a
    // read-only grid so items can still be opened.
    EditButton.Lock((!HasSelectedItem || (PreviewDisabled && IsEditingDisabledCore())));
  }
}

/// <summary>
/// Ustawia dostępność przycisków
/// </summary>
private void UpdateDeleteButton() {
  // The button is unlocked only when there is a current item, deleting is not disabled and the
  // grid is not read-only.
  if (DeleteButton != null) { DeleteButton.Lock(!(HasSelectedItem && !IsDeletingDisabledCore()) || IsListControlReadOnlyCore); }
}


/// <summary>
/// Ustawia zmianę w ContextMenuStrip, ContextMenuStrip  zmienione na readonly
/// Ustawienie ViewManagera na readonly
/// </summary>
private void UpdateReadOnlyState() {
  if (Sublist != null) {
    // Only a change of the grid's ReadOnly updates the cached state and the grid's preview.
    // Leaving read-only also restores editing on the grid. Buttons are refreshed in every case.
    if (isListControlReadOnly != Sublist.ReadOnly) {
      isListControlReadOnly = Sublist.ReadOnly;
      if (isListControlReadOnly) {
        Sublist.PreviewEnabled = !PreviewDisabled;
      } else {
        Sublist.PreviewEnabled = !PreviewDisabled;
        Sublist.EditingEnabled = !IsEditingDisabledCore();
      }
    }
  }
  OnDataRefreshed();
}
/// <summary>
/// Metoda jest wywoływana wtedy, gdy element kontroli jest odświeżony.
/// Ustawia właściwości i wysługuje kolejne zdarzenia
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
void ListSublist_DataRefreshed(object sender, EventArgs e) { OnDataRefreshed(); }

/// <summary>
/// Metoda jest wywoływana wtedy, gdy dane w liście zostały zmienione
/// </summary>
/// <param name="sender">Object wysylajacy zdarzenie</param>
/// <param name="e">Parametry zdarzenia</param>
void ListSublist_DataChanged(object sender, EventArgs e) {
  OnDataChanged();
}

/// <summary>
///  Metoda jest wywoływana wtedy, gdy wybrany jest button dodania.
///  Wywołuje odpowiednią akcję dodania elementu do DataSource
/// </summary>
/// <param name="sender">Object wysylajacy zdarzenie</param>
/// <param name="e">Parametry zdarzenia</param>
void button_Click(object sender, EventArgs e) {
  // ModifierKeys is compared exactly. Ctrl alone clones and Shift alone adds with
  // AddCause.ButtonWithShiftKey. Ctrl+Shift or any other mix falls through to a plain add.
  bool isCloneCtrl = Control.ModifierKeys == Keys.Control;
  if (isCloneCtrl) {
    CloneItem(AddCause.Button);
  } else {
    bool isSerial = Control.ModifierKeys == Keys.Shift;
    AddItem(isSerial ? AddCause.ButtonWithShiftKey : AddCause.Button, null);
  }
}

/// <summary>
///  Metoda jest wywoływana wtedy, gdy wybrany jest button zmiany.
///  Wywołuje odpowiednią akcję edycji elementu.
/// </summary>
/// <param name="sender">Object wysylajacy zdarzenie</param>
/// <param name="e">Parametry zdarzenia</param>
void EditButton_Click(object sender, EventArgs e) {
  // Only Shift alone gives EditWithShift; any other combination edits normally.
  bool isShift = Control.ModifierKeys == Keys.Shift;
  EditItem(isShift ? EditCause.ButtonWithShiftKey : EditCause.Button);
}

/// <summary>
/// Metoda jest wywoływana wtedy, gdy wybrany jest itemDescription do edycji.
/// Wywołuje odpowiednią akcję edycji elementu.
/// </summary>
/// <param name="sender">Object wysylajacy zdarzenie</param>
/// <param name="e">Parametry zdarzenia</param>
private void ListSublist_ItemAccepted(object sender, ListControlItemAcceptedEventArgs e) {
  EditItem(ListCauseMapping.CauseMapper.MapAcceptCause(e));
}

/// <summary>
/// Metoda jest wywoływana wtedy, gdy wybrany jest button dodania.
/// Wywołuje odpowiednią akcję dodania elementu do DataSource
/// </summary>
/// <param name="sender">Object wysylajacy zdarzenie</param>
/// <param name="e">Parametry zdarzenia</param>
void SublistListControl_AddNewItem(object sender, ListControlAddNewItemArgs e) {
  AddItem(ListCauseMapping.CauseMapper.ConvertToAddCause(e), null);
}

/// <summary>
/// Metoda jest wywoływana wtedy, gdy wybrany jest button seryjnego dodania elemenu.
/// Wywołuje odpowiednią akcję dodania elementu do DataSource.
/// </summary>
/// <param name="sender">Object wysylajacy zdarzenie</param>
/// <param name="e">Parametry zdarzenia</param>
void SublistControl_AddSerial(object sender, ListControlAddSerialArgs e) {
  AddSerialItem();
}

/// <summary>
/// Metoda jest wywoływana wtedy, gdy chcemy sklonować wybrany element.
/// </summary>
/// <param name="sender">Object wysylajacy zdarzenie</param>
/// <param name="e">Parametry zdarzenia</param>
void SublistControl_CloneItem(object sender, ListControlCloneItemArgs e) {
    CloneItem(ListCauseMapping.CauseMapper.MapCloneCause(e)); 
}

/// <summary>
///  Metoda jest wywoływana, gdy mamy opcję edycji elementu.
///  Wywołuje odpowiednią akcję edycji elementu.
/// </summary>
/// <param name="sender">Object wysylajacy zdarzenie</param>
/// <param name="e">Parametry zdarzenia</param>
void ListSublist_EditItem(object sender, ListControlEditItemArgs e) {
  EditItem(ListCauseMapping.CauseMapper.MapEditItemCause(e));
}

/// <summary>
/// Metoda jest wywoływana, gdy wybrany jest domyślny element menu przycisku dodania.
/// Wywołuje odpowiednią akcję dodania elementu
/// </summary>
/// <param name="sender">Object wysylajacy zdarzenie</param>
/// <param name="e">Parametry zdarzenia</param>
private void OpPopupMenu_DefaultItemClick(object sender, EventArgs e) {
    // The default menu item adds only when HandleDefaultItemOnDropDownButton is set.
    if (HandleDefaultItemOnDropDownButton) AddItem(AddCause.Button, null);
}
/// <summary>
/// Metoda jest wywoływana wtedy, gdy do dana jest załodować w liście.
/// Wywołuje zdarzenie LoadData
/// </summary>
/// <param name="sender">Object wysylajacy zdarzenie</param>
/// <param name="e">Parametry zdarzenia</param>
void ListSublist_LoadData(object sender, EventArgs e) {
	// Nothing is loaded when no LoadData handler is attached. Handlers get the current Collection
	// and return a data source. When that data source is null nothing changes, even if
	// CollectionChanged is set.
	EventHandler<DataSourceEventArgs> handler = Events[LoadDataEventKey] as EventHandler<DataSourceEventArgs>;
	if (handler != null) {
		DataSourceEventArgs args = new DataSourceEventArgs(Collection);
		handler(this, args);
		if (args.DataSource != null) {
			// Collection is replaced before the data source is set. The grid's original collection
			// and the CollectionChanged handlers therefore already have the new collection when
			// DataSourceChanged is raised.
			if (args.CollectionChanged) Collection = args.Collection;
			try {
				DataSource = args.DataSource;
			} catch (Exception exc) {
				log.Warn("OnLoadData SetDataSource", exc);
				// "throw;" rethrows the same exception with its original stack trace after logging
				// it.
				throw;
			}
		}
	}
}

private void RaiseDataSourceChanged(object sourceValue) {
  EventHandler<DataSourceEventArgs> handler = Events[DataSourceChangedEventKey] as EventHandler<DataSourceEventArgs>;
  if(handler != null) handler(this, new DataSourceEventArgs(Collection, sourceValue));
}

private void RaiseCollectionChanged() {
  EventHandler handler = Events[CollectionChangedEventKey] as EventHandler;
  if (handler != null) { handler(this, EventArgs.Empty); }
}

/// <summary>
/// Wywołanie akcji dodania elementu do DataSource
/// </summary>
/// <param name="addCause">Przyczyna dodawania</param>
/// <param name="parameter">Parameter</param>
private void AddItem(AddCause addCause, object parameter) {
  if (AllowItemManipulation) { AddOrCloneItem(false, addCause, parameter); }
}

/// <summary>
/// Wywołanie akcji dodania elementu do DataSource
/// </summary>
private void AddSerialItem() {
  // AddingSerialDisabled also covers AddingDisabled, the read-only state and AddButton
  // availability.
  if (AllowItemManipulation && !AddingSerialDisabled) {
    AddItem(AddCause.AddSerial, null);
  }
}

/// <summary>
/// Wywołanie akcji dodania elementu do DataSource
/// </summary>
/// <param name="addCause">Przyczyna dodawania</param>
private void CloneItem(AddCause addCause) {
  if (AllowItemManipulation) {
    // A clone needs a current item and cloning enabled on the grid. Otherwise this falls back to a
    // plain add with the same cause.
    object currentItem = sublist.CurrentItem;
    bool clone = currentItem != null && sublist.CloningEnabled;
    AddOrCloneItem(clone, addCause, null);
    // AfterCloneItem receives the item that was current before the call, that is, the source of
    // the copy.
    if (clone) OnAfterCloneItem(currentItem);
  }
}

/// <summary>
/// Wywoływane przy usuwaniu zaznaczonych rekordów (obsługa zdarzenia usuwania)
/// </summary>
/// <param name="sender">Object wysylajacy zdarzenie</param>
/// <param name="e">Parametry zdarzenia</param>
void DeleteButton_Click(object sender, EventArgs e) {
  DeleteSelectedItems();
}

/// <summary>
/// Metoda wywoływana, gdy wybrano button usunięcia
/// </summary>
public void DeleteSelectedItems() {
  if (AllowItemManipulation) {
    // Grid delete commands also arrive through DeleteButton_Click. The checks here therefore cover
    // the flag, read-only state and DeleteButton availability for both paths.
    if (!DeletingDisabled) { GetCommandBuilder().OnDeleteSelected(); }
  }
}

/// <summary>
/// Metoda wywoływana, podczas wywołania akcji dodania elementu
/// </summary>
/// <param name="clone">Czy klonować</param>
/// <param name="addCause">Przyczyna dodawania</param>
/// <param name="parameter">Paramter</param>
private void AddOrCloneItem(bool clone, AddCause addCause, object parameter) {
  // Plain add (clone false) runs only while AddingDisabled is false. A clone runs only while
  // CloningDisabled is false, and CloningDisabled already includes AddingDisabled, so a clone is
  // also refused whenever adding is off.
  if ((!AddingDisabled | clone) && (!CloningDisabled || !clone)) {
    if (clone) {
      GetCommandBuilder().OnCloneItem(addCause, parameter);
    } else {
      GetCommandBuilder().OnAddNewItem(addCause, parameter);
    }
  }
}

/// <summary>
/// Ustala obiekt dla zadanego klucza
/// </summary>
/// <param name="key">Klucz</param>
/// <returns>Odnaleziony obiekt</returns>
public object GetItem(object key) { return Sublist != null ? Sublist.GetItem(key) : null; }

/// <summary>
/// Ustala viewId edycji elementu
/// </summary>
/// <param name="item">Element</param>
/// <param name="editMode">Tryb edycji</param>
ViewId IListView.GetEditViewId(object item, EditMode editMode) {
  // This always asks with EditCause.Button. Handlers may replace the view id, which starts as
  // EditViewId.
  GetEditViewIdEventArgs args = new GetEditViewIdEventArgs(EditViewId, editMode, EditCause.Button, null, item);
  OnGetEditViewId(args);
  return args.ViewId;
}

/// <summary>
/// Metoda obsługi istniejących możliwości interaktywnej manipulacji itemem
/// </summary>
private ComSublistItemManipulationStrategy GetCommandBuilder() { return commandBuilder; }

private void CreateCommandBuilder() {
// A later ViewContext or Presenter change is not seen by this builder unless ContainerControl is
// set again. The strategy alone is kept in step by its own setter.
commandBuilder = new ComSublistItemManipulationStrategy(
      () => Parent,
      ViewContext,
      Presenter,
      CreateEditForm,
			DeletingAssuranceStrategy,
      () => DefaultAddMode,
      GetCurrentEditMode,
			this) {
      ListControl = Sublist
    };
}

/// <summary>
/// Metoda obsługi istniejących możliwości interaktywnej manipulacji itemem
/// </summary>
/// <param name="cause">Zdarzenie wywołujące prośbę o edycję</param>
private void EditItem(EditCause cause) {
  if (AllowItemManipulation) {
    // The edit proceeds when either editing or preview is allowed; EditItem below picks which one.
    if (!EditingDisabled || !PreviewDisabled) {
      object item = sublist.CurrentItem;
      EditItem(cause, item);
    }
  }
}

private void EditItem(EditCause cause, object item) {
  // A null item, such as when there is no current row, is ignored.
  if (item != null) {
      // Preview wins whenever it is available; otherwise the item is edited.
      EditMode editMode = !PreviewDisabled ? EditMode.Preview : EditMode.Edit;
      if (editMode == EditMode.Edit) {
          GetCommandBuilder().OnEditItem(cause, item);
      } else {
          GetCommandBuilder().OnPreviewItem(cause, item);
      }
  }
}

#region IComSublistViewExt Members

void IComSublistViewExt.RaiseBeforeItemAdding(ComSublistBeforeItemAddingEventArgs e) {
  EventHandler<ComSublistBeforeItemAddingEventArgs> handler = Events[BeforeItemAddingEventKey] as EventHandler<ComSublistBeforeItemAddingEventArgs>;
  if(handler != null) handler(this, e);
}

void IComSublistViewExt.RaiseItemAdding(ComSublistItemAddingEventArgs e) {
	EventHandler<ComSublistItemAddingEventArgs> handler = Events[ItemAddingEventKey] as EventHandler<ComSublistItemAddingEventArgs>;
	if (handler != null) handler(this, e);
}

void IComSublistViewExt.RaiseItemEditing(ComSublistItemEditingEventArgs e) {
  EventHandler<ComSublistItemEditingEventArgs> handler = Events[ItemEditingEventKey] as EventHandler<ComSublistItemEditingEventArgs>;
  if(handler != null) handler(this, e);
}

void IComSublistViewExt.RaiseItemDeleting(ComSublistItemsDeletingEventArgs e) {
	EventHandler<ComSublistItemsDeletingEventArgs> handler = Events[ItemsDeletingEventKey] as EventHandler<ComSublistItemsDeletingEventArgs>;
	if(handler != null) handler(this, e);
}

private void RaiseItemAdded(ComSublistItemAddedEventArgs a) {
	EventHandler<ComSublistItemAddedEventArgs> handler = Events[ItemAddedEventKey] as EventHandler<ComSublistItemAddedEventArgs>;
	if (handler != null) handler(this, a);
}

private void RaiseItemAddingCancelled(ComSublistItemAddingEventArgs a) {
	EventHandler<ComSublistItemAddingEventArgs> handler = Events[ItemAddingCancelledEventKey] as EventHandler<ComSublistItemAddingEventArgs>;
	if (handler != null) handler(this, a);
}

private void RaiseItemEdited(ComSublistItemEditedEventArgs a) {
	EventHandler<ComSublistItemEditedEventArgs> handler = Events[ItemEditedEventKey] as EventHandler<ComSublistItemEditedEventArgs>;
	if (handler != null) handler(this, a);
}

private void RaiseItemEditingCancelled(ComSublistItemEditingEventArgs a) {
  EventHandler<ComSublistItemEditingEventArgs> handler = Events[ItemEditingCancelledEventKey] as EventHandler<ComSublistItemEditingEventArgs>;
  if(handler != null) handler(this, a);
}

private void RaiseItemsDeleted(ComSublistItemsDeletedEventArgs a) {
  EventHandler<ComSublistItemsDeletedEventArgs> handler = Events[ItemsDeletedEventKey] as EventHandler<ComSublistItemsDeletedEventArgs>;
  if(handler != null) handler(this, a);
}

private void Sublist_BeforeSetMenuItemAvailability(object sender, ColumnStateEventArgs b) {
	// This reports the state of the add, edit and delete buttons to the grid's menu, in that
	// order.
	b.SetFirst(GetButtonState(AddButton));
	b.SetSecond(GetButtonState(EditButton));
	b.SetThird(GetButtonState(DeleteButton));
}

private StateDefinitions.HookType GetButtonState(BaseButton a) {
  // A missing button reports Default, and an invisible one reports Invisible even if it is also
  // disabled. Buttons with IReadOnlySupport are judged by ReadOnly instead of Enabled.
  if (a == null) return StateDefinitions.HookType.Default;
  if (!a.Visible) return StateDefinitions.HookType.Invisible;
  if (a is IReadOnlySupport ? ((IReadOnlySupport)a).ReadOnly : !a.Enabled) return StateDefinitions.HookType.Disabled; 
  return StateDefinitions.HookType.Default; 
}

private bool IsAddingDisabledCore() {
  // The Core checks cover only the flag and the cached read-only state. The public properties add
  // button availability on top.
  return addingDisabled || isListControlReadOnly;
}

private bool IsEditingDisabledCore() {
  return editingDisabled || isListControlReadOnly;
}

private bool IsDeletingDisabledCore() {
  return deletingDisabled || isListControlReadOnly;
}

private bool IsButtonUnavailable(BaseButton a) {
  // A missing button counts as available. Visibility and enablement come from the two managers,
  // not from the button's own Visible and Enabled.
  return a != null && (!realVisibilityManager.GetRealVisibility(a) || (a is IReadOnlySupport ? ((IReadOnlySupport)a).ReadOnly : !realEnabledManager.GetRealEnabled(a)));
}

#endregion
#endregion

#region Private methods

/// <summary>
/// Ustawia OriginalDataSourceCollection w ListControl
/// </summary>
/// <param name="a">Kolekcja, która ma być wstawiona do OriginalDataSourceCollection</param>
private void SetOriginalCollection(ICollection a) {
  // With UpdateControlOriginalCollection false, the grid's original collection is never set or
  // cleared. Grids without IOriginalCollectionDataControl are skipped.
  if (!UpdateControlOriginalCollection) return;
  IOriginalCollectionDataControl originalCollectionSupport = Sublist as IOriginalCollectionDataControl;
  if (originalCollectionSupport != null) { originalCollectionSupport.OriginalDataSourceCollection = a; }
}

/// <summary>
/// Metoda ustawia redirect wszystkich komunikatów do loga: Informacje, Alerty, OptimaMessageEx, 
/// przy uzyciu BaseView.ViewManager
/// </summary>
/// <param name="log">Loguje do przekazanego loga</param>
public void RedirectMessages(ILog log) { ViewContext.ViewManager.RedirectMessages(log); }

/// <summary>
/// This uses the field directly, so ViewContext must be set first.
/// </summary>
IViewFactory ICreationalView.ViewFactory { get { return viewContext.ViewManager; } }
#endregion
}
}
