// ViewManager: shows the program's windows and messages over the root (main) view. It was missing
// from the first commit; written from its callers (ApplicationInitializer.CreateViewManager,
// ViewContext, the forms): the messages go through MessageView with the texts of the
// OptimaMessageManager, modal views open over their parent form.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Optima.Common.Exceptions;
using Optima.Common.Logic;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Messages;
using Optima.Common.Messages;
using Optima.Common.View.WinForms.Settings.Additional;
using Optima.Common.View.WinForms.Settings.Global;
using Optima.Common.View.WinForms.Settings.View;

namespace Optima.Common.View.WinForms {
	public class ViewManager : IViewFactory {
		private readonly ViewContext context;
		private readonly ViewTypeRegistry viewTypeRegistry;
		private readonly OptimaContext optimaContext;
		private readonly IGlobalSettingsRepository globalSettingsRepository = new GlobalSettingsRepositoryFake();
		private ILog redirectLog;

		/// <summary>The view context the manager opens its views with.</summary>
		public ViewContext ViewContext {
			get { return context; }
		}

		public ViewManager(ViewContext context, IRootView rootView, ViewTypeRegistry viewTypeRegistry, IViewSettingsRepository viewSettingsRepository, IAdditionalSettingsRepository additionalSettingsRepository, OptimaContext optimaContext) {
			this.context = context;
			this.RootView = rootView;
			this.viewTypeRegistry = viewTypeRegistry;
			this.ViewSettingsRepository = viewSettingsRepository;
			this.AdditionalSettingsRepository = additionalSettingsRepository;
			this.optimaContext = optimaContext;
		}

		public IRootView RootView { get; private set; }

		private BR.BrViewShower brViewShower;

		/// <summary>Shows the views of the accounting office's base company (one per manager, made on first use).</summary>
		public BR.BrViewShower BrViewShower {
			get { return this.brViewShower ?? (this.brViewShower = new BR.BrViewShower(this)); }
		}

		public IViewSettingsRepository ViewSettingsRepository { get; private set; }

		public IAdditionalSettingsRepository AdditionalSettingsRepository { get; private set; }

		/// <summary>The global settings last loaded (LoadGlobalSettings); null before.</summary>
		public GlobalSettings GlobalSettings { get; private set; }

		public IProcedureViewConverter ProcedureViewConverter {
			get { return this.viewTypeRegistry; }
		}

		IViewExtended IViewFactory.RootView {
			get { return this.RootView; }
		}

		public GlobalSettings LoadGlobalSettings(int? operatorId) {
			return this.GlobalSettings = this.globalSettingsRepository.Load(operatorId);
		}

		/// <summary>Loads the global settings of the logged operator.</summary>
		public GlobalSettings LoadGlobalSettigs() {
			return LoadGlobalSettings(this.optimaContext.GetLoggedOperatorId());
		}

		#region Messages

		public DialogResult ShowMessage(MessageType type, string message) {
			return ShowMessage(type, message, string.Empty, string.Empty, string.Empty, string.Empty, MessageButtons.Ok);
		}

		public DialogResult ShowMessage(MessageType type, string message, string title) {
			return ShowMessage(type, message, title, string.Empty, string.Empty, string.Empty, MessageButtons.Ok);
		}

		public DialogResult ShowMessage(MessageType type, string message, string title, MessageButtons buttons) {
			return ShowMessage(type, message, title, string.Empty, string.Empty, string.Empty, buttons);
		}

		public DialogResult ShowMessage(MessageType type, string message, string title = "", string reason = "", string remedy = "", string details = "") {
			return ShowMessage(type, message, title, reason, remedy, details, MessageButtons.Ok);
		}

		public DialogResult ShowMessage(MessageType type, string message, string title, string reason, string remedy, string advanced, MessageButtons buttons) {
			return ShowMessage(type, message, title, reason, remedy, advanced, buttons, MessageButtons.None);
		}

		public DialogResult ShowMessage(MessageType type, string message, string title, string reason, string remedy, string advanced, MessageButtons buttons, MessageButtons defaultButton) {
			return ShowMessage(null, type, message, title, reason, remedy, advanced, buttons, defaultButton);
		}

		/// <summary>Raised before a message window opens (the id of an OptimaMessage, else null, and its text); MlLogger writes it.</summary>
		public event EventHandler<Messages.MessageShowingEventArgs> MessageShowing;

		private DialogResult ShowMessage(int? messageId, MessageType type, string message, string title, string reason, string remedy, string advanced, MessageButtons buttons, MessageButtons defaultButton) {
			return ShowMessage(messageId, type, message, () => new MessageView(this.context, message, title, reason, remedy, advanced, type, buttons, defaultButton));
		}

		private DialogResult ShowMessage(int? messageId, MessageType type, string message, Func<MessageView> createView) {
			// While redirected (RedirectMessages), a message that asks nothing goes into the log instead of a window.
			if (this.redirectLog != null && !this.redirectLog.IsEnded && type != MessageType.Question) {
				this.redirectLog.Append(type == MessageType.Error ? EventType.Error : type == MessageType.Warning ? EventType.Warning : EventType.Info, message);
				return DialogResult.OK;
			}
			this.MessageShowing?.Invoke(this, new Messages.MessageShowingEventArgs(messageId, message));
			using (var view = createView()) {
				return ShowModal(this.RootView as Form, view);
			}
		}

		/// <summary>The message window is given the message itself (its id, and AllowSendReport for the report button).</summary>
		public DialogResult ShowMessage(OptimaMessage message) {
			return ShowMessage(message.Id, message.Type, message.MessageText, () => new MessageView(this.context, message));
		}

		public DialogResult ShowMessage(OptimaMessageId messageId) {
			return ShowMessage(this.context.MessageManager.GetMessage(messageId));
		}

		public DialogResult ShowMessage(OptimaMessageId messageId, params MessageParameter[] parameters) {
			return ShowMessage(this.context.MessageManager.GetMessage(messageId, parameters));
		}

		public DialogResult ShowMessage(OptimaMessageId messageId, string parameter) {
			return ShowMessage(this.context.MessageManager.GetMessage(messageId).Format(parameter));
		}

		public DialogResult ShowMessage(OptimaMessageId messageId, params object[] parameters) {
			return ShowMessage(this.context.MessageManager.GetMessage(messageId).Format(parameters));
		}

		public DialogResult ShowMessage(int errorCode) {
			return ShowMessage(this.context.MessageManager.GetMessage(errorCode));
		}

		/// <summary>The message of the error code, with its text replaced by forcedMessage when one is given.</summary>
		public DialogResult ShowMessage(int errorCode, string forcedMessage) {
			OptimaMessage message = this.context.MessageManager.GetMessage(errorCode);
			if (!string.IsNullOrEmpty(forcedMessage))
				message.ForceMessageString(forcedMessage);
			return ShowMessage(message);
		}

		/// <summary>As ShowMessage(errorCode, forcedMessage), with the given details as the message's advanced part.</summary>
		public DialogResult ShowMessage(int errorCode, string forcedMessage, string details) {
			OptimaMessage message = this.context.MessageManager.GetMessage(errorCode);
			if (!string.IsNullOrEmpty(forcedMessage))
				message.ForceMessageString(forcedMessage);
			if (!string.IsNullOrEmpty(details))
				message.Advanced = details;
			return ShowMessage(message);
		}

		public DialogResult ShowQuestion(string question, out bool rememberAnswer) {
			return ShowQuestion(question, out rememberAnswer, null, MessageButtons.YesNo, MessageButtons.None);
		}

		public DialogResult ShowQuestion(string question, out bool rememberAnswer, string rememberAnswerCheckBoxText) {
			return ShowQuestion(question, out rememberAnswer, rememberAnswerCheckBoxText, MessageButtons.YesNo, MessageButtons.None);
		}

		public DialogResult ShowQuestion(string question, out bool rememberAnswer, MessageButtons buttons, MessageButtons defaultButton) {
			return ShowQuestion(question, out rememberAnswer, null, buttons, defaultButton);
		}

		/// <summary>A question with the "remember the answer" box; rememberAnswer tells whether it was ticked.</summary>
		public DialogResult ShowQuestion(string question, out bool rememberAnswer, string rememberAnswerCheckBoxText, MessageButtons buttons, MessageButtons defaultButton) {
			this.MessageShowing?.Invoke(this, new Messages.MessageShowingEventArgs(null, question));
			using (var view = new MessageView(this.context, question, string.Empty, string.Empty, string.Empty, string.Empty, MessageType.Question, buttons, defaultButton, true, rememberAnswerCheckBoxText)) {
				DialogResult result = ShowModal(this.RootView as Form, view);
				rememberAnswer = view.RememberAnswer;
				return result;
			}
		}

		/// <summary>From now on messages go into the log (null: shown again).</summary>
		public void RedirectMessages(ILog log) {
			this.redirectLog = log;
		}

		public void RedirectMessages(IProgressEvents progress) {
			this.redirectLog = progress != null ? progress.InnerLog : null;
		}

		public DialogResult ShowMessage(OptimaMessageException exception) {
			return ShowMessage(this.context.MessageManager.GetMessage(exception));
		}

		public DialogResult ShowMessage(COMException exception) {
			return ShowMessage((Exception)exception);
		}

		public DialogResult ShowMessage(Exception exception) {
			var messageException = exception as OptimaMessageException;
			if (messageException != null)
				return ShowMessage(messageException);
			// The exception goes in as the message's advanced text (AppendAdvanced), which lets the problem be reported.
			var message = new OptimaMessage { Type = MessageType.Error, MessageText = exception.Message, Buttons = MessageButtons.Ok };
			message.AppendAdvanced(exception.ToString());
			return ShowMessage(null, message.Type, message.MessageText, () => new MessageView(this.context, message));
		}

		#endregion

		#region Views

		/// <summary>Shows the view as a modal dialog over the parent (the root view when none is given).</summary>
		public DialogResult ShowModal(Form parent, Form view) {
			if (parent != null && view is OpForm opForm && opForm.CallerView == null && opForm.CallerViewId == default(ViewId)) {
				opForm.CallerViewId = ViewAttributeHelper.GetViewId(parent);
				opForm.CallerView = parent as OpForm;
			}
			IWin32Window owner = parent ?? this.RootView as Form;
			if (owner is Form ownerForm && (ownerForm.IsDisposed || !ownerForm.Visible))
				owner = null;
			return view.ShowDialog(owner);
		}

		/// <summary>Shows the view modally over the main window.</summary>
		public DialogResult ShowModal(Form view) {
			return ShowModal((Form)null, view);
		}

		/// <summary>Shows the view modally over the form that holds the parent control (a configuration panel, a lookup).</summary>
		public DialogResult ShowModal(Control parent, Form view) {
			return ShowModal(parent != null ? parent.FindForm() : null, view);
		}

		/// <summary>Shows the view as a modal dialog over the parent.</summary>
		public DialogResult ShowModalDialog(Form parent, Form view) {
			return ShowModal(parent, view);
		}

		public DialogResult ShowDialog(Form view) {
			return ShowModal(null, view);
		}

		public DialogResult ShowDialog(Form parent, Form view) {
			return ShowModal(parent, view);
		}

		/// <summary>Shows the form as an MDI child of the root view.</summary>
		public void ShowMdiChild(Form form) {
			var root = this.RootView as Form;
			if (root != null && root.IsMdiContainer)
				form.MdiParent = root;
			form.Show();
		}

		/// <summary>Shows the form as an MDI child of the parent's MDI parent (or of the root view).</summary>
		public void ShowMdiChild(Form parent, Form form) {
			Form mdiParent = parent != null ? (parent.IsMdiContainer ? parent : parent.MdiParent) : null;
			if (mdiParent == null) {
				ShowMdiChild(form);
				return;
			}
			form.MdiParent = mdiParent;
			form.Show();
		}

		/// <summary>The modal windows the form owns (their own modal windows too when recursive), deepest first; the form itself last.</summary>
		public IEnumerable<Form> GetModalChildren(Form form, bool recursive) {
			foreach (Form child in form.OwnedForms.Where(f => f.Modal && f.Visible)) {
				if (recursive) {
					foreach (Form descendant in GetModalChildren(child, true))
						yield return descendant;
				}
				else
					yield return child;
			}
			yield return form;
		}

		/// <summary>The owners of the (modal) form, nearest first.</summary>
		public IEnumerable<Form> GetModalAncestors(Form form) {
			for (Form owner = form.Owner; owner != null; owner = owner.Owner)
				yield return owner;
		}

		public bool HasModalChildrenOrDialogs(Form form) {
			return GetModalChildren(form, false).Any(f => f != form);
		}

		/// <summary>Some open window of the program was opened from the form: the form owns it or is its caller view.</summary>
		public bool IsParentView(Form form) {
			if (form == null)
				return false;
			foreach (Form open in Application.OpenForms) {
				if (open != form && !open.IsDisposed && (open.Owner == form || (open as OpForm)?.CallerView == form))
					return true;
			}
			return false;
		}

		/// <summary>A window no other window of the program owns (beside the root view).</summary>
		public bool IsRootForm(Form form) {
			return form.Owner == null || form.Owner == this.RootView as Form;
		}

		public static bool IsWindowEnabled(IntPtr handle) {
			Control control = Control.FromHandle(handle);
			return control != null && control.Enabled;
		}

		/// <summary>Creates the view registered for the id with the constructor taking this manager's context and the parameters.</summary>
		public IView CreateView(ViewId viewId, params object[] parameters) {
			if (parameters == null || parameters.Length == 0)
				return CreateView(viewId);
			Type viewType = this.viewTypeRegistry.GetType(viewId);
			var arguments = new object[parameters.Length + 1];
			arguments[0] = this.context;
			Array.Copy(parameters, 0, arguments, 1, parameters.Length);
			try {
				return (IView)Activator.CreateInstance(viewType, arguments);
			}
			catch (MissingMethodException) {
				return (IView)Activator.CreateInstance(viewType, parameters);
			}
		}

		/// <summary>Creates the view registered for the id, with this manager's context.</summary>
		public IView CreateView(ViewId viewId) {
			Type viewType = this.viewTypeRegistry.GetType(viewId);
			var constructor = viewType.GetConstructor(new[] { typeof(ViewContext) });
			object view = constructor != null ? constructor.Invoke(new object[] { this.context }) : Activator.CreateInstance(viewType);
			return (IView)view;
		}

		#endregion
	}
}
