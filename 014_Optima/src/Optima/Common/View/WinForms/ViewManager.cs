// ViewManager: shows the program's windows and messages over the root (main) view. It was missing
// from the first commit; written from its callers (ApplicationInitializer.CreateViewManager,
// ViewContext, the forms): the messages go through MessageView with the texts of the
// OptimaMessageManager, modal views open over their parent form.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Optima.Common.Exceptions;
using Optima.Common.Logic;
using Optima.Common.Logic.Messages;
using Optima.Common.Messages;
using Optima.Common.View.WinForms.Settings.Additional;
using Optima.Common.View.WinForms.Settings.View;

namespace Optima.Common.View.WinForms {
	public class ViewManager {
		private readonly ViewContext context;
		private readonly ViewTypeRegistry viewTypeRegistry;
		private readonly OptimaContext optimaContext;

		public ViewManager(ViewContext context, IRootView rootView, ViewTypeRegistry viewTypeRegistry, IViewSettingsRepository viewSettingsRepository, IAdditionalSettingsRepository additionalSettingsRepository, OptimaContext optimaContext) {
			this.context = context;
			this.RootView = rootView;
			this.viewTypeRegistry = viewTypeRegistry;
			this.ViewSettingsRepository = viewSettingsRepository;
			this.AdditionalSettingsRepository = additionalSettingsRepository;
			this.optimaContext = optimaContext;
		}

		public IRootView RootView { get; private set; }

		public IViewSettingsRepository ViewSettingsRepository { get; private set; }

		public IAdditionalSettingsRepository AdditionalSettingsRepository { get; private set; }

		#region Messages

		public DialogResult ShowMessage(MessageType type, string message) {
			return ShowMessage(type, message, string.Empty, string.Empty, string.Empty, string.Empty, MessageButtons.Ok);
		}

		public DialogResult ShowMessage(MessageType type, string message, string title) {
			return ShowMessage(type, message, title, string.Empty, string.Empty, string.Empty, MessageButtons.Ok);
		}

		public DialogResult ShowMessage(MessageType type, string message, string title, string reason, string remedy, string advanced) {
			return ShowMessage(type, message, title, reason, remedy, advanced, MessageButtons.Ok);
		}

		public DialogResult ShowMessage(MessageType type, string message, string title, string reason, string remedy, string advanced, MessageButtons buttons) {
			return ShowMessage(type, message, title, reason, remedy, advanced, buttons, MessageButtons.None);
		}

		public DialogResult ShowMessage(MessageType type, string message, string title, string reason, string remedy, string advanced, MessageButtons buttons, MessageButtons defaultButton) {
			using (var view = new MessageView(this.context, message, title, reason, remedy, advanced, type, buttons, defaultButton)) {
				return ShowModal(this.RootView as Form, view);
			}
		}

		public DialogResult ShowMessage(OptimaMessage message) {
			return ShowMessage(message.Type, message.MessageText, string.Empty, message.Cause, message.Solution, message.Advanced, message.Buttons, message.DefaultButton);
		}

		public DialogResult ShowMessage(OptimaMessageId messageId) {
			return ShowMessage(this.context.MessageManager.GetMessage(messageId));
		}

		public DialogResult ShowMessage(OptimaMessageId messageId, params MessageParameter[] parameters) {
			return ShowMessage(this.context.MessageManager.GetMessage(messageId, parameters));
		}

		public DialogResult ShowMessage(OptimaMessageException exception) {
			return ShowMessage(this.context.MessageManager.GetMessage(exception));
		}

		public DialogResult ShowMessage(COMException exception) {
			return ShowMessage(MessageType.Error, exception.Message, string.Empty, string.Empty, string.Empty, exception.ToString());
		}

		public DialogResult ShowMessage(Exception exception) {
			var messageException = exception as OptimaMessageException;
			if (messageException != null)
				return ShowMessage(messageException);
			return ShowMessage(MessageType.Error, exception.Message, string.Empty, string.Empty, string.Empty, exception.ToString());
		}

		#endregion

		#region Views

		/// <summary>Shows the view as a modal dialog over the parent (the root view when none is given).</summary>
		public DialogResult ShowModal(Form parent, Form view) {
			IWin32Window owner = parent ?? this.RootView as Form;
			if (owner is Form ownerForm && (ownerForm.IsDisposed || !ownerForm.Visible))
				owner = null;
			return view.ShowDialog(owner);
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
