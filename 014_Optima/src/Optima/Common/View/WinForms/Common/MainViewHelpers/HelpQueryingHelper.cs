/*
 * Routes help requests to the help runner, opening the topic for a view's help procedure and
 * context ids, or the main topics when there is no view. A view's F1 either shows a message box
 * with the view's ids (when the context enables help info and Alt is held) or opens help directly.
 * The ribbon help button defers its request through BeginInvoke and sets a flag until it finishes,
 * so a view's own HelpRequested raised in the meantime is ignored. Accessibility queries get the
 * help URL built from the same two ids.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraBars;

using Optima.Common.Help;
using Optima.Common.Logic;
using Optima.Common.Logic.Help;
using Optima.Common.Messages;

namespace Optima.Common.View.WinForms.Common.MainViewHelpers
{
    public class HelpQueryingHelper
    {
        readonly OpBaseMainView mainView;
        readonly HelpUrlProvider helpUrlProvider;
        readonly HelpRunner helpRunner;

        public HelpQueryingHelper(OpBaseMainView mainView, OptimaContext context, BarItem helpItem)
        {
            this.mainView = mainView;
            // The URL provider is built from the context version and is used only for
            // accessibility help.
            helpUrlProvider = new HelpUrlProvider(context.Version);
            helpRunner = context.HelpRunner;

            // With no help item, only the public event-handler methods lead to help.
            if (helpItem != null)
            {
                helpItem.ItemClick += HelpItem_ItemClick;
            }
        }

        /// <summary>
        /// Null when there is no active MDI child or it is not an IRegisterableSource; ShowHelp
        /// then opens the main topics.
        /// </summary>
        IHelpContextView GetActiveView()
        {
            var controller = mainView.ActiveMdiChild as IRegisterableSource;

            return controller?.CurrentRegisterable;
        }

        /// <summary>
        /// Main-window F1 leaves events that another handler already handled alone, otherwise opens
        /// the main topics and marks the event handled.
        /// </summary>
        public void OnHelpRequested(HelpEventArgs hevent)
        {
            if (hevent.Handled)
            {
                return;
            }

            ShowHelp(null);
            hevent.Handled = true;
        }

        /// <summary>
        /// The sender must be an IHelpContextView, and on the Alt path also an IView and a Control;
        /// the direct casts throw otherwise. Handled is set first, so the event is consumed in
        /// every branch, even when another modifier suppresses help.
        /// </summary>
        public void OnHelpRequested(object sender, HelpEventArgs hlpevent)
        {
            var view = (IHelpContextView)sender;
            hlpevent.Handled = true;

            if (mainView.Context.ShowHelpInfo && Control.ModifierKeys == Keys.Alt)
            {
                var control = (IView)sender;
                var proceduralView = sender as IProceduralView;
                // Views that are not procedural report the default ProcedureId.
                var procedureId = proceduralView?.ProcedureId ?? default(ProcedureId);
                var contextualView = sender as IContextualView;

                mainView.Context.ViewManager.ShowMessage(
                    MessageType.Information,
                    $"Procedure: {procedureId} (id: {(int)procedureId}){Environment.NewLine}" +
                    $"View: {ViewAttributeHelper.GetViewId((Control)control)}{Environment.NewLine}" +
                    $"Context Id: {contextualView?.ContextId.ToString() ?? "Undefined"}{Environment.NewLine}" +
                    $"Help Procedure Id: {view.HelpProcedureId}{Environment.NewLine}" +
                    $"Help Context Id: {view.HelpContextId}",
                    "Help information"
                );
            }
            else if (Control.ModifierKeys == Keys.None && !showingHelpRequestedHelp)
            {
                // Opens help only with no modifier held and no button request pending.
                ShowHelp(view);
            }
        }

        public void OnQueryAccessibilityHelp(object sender, QueryAccessibilityHelpEventArgs e)
        {
            var view = (IHelpContextView)sender;
            e.HelpNamespace = helpUrlProvider.GetById(view.HelpProcedureId, view.HelpContextId);
        }

        /// <summary>
        /// True from RunHelp until its queued ShowHelp has returned or thrown.
        /// </summary>
        bool showingHelpRequestedHelp;

        void HelpItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            RunHelp(GetActiveView());
        }

        void RunHelp(IHelpContextView view)
        {
            showingHelpRequestedHelp = true;
            // The call is queued on the UI message loop; finally clears the flag even if the
            // runner throws.
            mainView.BeginInvoke(new Action(() =>
            {
                try
                {
                    ShowHelp(view);
                }
                finally
                {
                    showingHelpRequestedHelp = false;
                }
            }));
        }

        void ShowHelp(IHelpContextView helpContextView)
        {
            if (helpContextView == null)
            {
                ShowTopics();
            }
            else
            {
                helpRunner.Run(helpContextView.HelpProcedureId, helpContextView.HelpContextId);
            }
        }

        public void ShowHelp(int helpId, int contextId)
        {
            helpRunner.Run(helpId, contextId);
        }

        public void ShowTopics()
        {
            helpRunner.RunMain();
        }
    }
}
