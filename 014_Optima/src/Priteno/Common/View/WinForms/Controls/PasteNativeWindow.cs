/*
 * Hooks the window messages of a mask box to flatten pasted text in single-line editors. On a
 * paste message it reads the clipboard, and if replacing line breaks with spaces changes the text,
 * it puts the flattened copy on the clipboard. It then lets the control handle the paste and
 * restores the original text in a finally block. Multi-line editors and text without line breaks
 * leave the clipboard as it was.
 */
using System;
using System.Windows.Forms;
using System.Security.Permissions;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using DevExpress.Data;
using DevExpress.Data.Filtering.Exceptions;
using DevExpress.XtraEditors;

namespace Priteno.Common.View.WinForms.Controls
{
    public class PasteNativeWindow : ControlNativeWindow
    {
        private readonly TextBoxMaskBox maskBox;

        public PasteNativeWindow(TextBoxMaskBox maskBox) : base(maskBox)
        {
            this.maskBox = maskBox;
        }

        /// <summary>
        /// The editors pass themselves: the paste arrives at their inner mask box, which is watched.
        /// </summary>
        public PasteNativeWindow(TextEdit edit) : this(edit.MaskBox)
        {
        }

        protected override void WndProc(ref Message m)
        {
            string originalText = String.Empty;
            bool textChanged = false;

            // 0x0302 is WM_PASTE.
            if (m.Msg == 0x0302)
            {
                originalText = DevExpress.XtraEditors.Mask.MaskBox.GetClipboardText(null);
                string replacedText;
                textChanged = ReplaceNewLines(originalText, out replacedText);
                if (textChanged)
                {
                    Clipboard.SetText(replacedText);
                }
            }
            try
            {
                base.WndProc(ref m);
            }
            finally
            {
                if (textChanged)
                {
                    Clipboard.SetText(originalText);
                }
            }
        }

        private bool ReplaceNewLines(string text, out string replacedText)
        {
            if (!maskBox.Multiline)
            {
                // Example: "a" + NewLine + "b" becomes "a b"; the returned bool tells WndProc
                // whether a swap and a restore are needed.
                replacedText = text.Replace(Environment.NewLine, " ");
                if (replacedText != text) return true;
            }
            replacedText = text;
            return false;
        }
    }
}
