/*
 * Extension helpers that keep the ErrorText of a DevExpress editor or an IErrorControl as a list
 * of messages separated by newlines, and set an error icon whenever that text is not empty. The
 * Append methods add a message unless the text already contains it. The Set and Assign methods
 * replace the whole text. RemoveErrorMessage and RemoveAllErrorMessages change only the text and
 * leave the icon as it is. GetErrorMessages reads the text back from either kind of control,
 * ForceValidate runs an editor's validation on demand, and GetEditorType maps a repository item to
 * its registered editor class.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Registrator;
using Optima.Common.View.WinForms.Controls.Infrastructure;

namespace Optima.Common.View.WinForms.Controls
{
	public static class BaseEditExtensions
	{
		/// <summary>
		/// Uses the same append rule as AppendErrorMessage, but on a BaseEdit. Text "A" plus "B"
		/// gives "A", a newline, then "B", while appending "A" again leaves the text unchanged.
		/// </summary>
		internal static void AppendBaseEditErrorMessage(this BaseEdit edit, string message)
        {
            if (String.IsNullOrEmpty(edit.ErrorText))
                edit.ErrorText = message;
            else
                if (!edit.ErrorText.Contains(message))
                    edit.ErrorText = edit.ErrorText + Environment.NewLine + message;
    
            if (!String.IsNullOrEmpty(edit.ErrorText))
                edit.ErrorIcon = DXErrorProvider.GetErrorIconInternal(ErrorType.Default);
        }
        
		/// <summary>
        /// Dodaje tekst błędu do istniejącego lub nowego jeżeli puste. Dodaje separator przed wartością: Environment.NewLine
        /// </summary>
        /// <param name="control">Kontrolka</param>
        /// <param name="message">Tekst błędu</param>
        public static void AppendErrorMessage(this IErrorControl control, string message)
        {
            if (string.IsNullOrEmpty(control.ErrorText))
            {
                control.ErrorText = message;
            }
            else
            {
                if (!control.ErrorText.Contains(message))
                {
                    control.ErrorText = control.ErrorText + Environment.NewLine + message;
                }
            }

            if (!string.IsNullOrEmpty(control.ErrorText))
            {
                control.ErrorIcon = DXErrorProvider.GetErrorIconInternal(ErrorType.Default);
            }
        }

        /// <summary>
        /// Works like the overload above, but shows the icon of the given ErrorType instead of the
        /// default one.
        /// </summary>
        public static void AppendErrorMessage(this IErrorControl control, string message, ErrorType icon)
        {
            if (String.IsNullOrEmpty(control.ErrorText))
            {
                control.ErrorText = message;
            }
            else
            {
                if (!control.ErrorText.Contains(message))
                {
                    control.ErrorText = control.ErrorText + Environment.NewLine + message;
                }
            }

            if (!String.IsNullOrEmpty(control.ErrorText))
            {
                control.ErrorIcon = DXErrorProvider.GetErrorIconInternal(icon);
            }
        }

		/// <summary>
		/// Overwrites rather than appends; a null or empty message clears the text and leaves the
		/// current icon untouched.
		/// </summary>
		internal static void AssignErrorMessage(this BaseEdit edit, string message)
		{
			edit.ErrorText = message;

			if (!String.IsNullOrEmpty(edit.ErrorText))
				edit.ErrorIcon = DXErrorProvider.GetErrorIconInternal(ErrorType.Default);
		}

		public static void SetErrorMessage(this IErrorControl control, string message)
        {
            control.ErrorText = message;

            if (!String.IsNullOrEmpty(control.ErrorText))
                control.ErrorIcon = DXErrorProvider.GetErrorIconInternal(ErrorType.Default);
        }

        public static void SetErrorMessage(this IErrorControl control, string message, ErrorType icon)
        {
            control.ErrorText = message;

            if (!String.IsNullOrEmpty(control.ErrorText))
                control.ErrorIcon = DXErrorProvider.GetErrorIconInternal(icon);
        }

        public static void RemoveErrorMessage(this IErrorControl control, string message)
        {
            // An empty message is skipped because String.Replace rejects an empty search string.
            // Every occurrence is removed, then a doubled newline is collapsed: "A", "B" and "C"
            // on separate lines minus "B" leaves "A" and "C" separated by one newline.
            if (!String.IsNullOrEmpty(control.ErrorText) && !string.IsNullOrEmpty(message))
                control.ErrorText = control.ErrorText.Replace(message, string.Empty).Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
        }

        /// <summary>
        /// Usuwa wszystkie komunikaty błędu dla elementu
        /// </summary>
        /// <param name="control">Kontrolka</param>
        public static void RemoveAllErrorMessages(this IErrorControl control)
        {
            control.ErrorText = string.Empty;
        }

        // http://support.devexpress.com/ServiceModel/DownloadDirect.aspx?entryID=T187656
        public static string GetErrorMessages(this Control control)
        {
            // IErrorControl is checked first, so a control that is both kinds reports its
            // IErrorControl text; any other control yields an empty string.
            IErrorControl errCtrl = control as IErrorControl;

            if (errCtrl != null)
            {
                return errCtrl.ErrorText;
            }
            else
            {
                BaseEdit edit = control as BaseEdit;

                return edit != null ? edit.ErrorText : string.Empty;
            }
        }

		/// <summary>
		/// Wymusza validację kontrolki obsługiwane przez:
		/// - OpTextBox 
		/// </summary>
		public static bool ForceValidate(this BaseEdit edit)
		{
			// Only editors that implement IForceValidateAware get the flag, which tells them that
			// validation was requested this way.
			var forceValidateAware = edit as IForceValidateAware;
			if (forceValidateAware != null)
			{
				forceValidateAware.IsForceValidating = true;
			}

			bool result = false;
			try
			{
				// Marks the value as modified before DoValidate, so the editor treats the current
				// value as edited.
				edit.IsModified = true;
				result = edit.DoValidate();
			}
			finally
			{
				// Runs even if validation throws, so the flag does not stay set after this call.
				if (forceValidateAware != null)
				{
					forceValidateAware.IsForceValidating = false;
				}
			}

			return result;
		}

        public static Type GetEditorType(this DevExpress.XtraEditors.Repository.RepositoryItem edit)
        {
            // Looks up the editor registered under the item's EditorTypeName in the default
            // DevExpress registration list.
            return EditorRegistrationInfo.Default.Editors[edit.EditorTypeName].EditorType;
        }
	}
}
