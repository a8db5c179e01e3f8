using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// Formularz popup dla kontrolki OpDropDownTextEdit
    /// </summary>
    public class OpDropDownTextPopupForm : MemoExPopupForm
    {
        private static readonly object beforeShowMenu = new object();
        private OpTextArea textArea;

        /// <summary>
        /// Konstruktor klasy
        /// </summary>
        public OpDropDownTextPopupForm(OpDropDownTextEdit ownerEdit)
            : base(ownerEdit)
        {
        }

        /// <summary>
        /// Zdarzenie przed wyświetleniem menu kontekstowego pola tekstowego
        /// </summary>
        public event BeforeShowMenuEventHandler BeforeShowMenu
        {
            add { Events.AddHandler(beforeShowMenu, value); }
            remove { Events.RemoveHandler(beforeShowMenu, value); }
        }

        /// <summary>
        /// Tworzy pole tekstowe formularza
        /// </summary>
        protected override MemoEdit CreateMemoEdit()
        {
            // The text area may be created more than once. Detaching the previous one stops its
            // menu from still raising BeforeShowMenu through this form.
            if (textArea != null)
            {
                textArea.Properties.BeforeShowMenu -= TextArea_BeforeShowMenu;
            }
            textArea = new OpTextArea();
            textArea.Properties.BeforeShowMenu += TextArea_BeforeShowMenu;
            return textArea;
        }

        /// <summary>
        /// Przekazuje zdarzenie wyświetlenia menu do subskrybentów
        /// </summary>
        private void TextArea_BeforeShowMenu(object sender, BeforeShowMenuEventArgs e)
        {
            BeforeShowMenuEventHandler handler = (BeforeShowMenuEventHandler)Events[beforeShowMenu];
            if (handler != null)
            {
                // Subscribers receive the text area as sender, not this form.
                handler(sender, e);
            }
        }
    }
}
