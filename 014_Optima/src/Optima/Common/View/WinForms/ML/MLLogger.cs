/*
 * Records user activity on one form and passes each entry to a database log writer. Subscribe
 * walks the form to attach handlers to its close event, its ribbon, its main tab control, every
 * SimpleButton, edit-value control and NavBar in the control tree, the sublist managers held in
 * its fields, and the view manager's message event. Each subscribed object is kept in a list so
 * that UnSubscribe detaches exactly those objects. Action handlers pass through Write, which adds
 * a hashed database-and-operator key, the module list, the form guid, the view id and the edit
 * mode. Write then blocks further actions for 500 ms unless a handler clears the block first.
 * Ribbon popups are tracked as a stack to build a backslash-separated menu path for clicked items,
 * and Dispose clears that state; once disposed, Subscribe does nothing.
 */
using ControlReadOnlyExtensions = Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using CDNBase;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraNavBar;
using DevExpress.XtraTab;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.View.Presenters.ListEventArgs;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Messages;
using Optima.Common.View.WinForms.Sublists;
using log4net;

namespace Optima.Common.View.WinForms.ML
{
    #region MlLogger

    /// <summary>
    /// Logger czynności elementów obsługiwanych przez użytkownika wykonywanych na formach. Do działania loggera jest wymagane aby formy implementowały interfejsy z 
    /// Optima.Common.View.WinForms.Forms, jak również na formie trzeba utworzyć obiekt loggera (MLLogger) i wywoływać jego metody Subscribe/UnSubscribe.
    /// </summary>
    [System.ComponentModel.Localizable(false)]
    public class MlLogger : IDisposable
    {
        #region Fields

        /// <summary>
        /// Static logger, used here only for the warnings raised when subscribe, unsubscribe or
        /// dispose throw.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(MlLogger));
        private readonly OpForm form;
        private readonly IMlLogWriter writer;
        private bool _disposed = false;
        private ViewManager _viewManager;
        /// <summary>
        /// WinForms timer, so Tick runs on the UI thread; the tick only clears the block set by
        /// LockActions.
        /// </summary>
        private readonly Timer lockActionTimer;
        /// <summary>
        /// While true, Write drops every action. LockActions sets it; StopTimer clears it, either
        /// directly or on the timer tick.
        /// </summary>
        private bool isNeotherLockAction = false;
        /// <summary>
        /// Editor whose value change was logged last. Later changes from the same editor are
        /// ignored until it raises Leave or another change resets the field.
        /// </summary>
        private Control focusedBoundControl = null;
        /// <summary>
        /// These lists record exactly what was subscribed, so unsubscribing detaches those objects
        /// even if the control tree has changed since.
        /// </summary>
        private readonly IList<OpTabControl> _tabControls = new List<OpTabControl>();
        private readonly IList<SimpleButton> _buttons = new List<SimpleButton>();
        private readonly IList<IEditValueControl> _editControls = new List<IEditValueControl>();
        private readonly IList<OpSublistManager> _sublistManagers = new List<OpSublistManager>();
        private readonly IList<NavBarControl> _navBars = new List<NavBarControl>();
        /// <summary>
        /// An empty value means not computed yet, so the value is rebuilt on every call while it
        /// stays empty.
        /// </summary>
        private string _modulesStringCached = string.Empty;
        private string _databaseNameCached = string.Empty;
        /// <summary>
        /// Popup menus opened along the current ribbon path, in opening order.
        /// </summary>
        private readonly List<PopupMenuBase> _parentPopupMenus = new List<PopupMenuBase>();
        /// <summary>
        /// Popups that raised CloseUp. They stay in the path until the next ItemPopup or
        /// CleanRibbonForms removes them.
        /// </summary>
        private readonly List<PopupMenuBase> _closedParentPopupMenus = new List<PopupMenuBase>();
        /// <summary>
        /// Caption of the link that opened each popup. Every popup in _parentPopupMenus has an
        /// entry here, because both are added and removed together.
        /// </summary>
        private readonly Dictionary<PopupMenuBase, string> _ribbonFormsPath = new Dictionary<PopupMenuBase, string>();
        /// <summary>
        /// Caption of the last popped-up link that does not open a popup menu; it is the first
        /// segment of the ribbon path.
        /// </summary>
        private string _ribbonFormPath = string.Empty;
        /// <summary>
        /// Default menu item of the previous ribbon click. If the next BeforeItemClick reports that
        /// item, it is skipped once.
        /// </summary>
        private BarItem _itemToOmmit = null;
        #endregion

        #region Constructor

        /// <summary>
        /// Inicjalizuje obiekt loggera dla podanego formularza.
        /// </summary>
        /// <param name="form">Formularz z Optima.Common.View.WinForms.Forms na którym będzie logowana aktywność użytkownika.</param>
        public MlLogger(OpForm form)
        {
            if (form == null)
            {
                throw new ArgumentNullException("form");
            }
            this.form = form;
            // The writer is always the database writer; it cannot be passed in.
            this.writer = new MlLogDbWriter();

            // 500 ms is how long an action blocks further actions unless StopTimer runs first.
            lockActionTimer = new Timer
            {
                Interval = 500
            };
            lockActionTimer.Tick += LockActionTimer_Tick;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Subskrybuje wszystkie zdarzenia związane z logowaniem i zapisywaniem danych.
        /// </summary>
        public void Subscribe()
        {
            // After Dispose this is a no-op, so a disposed logger cannot attach handlers again.
            if (_disposed)
            {
                return;
            }
            // If one step throws, the remaining steps are skipped. What was already attached is
            // still recorded, so UnSubscribe can detach it.
            try
            {
                SubscribeFormEvents();
                SubscribeRibbonEvents();
                SubscribeTabControlEvents();
                SubscribeButtonsAndEditors(form);
                SubscribeSubListManagersEvents();
                SubscribeContextEvents();
            }
            catch (Exception ex)
            {
                Log.Warn("MLLogger subscribe failed", ex);
            }
        }

        /// <summary>
        /// Odsubskrybuje wszystkie wczesniejsze subskrypcje dotyczące logowania.
        /// </summary> 
        public void UnSubscribe()
        {
            try
            {
                UnSubscribeFormEvents();
                UnSubscribeRibbonEvents();
                UnSubscribeTabControlEvents();
                UnSubscribeButtonsAndEditors();
                UnSubscribeSubListManagersEvents();
                UnSubscribeContextEvents();
            }
            catch (Exception ex)
            {
                Log.Warn("MLLogger unsubscribe failed", ex);
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            try
            {
                // Detaches the Leave handler from the last tracked editor before everything else
                // is removed.
                SetFocusedControl(null);
                this.UnSubscribe();
                // Removes the CloseUp handlers that TrackRibbonPath attached to open popup menus.
                CleanRibbonForms();
                // Set only if the steps above did not throw.
                _disposed = true;
            }
            catch (Exception ex)
            {
                Log.Warn("MLLogger dispose failed", ex);
            }
        }

        #endregion

        #region Subscribtions

        private void SubscribeFormEvents()
        {
            form.FormClosed += Form_FormClosed;
        }

        private void UnSubscribeFormEvents()
        {
            form.FormClosed -= Form_FormClosed;
        }

        private void SubscribeRibbonEvents()
        {
            // Forms without a ribbon simply log no ribbon actions; the unsubscribe method makes
            // the same check.
            if (form.Ribbon != null)
            {
                form.Ribbon.BeforeItemClick += Ribbon_BeforeItemClick;
                form.Ribbon.ItemPopup += Ribbon_ItemPopup;
                form.Ribbon.ShortcutPressed += Ribbon_ShortcutPressed;
            }
        }

        private void UnSubscribeRibbonEvents()
        {
            if (form.Ribbon != null)
            {
                form.Ribbon.BeforeItemClick -= Ribbon_BeforeItemClick;
                form.Ribbon.ItemPopup -= Ribbon_ItemPopup;
                form.Ribbon.ShortcutPressed -= Ribbon_ShortcutPressed;
            }
        }


        private void SubscribeTabControlEvents()
        {
            // Only the form's own TabControl is tracked; the recursive control walk does not look
            // for tab controls.
            if (form.TabControl != null)
            {
                form.TabControl.SelectedPageChanged += TabControl_SelectedPageChanged;
                _tabControls.Add(form.TabControl);
            }
        }


        private void UnSubscribeTabControlEvents()
        {
            foreach (OpTabControl tabControl in _tabControls)
            {
                tabControl.SelectedPageChanged -= TabControl_SelectedPageChanged;
            }

            _tabControls.Clear();
        }

        /// <summary>
        /// Depth-first walk in which children are visited before the control itself. The type
        /// checks are exclusive, so a control that matches SimpleButton is not checked again as an
        /// editor or a NavBar.
        /// </summary>
        private void SubscribeButtonsAndEditors(Control ctrl)
        {
            foreach (Control control in ctrl.Controls)
            {
                SubscribeButtonsAndEditors(control);

                SimpleButton button = control as SimpleButton;
                if (button != null)
                {
                    button.Click += Button_Click;
                    _buttons.Add(button);
                }
                else
                {
                    IEditValueControl editValueControl = control as IEditValueControl;
                    if (editValueControl != null)
                    {
                        editValueControl.AfterEditValueChanged += OpEditValueControl_AfterEditValueChanged;
                        _editControls.Add(editValueControl);
                    }
                    else
                    {
                        NavBarControl navBar = control as NavBarControl;
                        if (navBar != null)
                        {
                            navBar.LinkClicked += NavBar_LinkClicked;
                            _navBars.Add(navBar);
                            
                        }
                    }
                }
            }
        }
        private void UnSubscribeButtonsAndEditors()
        {
            foreach (SimpleButton button in _buttons)
            {
                button.Click -= Button_Click;
            }

            foreach (IEditValueControl editValueControl in _editControls)
            {
                editValueControl.AfterEditValueChanged -= OpEditValueControl_AfterEditValueChanged;
            }

            foreach (NavBarControl navBar in _navBars)
            {
                navBar.LinkClicked -= NavBar_LinkClicked;
            }

            _buttons.Clear();
            _editControls.Clear();
            _navBars.Clear();
        }

        private void SubscribeSubListManagersEvents()
        {
            // Sublist managers are found by reflection over the form's runtime type. GetFields
            // with these flags does not return private fields declared in base classes.
            IEnumerable<FieldInfo> subListManagersFields = form.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public)
                .Where(fi => typeof(OpSublistManager).IsAssignableFrom(fi.FieldType));

            foreach (FieldInfo fi in subListManagersFields)
            {
                OpSublistManager sublistManager = fi.GetValue(form) as OpSublistManager;

                // Fields that are not yet assigned are skipped.
                if (sublistManager == null)
                {
                    continue;
                }

                // Each "-ing" event locks actions and each "-ed" event clears the lock and logs,
                // so value changes fired while an item is being added, edited or deleted are not
                // logged separately.
                sublistManager.ItemAdding += SublistManager_ItemAdding;
                sublistManager.ItemAdded += SublistManager_ItemAdded;

                sublistManager.ItemEditing += SublistManager_ItemEditing;
                sublistManager.ItemEdited += SublistManager_ItemEdited;

                sublistManager.ItemsDeleting += SublistManager_ItemsDeleting;
                sublistManager.ItemsDeleted += SublistManager_ItemsDeleted;

                _sublistManagers.Add(sublistManager);
            }
        }
        private void UnSubscribeSubListManagersEvents()
        {
            foreach (OpSublistManager sublistManager in _sublistManagers)
            {
                sublistManager.ItemAdding -= SublistManager_ItemAdding;
                sublistManager.ItemAdded -= SublistManager_ItemAdded;

                sublistManager.ItemEditing -= SublistManager_ItemEditing;
                sublistManager.ItemEdited -= SublistManager_ItemEdited;

                sublistManager.ItemsDeleting -= SublistManager_ItemsDeleting;
                sublistManager.ItemsDeleted -= SublistManager_ItemsDeleted;
            }

            _sublistManagers.Clear();
        }

        private void SubscribeContextEvents()
        {
            // Detaching the previous view manager first means repeated calls never attach the
            // handler twice, even if form.Context has changed.
            UnSubscribeContextEvents();
            _viewManager = form.Context == null ? null : form.Context.ViewManager;
            if (_viewManager != null)
            {
                _viewManager.MessageShowing += ViewManager_MessageShowing;
            }
        }
        private void UnSubscribeContextEvents()
        {
            if (_viewManager != null)
            {
                _viewManager.MessageShowing -= ViewManager_MessageShowing;
            }
        }
        #endregion

        #region Subscribe Handlers

        private void Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Logged with an empty parameter. It is dropped if another action was logged within
            // the last 500 ms.
            Write(MlLogActions.ViewClosed);
        }

        private void Ribbon_ItemPopup(object sender, ItemPopupEventArgs e)
        {
            TrackRibbonPath(e.Link);
        }

        private void Ribbon_BeforeItemClick(object sender, BeforeItemClickEventArgs e)
        {
            // Second notification for the default item remembered on the previous click: consume
            // the marker and skip logging.
            if (e.Item != null && e.Item == _itemToOmmit)
            {
                _itemToOmmit = null;
                return;
            }

            // Remembered even when Link is null, so the follow-up notification is still skipped.
            _itemToOmmit = e.MenuDefaultItem;

            if (e.Link == null)
            {
                return;
            }

            // Prefixes the clicked caption with the tracked popup path. The path is reset
            // afterwards so the next click starts fresh.
            string caption = CalculateRibbonPath(e.Link.Caption);
            Write(MlLogActions.RibbonItemClick, caption);
            CleanRibbonForms();
        }

        private void Ribbon_ShortcutPressed(object sender, ShortcutPressedEventArgs e)        {
            string description = GetShortcutDescription(e.Item, e.Shortcut);
            Write(MlLogActions.RibbonShortcutPressed, description);
        }

        private void TabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            // XtraTabPage is a Control, so this uses the control overload: a hidden, disabled or
            // read-only page is not logged.
            Write(MlLogActions.TabChange, e.Page);
        }

        private void OpEditValueControl_AfterEditValueChanged(object sender, EventArgs e)
        {
            // The sender may be a repository item rather than an editor. In that case its
            // OwnerEdit is the control that is logged.
            RepositoryItem repositoryItem = sender as RepositoryItem;
            Control control = repositoryItem == null ? sender as Control : repositoryItem.OwnerEdit;
            // Repeated changes from the editor already logged are ignored. Typing "abc" raises
            // three changes, but only the first is written.
            if (control != null && control != focusedBoundControl)
            {
                // Logged only when the editor has focus and no data binding near it is moving a
                // value. Any other change resets the tracking, so the next focused change is
                // logged.
                if (FocusFinder.GetFocusedControl() == control && !HasInPushOrInPull(control))
                {
                    SetFocusedControl(control);
                    Write(MlLogActions.EditorValueChange, control);
                }
                else
                {
                    SetFocusedControl(null);
                }
            }
        }

        private void Button_Click(object sender, EventArgs e)
        {
            SimpleButton simpleButton = sender as SimpleButton;
            if (simpleButton != null)
            {
                // Clears any pending block so a button click is always logged, even right after
                // another action.
                StopTimer();
                Write(MlLogActions.ButtonClick, simpleButton);
            }
        }
        private void NavBar_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            StopTimer();
            Write(MlLogActions.NavBarLinkClicked, GetNavBarLinkRepresentation(e.Link));
        }
        private void SublistManager_ItemAdding(object sender, ComSublistItemAddingEventArgs e)
        {
            // Blocks actions while the item is being added, until ItemAdded or the timer clears
            // the block.
            LockActions();
        }

        private void SublistManager_ItemAdded(object sender, ComSublistItemAddedEventArgs e)
        {
            OpSublistManager sublistManager = sender as OpSublistManager;
            Control sublist = sublistManager == null ? null : sublistManager.Sublist as Control;
            // The lock from ItemAdding is cleared first; otherwise this write would be dropped.
            StopTimer();
            Write(MlLogActions.SublistItemAdded, sublist);
        }

        private void SublistManager_ItemEditing(object sender, ComSublistItemEditingEventArgs e)
        {
            LockActions();
        }

        private void SublistManager_ItemEdited(object sender, ComSublistItemEditedEventArgs e)
        {
            OpSublistManager sublistManager = sender as OpSublistManager;
            Control sublist = sublistManager == null ? null : sublistManager.Sublist as Control;
            StopTimer();
            Write(MlLogActions.SublistItemChanged, sublist);
        }

        private void SublistManager_ItemsDeleting(object sender, ComSublistItemsDeletingEventArgs e)
        {
            LockActions();
        }

        private void SublistManager_ItemsDeleted(object sender, ComSublistItemsDeletedEventArgs e)
        {
            OpSublistManager sublistManager = sender as OpSublistManager;
            Control sublist = sublistManager == null ? null : sublistManager.Sublist as Control;
            StopTimer();
            Write(MlLogActions.SublistItemsDeleted, sublist);
        }

        private void ViewManager_MessageShowing(object sender, MessageShowingEventArgs e)
        {
            if (form.IsActive)          // blokujemy scenariusz gdy w trakcie zamykania formy w inicjalizacji pojawi się niestandardowe okno z błędem
            {
                try
                {
                    // Messages are written directly, so they bypass the action block and do not
                    // set it. Writer errors are swallowed.
                    writer.WriteMessage(CalculateConfigDbPathMd5(), CalculateUserModules(), form.Guid, CalculateViewId(), CalculateEditMode(),
                        form.MlLogParameters, e.MessageId, e.MessageText);
                }
                catch { }
            }
        }

        #endregion

        #region WriteLogMethods

        private void Write(MlLogActions type)
        {
            Write(type, string.Empty);
        }

        /// <summary>
        /// The null check lets null through as an empty parameter. A real control is logged only if
        /// it is visible, enabled and not read-only; &amp;&amp; binds before ||.
        /// </summary>
        private void Write(MlLogActions type, Control current)
        {
            if (current == null || current.Visible && current.Enabled && !ControlReadOnlyExtensions.IsReadOnly(current))
            {
                Write(type, GetControlRepresentation(current));
            }
        }

        private void Write(MlLogActions type, string parameter)
        {
            // Actions arriving while blocked are discarded, not queued.
            if (!isNeotherLockAction)
            {
                try
                {
                    writer.WriteAction(CalculateConfigDbPathMd5(), CalculateUserModules(), form.Guid, CalculateViewId(), CalculateEditMode(), form.MlLogParameters,
                        parameter, type);
                }
                catch { }

                // Every accepted action starts a 500 ms block, even when the writer threw. For
                // example, a tab change raised by a ribbon click within that window is not logged.
                LockActions();
            }
        }

        #endregion

        #region MlLogHelpers
        private string CalculateConfigDbPathMd5()
        {
            // Cached after the first non-empty result, so a later change of database or operator
            // is not reflected.
            if (String.IsNullOrEmpty(_databaseNameCached))
            {
                IOptimaAccess optimaAccess = OptimaContext.Instance.OptimaAccess;
                string fullCnfDbName = optimaAccess.FullConfigDatabaseName;
                // With no login info the acronym is empty and the hashed string ends with "/".
                string opName = optimaAccess.LoginInfo == null ? String.Empty : ((IParametryOperatora)optimaAccess.LoginInfo.OperatorParam).Akronim;

                string s = fullCnfDbName + "/" + opName;
                using (MD5 md5 = MD5.Create())
                {
                    // The "database/operator" string is hashed as UTF-16 bytes. BitConverter gives
                    // uppercase hex pairs joined by dashes, and removing the dashes leaves 32 hex
                    // characters.
                    byte[] md5result = md5.ComputeHash(Encoding.Unicode.GetBytes(s));
                    string hashString = BitConverter.ToString(md5result);
                    _databaseNameCached = hashString.Replace("-", string.Empty);
                }
            }


            return _databaseNameCached;
        }
        private string CalculateUserModules()
        {
            if (String.IsNullOrEmpty(_modulesStringCached))
            {
                ILoginData loginData = OptimaContext.Instance.LoginData;

                if (loginData != null)
                {
                    // Each module is mapped through GetPrimaModul and the names are joined with
                    // commas. With no login data the cache stays empty and is retried on the next
                    // call.
                    _modulesStringCached = String.Join(",", loginData.CurrentModules.Select(m => ModuleExtensions.GetPrimaModul(m).ToString()));
                }
            }
            return _modulesStringCached;
        }

        private string CalculateViewId()
        {
            // Falls back to the form's Name when the view id is Blank.
            return form == null ? string.Empty : form.ViewId != ViewId.Blank ? form.ViewId.ToString() : form.Name;
        }

        private string CalculateEditMode()
        {
            OpEditForm editForm = form as OpEditForm;
            return editForm != null ? editForm.EditMode.ToString() : string.Empty;
        }

        /// <summary>
        /// Builds a backslash path from the outermost parent below the form down to the control.
        /// For example, textEdit1 in groupBox1 in panel1 gives "panel1\groupBox1\textEdit1".
        /// </summary>
        private string GetControlRepresentation(Control control)
        {
            if (control == null)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder(control.Name);
            // Stops at the form, so the form's name is never part of the path. A control outside
            // the form gets its whole parent chain.
            for (Control parent = control.Parent; parent != null && parent != form; parent = parent.Parent)
            {
                sb.Insert(0, parent.Name + "\\");
            }
            return sb.ToString();
        }

        private void LockActions()
        {
            isNeotherLockAction = true;
            lockActionTimer.Start();
        }

        private void StopTimer()
        {
            // Stopping the timer and clearing the flag together keeps a later tick from clearing a
            // newer lock too early.
            lockActionTimer.Stop();                 // chwilowa blokada poprzez timer
            isNeotherLockAction = false;
        }
        private void LockActionTimer_Tick(object sender, EventArgs e)
        {
            StopTimer();
        }
        /// <summary>
        /// Moves the single Leave subscription from the old editor to the new one, so at most one
        /// editor carries the handler.
        /// </summary>
        private void SetFocusedControl(Control control)
        {
            if (focusedBoundControl != null)
            {
                focusedBoundControl.Leave -= FocusedBoundControl_LeaveLog;
            }

            focusedBoundControl = control;

            if (focusedBoundControl != null)
            {
                focusedBoundControl.Leave += FocusedBoundControl_LeaveLog;
            }
        }

        private void FocusedBoundControl_LeaveLog(object sender, EventArgs e)
        {
            SetFocusedControl(null);
        }

        private bool HasInPushOrInPull(Control control)
        {
            // The list holds the control with all its descendants, followed by its ancestors below
            // the form.
            IList<Control> list = GetParents(control);
            while (control.Parent != null && control.Parent != form)
            {
                list.Add(control.Parent);
                control = control.Parent;
            }
            foreach (Control c in list)
            {
                foreach (Binding b in c.DataBindings)
                {
                    // Reads the private inPushOrPull field of each Binding. When it is set, a
                    // value is moving between the control and its data source, so the change is
                    // treated as not coming from the user.
                    if ((bool)ReflectionHelper.GetField(typeof(Binding), b, "inPushOrPull"))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the given control and all its descendants in depth-first pre-order, or an empty
        /// list for null.
        /// </summary>
        private IList<Control> GetParents(Control parent)
        {
            List<Control> list = new List<Control>();
            if (parent != null)
            {
                list.Add(parent);
                foreach (Control control in parent.Controls)
                {
                    list.AddRange(GetParents(control));
                }
            }

            return list;
        }

        /// <summary>
        /// Gives "navBarPath\GroupCaption\ItemCaption"; the group segment is left out when there is
        /// no group or its caption is empty.
        /// </summary>
        private string GetNavBarLinkRepresentation(NavBarItemLink link)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(GetControlRepresentation(link.NavBar));
            sb.Append("\\");

            if (link.Group != null && !String.IsNullOrEmpty(link.Group.Caption))
            {
                sb.Append(link.Group.Caption);
                sb.Append("\\");
            }

            sb.Append(link.Item.Caption);

            return sb.ToString();
        }

        private void TrackRibbonPath(BarItemLink br)
        {
            // Popups closed since the last popup event are removed first, together with every
            // popup opened after them.
            foreach (PopupMenuBase item in _closedParentPopupMenus)
            {
                RemovePopups(item);
            }
            _closedParentPopupMenus.Clear();


            PopupMenuBase current = br.LinkedObject as PopupMenuBase;
            // A popup menu is pushed onto the path. Reopening one already on the stack first
            // truncates the stack back to it.
            if (current != null)
            {
                RemovePopups(current);
                current.CloseUp += current_CloseUp;
                _parentPopupMenus.Add(current);
                _ribbonFormsPath[current] = br.Caption;
            }
            else
            {
                // Otherwise the path restarts at this link's caption.
                CleanRibbonForms();
                _ribbonFormPath = br.Caption;
            }
        }
        private void current_CloseUp(object sender, EventArgs e)
        {
            var popupMenu = sender as PopupMenuBase;
            if (popupMenu != null)
            {
                // Only detaches the handler and marks the popup; removal from the path is
                // deferred.
                popupMenu.CloseUp -= current_CloseUp;
                _closedParentPopupMenus.Add(popupMenu);
            }
        }
        /// <summary>
        /// Removes the popup and everything opened after it. For example, [A, B, C] with B gives
        /// [A]; a popup not in the list changes nothing.
        /// </summary>
        private void RemovePopups(PopupMenuBase current)
        {
            int i = _parentPopupMenus.IndexOf(current);
            if (i >= 0)
            {
                for (int j = i; j < _parentPopupMenus.Count; j++)
                {
                    PopupMenuBase popupMenu = _parentPopupMenus[j];
                    popupMenu.CloseUp -= current_CloseUp;
                    _ribbonFormsPath.Remove(popupMenu);
                }
                _parentPopupMenus.RemoveRange(i, _parentPopupMenus.Count - i);
            }
        }

        private void CleanRibbonForms()
        {
            // Closed popups are removed from the open list first, so the loop below detaches
            // handlers only from the remaining ones.
            foreach (PopupMenuBase item in _closedParentPopupMenus)
            {
                item.CloseUp -= current_CloseUp;
                _parentPopupMenus.Remove(item);
            }

            foreach (PopupMenuBase item in _parentPopupMenus)
            {
                item.CloseUp -= current_CloseUp;
            }
            _closedParentPopupMenus.Clear();
            _parentPopupMenus.Clear();
            _ribbonFormsPath.Clear();
            _ribbonFormPath = string.Empty;
        }

        /// <summary>
        /// For example, a root caption "File", one popup opened from "Export" and a click on "PDF"
        /// give "File\Export\PDF". With no root and no popups, only the clicked caption is
        /// returned.
        /// </summary>
        private string CalculateRibbonPath(string clickedCaption)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(_ribbonFormPath);
            foreach (PopupMenuBase popup in _parentPopupMenus)
            {
                if (sb.Length > 0)
                {
                    sb.Append("\\");
                }
                sb.Append(_ribbonFormsPath[popup]);
            }

            if (sb.Length > 0)
            {
                sb.Append("\\");
            }
            sb.Append(clickedCaption);

            return sb.ToString();
        }
        /// <summary>
        /// An item captioned "Save" gives "Save (" + shortcut text + ")". Without an item, only the
        /// bracketed shortcut is returned.
        /// </summary>
        private string GetShortcutDescription(BarItem item, BarShortcut shortcut)
        {
            StringBuilder sb = new StringBuilder();
            if (item != null)
            {
                sb.Append(item.Caption);
                sb.Append(" ");
            }
            sb.Append("(");
            sb.Append(shortcut);
            sb.Append(")");
            return sb.ToString();
        } 
        #endregion
    }
    #endregion
}
