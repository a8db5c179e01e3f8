/*
 * Selects all of a TextEdit's text each time it gains focus; the constructor hooks Enter, and
 * disposing the editor unhooks both handlers.
 */
namespace TextEditBehaviors
{
    using global::DevExpress.XtraEditors;
    using global::System;

    class SelectAllOnEnter
    {
        TextEdit thisEdit;

        public SelectAllOnEnter(TextEdit textEdit)
        {
            // thisEdit
            thisEdit = textEdit;
            thisEdit.Enter += OnEnter;
            thisEdit.Disposed += OnDisposed;
        }

        void OnDisposed(object sender, EventArgs e)
        {
            // Remove event handler
            thisEdit.Enter -= OnEnter;
            thisEdit.Disposed -= OnDisposed;
            // After both handlers are removed, the editor is no longer referenced here, and
            // OnEnter will not run again.
            thisEdit = null;
        }

        void OnEnter(object sender, EventArgs e)
        {
            // Select All text in the textbox
            thisEdit.SelectAll();
     }
    }
}
