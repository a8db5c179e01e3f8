/*
 * Exposes Optima message display to COM callers: a numeric message id is turned into a stored
 * message, the caller's text is formatted into it, and the message is shown modally, with the
 * chosen button returned as an int. Show builds its own MessageView, centred on screen and
 * activated when first shown. ShowInCurrentViewContext goes through the current view manager's
 * MessageShower instead, and falls back to Show when there is no view context or view manager. The
 * message manager comes from the current ViewContext when one exists; otherwise a lazily created
 * instance is kept in this object.
 */
using System;
using Optima.Common.Logic;
using Optima.Common.Logic.Messages;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Log;

using MessageShower = Priteno.Common.View.WinForms.Messages.MessageShower;
namespace Optima.Common.View.WinForms.Messages
{
	/// <summary>
	/// Wrapper do CDNBase.IOPMessageBox dzięki któremu można pokazać komunikat użytkownikowi
	/// </summary>
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.Guid("5c5c27c3-dc8a-46e7-a629-82549d37fad8")]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.ProgId("CDNNET.OPMessageBox")]
	[System.Runtime.InteropServices.ComDefaultInterface(typeof(CDNBase.IOPMessageBox))]
	public class COMMessageShower: CDNBase.IOPMessageBox
	{
		private OptimaMessageManager _OptimaMessageManager;
		/// <summary>
		/// Pobiera obiekt OptimaMessageManager, za którego pośrednictwem są pobierane komunikaty Optimy.
		/// </summary>
		private OptimaMessageManager OptimaMessageManager
		{
			get
			{
				// With no current view context, the same private manager is reused on later calls
				// instead of a new one being made each time.
				return ViewContext.Current != null ? ViewContext.Current.MessageManager : this._OptimaMessageManager ?? (this._OptimaMessageManager = new OptimaMessageManager());
			}

		}

		private ViewContext ViewContext
		{
			get { return ViewContext.Current; }
		}

		public int Show(int Number, string Text)
		{
			// Number is cast directly to OptimaMessageId, and Format inserts the caller's Text
			// into the stored message.
			OptimaMessage message = OptimaMessageManager.GetMessage((OptimaMessageId)Number).Format(Text);

			// The message's parts go to the view as ViewManager.ShowMessage(OptimaMessage) passes them.
			using (var view = new MessageView(ViewContext, message.MessageText, string.Empty, message.Cause, message.Solution, message.Advanced, message.Type, message.Buttons, message.DefaultButton, false)
			{
				StartPosition = FormStartPosition.CenterScreen
			})
			{
				// Brings the dialog to the front when it first appears unfocused.
				view.Shown += ViewOnShow;

				ViewContext.SkinThread();

				if (ViewContext == null)
				{
					view.ShowDialog();
				}
				else
				{
					ViewContext.ViewManager.ShowDialog(view);
				}

				// The selected button is read before the using block disposes the view.
				return (int)view.SelectedMessageButton;
			}

		}

		public int ShowInCurrentViewContext(int Number, string Text)
		{
			// Without a view manager there is nothing for MessageShower to show through, so the
			// standalone dialog path is used.
			if (ViewContext == null || ViewContext.ViewManager == null)
				return Show(Number, Text);

			OptimaMessage message = OptimaMessageManager.GetMessage((OptimaMessageId)Number).Format(Text);

			MessageShower messageShower = new MessageShower(ViewContext.ViewManager);
			var result = messageShower.ShowMessage(message);

			// The result is converted to MessageButtons before it is cast, so callers get an int
			// just as Show returns one.
			return (int)result.ToMessageButtons();
		}

		private void ViewOnShow(object o, EventArgs eventArgs)
		{
			Form form = o as Form;

			if (form != null && !form.Focused)
				form.Activate();
		}
	}
}
