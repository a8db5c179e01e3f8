/*
 * Provides a view-info type for a drop-down text editor that adds no overrides, so all layout and
 * state calculation comes from the memo-ex editor's view info.
 */
using DevExpress.Skins;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using System.Diagnostics.CodeAnalysis;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls.Infrastructure {
    public class OpDropDownTextEditViewInfo : MemoExEditViewInfo {
        /// <summary>
        /// The repository item holding the editor's settings goes straight to the base constructor.
        /// </summary>
        public OpDropDownTextEditViewInfo(RepositoryItem item) : base(item) {
        }
    }
}
