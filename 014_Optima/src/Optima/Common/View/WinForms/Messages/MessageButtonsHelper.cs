/*
 * Works out which buttons and which default button a message uses when the caller left them unset,
 * and maps that default to a WinForms DialogResult. GetDialogResult calls GetRealDefaultButton,
 * which fills in missing buttons through GetRealButtons and then takes the first present button in
 * a fixed priority order.
 */
using Optima.Common.Helpers;
using Optima.Common.Messages;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Messages
{
    public class MessageButtonsHelper
    {
		/// <summary>
		/// Priority used to pick a default button, OK first and Cancel last, so Yes|No yields Yes.
		/// </summary>
		private static readonly MessageButtons[] sortOfDefaultMessageButtons = { MessageButtons.OK, MessageButtons.Yes, MessageButtons.No, MessageButtons.Abort, MessageButtons.Retry, MessageButtons.Ignore, MessageButtons.Cancel };
		public MessageButtons GetRealButtons(MessageType type, MessageButtons buttonFlags)
        {
            // Only zero flags are replaced with defaults for the message type; a type not in the
            // switch keeps 0.
            if (buttonFlags == 0)
            {
                switch (type)
                {
                    case MessageType.Information:
                        return MessageButtons.OK;
                    case MessageType.OperationalError:
                        return MessageButtons.OK;
                    case MessageType.FatalError:
                        return (MessageButtons.OK | MessageButtons.Cancel);
                    case MessageType.Query:
                        return MessageButtons.OK;
                    case MessageType.Validation:
                        return (MessageButtons.Yes | MessageButtons.No);
                }
            }
            return buttonFlags;
        }
        public MessageButtons GetRealDefaultButton(MessageType type, MessageButtons buttonFlags, MessageButtons defaultFlags)
        {
            if (defaultFlags == 0)
            {
                buttonFlags = this.GetRealButtons(type, buttonFlags);
                // Example: FatalError with no flags resolves to OK|Cancel, and OK is found first
                // and returned.
                foreach (MessageButtons buttonFlag in sortOfDefaultMessageButtons)
                {
                    if (EnumHelper.ContainsFlag<MessageButtons>(buttonFlags, buttonFlag))
                    {
                        return buttonFlag;
                    }
                }
                // Reached when the resolved flags hold none of the listed buttons, for example 0
                // for an unlisted type.
                return MessageButtons.Default;
            }
            // An explicit default is returned unchanged, even if it is not among the buttons.
            return defaultFlags;
        }

		public DialogResult GetDialogResult(MessageType type, MessageButtons buttonFlags, MessageButtons defaultFlags)
		{
	
			MessageButtons defaultMsgButton = GetRealDefaultButton(type, buttonFlags, defaultFlags);

			return ToDialogResult(defaultMsgButton);
		}

		private static DialogResult ToDialogResult(MessageButtons defaultMsgButton)
		{
			switch (defaultMsgButton)
			{
				case MessageButtons.OK:
					return DialogResult.OK;
				case MessageButtons.Yes:
					return DialogResult.Yes;
				case MessageButtons.No:
					return DialogResult.No;
				case MessageButtons.Abort:
					return DialogResult.Abort;
				case MessageButtons.Retry:
					return DialogResult.Retry;
				case MessageButtons.Ignore:
					return DialogResult.Ignore;
				case MessageButtons.Cancel:
					return DialogResult.Cancel;
				// Any value that is not one of the listed buttons, including Default or a
				// combination of flags, maps to OK.
				default:
					return DialogResult.OK;
				
			}
		}
    }
}
