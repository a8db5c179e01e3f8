/*
 * Keeps track of the main window's views, MDI children, tool forms and dialogs. Register hooks
 * each view's status, help, work, display-mode and close events to handlers that update the ribbon
 * status caption, the progress item, the cursor and the main view. Registerable_Closed undoes
 * every subscription and drops the view from each list. Tool forms become translucent topmost tool
 * windows: a global mouse hook lives while any is registered and makes the form under the pointer
 * opaque. The main form and each floating form get a RootWindow that, on application activation
 * changes, updates the topmost state of every floating form. Also handles close confirmation,
 * finding the innermost modal form of a root MDI child, and bringing the top view to the
 * foreground.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Optima.Common.Helpers;
using Optima.Common.Logic.Messages;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Hooks;
using Optima.Common.View.WinForms.Settings.Global;
using Optima.Common.View.WinForms.WinApi;

using DevExpress.XtraBars;

using OpRibbonEditItem = Priteno.Common.View.WinForms.Controls.Ribbon.OpRibbonEditItem;
using OpRibbonStaticItem = Priteno.Common.View.WinForms.Controls.Ribbon.OpRibbonStaticItem;
namespace Optima.Common.View.WinForms.Common.MainViewHelpers
{
    public class RootViewHelper : IRegisterViews
    {
        /// <summary>
        /// Listens to the messages of one form's native window on behalf of the helper.
        /// </summary>
        class RootWindow : ControlNativeWindow
        {
            readonly RootViewHelper helper;

            public RootWindow(Form ownerForm, RootViewHelper helper)
                : base(ownerForm)
            {
                this.helper = helper;
            }

            protected override void WndProc(ref Message m)
            {
                const int WmActivateApp = 0x0000001C;

                if (m.Msg == WmActivateApp)
                {
                    // WParam of WM_ACTIVATEAPP is nonzero when the application is being activated;
                    // the converted flag is applied to every floating form, whichever window
                    // received the message.
                    var newState = m.WParam.ToInt32().Condition();
                    helper.tools.ForEach(t =>
                        t.Key.SetTopMostNonActivate(newState)
                    );
                }

                base.WndProc(ref m);
            }
        }

        readonly RootWindow window;
        readonly OpBaseMainView mainView;
        readonly ViewContext context;
        readonly HelpQueryingHelper helpQueryingHelper;
        readonly OpRibbonStaticItem statusMessageItem;
        readonly OpRibbonEditItem progressItem;
        /// <summary>
        /// Kept in registration order; ActivateTopView takes the last modal entry.
        /// </summary>
        readonly IList<IRegisterable> registeredViews = new List<IRegisterable>();
        /// <summary>
        /// Holds tool forms only; its count sets the mouse hook's lifetime, and the hook adjusts
        /// these forms' opacity.
        /// </summary>
        readonly IList<OpForm> children = new List<OpForm>();
        /// <summary>
        /// Forms made topmost by MakeToolFloating, each with its own RootWindow; Add throws if the
        /// same form is made floating twice.
        /// </summary>
        readonly IDictionary<Form, RootWindow> tools = new Dictionary<Form, RootWindow>();

        MouseHookComponent mouseHook = null;

        public RootViewHelper(OpBaseMainView mainView, ViewContext context, HelpQueryingHelper helpQueryingHelper, OpRibbonStaticItem statusMessageItem,
            OpRibbonEditItem progressItem, IStatusMessageElement fontChange)
        {
            this.mainView = mainView;
            window = new RootWindow(mainView, this);
            this.context = context;
            this.helpQueryingHelper = helpQueryingHelper;
            this.statusMessageItem = statusMessageItem;
            this.progressItem = progressItem;

            // The font-change element gets only the status message subscription.
            if (fontChange != null)
            {
                Register(fontChange);
            }
        }

        public void RegisterChild(OpForm child)
        {
            TryRegisterAsActiveUserGrandChild(child);
            Register(child);
        }

        public void RegisterTool(OpForm child)
        {
            // Tools start at opacity 0.825, or 1 in a remote session.
            child.Opacity = GetToolFormOpacity();
            child.ShowInTaskbar = false;
            // Keeps the form resizable or fixed while switching to the matching tool-window
            // border.
            child.FormBorderStyle = child.FormBorderStyle == FormBorderStyle.Sizable
                ? FormBorderStyle.SizableToolWindow
                : FormBorderStyle.FixedToolWindow;
            // Must come before children.Add, because the hook is created only while the list is
            // still empty.
            InstallGlobalHook();
            children.Add(child);
            MakeToolFloating(child);
            child.BringToFront();
            Register(child);
        }

        public void RegisterDialog(OpForm dialog)
        {
            // Dialogs opened while any floating form exists are made topmost and tracked in tools
            // as well.
            if (tools.Count > 0)
            {
                MakeToolFloating(dialog);
            }
            if (dialog.CanCustomizeNow)
            {
                DWM.RemoveFromAeroGlass(dialog);
            }
            Register(dialog);
        }

        void MakeToolFloating(Form form)
        {
            form.TopMost = true;
            tools.Add(form, new RootWindow(form, this));
        }

        void TryRegisterAsActiveUserGrandChild(Form form)
        {
            if (form.IsMdiChild)
            {
                form.Shown += Child_Shown;
            }
        }

        public IEnumerable<IRegisterable> RegisteredViews
        {
            get
            {
                return registeredViews;
            }
        }

        public void Register(IStatusMessageElement statusMessageElement)
        {
            statusMessageElement.StatusMessageChanged += StatusMessageElement_StatusMessageChanged;
        }

        public void Register(IRegisterable registerable)
        {
            registerable.StatusMessageChanged += StatusMessageElement_StatusMessageChanged;

            registerable.QueryAccessibilityHelp += helpQueryingHelper.OnQueryAccessibilityHelp;
            registerable.HelpRequested += helpQueryingHelper.OnHelpRequested;

            registerable.BeginWork += View_BeginWork;
            registerable.EndWork += View_EndWork;

            registerable.DisplayModeChanged += Registerable_DisplayModeChanged;

            // Tool forms are cleaned up only on Disposed, other views on Closed or Disposed; the
            // first of these runs the cleanup, which unsubscribes both events. A non-OpForm gives
            // null, which is not in the list.
            if (!children.Contains(registerable as OpForm))
            {
                registerable.Closed += Registerable_Closed;
            }
            registerable.Disposed += Registerable_Closed;

            registeredViews.Add(registerable);
        }

        private void Registerable_Closed(object sender, System.EventArgs e)
        {
            var registerable = (IRegisterable)sender;

            // Closing any view clears the status caption.
            SetStatusMessageText(string.Empty);

            registerable.StatusMessageChanged -= StatusMessageElement_StatusMessageChanged;

            registerable.QueryAccessibilityHelp -= helpQueryingHelper.OnQueryAccessibilityHelp;
            registerable.HelpRequested -= helpQueryingHelper.OnHelpRequested;

            registerable.BeginWork -= View_BeginWork;
            registerable.EndWork -= View_EndWork;

            registerable.DisplayModeChanged -= Registerable_DisplayModeChanged;

            registerable.Closed -= Registerable_Closed;
            registerable.Disposed -= Registerable_Closed;

            registeredViews.Remove(registerable);

            RemoveFromTools(registerable);
            RemoveFromChildren(registerable);
            RemoveFromUserGrandChildren(registerable);
        }

        private void RemoveFromTools(IRegisterable registerable)
        {
            Form f = registerable as Form;
            if (f != null)
            {
                tools.Remove(f);
            }
        }

        void RemoveFromUserGrandChildren(IRegisterable registerable)
        {
            Form f = registerable as Form;
            if (f != null && f.IsMdiChild)
            {
                f.Shown -= Child_Shown;
            }
        }

        /// <summary>
        /// Created once for the first tool and reused until the last one is removed.
        /// </summary>
        void InstallGlobalHook()
        {
            if (children.Count == 0)
            {
                if (mouseHook == null)
                {
                    mouseHook = new MouseHookComponent();
                    mouseHook.MouseMove += MouseHook_MouseMove;
                }
            }
        }

        void UninstallGlobalHook()
        {
            if (children.Count == 0 && mouseHook != null)
            {
                mouseHook.Dispose();
                mouseHook = null;
            }
        }

        /// <summary>
        /// The tool form that holds the control under the pointer becomes opaque, and the others
        /// stay translucent; opacity is assigned only when it changes.
        /// </summary>
        void MouseHook_MouseMove(object sender, MouseHookEventArgs e)
        {
            var control = e.Control;
            if (control != null)
            {
                Form focusedForm = control.FindForm();
                children.ForEach(f =>
                {
                    double opacityValue = GetToolFormOpacity(f == focusedForm);
                    if (f.Opacity != opacityValue)
                    {
                        f.Opacity = opacityValue;
                    }
                });
            }
        }

        /// <summary>
        /// For example, an unfocused tool in a local session gets 0.825, and any tool in a remote
        /// session gets 1.
        /// </summary>
        double GetToolFormOpacity(bool isWindowInFocusOrSesssionIsRemote = false)
        {
            return isWindowInFocusOrSesssionIsRemote || SystemInformation.TerminalServerSession ? 1 : 0.825;
        }

        void RemoveFromChildren(IRegisterable registerable)
        {
            if (children.Contains(registerable as OpForm))
            {
                OpForm child = (OpForm)registerable;
                children.Remove(child);
                // Runs after the removal, so the hook is disposed only when the last tool is gone.
                UninstallGlobalHook();
            }
        }

        void Child_Shown(object sender, System.EventArgs e)
        {
            OpForm form = sender as OpForm;
            if (form != null && form.IsMdiChild)
            {
                // The size hint is shown once overall: after showing it, the setting is stored as
                // false.
                bool sizeInfoShown = context.GlobalSettings.Operator.GetBoolean(GlobalSettingId.RibbonSizeInfoShown, true);
                // Shown only when the form does not fit the MDI panel and the ribbon is not
                // minimized.
                if (sizeInfoShown && !mainView.MdiPanelSize.Includes(form.Size) && !mainView.Ribbon.Minimized)
                {
                    form.ShowSizeInfo();
                    context.GlobalSettings.Operator[GlobalSettingId.RibbonSizeInfoShown] = bool.FalseString;
                }
            }
        }

        private void StatusMessageElement_StatusMessageChanged(object sender, System.EventArgs e)
        {
            SetStatusMessageText((sender as IStatusMessageElement)?.StatusMessage);
        }

        void SetStatusMessageText(string value)
        {
            statusMessageItem.Caption = value;
        }

        private void Registerable_DisplayModeChanged(object sender, System.EventArgs e)
        {
            IRegisterable registerable = sender as IRegisterable;
            if (registerable != null)
            {
                mainView.OnDisplayModeChanged(registerable.DisplayMode);
            }
        }

        void View_BeginWork(object sender, System.EventArgs e)
        {
            mainView.Cursor = Cursors.WaitCursor;
            if (progressItem != null)
            {
                progressItem.Visibility = BarItemVisibility.Always;
            }
        }

        void View_EndWork(object sender, System.EventArgs e)
        {
            mainView.Cursor = Cursors.Default;
            if (progressItem != null)
            {
                progressItem.Visibility = BarItemVisibility.Never;
            }
        }

        /// <summary>
        /// Returns true when the close may proceed, either because confirmation is switched off or
        /// because the user answered Yes.
        /// </summary>
        public bool OnBeforeTryClosing()
        {
            bool isConfirmationRequired = context.GlobalSettings.Operator.GetBoolean(GlobalSettingId.ConfirmClose, true);
            if (!isConfirmationRequired)
                return true;

            var message = context.MessageManager.GetMessage(OptimaMessageId.ConfirmClose);
            return context.ViewManager.ShowMessage(message) == DialogResult.Yes;
        }

        /// <summary>
        /// Starting from a root MDI child with the given ViewId, it keeps taking the first modal
        /// child until the call returns the form it was given. First throws if the sequence is
        /// empty.
        /// </summary>
        public bool TryGetLeafOfUnparentedView(ViewId viewId, out OpForm form)
        {
            bool isFound = TryFindChildForm(viewId, out form);
            if (isFound)
            {
                OpForm previous;
                do
                {
                    previous = form;
                    form = (OpForm)context.ViewManager.GetModalChildren(previous, true).First();
                } while (form != previous);
            }
            return isFound;
        }

        /// <summary>
        /// Matches only MDI children that are OpForms and root forms for the view manager.
        /// </summary>
        bool TryFindChildForm(ViewId childViewId, out OpForm found)
        {
            found = mainView.MdiChildren
                .OfType<OpForm>()
                .Where(c => c.ViewId == childViewId && context.ViewManager.IsRootForm(c))
                .FirstOrDefault();

            return found != null;
        }

        /// <summary>
        /// Restores the main window and foregrounds it, unless the last registered modal view is a
        /// minimized OpForm; that form is restored and foregrounded instead, and its handle is
        /// returned.
        /// </summary>
        public nint ActivateTopView()
        {
            nint hWnd = mainView.Handle;
            mainView.Restore(true);
            var view = registeredViews.LastOrDefault(v => v.Modal);
            if (view != null)
            {
                if (view is OpForm form && form.WindowState == FormWindowState.Minimized)
                {
                    form.WindowState = FormWindowState.Normal;
                    hWnd = form.Handle;
                }
            }
            CustomMessages.SetForegroundWindow(hWnd);
            return hWnd;
        }
    }
}
