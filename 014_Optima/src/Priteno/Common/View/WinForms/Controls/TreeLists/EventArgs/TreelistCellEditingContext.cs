/*
 * Names two cell-editing contexts: showing an editor, or checking editability.
 */
using DevExpress.XtraEditors;
using System;


namespace Priteno.Common.View.WinForms.Controls.TreeLists.EventArgs
{
    public enum TreelistCellEditingContext
    {
        ShowingEditor,
        CheckCanEditCell        
    }
}
